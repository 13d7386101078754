// The runner (issue 10): the run scene the start builds, its jobs, and the rules of the actions, the
// jump and the speed table.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Enters the run from the town through GoRun, then drives play with Player.Program commands or
    /// by calling PlayerController and PlayerActionRoot directly, advancing time with Wait, Until
    /// and Engine.Step. GoRun saves today as the login day so no mission panel interrupts, and
    /// ItemsAside shifts the laid items out of the lanes so no test dies on them. The tests cover
    /// the intro, the scoring and laying of road pieces, the inputs, the tutorial, action priority,
    /// jump gravity, model tilts and the speed table.
    /// </summary>
    public class RunTests : GameTest
    {
        /// <summary>From the town as the player goes (guide state 5: a returning player, 0: the first run).</summary>
        static PlayerController GoRun(int guideState = 5, float seconds = 4.5f)
        {
            NewPlayerData.Instance.SetGuideState(guideState);
            NewPlayerData.Instance.SetLoginDay(TimeServer.instance.Now.DayOfYear);    // no mission today, so no mission panel
            Start();
            Wait(3);
            Player.Program.Run("click SLGController.Button_Go");
            Until(() => SceneManager.GetActiveScene().name == "GameScene" && RoadCreaterManager.Instance != null && RoadCreaterManager.Instance.RoadList.Count > 0);
            // The default 4.5 s is enough for the intro to finish; passing 0 inspects the intro
            // itself.
            Wait(seconds);
            return PlayerController.Instance;
        }

        /// <summary>Moves the laid items beside the track: meeting them is the next issue's job.</summary>
        static void ItemsAside()
        {
            // x 100 is far outside the lanes at −2, 0 and 2, so laid items are never met.
            ItemsCreateManager.Instance.transform.position = new Vector3(100, 0, 0);
        }

        static void Do(string command, float seconds = 0.3f)
        {
            Player.Program.Run(command);
            Wait(seconds);
        }

        [Fact]
        public void GoPlaysTheIntroThenRampsToTheTargetSpeedOnTheFirstPieces()
        {
            PlayerController player = GoRun(seconds: 0);
            // With no wait, the runner is still in the intro, behind z −40, with two pieces laid.
            Assert.True(player.transform.position.z < -40);
            Assert.Equal(2, RoadCreaterManager.Instance.RoadList.Count);
            Assert.Equal(2, RoadCreaterManager.Instance.BuildGroupList.Count);
            Assert.NotEmpty(ItemsCreateManager.Instance.RoadItemsList);
            Wait(1);
            Assert.InRange(CameraFollower.Instance.startCamera.transform.position.z, -40f, -1f);
            Wait(1.5f);
            Assert.InRange(player.transform.position.z, 0.5f, 3f);
            Assert.False(CameraFollower.Instance.startCamera.gameObject.activeSelf);
            Assert.False(GameTransUI.Instance.curtain.activeSelf);
            Assert.False(GameData.Instance.pauseRun);
            // After 2.5 s the intro has ended at z 0.5 to 3 and a third piece has been laid.
            Assert.Equal(3, RoadCreaterManager.Instance.RoadList.Count);
            Wait(2);
            // 10.5 is the target speed for difficulty 1 in the speed table.
            Assert.Equal(10.5f, player.runSpeed);
        }

        [Fact]
        public void TheRunnerRunsScoresLaysAndRemovesPiecesAndBendsTheTrack()
        {
            NewPlayerData.Instance.SetBuildLevel(1, 2);
            PlayerController player = GoRun();
            ItemsAside();
            float z = player.transform.position.z;
            Wait(1);
            // At full speed the runner covers 10 to 11 units in one second.
            Assert.InRange(player.transform.position.z - z, 10f, 11f);
            GameData data = GameData.Instance;
            Until(() => data.m_RunDistance > 160);
            // Score grows at three points per unit run, matching the factor of 3 shown on the HUD
            // after the build level is set.
            Assert.InRange(data.m_GameScore / data.m_RunDistance, 2.99f, 3.01f);
            Assert.Equal(((int)data.m_GameScore).ToString(), GameMainUI.Instance.m_ScoreText.text);
            Assert.Equal("3", GameMainUI.Instance.m_ScoreFactorText.text);
            var roads = RoadCreaterManager.Instance.RoadList;
            Assert.InRange(roads.Count, 4, 5);
            Assert.True(roads[0].localPosition.z > 0);
            // Pieces are laid far enough ahead that the last one ends more than 64 units in front
            // of the runner.
            Assert.True(roads[roads.Count - 1].GetComponent<RoadNode>().roadMaxPosZ > player.transform.position.z + 64);
            Assert.Equal(1, CurverControl.Instance.deltaId);
            Assert.False(WeatherManager.Instance.noiseFog.enabled);
            Assert.Equal(player.transform.position.z, WeatherManager.Instance.transform.position.z, 0.5f);
            Assert.Equal(1, data.roadDifficulty);
            // Difficulty reaches 2 only from a distance of 200, and the target speed then becomes
            // 11.
            Until(() => data.roadDifficulty == 2);
            Assert.True(data.m_RunDistance >= 200);
            Assert.Equal(11f, player.runSpeed);
        }

        [Fact]
        public void KeysAndSwipesChangeLaneJumpAndRoll()
        {
            PlayerController player = GoRun();
            ItemsAside();
            Transform t = player.transform;
            // Lanes sit at −2, 0 and 2; a second key A in the left lane leaves x at −2, as does
            // key D in the right one.
            foreach (var (command, x) in new[] { ("key A", -2f), ("key A", -2f), ("key D", 0f), ("swipe right", 2f), ("key D", 2f), ("swipe left", 0f) })
            {
                Do(command);
                Assert.Equal(x, t.position.x);
            }
            // Runs 75 frames, pressing W every third frame for the first 3 × presses frames and
            // waiting 0.03 s otherwise, and counts take-offs from the ground; three presses press
            // on frames 0, 3 and 6.
            Func<int, int> jumps = presses =>
            {
                int n = 0;
                for (int frame = 0; frame < 75; frame++)
                {
                    float y = t.position.y;
                    Player.Program.Run(frame < 3 * presses && frame % 3 == 0 ? "key W" : "wait 0.03");
                    n += y == 0 && t.position.y > 0 ? 1 : 0;
                }
                return n;
            };
            Assert.Equal(1, jumps(1));
            Assert.Equal(2, jumps(2));    // a second press chains one jump
            // A third press adds nothing beyond the chained jump.
            Assert.Equal(2, jumps(3));
            Do("swipe up", 0.1f);
            Assert.True(t.position.y > 1f);
            Assert.Equal(PlayerState.PlayerState_Jump, player.playerState);
            // Pressing S in the air brings the runner down to 0 at once and starts a roll.
            Do("key S", 0);
            Assert.Equal(0f, t.position.y);
            Assert.Equal(PlayerState.PlayerState_Roll, player.playerState);
            // The big jump on Q rises above 5 within 0.6 s.
            Do("key Q", 0.6f);
            Assert.True(t.position.y > 5f);
            Wait(1);
            Do("swipe down", 0);
            Assert.Equal(PlayerState.PlayerState_Roll, player.playerState);
        }

        [Fact]
        public void TheTutorialStepsShowByDistanceTheCameraFollowsAndTheLightsFollowTheSubject()
        {
            // Guide state 0 runs the first-run tutorial; no wait lets the first step be caught
            // when it appears.
            PlayerController player = GoRun(0, 0);
            NoviceGuideManager guide = NoviceGuideManager.Instance;
            float[] at = { guide.Guide1Pos, guide.Guide2Pos, guide.Guide3Pos, guide.Guide4Pos, guide.Guide5Pos };
            string[] moves = { "click GameGuideUI.ClickScreenContinue", "swipe right", "swipe left", "swipe up", "swipe down" };
            Transform cam = CameraFollower.Instance.transform;
            // Each of five steps pauses the run within 0.5 of its guide position, shows its own
            // child panel, and continues on its matching input.
            for (int i = 0; i < 5; i++)
            {
                Until(() => GameGuideUI.Instance.gameObject.activeSelf);
                Assert.True(GameGuideUI.Instance.transform.GetChild(i).gameObject.activeSelf);
                Assert.True(GameData.Instance.pauseRun);
                Assert.InRange(player.transform.localPosition.z, at[i], at[i] + 0.5f);
                Player.Program.Run(moves[i]);
                if (i == 1)
                    Assert.InRange(cam.position.x, 0.1f, 1.2f);    // damped towards the right lane
                Wait(0.3f);
                // The camera settles at x 1.25 after the right swipe and at 0 after every other
                // step, always tracking the runner's z.
                Assert.Equal(i == 1 ? 1.25f : 0f, cam.position.x, 0.06f);
                Assert.Equal(0f, cam.position.y);    // a normal jump keeps the camera level
                Assert.Equal(player.transform.position.z, cam.position.z, 0.5f);
            }
            Wait(1);
            Assert.NotEqual(PlayerState.PlayerState_Dead, player.playerState);
            // Finishing the tutorial sets the guide state to 1.
            Assert.Equal(1, NewPlayerData.Instance.GetGuideState());
            ItemsAside();
            LightsController lights = LightsController.Instance;
            // Once the road subject becomes 2, Light1 is off and Light2 is on.
            Until(() => GameData.Instance.roadSubject == 2);
            Assert.False(lights.Light1.gameObject.activeSelf);
            Assert.True(lights.Light2.gameObject.activeSelf);
        }

        [Fact]
        public void AHigherOrEqualPriorityActionReplacesTheCurrentOneOfItsGroup()
        {
            PlayerActionRoot root = GoRun().actionRoot;
            Func<PlayerAction> y = () => root.curActions[PlayerActionRoot.ACTION_GROUP_Y];
            // Jump and roll share group Y, and each one replaces the other.
            root.Jump(false);
            Assert.Same(root.action_jump, y());
            root.Roll();
            Assert.Same(root.action_roll, y());
            Wait(0.5f);
            root.Roll();    // a roll restarts itself
            Assert.Equal(0f, root.action_roll.actionActiveTime);
            root.Jump(false);
            // A lane change goes into the separate XZ group and leaves the jump running in Y.
            root.ChangeLine_Left();
            Assert.Same(root.action_jump, y());
            Assert.Same(root.action_changeLineLeft, root.curActions[PlayerActionRoot.ACTION_GROUP_XZ]);
            root.ChangeLine_Right();
            Assert.Same(root.action_changeLineRight, root.curActions[PlayerActionRoot.ACTION_GROUP_XZ]);
            // Fly outranks jump and roll, so both calls after it are refused and neither becomes
            // current.
            root.Fly();
            Assert.Same(root.action_fly, y());
            root.Jump(false);
            root.Roll();
            Assert.Same(root.action_fly, y());
            Assert.False(root.action_jump.isCurrent || root.action_roll.isCurrent);
        }

        [Fact]
        public void TheJumpRisesUnderStrongGravityAndTurnsUnderTheWeakOne()
        {
            PlayerController player = GoRun();
            ItemsAside();
            foreach (float height in new[] { PlayerController.JUMP_HEIGHT, PlayerController.BIG_JUMP_HEIGHT })
            {
                // Sets the take-off speed v and the speed vc at which gravity switches from 55 to
                // 15; for a height of 2, vc² = 2·15·0.3 = 9 and v² = 9 + 2·55·1.7 = 196, so v =
                // 14.
                player.SetJumpMove_Y(height);
                float v = player.velocity_y, vc = player.velocityChangeGravity;
                Assert.Equal(height, (v * v - vc * vc) / (2 * 55) + vc * vc / (2 * 15), 3);
                Assert.Equal(height * 0.15f, vc * vc / (2 * 15), 3);    // the top 15% under gravity 15
            }
            player.PlayerJump(false);
            float top = 0;
            bool weak = false;
            do
            {
                Engine.Step();
                top = Mathf.Max(top, player.transform.position.y);
                weak |= player.acceleration_y == PlayerController.ACCELERATION_Y_GRAVITY2;
                // Below 1.3 the strong gravity of 55 must be in effect; the weak gravity is
                // allowed only near the top.
                Assert.True(player.acceleration_y == 55 || player.transform.position.y > 1.3f);
            }
            while (player.transform.position.y > 0);
            Assert.True(weak);
            // An actual jump must use the weak gravity at some point and peak between 1.8 and 2.
            Assert.InRange(top, 1.8f, 2f);
        }

        /// <summary>The model's widest signed angle on the given axis (0 x, 1 y, 2 z) over the frames.</summary>
        static float Widest(Transform model, int axis, int frames)
        {
            float widest = 0;
            for (int i = 0; i < frames; i++)
            {
                Engine.Step();
                float a = model.localEulerAngles[axis];
                // Maps 0–360 to signed degrees, e.g. 340 becomes −20.
                a = a > 180 ? a - 360 : a;
                // Keeps the signed angle of the largest magnitude seen, so the tilt's direction
                // stays visible.
                widest = Mathf.Abs(a) > Mathf.Abs(widest) ? a : widest;
            }
            return widest;
        }

        [Fact]
        public void ANewTiltOrRollReplacesTheRunningOne()
        {
            PlayerController player = GoRun();
            ItemsAside();
            Transform model = player.animationController.transform;
            player.PlayerJump(false);
            Engine.Step();
            player.animationController.YRotate(true);
            Engine.Step();
            // The second roll restarts the first instead of adding to it, so the widest y angle
            // over 12 frames stays 20.
            player.animationController.YRotate(true);    // a roll again before the first ends
            Assert.Equal(20f, Widest(model, 1, 12), 2);
            Wait(1);
            player.actionRoot.Fly();
            Until(() => player.transform.position.y >= 18);
            Player.Program.Run("key D");
            Engine.Step();
            Player.Program.Run("key A");    // the right tilt gives way to the left one
            // Only the left tilt remains, widest at 15 on z, and the model ends upright.
            Assert.Equal(15f, Widest(model, 2, 12), 2);
            Assert.Equal(Vector3.zero, model.localEulerAngles);
        }

        [Fact]
        public void TheTargetSpeedRisesWithDifficulty()
        {
            PlayerController player = GoRun();
            // Expected target speed for difficulties 1 to 7; difficulty 7 gives 16.5.
            float[] speeds = { 10.5f, 11, 12, 13.5f, 14, 15, 16.5f };
            for (int d = 1; d <= 7; d++)
            {
                GameData.Instance.roadDifficulty = d;
                Assert.Equal(speeds[d - 1], player.GetPlayerTargetSpeed());
            }
            player.PlayerSpeedStartToNormal();
            Wait(1);
            // The ramp starts at 4 and is halfway after one second: (4 + 16.5) / 2 = 10.25.
            Assert.Equal((4 + 16.5f) / 2, player.runSpeed, 0.01f);
            Wait(1.1f);
            // After 2.1 s in all, the speed has reached the target.
            Assert.Equal(16.5f, player.runSpeed);
        }
    }
}
