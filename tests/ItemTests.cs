// Runner items (issue 11): coins, the magnet, the power-ups and pickups, the obstacles, and the rules of
// an obstacle's outcome order and its death codes. Items are spawned from the pool in front of the
// runner as ItemsCreateManager lays a row; the random layout is emptied.
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the real game from the town into a run with GoRun, then plants chosen item rows with
    /// Place at set distances and lanes ahead of the runner, and checks the HUD, save data and
    /// player state after waiting. GoRun clears the laid items first, so only placed items meet the
    /// runner. Place reads PlayerController.Instance's position, so every test calls GoRun before
    /// it. Some tests set pauseRun and call GetItem by hand to check an obstacle's outcome without
    /// motion. DeathCode reads which death path was taken from an animator integer.
    /// </summary>
    public class ItemTests : GameTest
    {
        /// <summary>From the town to a runner at full speed (a returning player, past the day's mission), the random layout emptied.</summary>
        internal static PlayerController GoRun()
        {
            // Set before Start, so the game boots with this guide state already saved.
            NewPlayerData.Instance.SetGuideState(5);
            Start();
            Wait(3);
            Player.Program.Run("click SLGController.Button_Go");
            // Blocks until the game scene has laid at least one road piece, so ItemsCreateManager
            // exists and can be cleared on the next lines.
            Until(() => SceneManager.GetActiveScene().name == "GameScene" && RoadCreaterManager.Instance != null && RoadCreaterManager.Instance.RoadList.Count > 0);
            // Clearing the custom groups and then removing every laid item leaves the road empty,
            // so coin counts and deaths come only from rows placed by the test.
            ItemsCreateManager.Instance.CustomsGroupDic.Clear();
            ItemsCreateManager.Instance.RemoveAllItmes();
            Wait(4);
            // Closes the mission panel shown at the start of the run so it does not sit over the
            // play; the wait after it lets the run get going before items are placed.
            Player.Program.Run("click GameMissionUI.CloseBtnClicked");
            Wait(2.2f);
            return PlayerController.Instance;
        }

        /// <summary>Spawns GameItemData row id at lane x, ahead of the runner, as CreateItemsByPartId lays a row.</summary>
        internal static Transform Place(int id, float ahead, float x = 0, float special = 0, float y = 0.8f)
        {
            ItemsCreateManager items = ItemsCreateManager.Instance;
            // Spawns from the pool by the prefab name of row id, under the manager's item parent,
            // the same parent laid items use.
            Transform t = PoolManager.Pools["GameItemPool"].Spawn(GameItemData.Instance.GetItemPrefabName(id), items.parentT);
            // Pooled instances are reused, so the row id is written on every spawn; only obstacle
            // components carry it.
            if (t.GetComponent<NewItemBaseObstracle>() != null)
                t.GetComponent<NewItemBaseObstracle>().m_ItemId = id;
            // Distance is counted from the runner's current z: with the runner at z 100 and ahead
            // 5, the item lands at z 105, at lane x and height y (0.8 by default).
            t.position = new Vector3(x, y, PlayerController.Instance.transform.position.z + ahead);
            // Applies the same group offsets and special property a laid row gets; special 0 is
            // the plain case.
            items.ResetCoinGroupsLocalPosition(id, t);
            items.SetSpecialPro(t, special);
            // Row 19 with a nonzero special is turned 180 degrees about y.
            if (special != 0 && id == 19)
                t.localEulerAngles = new Vector3(0, 180, 0);
            // Joining RoadItemsList puts the item under the manager's bookkeeping; the obstacle
            // test checks that a destroyed item leaves this list.
            items.RoadItemsList.Add(t);
            return t;
        }

        static GameMainUI Hud => GameMainUI.Instance;
        static GameData Data => GameData.Instance;

        static int DeathCode(PlayerController player)
        {
            // The death animation is chosen by this animator integer, so reading it shows which
            // death path an obstacle took.
            return player.animationController.anim.GetInteger("NormalDeadInt");
        }

        [Fact]
        public void CoinsAreCollectedOnceDoubledByDoubleCoinAndMovingGroupsMoveOnceStarted()
        {
            GoRun();
            // Returns 0 while no DailyMissionManager exists, so the before/after comparison still
            // runs outside a mission.
            Func<int> mission = () => DailyMissionManager.Instance == null ? 0 : DailyMissionManager.Instance.GetDailyNumsByType((int)DailyMissionType.Mission_CoinNums);
            int before = mission();
            // Row 41 is expected to give 5 coins; each collected coin child is deactivated, so a
            // line cannot be counted twice.
            Transform line = Place(41, 5);
            Wait(1.5f);
            Assert.Equal("5", Hud.m_CoinNum.text);
            Assert.All(line.Cast<Transform>(), c => Assert.False(c.gameObject.activeSelf));
            // Row 48 is met before the second line, so that line pays double: 5 + 2 × 5 = 15.
            Place(48, 3);
            Place(41, 8);
            Wait(1.5f);
            Assert.Equal("15", Hud.m_CoinNum.text);
            // Mission progress is checked only when a manager exists and the save holds a mission.
            if (DailyMissionManager.Instance != null && NewPlayerData.Instance.GetDailyMissoinInfo() != "")
                Assert.Equal(before + 15, mission());
            // A moving group placed 55 ahead with special 5 stays still for the first second and
            // then travels more than 2 units toward the runner within the next two.
            Place(19, 55, 2, 5, 0);
            Transform group = Place(41, 55, 2, 5);
            float z = group.position.z;
            Wait(1);
            Assert.Equal(z, group.position.z);
            Wait(2);
            Assert.True(group.position.z < z - 2);
        }

        [Fact]
        public void TheMagnetDrawsCoinsOfOtherLanesUntilItsHudTimerEnds()
        {
            PlayerController player = GoRun();
            // Picking up row 46 turns on the magnet state, its check collider and its HUD icon
            // together.
            Place(46, 3);
            Wait(0.5f);
            Assert.True(player.m_magnetState && player.magnetCheckCollider.activeSelf && Hud.magnetImg.gameObject.activeSelf);
            // The line is in lane 2 while the runner stays in lane 0, so its 5 coins arrive only
            // through the magnet and are also tallied in magnetGetCoin.
            Place(41, 14, 2);
            Wait(2);
            Assert.Equal("5", Hud.m_CoinNum.text);
            Assert.Equal(5, Data.magnetGetCoin);
            // About 2.5 s have passed since the pickup; waiting mangetfullTime minus 2 more puts
            // the total just past the timer, when all three parts must be off.
            Wait(Hud.mangetfullTime - 2);
            Assert.False(player.m_magnetState || player.magnetCheckCollider.activeSelf || Hud.magnetImg.gameObject.activeSelf);
            // A second off-lane line after the timer is not drawn in, so the count stays at 5.
            Place(41, 14, 2);
            Wait(2);
            Assert.Equal("5", Hud.m_CoinNum.text);
        }

        [Fact]
        public void PowerUpsLastTheirHudTimersAndPickupsAddToTheSave()
        {
            PlayerController player = GoRun();
            NewPlayerData save = NewPlayerData.Instance;
            // The four material counters are taken before the pickups so the gain can be checked
            // as a difference.
            int[] mats = { save.GetMat_BroleNum(), save.GetMat_MagNum(), save.GetMat_PlaneNum(), save.GetMat_DoubleNum() };
            int boxes = save.GetHangonTBList().Count;
            // The nine rows are placed 3 + 2i ahead, from 3 to 19, so all are met within the
            // two-second wait.
            int[] ids = { 45, 48, 49, 50, 52, 53, 38, 60, 51 };
            for (int i = 0; i < ids.Length; i++)
                Place(ids[i], 3 + 2 * i);
            Wait(2);
            Assert.True(player.m_broleState && player.doubleCoin);
            Assert.Equal("2", Hud.m_ScoreFactorText.text);
            // Active power-up icons line up in slots at x 0, 170 and 340.
            Assert.Equal(new[] { 0f, 170, 340 }, new[] { Hud.broleImg, Hud.doubleCoinImg, Hud.doubleScoreImg }.Select(i => i.transform.localPosition.x));
            // Each of the four counters must rise by exactly one.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { save.GetMat_BroleNum(), save.GetMat_MagNum(), save.GetMat_PlaneNum(), save.GetMat_DoubleNum() }.Zip(mats, (a, b) => a - b));
            Assert.Equal("100", Hud.m_CoinNum.text);
            Assert.Equal("+100", Hud.dailyCoinNum.text);
            Assert.Equal(boxes + 1, save.GetHangonTBList().Count);
            Assert.Equal(TBType.BigTB, save.GetHangonTBList().Last().type);
            Wait(3.5f);
            // After 5.5 s the brole and double-coin power-ups have ended; the double-score icon
            // then moves into the freed first slot at x 0.
            Assert.False(player.m_broleState || player.doubleCoin || Hud.broleImg.gameObject.activeSelf || Hud.doubleCoinImg.gameObject.activeSelf);
            Assert.Equal(0f, Hud.doubleScoreImg.transform.localPosition.x);
            // Row 47 lifts the runner to y 18; with the plane icon showing, the double-score icon
            // sits at 170.
            Place(47, 3);
            Wait(2.5f);
            Assert.True(player.isFlying);
            Assert.Equal(18f, player.transform.position.y);
            Assert.Equal(170f, Hud.doubleScoreImg.transform.localPosition.x);
            // An obstacle at the flying height of 18 does not kill the runner, and coins are still
            // gathered in flight.
            Place(1, 20, 0, 0, 18);
            Wait(3);
            Assert.NotEqual(PlayerState.PlayerState_Dead, player.playerState);
            Assert.True(Data.flyCoins > 0);
            // The flight then ends with the runner back on the road at y 0 and the plane icon
            // hidden.
            Wait(6);
            Assert.Equal(PlayerState.PlayerState_Run, player.playerState);
            Assert.Equal(0f, player.transform.position.y);
            Assert.False(Hud.planeImg.gameObject.activeSelf);
            Wait(4);
            Assert.Equal("1", Hud.m_ScoreFactorText.text);
            Assert.False(Hud.doubleScoreImg.gameObject.activeSelf);
            // The payout of row 60 depends on roadDifficulty; at difficulty 7 it adds 300 to
            // m_GetCoin.
            Data.roadDifficulty = 7;
            float coins = Data.m_GetCoin;
            Place(60, 3);
            Wait(0.5f);
            Assert.Equal(coins + 300, Data.m_GetCoin);
        }

        [Fact]
        public void ObstaclesKillExceptRollJumpBroleAndSideHitsAndTheMovingOnesStartNear()
        {
            PlayerController player = GoRun();
            // Four moving obstacles are placed at once: a cart, a growing one below ground at y
            // −2, a collapsing one and a rolling one, each started by its special value.
            Transform cart = Place(19, 55, 2, 5, 0), grow = Place(54, 30, -2, 0, -2), collapse = Place(7, 35, -2, 2), rolling = Place(8, 60, 2, 6);
            float cartZ = cart.position.z, rollingZ = rolling.position.z;
            // After one second none has moved, since each starts only once the runner is near.
            Wait(1);
            Assert.Equal(cartZ, cart.position.z);
            Assert.Equal(rollingZ, rolling.position.z);
            Assert.Equal(-2f, grow.position.y);
            Assert.Equal(0f, collapse.localEulerAngles.z);
            Wait(2);
            rollingZ = rolling.position.z;
            Wait(1);
            Assert.True(cart.position.z < cartZ - 2);
            // The rolling obstacle covers 6 units in one second, measured to one decimal; the
            // growing one has risen from −2 to 0.8, and the collapsing one has turned 90 degrees
            // about z.
            Assert.Equal(rollingZ + 6, rolling.position.z, 1);
            Assert.Equal(0.8f, grow.position.y, 3);
            Assert.Equal(90f, collapse.localEulerAngles.z, 1);

            // Rolling under row 2 and jumping over row 3 each count once and do not kill.
            Place(2, 4);
            Player.Program.Run("key S");
            Wait(1);
            Place(3, 3.5f);
            Player.Program.Run("key W");
            Wait(1);
            Assert.Equal(1, Data.rollTimes);
            Assert.Equal(1, Data.jumpBlockNum);
            // Changing lane into row 1 at 1.7 ahead is a side hit: the dizzy effect shows for
            // under 2.5 s and the runner lives.
            Place(1, 1.7f);
            Player.Program.Run("key A");
            Wait(0.5f);
            Assert.True(player.dizzTrans.gameObject.activeSelf);
            Wait(2);
            Assert.False(player.dizzTrans.gameObject.activeSelf);
            Assert.NotEqual(PlayerState.PlayerState_Dead, player.playerState);

            // Row 45 grants brole in lane −2; frames are stepped until the first obstacle is gone,
            // giving up after 45.
            Place(45, 3, -2);
            Transform first = Place(1, 10, -2), second = Place(1, 30, -2);
            for (int i = 0; i < 45 && first.gameObject.activeSelf; i++)
                Engine.Step();
            Assert.True(Hud.baiPing.gameObject.activeSelf);
            // The brole is spent on the first hit, and the second obstacle is cleared with it,
            // leaving both the scene and RoadItemsList.
            Assert.False(player.m_broleState || first.gameObject.activeSelf || second.gameObject.activeSelf);
            Assert.DoesNotContain(ItemsCreateManager.Instance.RoadItemsList, t => t == second);
            // Without brole, meeting row 1 kills with death code 1.
            Place(1, 5, -2);
            Wait(1);
            Assert.Equal(PlayerState.PlayerState_Dead, player.playerState);
            Assert.Equal(1, DeathCode(player));
        }

        [Fact]
        public void ALadderIsClimbedAndAHighWallJumpedOntoTheirTopsRunAlongThenBackDownToTheRoad()
        {
            PlayerController player = GoRun();
            // A ladder row is climbed onto a top at height 3 and then left back to the road, where
            // downFormHigh records one descent.
            Place(5, 15);
            Until(() => player.inLadder && player.roadHeight == RoadHeight.RoadHeight_Ladder, 45);
            Until(() => player.roadHeight == RoadHeight.RoadHeight_HighRoad, 30);
            Assert.Equal(3f, player.transform.position.y, 3);
            Assert.Equal(3f, player.curRoadHeight);
            Wait(0.5f);
            // While on the high road the camera is raised above its low position.
            Assert.True(CameraFollower.Instance.mainCamera.transform.localPosition.y > CameraFollower.Instance.lowPos.y);
            Until(() => player.roadHeight == RoadHeight.RoadHeight_Road, 45);
            Assert.Equal((0f, 1), (player.transform.position.y, Data.downFormHigh));
            // For the high wall (row 6) the big jump on Q is pressed 0.7 s after placing it, which
            // lands the runner on top.
            Place(6, 25);
            Wait(0.7f);
            Player.Program.Run("key Q");
            Until(() => player.roadHeight == RoadHeight.RoadHeight_HighRoad, 60);
            Assert.Equal(3f, player.transform.position.y, 3);
            Until(() => player.roadHeight == RoadHeight.RoadHeight_Road, 60);
            Assert.Equal(PlayerState.PlayerState_Run, player.playerState);
        }

        [Fact]
        public void ALaddersSideAHighWallUnjumpedAndACollapseFallenIntoTheLaneKill()
        {
            // Each case places a row, sends one command and expects death: moving left into a
            // ladder side, an ordinary jump at a high wall, and a collapse falling into the lane;
            // these give codes 3, 3 and 2.
            foreach (var (id, ahead, x, special, command, code) in new[] { (5, 3f, -2, 0, "key A", 3), (6, 10f, 0, 0, "key W", 3), (7, 25f, -2, 1, "wait 0", 2) })
            {
                // Reset is needed per case because each run ends in death.
                Reset();
                PlayerController player = GoRun();
                Place(id, ahead, x, special);
                Player.Program.Run(command);
                Until(() => player.playerState == PlayerState.PlayerState_Dead, 90);
                Assert.Equal(code, DeathCode(player));
            }
        }

        [Fact]
        public void AnObstacleTriesRollJumpSideHitFlyingBroleThenDeathInThatOrder()
        {
            PlayerController player = GoRun();
            // pauseRun stops the run, so each call below is judged at a fixed place with no
            // motion.
            Data.pauseRun = true;
            NewItemBaseObstracle bar = Place(4, 20).GetComponent<NewItemBaseObstracle>();
            player.m_broleState = true;
            // Each meeting sets the player's state, height and lane-change flag, then calls
            // GetItem directly, as a collision would.
            Action<PlayerState, float, bool> meet = (state, y, changing) =>
            {
                player.playerState = state;
                player.transform.position = new Vector3(0, y, player.transform.position.z);
                player.m_bChangeLane = changing;
                bar.GetItem(player.transform);
            };
            // A roll and a jump at height 1.5 both pass, each counting once.
            meet(PlayerState.PlayerState_Roll, 0, true);
            meet(PlayerState.PlayerState_Jump, 1.5f, true);
            Assert.Equal(1, Data.rollTimes);
            Assert.Equal(1, Data.jumpBlockNum);
            // A jump at height 1 during a lane change is a side hit and turns dizzy on instead of
            // killing.
            meet(PlayerState.PlayerState_Jump, 1, true);
            Assert.True(player.dizzTrans.gameObject.activeSelf);
            // Flying passes without spending brole, and the obstacle stays.
            meet(PlayerState.PlayerState_Fly, 0, false);
            Assert.True(player.m_broleState && bar.gameObject.activeSelf);
            // A plain run meets it last: brole is spent and the obstacle removed instead of death.
            meet(PlayerState.PlayerState_Run, 0, false);
            Assert.False(player.m_broleState || bar.gameObject.activeSelf);
            Assert.NotEqual(PlayerState.PlayerState_Dead, player.playerState);
        }

        /// <summary>The code picks the death animation; 5 (ladder or high wall) plays that of 3.</summary>
        [Fact]
        public void TheDeathCodeTellsLadderAndWallMovingLaneChangeCollapseOrLowAndOthers()
        {
            PlayerController player = GoRun();
            Data.pauseRun = true;
            // Cases per row, lane, special and lane-change flag: a ladder or a high wall gives 3,
            // row 1 with special 5 during a lane change gives 4, row 1 during a lane change gives
            // 3, a collapse gives 2, and plain row 1 or row 54 gives 1.
            foreach (var (id, x, special, changing, code) in new[] { (5, 0, 0, false, 3), (6, -2, 0, true, 3), (1, -2, 5, true, 4), (1, -2, 0, true, 3), (7, 0, 0, false, 2), (1, 0, 0, false, 1), (54, 0, 0, true, 1) })
            {
                // State and lane-change fields are reset before each case, since the previous
                // GetItem may have changed them.
                player.playerState = PlayerState.PlayerState_Run;
                player.m_bChangeLane = changing;
                player.m_changeLaneType = 1;
                Place(id, 20, x, special).GetComponent<NewItemBase>().GetItem(player.transform);
                Assert.Equal(code, DeathCode(player));
            }
        }
    }
}
