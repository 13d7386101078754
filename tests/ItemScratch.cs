using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Game.Tests
{
    public class ItemScratch : GameTest
    {
        readonly ITestOutputHelper o;
        public ItemScratch(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Scratch()
        {
            PlayerController player = ItemTests.GoRun();
            ItemTests.Place(46, 3);
            Wait(0.5f);
            Transform line = ItemTests.Place(41, 14, 2);
            for (int f = 0; f < 30; f++)
            {
                Engine.Step();
                o.WriteLine($"{f} pz={player.transform.position.z:F2} c0={line.GetChild(0).position} act={string.Join("", line.Cast<Transform>().Select(c => c.gameObject.activeSelf ? 1 : 0))} abs={line.GetChild(0).GetComponent<CoinProps>().isUseAbsorbing} mg={GameData.Instance.magnetGetCoin} coin={GameData.Instance.m_GetCoin}");
            }
            ItemTests.Place(47, 3);
            for (int f = 0; f < 30; f++)
            {
                Wait(0.2f);
                o.WriteLine($"fly {f} y={player.transform.position.y:F2} st={player.playerState} fs={player.actionRoot.action_fly.flyStatus} cur={player.actionRoot.action_fly.isCurrent} pause={GameData.Instance.pauseRun}");
            }
        }
    }
}
