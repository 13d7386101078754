// Editor and debug tools, called as the inspector or a debug button would call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Calls editor and debug methods directly, as the inspector or a debug button would, on small
    /// object trees built with Obj. It then checks the objects, materials, files and statics those
    /// methods change. Hold presses a key once per frame through Engine.Step. OnDataFile copies a
    /// csv table under Resources/NewData and writes it back in a finally, so table edits do not
    /// outlast the test. The gravity test also restores the three PlayerController statics it edits
    /// in a finally.
    /// </summary>
    public class EditorToolTests : GameTest
    {
        static GameObject Obj(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            // worldPositionStays false keeps the child's local transform as created instead of
            // adjusting it to keep its world place.
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            return go;
        }

        static void Hold(KeyCode key, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                // The key is pressed again before every frame, so frames is the number of steps
                // run with the key down.
                Input.PressKey(key);
                Engine.Step();
            }
        }

        /// <summary>Runs an edit on a data file and puts the file back afterwards.</summary>
        static void OnDataFile(string table, Action<string> edit)
        {
            string path = Path.Combine(Application.dataPath, "Resources", "NewData", table + ".csv");
            string saved = File.ReadAllText(path);
            try
            {
                edit(path);
            }
            finally
            {
                // Runs even when the edit or an assert throws, so the table always gets its text
                // back.
                File.WriteAllText(path, saved);
            }
        }

        [Fact]
        public void AnimObjectShowStepsForwardAndBack()
        {
            GameObject a = Obj("a"), b = Obj("b");
            var show = Obj("House").AddComponent<AnimObjectShow>();
            show.levelUpEvents = new List<ShowHideObjects> { new ShowHideObjects { hideObjects = new List<GameObject> { a }, showObjects = new List<GameObject> { b } } };
            b.SetActive(false);
            // TestOneByOne plays levelUpEvents[testId] forward, hiding a, showing b and moving
            // testId to 1. ReTestOneByOne undoes the same event and moves testId back to 0.
            show.TestOneByOne();
            Assert.True(!a.activeSelf && b.activeSelf && show.testId == 1);
            show.ReTestOneByOne();
            Assert.True(a.activeSelf && !b.activeSelf && show.testId == 0);
        }

        [Fact]
        public void DataButtonsWriteTheirTables()
        {
            OnDataFile("BuildingData", path =>
            {
                var building = Obj("Cafe").AddComponent<BaseSLGBuilding>();
                building.id = 2;
                // Row 3 is read before the save, so the check can show that SaveData rewrites only
                // the row of building id 2, row 2, and leaves its neighbour unchanged.
                string row3 = File.ReadAllText(path).Split('\r')[3].Trim();
                building.SaveData();
                string[] rows = File.ReadAllText(path).Split('\r');
                // The written row holds the id, the object's name, and three semicolon-separated
                // texts made from that name.
                Assert.Equal("2,Cafe,这是Cafe的1;这是Cafe的2;这是Cafe的3", rows[2]);
                Assert.Equal(row3, rows[3]);
                // The table is reloaded so GetBuilding sees the saved name.
                BuildingData.Instance.RefreshData();
                Assert.Equal("Cafe", BuildingData.Instance.GetBuilding(2).name);
            });
            // The editor writes Assets/Resources/... from the project folder, whose Assets is the data path.
            string project = Directory.CreateTempSubdirectory().FullName, cwd = Environment.CurrentDirectory;
            // The symbolic link makes the relative Assets path resolve to the data path while the
            // working directory is the temporary project.
            Directory.CreateSymbolicLink(Path.Combine(project, "Assets"), Application.dataPath);
            Environment.CurrentDirectory = project;
            OnDataFile("GameItemEditorData", path =>
            {
                GameItemEditorData data = GameItemEditorData.Instance;
                data.Refresh();
                // The first call adds key 1 and the second adds key 2. GetContent then reads each
                // back by its integer key.
                data.AddOrModifyLine("1", "1;2");
                data.AddOrModifyLine("2", "3;4");
                Assert.Equal("1;2", data.GetContent(1));
                Assert.Equal("3;4", data.GetContent(2));
            });
            // The working directory goes back before the temporary project folder is deleted.
            Environment.CurrentDirectory = cwd;
            Directory.Delete(project, true);
        }

        [Fact]
        public void SuitChangeButtonsDressTheCatAndSetMaterials()
        {
            GameObject cat = Obj("Cat");
            GameObject body = Obj("J_Body", cat), head = Obj("J_Head", cat), hat = Obj("Hat_Sheriff", cat), bip = Obj("Bip001", cat);
            var suit = cat.AddComponent<SuitChange>();
            hat.SetActive(true);
            // SetAsNotSeen hides the body and the hat, even though the hat was active, and keeps
            // Bip001 shown.
            suit.SetAsNotSeen();
            Assert.True(!body.activeSelf && !hat.activeSelf && bip.activeSelf);
            // SetAsDefault shows the body and head again but leaves the hat hidden.
            suit.SetAsDefault();
            Assert.True(body.activeSelf && head.activeSelf && !hat.activeSelf);
            var bodyMesh = body.AddComponent<SkinnedMeshRenderer>();
            var headMesh = head.AddComponent<SkinnedMeshRenderer>();
            suit.runMaterialList = new List<Material> { new Material(), new Material() };
            suit.uiMaterialList = new List<Material> { new Material(), new Material() };
            // Each list gives index 0 to J_Body and index 1 to J_Head, as the two checks show.
            suit.SetRunJiafeiMatirial();
            Assert.True(bodyMesh.sharedMaterial == suit.runMaterialList[0] && headMesh.sharedMaterial == suit.runMaterialList[1]);
            suit.SetUIJiafeiMatirial();
            Assert.True(bodyMesh.sharedMaterial == suit.uiMaterialList[0] && headMesh.sharedMaterial == suit.uiMaterialList[1]);
        }

        [Fact]
        public void CloudsRoadsAndOffsetsFollowTheirButtons()
        {
            var spawner = Obj("Clouds").AddComponent<CloudSpawner>();
            spawner.mask.size = new Vector2(40, 30);
            spawner.cloudPrefabs = new[] { Obj("CloudA"), Obj("CloudB") };
            spawner.sizeRange = new Vector2(1, 2);
            spawner.maxCount = 5;
            spawner.Spawn();
            // After two calls there are still maxCount clouds, 5, not 10.
            spawner.Spawn();
            Assert.Equal(5, spawner.cloudParent.childCount);
            foreach (Transform cloud in spawner.cloudParent)
            {
                Vector3 p = cloud.position;
                // Each cloud must land within x -25 to 25 and y -15 to 5, with a scale inside
                // sizeRange.
                Assert.True(p.x >= -25 && p.x <= 25 && p.y >= -15 && p.y <= 5 && cloud.localScale.x >= 1 && cloud.localScale.x <= 2);
            }

            GameObject roads = Obj("Roads");
            // The object is inactive, so Unity does not call the manager's Awake. SetArray is
            // called by hand instead.
            roads.SetActive(false);
            var manager = roads.AddComponent<RoadManager>();
            Obj("p0", roads);
            Obj("p1", roads);
            manager.mapArray = null;
            // From null, SetArray builds one row and column per child: 2 by 2 here.
            manager.SetArray();
            manager.mapArray[0, 1] = true;
            Obj("p2", roads);
            // After a third child, the array grows to 3 by 3 and keeps the link 0 to 1 set by
            // hand. The new entries are false.
            manager.SetArray();
            Assert.True(manager.mapArray.GetLength(0) == 3 && manager.mapArray[0, 1] && !manager.mapArray[2, 0]);
            // Point 0's only link is to 1, so the list holds just 1.
            Assert.Equal(new List<int> { 1 }, manager.GetNearPoint(0, -1));

            var repair = Obj("Sprite").AddComponent<SpriteOffsetRepair>();
            repair.offset = new Vector3(0.5f, -1, 0);
            repair.Move();
            repair.Move();
            // Each Move adds the offset once, so two calls from the origin give (1, -2, 0).
            Assert.Equal(new Vector3(1, -2, 0), repair.transform.position);
        }

        [Fact]
        public void SwitchPutsThePreparedModelInPlace()
        {
            GameObject town = Obj("Town"), original = Obj("Cat", town), target = Obj("NewCat", town);
            original.transform.localPosition = new Vector3(3, 4, 0);
            Obj("WorldSpaceCanvas", original);
            Obj("Sphere001", Obj("Bip001", target));
            target.AddComponent<Animator>();
            GameObject body = Obj("J_Body", target), hatHolder = Obj("XH_Hat", target), hat = Obj("XH_HatMesh", hatHolder);
            foreach (GameObject g in new[] { body, hatHolder, hat })
                g.AddComponent<SkinnedMeshRenderer>();
            GameObject pairOld = Obj("Cat2", town), pairNew = Obj("NewCat2");
            pairNew.AddComponent<Animator>();
            GameObject slg = Obj("SLG");
            slg.SetActive(false);
            var test = Obj("Tools").AddComponent<global::Test>();
            test.original = original;
            test.target = target;
            test.slgController = slg.AddComponent<SLGController>();
            test.ccoriginalJiafeimao = new List<GameObject> { pairOld };
            test.cctargetJiafeimao = new List<GameObject> { pairNew };
            // Switch is private, so it is called through reflection.
            typeof(global::Test).GetMethod("Switch", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(test, null);
            Assert.Same(target, test.slgController.cat);
            // The new model takes the old one's local position, (3, 4, 0).
            Assert.Equal(new Vector3(3, 4, 0), target.transform.localPosition);
            // The world-space canvas moves from the old model to the new one.
            Assert.True(original.transform.Find("WorldSpaceCanvas") == null && target.transform.Find("WorldSpaceCanvas") != null);
            // Bip001 is shown and J_Body hidden, and the hat mesh is lifted out of XH_Hat to sit
            // directly under the model.
            Assert.True(target.transform.Find("Bip001").gameObject.activeSelf && !body.activeSelf && hat.transform.parent == target.transform);
            Assert.True(body.GetComponent<SkinnedMeshRenderer>().sharedMaterial == test.mao && hat.GetComponent<SkinnedMeshRenderer>().sharedMaterial == test.xiha);
            Assert.Equal(LayerMask.NameToLayer("PlayerLayer"), body.layer);
            // Switch also adds an SLGRoleController with moveSpeed 2 and a SuitChange.
            Assert.Equal(2, target.GetComponent<SLGRoleController>().moveSpeed);
            Assert.NotNull(target.GetComponent<SuitChange>());
            Assert.NotNull(test.animController);
            Assert.Same(test.animController, target.GetComponent<Animator>().runtimeAnimatorController);
            // The same animator controller goes to the new model and to the paired model in
            // cctargetJiafeimao.
            Assert.Same(test.animController, pairNew.GetComponent<Animator>().runtimeAnimatorController);
        }

        [Fact]
        public void TestToolsRemoveCoinRigidbodiesAndUnusedProps()
        {
            GameObject root = Obj("Coins");
            var tools = root.AddComponent<TestTools>();
            GameObject group = Obj("Group", root);
            Rigidbody coin = Obj("Coin", group).AddComponent<Rigidbody>();
            Rigidbody inner = Obj("Inner", coin.gameObject).AddComponent<Rigidbody>();
            // Rigidbodies are removed at every depth: the one under Group and the one nested under
            // Coin. Unity's == null then reports both as destroyed.
            tools.RemoveRigidbody();
            Assert.True(coin == null && inner == null);
            Obj("Part0", group);
            Obj("Part1", group);
            GameObject unused = Obj("Unused", group);
            unused.SetActive(false);
            tools.RemoveUnUsedProps();
            // Only the inactive child is destroyed, leaving Coin, Part0 and Part1 under Group.
            Assert.True(unused == null && group.transform.childCount == 3);
        }

        [Fact]
        public void GravityPanelShowsEditsAndResumes()
        {
            // The three statics are kept so the finally can restore them after the test has
            // overwritten them.
            float g1 = PlayerController.ACCELERATION_Y_GRAVITY, g2 = PlayerController.ACCELERATION_Y_GRAVITY2, h = PlayerController.HEIGHT_SCALE_CHANGE_GRAVITY;
            try
            {
                var player = Obj("Player").AddComponent<PlayerController>();
                player.enabled = false;
                var panel = Obj("Fenmetro").AddComponent<FenmetroTest>();
                // One frame lets the panel start up. Its window starts hidden.
                Engine.Step();
                Assert.False(panel.objWin.activeSelf);
                // the show button: pause and open, with the fields filled
                panel.Invoke_show();
                panel.ShowWinUI();
                Assert.True(panel.objWin.activeSelf && MonoSingletonBase<GameData>.Instance.pauseRun && player.animationController.anim.speed == 0);
                // The three fields are filled with the current values, in the order G1, G2, height
                // scale.
                Assert.Equal(g1.ToString() + g2 + h, panel.fieldG1.text + panel.fieldG2.text + panel.fieldHScale.text);
                panel.fieldG1.text = "60";
                panel.fieldG2.text = "20";
                panel.fieldHScale.text = "0.25";
                // Yes applies the three fields to the statics, closes the window, unpauses the run
                // and sets the animation speed back to 1.
                panel.Invoke_yes();
                Assert.True(!panel.objWin.activeSelf && !MonoSingletonBase<GameData>.Instance.pauseRun && player.animationController.anim.speed == 1);
                Assert.True(PlayerController.ACCELERATION_Y_GRAVITY == 60 && PlayerController.ACCELERATION_Y_GRAVITY2 == 20 && PlayerController.HEIGHT_SCALE_CHANGE_GRAVITY == 0.25f);
                panel.Invoke_show();
                panel.fieldG1.text = "1";
                // No closes and resumes the same way but applies nothing, so G1 stays 60 rather
                // than 1.
                panel.Invoke_no();
                Assert.True(!panel.objWin.activeSelf && !MonoSingletonBase<GameData>.Instance.pauseRun && player.animationController.anim.speed == 1);
                Assert.Equal(60, PlayerController.ACCELERATION_Y_GRAVITY);
            }
            finally
            {
                PlayerController.ACCELERATION_Y_GRAVITY = g1;
                PlayerController.ACCELERATION_Y_GRAVITY2 = g2;
                PlayerController.HEIGHT_SCALE_CHANGE_GRAVITY = h;
            }
        }

        [Fact]
        public void MaterialFactoryCachesOneMaterialPerShader()
        {
            var factory = new MaterialFactory();
            Material bloom = factory.Get("Hidden/Post FX/Bloom");
            // The material is named from the shader and marked DontSave.
            Assert.True(bloom.name == "PostFX - Bloom" && bloom.shader.name == "Hidden/Post FX/Bloom" && bloom.hideFlags == HideFlags.DontSave);
            // A second Get with the same shader returns the cached material.
            Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
            Material fog = factory.Get("Hidden/Post FX/Fog");
            Assert.NotSame(bloom, fog);
            factory.Dispose();
            // Dispose destroys every cached material, so a later Get builds a new one.
            Assert.True(bloom == null && fog == null);
            Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
        }

        [Fact]
        public void WheelSpinsWithTheArrowKeys()
        {
            GameObject wheel = Obj("Wheel");
            // The object stays inactive until acceleration and the renderer are set, so the
            // controller starts with them in place.
            wheel.SetActive(false);
            var body = wheel.AddComponent<Rigidbody>();
            var controller = wheel.AddComponent<ExampleWheelController>();
            controller.acceleration = 30;
            controller.motionVectorRenderer = wheel.AddComponent<MeshRenderer>();
            wheel.SetActive(true);
            Func<float> motion = () => controller.motionVectorRenderer.material.GetFloat("_MotionAmount");
            Hold(KeyCode.UpArrow, 10);
            // Ten frames with the up arrow give -10 on x, one unit per frame.
            Assert.Equal(-10, body.angularVelocity.x, 3);
            Assert.Equal(0.1f, motion(), 3);
            Hold(KeyCode.DownArrow, 20);
            // The motion amount has the opposite sign to the velocity and a hundredth of its size:
            // -10 gives 0.1. After 20 frames down the velocity is +10, giving -0.1.
            Assert.Equal(-0.1f, motion(), 3);
            Hold(KeyCode.DownArrow, 200);
            // 200 more frames would reach 210, but the velocity stops at 100. The motion amount
            // stops at -0.25, not -1.
            Assert.Equal(100, body.angularVelocity.x, 3);
            Assert.Equal(-0.25f, motion(), 3);
        }
    }
}
