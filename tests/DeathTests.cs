// Death and the run screens (issue 12): revive, game over and the way back to the town, pause, the
// mission panel, the run tutorial, and the rule of the revive offers.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives whole runs through the player program and checks what follows a death: the revive
    /// screen and its offers, the result panel and the return to the town, pause, the day's mission
    /// panel and the run tutorial. GoRun starts the town with a chosen guide state and character,
    /// presses Go and waits for GameScene. Die waits for the death and the revive screen's delayed
    /// opening. AssertRunningAgain checks the state just after any revive. Save, Revive and Runner
    /// are expression-bodied, so each use reads the current Instance, including after a scene
    /// change.
    /// </summary>
    public class DeathTests : GameTest
    {
        static NewPlayerData Save => NewPlayerData.Instance;
        static GameReviveUI Revive => GameReviveUI.Instance;
        static PlayerController Runner => PlayerController.Instance;

        /// <summary>From the town into a run (guide state 5: a returning player), past the day's mission
        /// that shows 1 s in.</summary>
        static void GoRun(int guideState = 5, int character = 1001, bool closeMission = true)
        {
            Save.SetGuideState(guideState);
            Save.SetChosenCharacter(character);
            Start();
            Wait(3);
            Player.Program.Run("click SLGController.Button_Go");
            // Until runs at most 6000 frames and fails the test through its own Assert if
            // GameScene or the mission panel never appears.
            Until(() => SceneManager.GetActiveScene().name == "GameScene" && GameMissionUI.Instance != null, 6000);
            // Gives the day's mission panel time to show, since it opens about 1 s into the run.
            Wait(4);
            // Guide state 0 is the tutorial run, which has no mission panel to close. closeMission
            // false leaves the panel open for the test that checks it.
            if (guideState > 0 && closeMission)
                Player.Program.Run("click GameMissionUI.CloseBtnClicked");
        }

        /// <summary>Runs on until a deadly hit, then waits for the revive screen.</summary>
        static void Die()
        {
            // Nothing steers the runner, so it runs on until an obstacle kills it, within 6000
            // frames.
            Until(() => Runner.playerState == PlayerState.PlayerState_Dead, 6000);
            Assert.True(GameData.Instance.pauseRun);
            // The revive screen opens between 1.4 and 1.6 s after the death. These waits bracket
            // that delay from both sides.
            Wait(1.4f);
            Assert.False(Revive.gameObject.activeSelf);
            Wait(0.2f);
            Assert.True(Revive.gameObject.activeSelf);
        }

        /// <summary>
        /// Waiting 0 s checks the state at the moment of the click. The default 0.3 s lets the UI
        /// settle first.
        /// </summary>
        static void Click(string method, float seconds = 0.3f)
        {
            Player.Program.Run("click " + method);
            Wait(seconds);
        }

        /// <summary>
        /// The state every revive path must reach: the revive screen and the GameTransUI curtain
        /// are hidden, the runner is running and not paused, and it is back at x 0 with z between 2
        /// and 6.
        /// </summary>
        static void AssertRunningAgain()
        {
            Assert.False(Revive.gameObject.activeSelf);
            Assert.False(GameTransUI.Instance.curtain.activeSelf);
            Assert.Equal(PlayerState.PlayerState_Run, Runner.playerState);
            Assert.False(GameData.Instance.pauseRun);
            Assert.Equal(0f, Runner.transform.position.x);
            Assert.InRange(Runner.transform.position.z, 2f, 6f);
        }

        [Fact]
        public void ADeadlyHitOffersTheReviveForEightSecondsAndReviveRunsOnInvincibly()
        {
            GoRun(character: 1002);
            Die();
            // The countdown starts at 8. After 2.1 s it reads 6, because two whole seconds have
            // gone.
            Assert.Equal("8", Revive.countTimeText.text);
            Wait(2.1f);
            Assert.Equal("6", Revive.countTimeText.text);
            Click("GameReviveUI.ClickFreeReviveBtn", 0.2f);
            Assert.True(Runner.m_Invincible);
            AssertRunningAgain();
            float z = Runner.transform.position.z;
            Wait(1);
            // More than 3 units in 1 s shows that the run really moves on after the revive.
            Assert.True(Runner.transform.position.z > z + 3);
            Assert.False(Runner.m_Invincible);
            Die();
            // With no click, the screen closes once the 8 s countdown runs out, and the runner
            // stays dead.
            Wait(8.1f);
            Assert.False(Revive.gameObject.activeSelf);
            Assert.Equal(PlayerState.PlayerState_Dead, Runner.playerState);
        }

        [Fact]
        public void TheOffersAreFreeWhileRevivesLastThenTenDaiBiOrTheAd()
        {
            GoRun(character: 1002);
            Die();
            Assert.True(Revive.freeRevive.activeSelf && !Revive.adRevive.activeSelf);
            Click("GameReviveUI.ClickFreeReviveBtn");
            AssertRunningAgain();
            Die();
            Assert.True(!Revive.freeRevive.activeSelf && Revive.adRevive.activeSelf);
            Assert.Equal("100", Revive.dbNum.text);
            Click("GameReviveUI.ClickCoinRevive");
            AssertRunningAgain();
            Assert.Equal(90, Save.GetDaiBiNum());
            Die();
            // With 9, one short of the 10 needed, the coin revive opens the buy panel instead of
            // reviving.
            Save.SetDaiBiNum(9);
            Click("GameReviveUI.ClickCoinRevive");
            Assert.True(GameBuyDBUI.Instance.gameObject.activeSelf);
            Assert.Equal("10", GameBuyDBUI.Instance.needDb.text);
            string shown = Revive.countTimeText.text;
            Click("GameBuyDBUI.ClickBuyBtn", 9);    // the billing answers unpaid; the countdown waits
            // Across the 9 s of the unpaid purchase the countdown text never changes, so the
            // countdown is held while the buy panel is open.
            Assert.Equal(shown, Revive.countTimeText.text);
            Assert.True(Revive.gameObject.activeSelf && GameBuyDBUI.Instance.gameObject.activeSelf);
            Assert.Equal(9, Save.GetDaiBiNum());
            Click("GameBuyDBUI.ClickCloseBtn", 1.1f);
            // Closing the buy panel lets the countdown run again, so after 1.1 s the text has
            // changed.
            Assert.NotEqual(shown, Revive.countTimeText.text);
            Click("GameReviveUI.ClickAdReviveBtn");
            AssertRunningAgain();
        }

        [Fact]
        public void TheCountdownWaitsWhileTheAdVideoPlaysAndRunsAgainAtTheNextDeath()
        {
            GoRun(character: 1002);
            Die();
            Click("GameReviveUI.ClickFreeReviveBtn");
            Die();
            Services.AdService.VideoSeconds = 9;    // longer than the countdown
            // The finally sets the video length back to 0 even if the click throws.
            try
            {
                // The wait of 9.2 s is past the 8 s countdown. The revive still succeeds and no
                // result panel shows, which proves the countdown waited for the video.
                Click("GameReviveUI.ClickAdReviveBtn", 9.2f);
            }
            finally
            {
                Services.AdService.VideoSeconds = 0;
            }
            AssertRunningAgain();
            Assert.False(GameSuccessUI.Instance.panel.activeSelf);
            Die();
            Wait(2.1f);
            // At the next death the countdown starts again from 8, reading 6 after 2.1 s.
            Assert.Equal("6", Revive.countTimeText.text);
        }

        [Fact]
        public void GameOverKeepsTheBestSavesShowsTheResultAndTheCoinsReachTheTown()
        {
            // A saved best of 5 is below the run's score, so the result panel must show the new
            // best.
            Save.SetScore(5);
            GoRun();
            int coins = Save.GetCoinNum(), level = Save.GetRunLevel();
            Die();
            // 8.6 s lets the countdown run out and the result panel open.
            Wait(8.6f);
            GameData run = GameData.Instance;
            var result = GameSuccessUI.Instance;
            Assert.True(result.panel.activeSelf);
            Assert.Equal(((int)run.m_GameScore).ToString(), result.scoreText.text);
            Assert.Equal(((int)run.m_GetCoin).ToString(), result.coinText.text);
            Assert.Equal(result.scoreText.text, result.bestText.text);
            Assert.True(result.newBest.activeSelf);
            var saved = new NewPlayerData();    // read back from the save
            // Game over adds one to the run level, saves the run's score as the best, and adds the
            // run's coins to the saved coins.
            Assert.Equal((level + 1, (int)run.m_GameScore, coins + (int)run.m_GetCoin), (saved.GetRunLevel(), saved.GetScore(), saved.GetCoinNum()));
            // After the wait of 0, Until waits for UIScene with its SLGController.
            Click("GameSuccessUI.Button_Build", 0);
            Until(() => SceneManager.GetActiveScene().name == "UIScene" && SLGController.Instance != null, 6000);
            Wait(1);
            // The town shows the saved coin total, so the coins reach the town. It also opens the
            // task window and leaves openBuild false.
            Assert.Equal(saved.GetCoinNum().ToString(), SLGController.Instance.commonCoinText.text);
            Assert.True(TaskController.Instance.showObj.activeSelf);
            Assert.False(PersistentData.Instance.openBuild);
        }

        /// <summary>The runner stands still for a second.</summary>
        static void AssertHeld()
        {
            float z = Runner.transform.position.z;
            Wait(1);
            // The run stays paused and z does not change over a full second.
            Assert.True(GameData.Instance.pauseRun);
            Assert.Equal(z, Runner.transform.position.z);
        }

        [Fact]
        public void PauseShowsTheDaysMissionBackResumesAfterItsAnimationQuitEndsTheRun()
        {
            GoRun();
            GamePauseUI pause = GamePauseUI.Instance;
            // The pause panel must open with the click itself, with no frames run.
            Click("GameMainUI.PauseBtnClicked", 0);
            Assert.True(pause.gameObject.activeSelf && pause.missionObj.activeSelf);
            // The pause panel uses the same name prefix as the mission panel.
            Assert.StartsWith("每日任务：", pause.nameText.text);
            // The mission progress shows as two numbers split by a slash, such as 3/10.
            Assert.Matches(@"^\d+/\d+$", pause.missionTip.text);
            AssertHeld();
            Click("GamePauseUI.BackBtnClicked", 0);
            // Back keeps the panel and the pause for its closing animation. Both are gone within
            // 0.1 s.
            Assert.True(pause.gameObject.activeSelf && GameData.Instance.pauseRun);
            Wait(0.1f);
            Assert.False(pause.gameObject.activeSelf || GameData.Instance.pauseRun);
            int level = Save.GetRunLevel();
            Click("GameMainUI.PauseBtnClicked");
            // Quit ends the run as a game over would: the pause panel closes, the result panel
            // opens, and the saved run level goes up by one.
            Click("GamePauseUI.QuitBtnClicked", 0.6f);
            Assert.False(pause.gameObject.activeSelf);
            Assert.True(GameSuccessUI.Instance.panel.activeSelf);
            Assert.Equal(level + 1, new NewPlayerData().GetRunLevel());
        }

        [Fact]
        public void ARunWithADailyMissionShowsItAndWaitsUntilClosed()
        {
            GoRun(closeMission: false);
            GameMissionUI mission = GameMissionUI.Instance;
            Assert.True(mission.transform.GetChild(0).gameObject.activeSelf);
            // The daily mission info is semicolon-separated, and its first field is the mission
            // id.
            int id = int.Parse(Save.GetDailyMissoinInfo().Split(';')[0]);
            Assert.Equal("每日任务：" + DailyMissionData.Instance.GetExplain(id), mission.nameText.text);
            // Stars count from 1, so a 3-star mission lights starList[2].
            Assert.True(mission.starList[DailyMissionData.Instance.GetMissionStar(id) - 1].gameObject.activeSelf);
            AssertHeld();
            Click("GameMissionUI.CloseBtnClicked");
            Assert.False(mission.transform.GetChild(0).gameObject.activeSelf || GameData.Instance.pauseRun);
            // Five more seconds pass without the panel coming back.
            Wait(5);
            Assert.False(mission.transform.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void TheRunTutorialWaitsForEachStepsSwipeDoesItAndTheLastSetsTheGuideState()
        {
            // Guide state 0 starts the tutorial run, so GoRun closes no mission panel.
            GoRun(0);
            string[] moves = { "click GameGuideUI.ClickScreenContinue", "swipe right", "swipe left", "swipe up", "swipe down" };
            for (int i = 0; i < 5; i++)
            {
                Until(() => GameGuideUI.Instance.gameObject.activeSelf, 6000);
                Assert.True(GameGuideUI.Instance.transform.GetChild(i).gameObject.activeSelf);
                // moves[i % 4 + 1] is always a move other than the step's own. For i from 0 to 4
                // it gives right, left, up, down, then right again for the down step.
                Player.Program.Run(moves[i % 4 + 1]);    // not this step's move
                AssertHeld();
                Assert.True(GameGuideUI.Instance.gameObject.activeSelf);
                // The guide state stays 0 until the last step is done.
                Assert.Equal(0, Save.GetGuideState());
                Player.Program.Run(moves[i]);
                Wait(0.3f);
                Assert.False(GameGuideUI.Instance.gameObject.activeSelf || GameData.Instance.pauseRun);
                // Only the right-swipe step leaves the runner one lane right at x 2. The left
                // swipe that follows brings it back to 0.
                Assert.Equal(i == 1 ? 2f : 0f, Runner.transform.position.x);
                // The expected states per step are run, run, run, then jump after the up swipe and
                // roll after the down swipe.
                Assert.Equal(new[] { PlayerState.PlayerState_Run, PlayerState.PlayerState_Run, PlayerState.PlayerState_Run, PlayerState.PlayerState_Jump, PlayerState.PlayerState_Roll }[i], Runner.playerState);
            }
            // Finishing the fifth step saves guide state 1, shows the pause button and opens no
            // mission panel.
            Assert.Equal(1, Save.GetGuideState());
            Assert.True(GameMainUI.Instance.pauseObj.activeSelf);
            Assert.False(GameMissionUI.Instance.transform.GetChild(0).gameObject.activeSelf);
        }
    }
}
