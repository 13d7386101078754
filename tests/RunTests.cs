using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class RunTests : GameTest
    {
        readonly ITestOutputHelper output;
        public RunTests(ITestOutputHelper o) { output = o; }

        void Log(string s)
        {
            var p = PlayerController.Instance;
            output.WriteLine($"{s} t={Time.time:F2} z={p.transform.position.z:F2} x={p.transform.position.x:F2} y={p.transform.position.y:F2} speed={p.runSpeed:F2} pause={GameData.Instance.pauseRun} roads={RoadCreaterManager.Instance.RoadList.Count} builds={RoadCreaterManager.Instance.BuildGroupList.Count} items={ItemsCreateManager.Instance.RoadItemsList.Count} state={p.playerState} lane={p.playLane} dist={GameData.Instance.m_RunDistance:F1} diff={GameData.Instance.roadDifficulty} bend={CurverControl.Instance.deltaId} cam={CameraFollower.Instance.transform.position}");
        }

        [Fact]
        public void Tutorial()
        {
            Start();
            Wait(3);
            SceneManager.LoadScene("GameScene");
            foreach (string c in new[] { "wait 4", "screen", "click GameGuideUI.ClickScreenContinue", "wait 2", "screen", "swipe right", "wait 1.5", "screen", "swipe left", "wait 1.5", "screen", "swipe up", "wait 1.5", "screen", "swipe down", "wait 3", "screen", "wait 5" })
            {
                if (c == "screen") output.WriteLine(Player.Program.Screen()); else Player.Program.Run(c);
                Log(c);
            }
        }

        [Fact]
        public void Scratch()
        {
            NewPlayerData.Instance.SetGuideState(1);
            Start();
            Wait(3);
            SceneManager.LoadScene("GameScene");
            Wait(4);
            PlayerController.Instance.m_Invincible = true;
            Log("start");
            foreach (string c in new[] { "key A", "key A", "key D", "key D", "key D", "swipe left", "swipe right", "key W", "key W", "key Q", "key S", "key W", "key S", "swipe up", "swipe down" })
            {
                Player.Program.Run(c);
                Log(c);
                for (int i = 0; i < 6; i++) { Wait(0.1f); Log("  "); }
            }
            for (int i = 0; i < 30; i++) { Wait(1f); Log("run"); }
            output.WriteLine(Player.Program.Screen());
        }
    }
}
