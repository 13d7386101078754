// The town (issue 4): the town scene the start builds, its jobs, and the rules of the DaiBi
// conversion and of the unlocked area.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TownTests : GameTest
    {
        /// <summary>
        /// Read on each use, so a Reset inside a test reaches the new instance.
        /// </summary>
        static NewPlayerData Save => NewPlayerData.Instance;

        /// <summary>Into the town with these levels saved for buildings 1, 2, ...</summary>
        static void Town(params int[] levels)
        {
            for (int i = 0; i < levels.Length; i++)
                Save.SetBuildLevel(i + 1, levels[i]);
            Start();
            Wait(3);
        }

        static Transform Building(int id)
        {
            // shows is indexed from 0, building ids from 1.
            return SLGController.Instance.shows[id - 1].transform;
        }

        /// <summary>The level whose look the building shows.</summary>
        static int Shown(int id)
        {
            // Single throws unless exactly one of the children Lv0 to Lv4 is active.
            return Enumerable.Range(0, 5).Single(l => Building(id).Find("Lv" + l).gameObject.activeSelf);
        }

        static void Tap(int id)
        {
            // The building's world position is turned into a screen pixel through the main camera
            // and tapped there.
            Vector3 p = Camera.main.WorldToScreenPoint(Building(id).position);
            Player.Program.Tap(p.x, p.y);
        }

        /// <summary>The upgrade button of the slot whose last finished task row is given.</summary>
        static void Upgrade(int lastRow = 0)
        {
            // Rows run (building − 1) × 4 + level, so 0 is building 1 at level 0, 3 is building 1
            // at level 3, and 4 is building 2 at level 0; Single needs exactly one matching slot.
            Object.FindObjectsOfType<TaskSlotController>().Single(s => s.myTaskID == lastRow).NoTimeConstructButtonOnClick(0);
        }

        static void OpenTasks()
        {
            Player.Program.Run("click SLGController.Button_OpenTaskWindow");
            Wait(0.5f);
        }

        [Fact]
        public void TownOpensWithTheSavedLevelsAndTheLabelsFollowTheAmounts()
        {
            Save.SetCoinNum(1234);
            Town(2, 0, 4);
            Assert.Equal((2, 0, 4), (Shown(1), Shown(2), Shown(3)));
            SLGController town = SLGController.Instance;
            // The score text 7 is 1 + 2 + 0 + 4.
            Assert.Equal(("1234", "100", "7"), (town.commonCoinText.text, town.commonDaibiText.text, JiaFeiSceneManager.Instance.ScoreText.text));
            Save.SetCoinNum(50);
            Save.SetDaiBiNum(7);
            Assert.Equal(("50", "7"), (town.commonCoinText.text, town.commonDaibiText.text));
            town.gameObject.SetActive(false);
            // After the town is deactivated and reactivated, the labels must still follow the
            // amounts.
            town.gameObject.SetActive(true);
            Save.SetCoinNum(60);
            Save.SetDaiBiNum(8);
            Assert.Equal(("60", "8"), (town.commonCoinText.text, town.commonDaibiText.text));
        }

        [Fact]
        public void ClosestPointIsTheNearNavPointElseTheBuildingItself()
        {
            Town();
            var b = Building(2).GetComponent<BaseSLGBuilding>();
            Assert.Equal(0f, Vector2.Distance(Building(2).Find("NavPoint").position, b.GetClosestPoint(Building(2).position)), 3);
            // The near point snaps to the NavPoint within three decimals; a point far above falls
            // back to the building's own position.
            Assert.Equal(0f, Vector2.Distance(Building(2).position, b.GetClosestPoint(new Vector3(0f, 500f, 0f))), 3);
        }

        [Fact]
        public void TapPlaysTheClickEffectAndTheCatWalksThereToSayALineIgnoringTapsOnTheWay()
        {
            Town();
            Tap(2);
            Assert.True(Building(2).GetComponent<BaseSLGBuilding>().anim.enabled);
            Assert.True(SLGRoleController.instance.isMoving);
            Tap(3);
            // The second tap, made while the cat is still walking, does not start building 3's
            // effect.
            Assert.False(Building(3).GetComponent<BaseSLGBuilding>().anim.enabled);
            Wait(1.5f);
            Assert.False(SLGRoleController.instance.isMoving);
            // The cat stops at building 2's NavPoint within two decimals.
            Assert.Equal(0f, Vector2.Distance(SLGRoleController.instance.transform.position, Building(2).Find("NavPoint").position), 2);
            Assert.True(RoleCloudController.instance.cloudParent.activeSelf);
            Assert.Contains(RoleCloudController.instance.cloudText.text, BuildingData.Instance.GetBuilding(2).words);
        }

        [Fact]
        public void UpgradeTakesThePriceRaisesTheLevelAndScoreAndRecordsTheTask()
        {
            Town();
            OpenTasks();
            TaskController tasks = TaskController.Instance;
            Assert.True(tasks.showObj.activeSelf && SLGController.Instance.taskCamera.enabled);
            Assert.Equal(3, tasks.upSlot.childCount);
            Assert.Equal(Building(1).position.x, Camera.main.transform.position.x, 2);
            Upgrade();
            // Upgrading building 1 from level 0 takes 100 of the starting 2000 coins, leaves
            // jewels at 100, and raises the factor to 2.
            Assert.Equal((1900, 100, 1, 2), (Save.GetCoinNum(), Save.GetJewelNum(), Save.GetBuildLevelById(1), Save.GetScoreFactor()));
            Assert.False(tasks.showObj.activeSelf);
            Wait(3);
            Assert.Equal(1, Shown(1));
            Assert.Equal("2", JiaFeiSceneManager.Instance.ScoreText.text);
            // The window is hidden for the build, the new look shows after 3 s, and the window is
            // back after 4 s more, with the next price at 200.
            Wait(4);
            Assert.True(tasks.showObj.activeSelf);
            Assert.Equal("200", tasks.upSlot.GetChild(0).GetComponent<TaskSlotController>().NeedCoin.text);
            // A second instance, separate from the singleton, must already report level 1,
            // finished task 1 and progress 25.
            var saved = new NewPlayerData();
            Assert.Equal((1, 1, 25), (saved.GetBuildLevelById(1), saved.GetFinishedTasks().Single(), saved.GetCurrentProgress()));
        }

        [Fact]
        public void UpgradingAnotherBuildingOfTheAreaFirstStillShowsThreeSlots()
        {
            Town();
            OpenTasks();
            // Row 4 is building 2 at level 0, upgraded before building 1 has finished its area.
            Upgrade(4);
            Wait(7);
            Assert.True(TaskController.Instance.showObj.activeSelf);
            Assert.Equal(3, TaskController.Instance.upSlot.childCount);
        }

        [Fact]
        public void ShortCoinsOfferDaiBiAtTwentyCoinsEach()
        {
            Save.SetCoinNum(50);
            Town();
            OpenTasks();
            Upgrade();
            SLGWarningController w = SLGWarningController.instance;
            Assert.True(w.DaiBiWarningPanel.activeSelf);
            // 50 coins against a price of 100 is 50 short; at 20 coins each that is 2.5, shown as
            // 3 DaiBi, and the level stays 0.
            Assert.Equal(("缺少 50", "3", 0), (w.DaiText.text, w.NumDai.text, Save.GetBuildLevelById(1)));
            w.DaiBiButton.onClick.Invoke();
            // Confirming converts 3 DaiBi: coins 50 + 60 = 110 and DaiBi 100 − 3 = 97.
            Assert.Equal((110, 97), (Save.GetCoinNum(), Save.GetDaiBiNum()));
            Assert.False(w.DaiBiWarningPanel.activeSelf);
        }

        [Fact]
        public void ShortJewelsOpenTheObtainWarningAndAllBuiltShowsComingSoon()
        {
            Save.SetJewelNum(0);
            Town(3);
            OpenTasks();
            Upgrade(3);
            SLGWarningController w = SLGWarningController.instance;
            Assert.True(w.ObtainWarningPanel.activeSelf);
            // Building 1 at level 3 is short 5 jewels with none held, and stays at level 3.
            Assert.Equal(("缺少 5", 3), (w.obtainWarningText.text, Save.GetBuildLevelById(1)));
            Reset();
            Town(Enumerable.Repeat(4, 12).ToArray());
            OpenTasks();
            Assert.False(TaskController.Instance.showObj.activeSelf);
            // With all twelve buildings at level 4 the task window stays shut and the pop-up
            // warning opens instead.
            Assert.True(SLGWarningController.instance.popUpWarningPanel.activeSelf);
            Assert.Equal("敬请期待", SLGWarningController.instance.popUpWarningText.text);
        }

        [Theory]
        [InlineData(6, 25, 1002, "恭喜获得西部警长")]
        [InlineData(9, 37, 1003, "恭喜获得丛林探险家")]
        [InlineData(12, 49, 1005, "恭喜获得木乃伊")]
        public void ScoreFactorMilestonesGiveCharacters(int building, int factor, int character, string message)
        {
            Save.SetCoinNum(10000);
            // Earlier buildings at level 4 and the milestone building at 3; row building × 4 − 1
            // is its last step, and finishing it gives 1 + building × 4, for example 1 + 6 × 4 =
            // 25.
            Town(Enumerable.Range(1, building).Select(b => b < building ? 4 : 3).ToArray());
            OpenTasks();
            Upgrade(building * 4 - 1);
            Wait(7);
            Assert.Equal(factor, Save.GetScoreFactor());
            Assert.Contains(Save.GetHadCharacters(), c => c.characterId == character);
            Assert.True(SLGWarningController.instance.wordsWarningPanel.activeSelf);
            Assert.Equal(message, SLGWarningController.instance.wordsWarningText.text);
        }

        [Fact]
        public void EachWarningOpensItsPanelWithTheTextAndItsButtonRunsTheCallback()
        {
            Town();
            SLGWarningController w = SLGWarningController.instance;
            int calls = 0;
            foreach (var (type, panel, text, button) in new[]
            {
                (WarningType.PopUp, w.popUpWarningPanel, w.popUpWarningText, w.confirmButton),
                (WarningType.CallBack, w.popUpWarningPanel, w.popUpWarningText, w.confirmButton),
                (WarningType.obtain, w.ObtainWarningPanel, w.obtainWarningText, w.ObtainButton),
                (WarningType.DaiBiPop, w.DaiBiWarningPanel, w.DaiText, w.DaiBiButton),
                (WarningType.Words, w.wordsWarningPanel, w.wordsWarningText, null),
            })
            {
                panel.SetActive(false);
                w.OpenWarningPanel(type, type.ToString(), () => calls++);
                Assert.True(panel.activeSelf);
                Assert.Equal(type.ToString(), text.text);
                button?.onClick.Invoke();
            }
            Assert.Equal(4, calls);
            w.OpenWarningPanel(WarningType.DaiBiPop, "again", () => calls += 10);
            w.DaiBiButton.onClick.Invoke();
            // A second DaiBiPop replaces the earlier callback, so the count goes 4 + 10 = 14 and
            // not 15.
            Assert.Equal(14, calls);
            Player.Program.Run("click WordsWarning.TempCallBack");
            Assert.False(w.wordsWarningPanel.activeSelf);
        }

        [Fact]
        public void CameraPansWithinThePivotsAndZoomsAndMovesForABuild()
        {
            Town();
            Transform cam = Camera.main.transform;
            float x = cam.position.x;
            Player.Program.Swipe("left");
            // One left swipe moves the camera 3.6 to the right.
            Assert.Equal(x + 3.6f, cam.position.x, 2);
            Player.Program.Swipe("left");
            Player.Program.Swipe("left");
            // After three swipes the camera rests at 4.6, the limit of its pan.
            Assert.Equal(4.6f, cam.position.x, 2);
            OpenTasks();
            Upgrade();
            // Panning is turned off while a build plays: within 0.6 s the camera zooms in to 5
            // over building 1, then returns to about 7 and panning comes back on.
            Assert.False(cam.GetComponent<SLGCameraMove>().enabled);
            Wait(0.6f);
            Assert.Equal(5f, Camera.main.orthographicSize, 2);
            Assert.Equal(Building(1).position.x, cam.position.x, 2);
            Wait(8);
            Assert.InRange(Camera.main.orthographicSize, 7f, 7.05f);
            Assert.True(cam.GetComponent<SLGCameraMove>().enabled);
            Player.Program.Swipe("right");
            Assert.True(cam.position.x < Building(1).position.x);
        }

        [Fact]
        public void CameraMovesWithoutATaskOnlyMoveAndAnEmptyZoomCameraIsTheMainOne()
        {
            Town();
            Transform cam = Camera.main.transform;
            SLGSceneCameraController mover = SLGSceneCameraController.instance;
            string log = Logged(() =>
            {
                mover.MoveTo(new Vector3(1f, 2f, -10f), 0.2f);
                Wait(0.5f);
                mover.MoveToTarget(new Vector3(-1f, 3f, -10f), 0.2f);
                Wait(0.5f);
            });
            // MoveTo and MoveToTarget with no build in progress must log no exception, end at the
            // last target and leave the level-up effect hidden.
            Assert.DoesNotContain("Exception", log);
            Assert.Equal(new Vector3(-1f, 3f, -10f), cam.position);
            Assert.False(SLGController.Instance.levelupEffect.activeSelf);
            // A zoom whose Camera is left empty works on the main camera.
            Object.DestroyImmediate(cam.GetComponent<SLGCameraZoom>());
            cam.gameObject.AddComponent<SLGCameraZoom>().Camera = null;
            Wait(0.1f);
            Camera.main.orthographicSize = 6f;
            SLGCameraZoom.intance.BuildZoomOut();
            Wait(1);
            // From size 6, one second of BuildZoomOut reaches about 6.5.
            Assert.InRange(Camera.main.orthographicSize, 6.5f, 6.55f);
        }

        [Fact]
        public void HintsShowTheBestScoreAffordableUpgradesAndMaterialsAndOverlaysFollowProgress()
        {
            Save.SetScore(4321);
            Town();
            Score score = Find<Score>();
            BgMaskManager mask = Find<BgMaskManager>();
            Assert.Equal("4321", score.ScoreT.text);
            Assert.True(TaskController.Instance.XianShi.activeSelf);
            Assert.False(score.TiShi.activeSelf);
            // With no building finished, crack 0 is hidden and overlay 0 is shown.
            Assert.Equal(new[] { false, true, true, true }, mask.lieWenList.Select(o => o.activeSelf));
            Assert.Equal(new[] { true, false, false, false }, mask.zheZhaoList.Select(o => o.activeSelf));
            Save.SetCoinNum(0);
            Save.SetMat_BroleNum(6);
            for (int b = 1; b <= 3; b++)
                Save.SetBuildLevel(b, 4);
            // The wait lets the hints and masks update after the levels and amounts change; with 0
            // coins the upgrade hint goes, the material hint shows, and both masks move one place
            // along.
            Wait(0.1f);
            Assert.False(TaskController.Instance.XianShi.activeSelf);
            Assert.True(score.TiShi.activeSelf);
            Assert.Equal(new[] { false, false, true, true }, mask.lieWenList.Select(o => o.activeSelf));
            Assert.Equal(new[] { false, true, false, false }, mask.zheZhaoList.Select(o => o.activeSelf));
        }

        [Theory]
        [InlineData(75, 2, 130, 75, 2)]     // 55 short needs 2.75 DaiBi: too few, the shop opens
        [InlineData(60, 5, 100, 100, 3)]    // 40 short: 2 DaiBi
        [InlineData(75, 3, 130, 135, 0)]    // 55 short: 3 DaiBi, rounded up
        public void DaiBiCoverTheShortfallAtTwentyCoinsRoundedUp(int coins, int daiBi, int need, int coinsAfter, int daiBiAfter)
        {
            Town();
            Save.SetCoinNum(coins);
            Save.SetDaiBiNum(daiBi);
            SLGWarningController.instance.DaiBiWarningPanel.SetActive(true);
            SLGController.Instance.NoTimeConstructButtonOnClick(need);
            Assert.Equal((coinsAfter, daiBiAfter), (Save.GetCoinNum(), Save.GetDaiBiNum()));
            Assert.False(SLGWarningController.instance.DaiBiWarningPanel.activeSelf);
            // The warning closes either way; the shop opens only when nothing was converted, which
            // is when coins are unchanged.
            Assert.Equal(coinsAfter == coins, ShopController.Instance.showObj.activeSelf);
        }

        [Theory]
        [InlineData(new int[0], 0, "西部小镇")]
        [InlineData(new[] { 4, 4, 3, 4 }, 0, "西部小镇")]
        [InlineData(new[] { 4, 4, 4, 4, 2 }, 3, "牛仔乐园")]
        [InlineData(new[] { 4, 4, 4, 4, 4, 4 }, 6, "激情雨林")]
        [InlineData(new[] { 4, 4, 4, 4, 4, 4, 4, 4, 4 }, 9, "神秘古迹")]
        public void UnlockedAreaIsTheHighestWithAllEarlierBuildingsAtLevelFour(int[] levels, int subject, string title)
        {
            Town(levels);
            // Areas start at buildings 0, 3, 6 and 9; {4,4,3,4} stays at 0 because building 3 is
            // not yet at level 4.
            Assert.Equal(subject, TaskController.Instance.GetUnlockSubject());
            Assert.Equal(title, TaskController.Instance.progressTitle.text);
        }
    }
}
