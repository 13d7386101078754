// The town scene ("UIScene"): the managers, the map (cameras, one building per BuildingData row, the
// town cat) and the canvas (labels, the task panel, the warnings). Other screens come in with
// their own issues, each from a TownScene.<Feature>.cs called with one line in Town().
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static void Town()
        {
            GameObject scene = Make("SLGScene"), map = Make("Map"), ui = Make("Canvas");
            var slg = scene.AddComponent<SLGController>();
            TownCameras(map.transform, slg);
            TownBuildings(map.transform, slg);
            TownCats(map.transform, slg);
            TownMainScreen(ui.transform, scene, slg);
            TownTaskPanel(ui.transform, slg);
            TownWarnings(ui.transform);
            // Screens of other issues (TownScene.<Feature>.cs).
            TownSettingWindow(ui.transform);
            TownShop(ui.transform);
            TownTB(ui.transform);
            TownCharacterScreen(ui.transform, slg);
            TownDailyMission(ui.transform);
            TownGuide(map.transform, ui.transform, slg);
            ui.SetActive(true);
            map.SetActive(true);
            scene.SetActive(true);
        }

        /// <summary>An object under the parent, active in it unless told otherwise.</summary>
        static GameObject Child(string name, Transform parent, bool active = true)
        {
            GameObject go = Make(name, parent);
            go.SetActive(active);
            return go;
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            Text t = Child(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A hidden panel with its text.</summary>
        static GameObject Panel(string name, Transform parent, out Text text)
        {
            GameObject go = Child(name, parent, false);
            text = Label(name.Replace("Panel", "Text"), go.transform);
            return go;
        }

        /// <summary>The orthographic main camera with its pan, zoom and clamp between the map's
        /// corner pivots; the build and character cameras start off.</summary>
        static void TownCameras(Transform map, SLGController slg)
        {
            Transform leftBottom = Child("LeftBottomPivot", map).transform, rightTop = Child("RightTopPivot", map).transform;
            leftBottom.position = new Vector3(-10f, -24f, 0f);
            rightTop.position = new Vector3(10f, 24f, 0f);
            GameObject go = Child("Main Camera", map);
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0f, 0f, -10f);
            Camera cam = go.AddComponent<Camera>();
            cam.orthographic = true;
            go.AddComponent<SLGSceneCameraController>();
            var clamp = go.AddComponent<SLGCameraController>();
            clamp.leftButtomPivot = leftBottom;
            clamp.rightTopPivot = rightTop;
            var move = go.AddComponent<SLGCameraMove>();
            move.Camera = cam;
            move.leftButtomPivot = leftBottom;
            move.rightTopPivot = rightTop;
            // The clamp as saved with the scene: the pivots less the view at the start zoom (9.6).
            move.widthClamp = new Vector2(-4.6f, 4.6f);
            move.heightClamp = new Vector2(-14.4f, 14.4f);
            go.AddComponent<SLGCameraZoom>().Camera = cam;
            slg.MainCamere = cam;
            slg.taskCamera = Child("TaskCamera", map).AddComponent<Camera>();
            slg.characterCamera = Child("CharacterCamera", map).AddComponent<Camera>();
            slg.taskCamera.enabled = slg.characterCamera.enabled = false;
        }

        /// <summary>Four areas of three buildings up the map. Each building shows one look per level
        /// 0..4 (its AnimObjectShow step per level: the start and one per task).</summary>
        static void TownBuildings(Transform map, SLGController slg)
        {
            slg.shows = new List<AnimObjectShow>();
            for (int id = 1; id <= BuildingData.Instance.GetDataRow(); id++)
            {
                GameObject go = Child("Building" + id, map);
                go.tag = "SLGBuilding";
                go.transform.position = new Vector3(-2.5f + 2.5f * ((id - 1) % 3), -12f + 8f * ((id - 1) / 3), 0f);
                go.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
                var show = go.AddComponent<AnimObjectShow>();
                show.tempNavPoint = Child("NavPoint", go.transform).transform;
                show.tempNavPoint.localPosition = new Vector3(0f, -2f, 0f);
                GameObject[] looks = Enumerable.Range(0, 5).Select(l => Child("Lv" + l, go.transform, l == 0)).ToArray();
                show.levelUpEvents = looks.Select(look => new ShowHideObjects
                {
                    name = look.name,
                    pivot = go.transform,
                    showObjects = new List<GameObject> { look },
                    hideObjects = looks.Where(other => other != look).ToList()
                }).ToList();
                var building = go.AddComponent<BaseSLGBuilding>();
                building.id = id;
                building.anim = go.AddComponent<Animator>();
                building.anim.enabled = false;
                building.SetTempNavPoint();
                slg.shows.Add(show);
            }
        }

        /// <summary>A cat model: its suit parts (CharacterData's ShowFbx names) and SuitChange.</summary>
        static GameObject CatModel(string name, Transform parent)
        {
            GameObject cat = Child(name, parent);
            CharacterData data = CharacterData.Instance;
            foreach (string part in Enumerable.Range(1, data.GetDataRow()).SelectMany(r => data.GetFbxList(r).Split('，')).Distinct())
                Child(part, cat.transform);
            cat.AddComponent<SuitChange>();
            return cat;
        }

        /// <summary>The town cat walking between buildings, with its speech cloud, and the cat the
        /// character screen shows.</summary>
        static void TownCats(Transform map, SLGController slg)
        {
            GameObject cat = CatModel("Cat", map);
            cat.transform.position = slg.shows[0].tempNavPoint.position;
            cat.AddComponent<Animator>();
            cat.AddComponent<SLGRoleController>().moveSpeed = 2f;
            GameObject canvas = Child("WorldSpaceCanvas", cat.transform);
            var cloud = canvas.AddComponent<RoleCloudController>();
            cloud.player = cat;
            cloud.cloudParent = Child("Cloud", canvas.transform, false);
            cloud.cloudText = Label("CloudText", cloud.cloudParent.transform);
            slg.cat = cat;
            slg.ChooseRoleJiafeiSuitChange = CatModel("ChooseRoleJiafei", map).GetComponent<SuitChange>();
            slg.levelupEffect = Child("LevelUpEffect", map, false);
            var mask = Child("BgMask", map).AddComponent<BgMaskManager>();
            for (int i = 1; i <= 4; i++)
            {
                mask.lieWenList.Add(Child("LieWen" + i, mask.transform));
                mask.zheZhaoList.Add(Child("ZheZhao" + i, mask.transform));
            }
        }

        /// <summary>The labels and bars of the main screen, the scene manager and its loading screen.</summary>
        static void TownMainScreen(Transform ui, GameObject scene, SLGController slg)
        {
            Transform top = Child("TopBar", ui).transform;
            slg.commonCoinText = Label("CoinText", top);
            slg.commonDaibiText = Label("DaiBiText", top);
            slg.GemUp = Child("GemUp", ui);
            slg.CommonUp = Child("CommonUp", ui, false);
            slg.ScoreUp = Child("ScoreUp", ui);
            slg.Downs = Child("Downs", ui);
            GameObject jifen = Child("jifen", slg.ScoreUp.transform);
            jifen.AddComponent<Animator>();
            var manager = scene.AddComponent<JiaFeiSceneManager>();
            manager.ScoreText = Label("ScoreFactorText", jifen.transform);
            GameObject loading = Child("LoadingUI", ui, false);
            manager.loadingUI = loading.AddComponent<LoadingUI>();
            manager.loadingUI.progressText = Label("ProgressText", loading.transform);
            var score = Child("Score", ui).AddComponent<Score>();
            score.ScoreT = Label("BestScoreText", slg.GemUp.transform);
            score.TiShi = Child("MaterialHint", slg.Downs.transform, false);
            Label("MaterialHintText", score.TiShi.transform, "可强化");
        }

        /// <summary>The build panel with its slots' parent; the slot prefab is kept off the scene.</summary>
        static void TownTaskPanel(Transform ui, SLGController slg)
        {
            var tasks = Child("TaskController", ui).AddComponent<TaskController>();
            tasks.showObj = Child("TaskPanel", tasks.transform, false);
            tasks.progressTitle = Label("ProgressTitle", tasks.showObj.transform);
            tasks.upSlot = Child("Slots", tasks.showObj.transform).transform;
            tasks.XianShi = Child("UpgradeHint", slg.Downs.transform, false);
            Label("UpgradeHintText", tasks.XianShi.transform, "可升级");
            GameObject slotPrefab = Child("TaskSlot", Make("Prefabs").transform);
            var slot = slotPrefab.AddComponent<TaskSlotController>();
            slotPrefab.AddComponent<SlotName>();
            slot.icon = new Image[4];
            slot.icon1 = new Image[4];
            slot.ok = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                slot.icon[i] = Child("Icon" + (i + 1), slot.transform).AddComponent<Image>();
                slot.icon1[i] = Child("Flag" + (i + 1), slot.transform, false).AddComponent<Image>();
                slot.ok[i] = Child("Ok" + (i + 1), slot.transform, false);
            }
            slot.Need = Child("Need", slot.transform);
            slot.NeedCoin = Label("NeedCoin", slot.Need.transform);
            slot.NeedJewel = Label("NeedJewel", slot.Need.transform);
            slot.needCoin = Child("CoinIcon", slot.Need.transform);
            slot.needJewel = Child("JewelIcon", slot.Need.transform);
            slot.StockJewel = Label("StockJewel", slot.transform);
            slot.Ok = Child("Done", slot.transform, false);
            slot.BG = Child("DoneBG", slot.transform, false);
            tasks.taskSlotPrefab = slotPrefab;
        }

        /// <summary>Names each task slot by its place in the panel (TaskSlot1..3), so the start's
        /// click can reach each one.</summary>
        sealed class SlotName : MonoBehaviour
        {
            void Awake()
            {
                name = "TaskSlot" + (transform.GetSiblingIndex() + 1);
            }
        }

        /// <summary>The four warning panels with their texts and buttons.</summary>
        static void TownWarnings(Transform ui)
        {
            var w = Child("Warnings", ui).AddComponent<SLGWarningController>();
            w.popUpWarningPanel = Panel("PopUpWarningPanel", w.transform, out w.popUpWarningText);
            w.confirmButton = Child("ConfirmButton", w.popUpWarningPanel.transform).AddComponent<Button>();
            w.wordsWarningPanel = Panel("WordsWarningPanel", w.transform, out w.wordsWarningText);
            w.wordsWarningPanel.AddComponent<WordsWarning>();
            w.ObtainWarningPanel = Panel("ObtainWarningPanel", w.transform, out w.obtainWarningText);
            w.ObtainButton = Child("ObtainButton", w.ObtainWarningPanel.transform).AddComponent<Button>();
            w.TiShi = Child("JewelTip", w.ObtainWarningPanel.transform, false);
            w.DaiBiWarningPanel = Panel("DaiBiWarningPanel", w.transform, out w.DaiText);
            w.DaiBiButton = Child("DaiBiButton", w.DaiBiWarningPanel.transform).AddComponent<Button>();
            w.NumDai = Label("NumDai", w.DaiBiWarningPanel.transform);
            w.CoinTishi = Child("CoinTip", w.DaiBiWarningPanel.transform, false);
            foreach (GameObject popUp in new[] { w.popUpWarningPanel, w.ObtainWarningPanel, w.DaiBiWarningPanel })
            {
                popUp.AddComponent<Animator>();
                ClipEnd(popUp.AddComponent<PopScrip>(), "PopUpWarningPanel_3", "PopButton");
            }
        }

        /// <summary>Joins a clip's animation event as the scene's clip holds it: when the clip plays on
        /// the receiver's animator, the receiver's method runs at the clip's end.</summary>
        static void ClipEnd(MonoBehaviour receiver, string clip, string method)
        {
            ClipEndEvent e = receiver.GetComponent<Animator>().AddBehaviour<ClipEndEvent>();
            (e.receiver, e.clip, e.method) = (receiver, clip, method);
        }

        sealed class ClipEndEvent : StateMachineBehaviour
        {
            public MonoBehaviour receiver;
            public string clip, method;

            public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            {
                if (stateInfo.IsName(clip))
                    receiver.Invoke(method, stateInfo.length);
            }
        }
    }
}
