// The run scene ("GameScene"): the pools with the prefabs the data tables name, the managers, the
// camera rig, the runner, the HUD with the run screens, and the scene's manager. Each part is an
// inactive root; they wake in this order: pools before the managers that look them up, GameData
// before the HUD, the screens before NorneLioSceneManager inits them.
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static void Run()
        {
            GameObject[] roots = { RunPools(), RunManagers(), RunCameraRig(), Runner(), RunCanvas(), Make("NorneLioSceneManager") };
            roots[roots.Length - 1].AddComponent<NorneLioSceneManager>();
            foreach (GameObject root in roots)
                root.SetActive(true);
            // Unassigned in the scene: the runner has no road until it enters the first piece.
            PlayerController.Instance.inRoadNode = null;
        }

        /// <summary>An active child, so it wakes with its root.</summary>
        public static GameObject Part(Transform parent, string name, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        static void ColliderBox(GameObject go, string tag, bool trigger, Vector3 center, Vector3 size)
        {
            go.tag = tag;
            var box = go.AddComponent<BoxCollider>();
            box.isTrigger = trigger;
            box.center = center;
            box.size = size;
        }

        /// <summary>Three pools; their prefabs wait under an inactive holder so they never wake.</summary>
        static GameObject RunPools()
        {
            GameObject root = Make("PoolManager");
            var roads = new List<string> { "Straight1to2", "Straight2to1" };
            var builds = new List<string>();
            for (int i = 1; i <= RoadBuildNameData.Instance.GetDataRow(); i++)
            {
                roads.AddRange(ConvertTool.StringToAnyTypeList<string>(RoadBuildNameData.Instance.GetRoadNameList(i), ';'));
                foreach (string b in ConvertTool.StringToAnyTypeList<string>(RoadBuildNameData.Instance.GetBuildNameList(i), ';'))
                    builds.AddRange(b.Split('|'));
            }
            Transform holder = PoolHolder(root, "RoadPool");
            foreach (string name in roads)
                RoadPiece(holder, name, name.StartsWith("Straight") ? RoadConst.StraightTransRoadLength : RoadConst.StraightRoadLength);
            holder = PoolHolder(root, "BuildGroupPool");
            foreach (string name in builds)
                Part(holder, name).AddComponent<BuildGroup>().canFly = !name.EndsWith("Cave");
            holder = PoolHolder(root, "GameItemPool");
            GameItemData items = GameItemData.Instance;
            for (int i = 1; i <= items.GetDataRow(); i++)
                ItemPrefab(holder, items.GetItemPrefabName(i), items.GetUnitExName(i), items.GetItemType(i), items.GetItemLength(i), items.GetRoadNum(i));
            ItemPrefab(holder, "J1_99", "CoinGroup/Coin/10", 7, 15, 1);
            foreach (SpawnPool pool in root.GetComponentsInChildren<SpawnPool>(true))
            {
                foreach (Transform prefab in pool.transform.GetChild(0))
                    pool.prefabs.Add(prefab.gameObject);
            }
            return root;
        }

        static Transform PoolHolder(GameObject root, string name)
        {
            GameObject pool = Part(root.transform, name);
            pool.AddComponent<SpawnPool>().poolName = name;
            return Part(pool.transform, "Prefabs", false).transform;
        }

        /// <summary>A road piece: a trigger tagged Road over its length and a solid ground with its top at y 0.</summary>
        static void RoadPiece(Transform holder, string name, float length)
        {
            GameObject piece = Part(holder, name);
            piece.AddComponent<RoadNode>();
            ColliderBox(Part(piece.transform, "RoadTrigger"), "Road", true, new Vector3(0, 10, length / 2), new Vector3(RoadConst.RoadWidth, 20, length));
            ColliderBox(Part(piece.transform, "Ground"), "Road", false, new Vector3(0, -0.5f, length / 2), new Vector3(RoadConst.RoadWidth, 1, length));
        }

        /// <summary>
        /// An item by GameItemData's UnitEx, "component/NewItemType" (or "CoinGroup/Coin/count"), with
        /// a trigger tagged Item: obstacles stand on the road (they are placed at y 0.8) as wide as
        /// the lanes they cover; child 0 is the model.
        /// </summary>
        static void ItemPrefab(Transform holder, string name, string unitEx, int type, float length, int roadNum)
        {
            string[] ex = unitEx.Split('/');
            GameObject item = Part(holder, name);
            if (ex[0] == "CoinGroup")
            {
                item.AddComponent<CoinGroup>();
                for (int i = 0; i < int.Parse(ex[2]); i++)
                    ItemPrefab(item.transform, "Coin", "CoinProps/Coin", type, 1, 1);
                if (name == "J1_99")
                    FlightCoins(item.transform);
                return;
            }
            Part(item.transform, "Model").AddComponent<Animator>();
            var it = (NewItemBase)item.AddComponent(typeof(GameData).Assembly.GetType(ex[0]));
            it.itemType = (NewItemType)Enum.Parse(typeof(NewItemType), ex[1]);
            if (it is NewItemBaseProps props)
            {
                props.isCanBeAbsorb = it is CoinProps;
                ColliderBox(item, "Item", true, Vector3.zero, Vector3.one);
                return;
            }
            float width = 2 * roadNum - 0.2f;
            if (type == 21 || type == 22)
            {
                HighObstacle(item, type == 21, width, length);
                return;
            }
            if (it is CollapseObstracle)
            {
                AppearTrigger(item.transform, length);
                // The pivot at its foot, and tall enough that, fallen, it lies across the next lane.
                ColliderBox(item, "Item", true, new Vector3(0, 1.5f, 0), new Vector3(width, 3, length));
                return;
            }
            ColliderBox(item, "Item", true, new Vector3(0, 0.3f, 0), new Vector3(width, 2, length));
        }

        static GameObject RunManagers()
        {
            GameObject root = Make("GameManager");
            root.AddComponent<GameData>();
            Part(root.transform, "Roads").AddComponent<RoadCreaterManager>();
            Part(root.transform, "Items").AddComponent<ItemsCreateManager>();
            // The run tutorial's steps, by the guide part 10000 the first run lays: the intro, right
            // past the barrier at 25, left past the one at 39, jump the fence at 53, roll under 67.
            var guide = root.AddComponent<NoviceGuideManager>();
            guide.Guide1Pos = 5;
            guide.Guide2Pos = 20;
            guide.Guide3Pos = 34;
            guide.Guide4Pos = 50;
            guide.Guide5Pos = 63;
            guide.Guide6Pos = 70;
            root.AddComponent<LightsController>();
            root.AddComponent<CurverControl>();
            // The weather follows the runner, so it moves on its own.
            Part(root.transform, "Weather").AddComponent<WeatherManager>();
            return root;
        }

        /// <summary>The follow rig (its main camera by the name the HUD finds it), its target and the intro camera.</summary>
        static GameObject RunCameraRig()
        {
            GameObject root = Make("CameraRig");
            var follower = Part(root.transform, "CameraFollower").AddComponent<CameraFollower>();
            follower.targetTrans = Part(root.transform, "VirtualPlayer").AddComponent<VirtualPlayer>().transform;
            GameObject main = Part(follower.transform, "MainCamera (1)");
            main.tag = "MainCamera";
            main.transform.localPosition = follower.lowPos;
            main.transform.localEulerAngles = follower.lowRotation;
            follower.mainCamera = main.AddComponent<Camera>();
            main.AddComponent<AudioListener>();
            follower.bkgMP = Part(main.transform, "Background").AddComponent<MeshRenderer>().transform;
            GameObject start = Part(root.transform, "StartCamera");
            start.transform.localPosition = new Vector3(0, 3, -42);
            follower.startCamera = start.AddComponent<Camera>();
            return root;
        }

        /// <summary>The runner, back at the intro's start; child 0 is the model the dizzy blink walks.</summary>
        static GameObject Runner()
        {
            GameObject player = Make("Player");
            player.tag = "Player";
            player.transform.position = new Vector3(0, 0, -55);
            player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
            var controller = player.AddComponent<PlayerController>();
            var input = player.AddComponent<PlayerInputController>();
            input.keyInput = true;
            input.touchInput = true;
            player.AddComponent<PlayerColliderHandle>();
            player.AddComponent<PlayerActionRoot>();
            GameObject model = Part(player.transform, "Model");
            model.AddComponent<Animator>().AddBehaviour<PlayerAnimationCallBack>();
            model.AddComponent<PlayerAnimationController>();
            GameObject magnet = Part(player.transform, "MagnetCheck", false);
            var reach = magnet.AddComponent<SphereCollider>();
            reach.radius = 10;    // coins drawn from this far are taken by the magnet before they touch the runner
            reach.isTrigger = true;
            magnet.AddComponent<Rigidbody>().isKinematic = true;
            magnet.AddComponent<NewMagnetCheck>();
            controller.magnetCheckCollider = magnet;
            ItemChecks(player.transform);
            return player;
        }

        /// <summary>The HUD and the run screens; those shown on demand start hidden.</summary>
        static GameObject RunCanvas()
        {
            GameObject canvas = Make("Canvas");
            RunHud(Part(canvas.transform, "GameMainUI"));
            RunScreens(canvas.transform);
            return canvas;
        }

        static void RunHud(GameObject go)
        {
            var hud = go.AddComponent<GameMainUI>();
            hud.m_CoinNum = HudText(go, "CoinNum", "0");
            hud.m_ScoreText = HudText(go, "Score", "0");
            hud.m_ScoreFactorText = HudText(go, "ScoreFactor", "");
            hud.dailyTime = HudText(go, "DailyTime", "");
            hud.pauseObj = Part(go.transform, "PauseButton");
            hud.huodeObj = Part(go.transform, "Huode", false);
            hud.dailyCoinNum = HudText(hud.huodeObj, "DailyCoinNum", "");
            hud.broleBar = PropBar(go, "Brole", out hud.broleImg);
            hud.magnetBar = PropBar(go, "Magnet", out hud.magnetImg);
            hud.planeBar = PropBar(go, "Plane", out hud.planeImg);
            hud.doubleCoinBar = PropBar(go, "DoubleCoin", out hud.doubleCoinImg);
            hud.doubleScoreBar = PropBar(go, "DoubleScore", out hud.doubleScoreImg);
            hud.bigBar = PropBar(go, "Big", out hud.bigImg);
            hud.treasureBox = Part(go.transform, "TreasureBox").transform;
            hud.boxLights = Part(hud.treasureBox, "BoxLights", false).transform;
            hud.boxListTrans = new List<Transform>();
            for (int i = 1; i <= 4; i++)
            {
                Transform slot = Part(hud.treasureBox, "Box" + i).transform;
                Part(slot, "Icon", false).AddComponent<Image>();
                hud.boxListTrans.Add(slot);
            }
        }

        static Text HudText(GameObject parent, string name, string text)
        {
            var label = Part(parent.transform, name).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>A power-up's icon, hidden until it is used, and its time bar inside it.</summary>
        static Image PropBar(GameObject hud, string name, out Image icon)
        {
            icon = Part(hud.transform, name + "Img", false).AddComponent<Image>();
            return Part(icon.transform, name + "Bar").AddComponent<Image>();
        }
    }
}
