/*
 * Checks that the save object's values reach PlayerPrefs and survive a simulated restart, that
 * DeleteAll brings back a fresh player, and how paying, buying and reviving change saved amounts.
 * Relaunch sets the stored file's text aside, resets everything, writes the text back and makes
 * PlayerPrefs reload it before starting the game again, so only what reached the file is seen
 * afterwards. RunScreens builds the revive, buy and transition screens and a run object by hand so
 * their button handlers find the singletons they use. Tests that switch billing to a paid answer
 * switch it back in a finally block, so a failed assertion leaves later tests unpaid.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : GameTest
    {
        /// <summary>As a new process would: objects, singletons and PlayerPrefs' memory forgotten, the file kept.</summary>
        static void Relaunch()
        {
            // The text is read before Reset and written back after it, because Reset may change or
            // remove the file; the relaunch then starts from exactly what was saved.
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            string kept = File.ReadAllText(file);
            Reset();
            File.WriteAllText(file, kept);
            // Reload is looked up by name among the non-public static members and invoked with no
            // target and no arguments; it refills the prefs' memory from the restored file before
            // Start reads the save.
            typeof(PlayerPrefs).GetMethod("Reload", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Start();
            // Three seconds is the time StartTests shows the start needs to get from the loading
            // scene to the active UIScene.
            Wait(3);
        }

        /// <summary>The run screens a revive passes through; the runner and main screen are there but not started.</summary>
        static (GameReviveUI revive, GameBuyDBUI buy) RunScreens()
        {
            var revive = new GameObject("GameReviveUI").AddComponent<GameReviveUI>();
            // Init is called directly on the revive and buy screens; the transition screen is only
            // added.
            revive.Init();
            var buy = new GameObject("GameBuyDBUI").AddComponent<GameBuyDBUI>();
            buy.Init();
            new GameObject("GameTransUI").AddComponent<GameTransUI>();
            GameObject run = Player.Scenes.Make("Run");
            PlayerController.Instance = run.AddComponent<PlayerController>();
            run.AddComponent<GameMainUI>().Init();
            // Pause is set here so the revive test can see the revive clear it.
            GameMainUI.Instance.pause = true;
            return (revive, buy);
        }

        [Fact]
        public void SaveOutlivesARestartAndDeleteAllGivesANewPlayer()
        {
            NewPlayerData save = NewPlayerData.Instance;
            // A fresh save before any start: guide state 0, day 1, character 1001 chosen, score
            // factor 1.
            Assert.Equal((0, 1, 1001, 1), (save.GetGuideState(), save.GetCurrentDay(), save.GetChosenCharacter(), save.GetScoreFactor()));
            Assert.Equal(("0;0;0;0;0;0;0;0", "", 10), (save.GetDailyNumsStr(), save.GetDailyMissoinInfo(), save.GetMusic()));
            Assert.Equal(DateTime.MinValue, save.GeTLastOpenFreeTBTime());
            Start();
            Wait(3);
            // The coin count is taken after the start as the baseline, and later checks are made
            // relative to it.
            int newCoins = save.GetCoinNum();

            var opened = new DateTime(2026, 5, 1, 8, 30, 0);
            save.SetCoinNum(newCoins + 7);
            save.SetBuildLevel(2, 3);
            save.SetHadCharacters(new Character { characterId = 1004, upgrateTimes = new Vector4(1, 2, 0, 0) });
            save.SetLastOpenFreeTBTime(opened);
            save.GetTB(TBType.BigTB);
            // SaveData is called before the relaunch because the relaunch reads back only what
            // reached the file.
            save.SaveData();

            Relaunch();
            save = NewPlayerData.Instance;
            // The score factor 4 is 1 plus the level 3 of building 2. Index 1 is the added 1004,
            // behind the starting 1001.
            Assert.Equal((newCoins + 7, 4, true, 2f), (save.GetCoinNum(), save.GetScoreFactor(), save.HasXihaRole(), save.GetHadCharacters()[1].upgrateTimes.y));
            Assert.Equal(opened, save.GeTLastOpenFreeTBTime());
            Assert.Equal(TBType.BigTB, save.GetHangonTBList()[0].type);

            PlayerPrefs.DeleteAll();
            Relaunch();
            save = NewPlayerData.Instance;
            // After DeleteAll and a relaunch, coins go back to the baseline, the factor to 1 and
            // the added role is gone.
            Assert.Equal((newCoins, 1, false), (save.GetCoinNum(), save.GetScoreFactor(), save.HasXihaRole()));
        }

        [Fact]
        public void PayIsAnsweredUnpaidOnALaterFrameAndTheSaveIsWritten()
        {
            Start();
            Wait(3);
            NewPlayerData.Instance.SetMusic(3);
            int daiBi = NewPlayerData.Instance.GetDaiBiNum();
            string answer = null;
            string log = Logged(() => PayManager.Instance.Pay(1, (id, result) => answer = id + ":" + result));
            Assert.Contains("[Analytics] event 26 ", log);
            // The pay answer is not given inside the call; it arrives only after the short wait
            // below, as id 1 with result 0, the default unpaid answer.
            Assert.Null(answer);

            Wait(0.1f);
            Assert.Equal("1:0", answer);
            Relaunch();
            // After the relaunch the music setting read back is 3 and DaiBi is unchanged, so the
            // pay path wrote the save.
            Assert.Equal((3, daiBi), (NewPlayerData.Instance.GetMusic(), NewPlayerData.Instance.GetDaiBiNum()));
        }

        [Fact]
        public void BuyPanelCreditsOnlyAPaidAnswer()
        {
            Start();
            Wait(3);
            GameBuyDBUI buy = RunScreens().buy;
            buy.InitUIInfo(10);
            int daiBi = NewPlayerData.Instance.GetDaiBiNum();
            buy.ClickBuyBtn();
            Wait(0.1f);
            // With the default unpaid answer, DaiBi stays the same and the panel stays open.
            Assert.Equal(daiBi, NewPlayerData.Instance.GetDaiBiNum());
            Assert.True(buy.gameObject.activeSelf);

            Services.MUtils.PayResult = "1";
            try
            {
                string log = Logged(() =>
                {
                    buy.ClickBuyBtn();
                    Wait(0.1f);
                });
                Assert.Contains("[Analytics] event 27 ", log);
                // A paid answer adds 60 DaiBi and closes the panel.
                Assert.Equal(daiBi + 60, NewPlayerData.Instance.GetDaiBiNum());
                Assert.False(buy.gameObject.activeSelf);
            }
            finally
            {
                Services.MUtils.PayResult = "0";
            }
        }

        [Fact]
        public void WatchedVideoRevivesThePlayer()
        {
            Start();
            Wait(3);
            GameReviveUI revive = RunScreens().revive;
            revive.ClickAdReviveBtn();
            // The ad revive acts without any wait: the panel is hidden, the curtain shown and the
            // pause that RunScreens set is cleared.
            Assert.False(revive.gameObject.activeSelf);
            Assert.True(GameTransUI.Instance.curtain.activeSelf);
            Assert.False(GameMainUI.Instance.pause);
        }

        [Fact]
        public void ScoreFactorIsOnePlusBuildingLevelsAndCharactersAreAddedOrReplaced()
        {
            NewPlayerData save = NewPlayerData.Instance;
            save.SetBuildLevel(1, 2);
            save.SetBuildLevel(12, 4);
            // 1 + 2 + 4 = 7.
            Assert.Equal(7, save.GetScoreFactor());
            for (int id = 1; id <= 12; id++)
                save.SetBuildLevel(id, 4);
            // Twelve buildings at level 4: 1 + 12 × 4 = 49.
            Assert.Equal(49, save.GetScoreFactor());

            save.SetHadCharacters(new Character { characterId = 1007 });
            // 1007 is new, so it is added; 1001 is already held, so it is replaced in place: the
            // count stays 2 and entry 0 takes z = 3.
            save.SetHadCharacters(new Character { characterId = 1001, upgrateTimes = new Vector4(0, 0, 3, 0) });
            Assert.Equal(2, save.GetHadCharacters().Count);
            Assert.Equal(3f, save.GetHadCharacters()[0].upgrateTimes.z);
            Assert.True(save.HasMofashiRole());
        }
    }
}
