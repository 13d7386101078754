using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Game.Tests
{
    public class Probe12 : GameTest
    {
        readonly ITestOutputHelper o;
        public Probe12(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void P()
        {
            NewPlayerData.Instance.SetGuideState(5);
            NewPlayerData.Instance.SetChosenCharacter(1002);
            Start(); Wait(3);
            Player.Program.Run("click SLGController.Button_Go");
            Wait(10);
            Player.Program.Run("click GameMissionUI.CloseBtnClicked");
            for (int i = 0; i < 6000 && PlayerController.Instance.playerState != PlayerState.PlayerState_Dead; i++) Engine.Step();
            var p = PlayerController.Instance;
            o.WriteLine("dead at " + p.transform.position + " node " + (p.inRoadNode ? p.inRoadNode.name + p.inRoadNode.GetInstanceID() : "null"));
            Wait(2);
            Player.Program.Run("click GameReviveUI.ClickFreeReviveBtn");
            for (int i = 0; i < 10; i++) { Engine.Step(); o.WriteLine(p.transform.position + " " + p.playerState + " pause " + GameData.Instance.pauseRun + " node " + (p.inRoadNode ? p.inRoadNode.name + p.inRoadNode.GetInstanceID() : "null")); }
            foreach (var r in RoadCreaterManager.Instance.RoadList) o.WriteLine("road " + r.name + r.GetComponent<RoadNode>().GetInstanceID() + " " + r.position);
        }
    }
}
