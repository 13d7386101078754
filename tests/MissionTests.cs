// Daily missions (issue 6): the day's mission and its window, progress and its reward, the streak
// reward, and the rule that a missed day breaks the streak.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Checks the daily mission flow by booting the game and reading the save's mission string, its
    /// fields id, day of year, reward type and amount, along with the per-type counters, the streak
    /// and the window's texts. Time is moved through TimeServer.instance.offset, which the
    /// constructor and Dispose both set to zero so one test's shift does not carry into the next.
    /// Launch imitates a restart by keeping only the save pref across Reset. Complete adds the rest
    /// of the current mission's need through DailyMissionManager, triggering its payout.
    /// </summary>
    public class MissionTests : GameTest, IDisposable
    {
        static NewPlayerData Save => NewPlayerData.Instance;
        static DailyMissionData Data => DailyMissionData.Instance;
        static DailyMissionUI Window => DailyMissionUI.Instance;

        public MissionTests()
        {
            TimeServer.instance.offset = TimeSpan.Zero;
        }

        void IDisposable.Dispose()
        {
            TimeServer.instance.offset = TimeSpan.Zero;
            // The offset is cleared before the remaining teardown runs.
            Dispose();
        }

        /// <summary>As a new process would at that time: the game quits, everything but the save is forgotten.</summary>
        static void Launch(DateTime at)
        {
            Player.Program.Quit();
            // The save string is read before Reset and written back after it, so only the save
            // survives the relaunch; an empty string means there was no save and nothing is
            // restored.
            string save = PlayerPrefs.GetString("NewPlayerData");
            Reset();
            if (save != "")
                PlayerPrefs.SetString("NewPlayerData", save);
            // The offset makes TimeServer's clock read the given time: a time one day from now
            // gives an offset of one day.
            TimeServer.instance.offset = at - DateTime.Now;
            Start();
            Wait(3);
        }

        /// <summary>
        /// Splits the mission string into numbers, e.g. "1;1;2;7" gives [1, 1, 2, 7]; callers read
        /// it only while a mission is set.
        /// </summary>
        static int[] Info => Save.GetDailyMissoinInfo().Split(';').Select(int.Parse).ToArray();

        /// <summary>
        /// Counter fields are indexed from type 1, so type 7 reads the seventh field.
        /// </summary>
        static int Counter(int type) => int.Parse(Save.GetDailyNumsStr().Split(';')[type - 1]);

        /// <summary>
        /// Maps reward type 1 to coins, 2 to jewels and 3 to the DaiBi count; index 0 yields 0.
        /// </summary>
        static int Amount(int prop) => new[] { 0, Save.GetCoinNum(), Save.GetJewelNum(), Save.GetDaiBiNum() }[prop];

        /// <summary>Counts the rest of today's mission, as the run does.</summary>
        static void Complete()
        {
            int id = Info[0];
            // Adds the need minus what is counted: a need of 10 with 3 counted adds 7, reaching
            // the need exactly.
            DailyMissionManager.Instance.AddDailyNums((DailyMissionType)Data.GetDailyMissionType(id), Data.GetMissonNeedNum(id) - Counter(Data.GetDailyMissionType(id)));
        }

        static void OpenWindow()
        {
            Player.Program.Run("click SLGController.Button_OpenDailyTask");
            Wait(0.5f);
            Assert.True(Window.transform.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void ANewDayDrawsAMissionWithItsRewardTheSameDayKeepsItAndTheWindowShowsIt()
        {
            Start();
            Wait(3);
            int[] info = Info;
            // Finds the one reward row whose reward id matches the mission's; Single fails if
            // there is none or more than one.
            int id = info[0], reward = Enumerable.Range(1, RewardData.Instance.GetDataRow()).Single(r => RewardData.Instance.GetRewardId(r) == Data.GetRewardId(id));
            Assert.Equal((TimeServer.instance.Now.DayOfYear, RewardData.Instance.GetProp(reward)), (info[1], info[2]));
            // The drawn amount lies within Num ± NumFloat, e.g. 100 ± 20 allows 80 to 120.
            Assert.InRange(info[3], RewardData.Instance.GetNum(reward) - RewardData.Instance.GetNumFloat(reward), RewardData.Instance.GetNum(reward) + RewardData.Instance.GetNumFloat(reward));

            OpenWindow();
            int star = Data.GetMissionStar(id);
            Assert.True(Window.hasMisson.activeSelf && !Window.noMision.activeSelf);
            Assert.Equal(Data.GetPictureId(id).ToString(), Window.missionIcon.sprite.name);
            Assert.Equal((Data.GetExplain(id), Data.GetExplain2(id), "(0/" + Data.GetMissonNeedNum(id) + ")", "X" + info[3]),
                (Window.missionName.text, Window.missionName2.text, Window.missionHint.text, Window.rewardCoinNum.text));
            Assert.Equal(new[] { 1, 2, 3 }.Select(s => s == star), Window.statList.Select(s => s.gameObject.activeSelf));
            TimeSpan toMidnight = TimeServer.instance.Now.Date.AddDays(1) - TimeServer.instance.Now;
            // The window's countdown is parsed as a TimeSpan and must be within −1 to 3 s of the
            // real time left until midnight.
            Assert.InRange((toMidnight - TimeSpan.Parse(Window.hasTime.text)).TotalSeconds, -1, 3);

            string drawn = Save.GetDailyMissoinInfo();
            // A relaunch at the same time keeps the drawn mission unchanged.
            Launch(DateTime.Now);
            Assert.Equal(drawn, Save.GetDailyMissoinInfo());

            // New days draw by the code's odds: about 10% three-star, 35% two-star, the rest one-star.
            int[] stars = new int[4];
            // Three hundred days are each drawn by shifting the offset and refreshing; the
            // expected counts are about 30, 105 and 165, and the ranges leave room for chance.
            for (int day = 1; day <= 300; day++)
            {
                TimeServer.instance.offset = TimeSpan.FromDays(day);
                DailyMissionManager.Instance.AutoReflushMission1();
                stars[Data.GetMissionStar(Info[0])]++;
            }
            Assert.InRange(stars[3], 10, 55);
            Assert.InRange(stars[2], 70, 140);
            Assert.InRange(stars[1], 125, 210);
        }

        [Fact]
        public void TheRunCountsTowardTheMissionAndReachingTheNeedPaysMarksTheDayAndClearsIt()
        {
            Start();
            Wait(3);
            Player.Program.Run("click SLGController.Button_Go");
            // Eight seconds of running must already register in the run-time counter.
            Wait(8);
            Assert.True(Counter((int)DailyMissionType.Mission_RunTime) > 0);

            int[] info = Info;
            int before = Amount(info[2]);
            Complete();
            Assert.Equal(before + info[3], Amount(info[2]));
            // Completion pays the reward, empties the mission string, marks today as done, sets
            // the streak to 1 and zeroes all eight counters.
            Assert.Equal(("", 1, 1, "0;0;0;0;0;0;0;0"), (Save.GetDailyMissoinInfo(), Save.GetTodayGet(), Save.GetLianji(), Save.GetDailyNumsStr()));
            DailyMissionManager.Instance.AddDailyNums(DailyMissionType.Mission_JumpNums, 1);
            // With no mission set, further progress is not counted.
            Assert.Equal(0, Counter(7));

            foreach (int prop in new[] { 1, 2, 3 })
            {
                // A mission with reward amount 7 is written for each reward type in turn, to check
                // that each type pays into its own currency.
                Save.SetDailyMissionInfo("1;1;" + prop + ";7");
                before = Amount(prop);
                Complete();
                Assert.Equal(before + 7, Amount(prop));
            }

            // Relaunching the same day after completion draws no new mission, and the window shows
            // its no-mission panel.
            Launch(DateTime.Now);
            Assert.Equal("", Save.GetDailyMissoinInfo());
            OpenWindow();
            Assert.True(Window.noMision.activeSelf && !Window.hasMisson.activeSelf);
        }

        [Fact]
        public void TheStreakRewardPaysAtItsThresholdThenTheNextTierBelowItWarns()
        {
            Start();
            Wait(3);
            OpenWindow();
            Assert.Equal(("2天", "(已连续完成任务0天)"), (Window.LianjiDay.text, Window.LianjiHint.text));
            // Claiming with a streak of 0, below the two-day threshold shown, pops the warning
            // panel instead of paying.
            Player.Program.Run("click DailyMissionUI.ClickGetLianjiReward");
            SLGWarningController warnings = SLGWarningController.instance;
            Assert.True(warnings.popUpWarningPanel.activeSelf);
            Assert.Equal("连击数不够，无法领取", warnings.popUpWarningText.text);

            // With the streak at the threshold, claiming pays 200 coins and 5 jewels, records
            // reward tier 1, and shows the amounts.
            Save.SetLianji(2);
            int coins = Save.GetCoinNum(), jewels = Save.GetJewelNum();
            Player.Program.Run("click DailyMissionUI.ClickGetLianjiReward");
            Assert.Equal((coins + 200, jewels + 5, 1), (Save.GetCoinNum(), Save.GetJewelNum(), Save.GetLianjiReward()));
            Assert.Equal((true, "X200", "X5"), (Window.LianRewardPanel.gameObject.activeSelf, Window.LianjiCoinT.text, Window.LianjiJewelT.text));
            Wait(1.5f);
            // After 1.5 s the panel hides and the window shows the next tier's threshold.
            Assert.Equal((false, "5天"), (Window.LianRewardPanel.gameObject.activeSelf, Window.LianjiDay.text));
        }

        [Fact]
        public void AStreakGrowsDayByDayAndAMissedDayBreaksItAlsoAcrossAMonthEnd()
        {
            var first = new DateTime(2027, 3, 30, 12, 0, 0);
            // Days 0, 1, 3, 4 and 6 are launched, completing each; the gaps at days 2 and 5 break
            // the streak, and the offsets cross a month end.
            var streaks = new[] { 0, 1, 3, 4, 6 }.Select(d =>
            {
                Launch(first.AddDays(d));
                Complete();
                return Save.GetLianji();
            });
            // Select is lazy, so the launches run only here, once and in day order, as ToArray
            // enumerates them.
            Assert.Equal(new[] { 1, 2, 1, 2, 1 }, streaks.ToArray());
        }
    }
}
