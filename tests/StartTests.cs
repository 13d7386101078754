/*
 * Checks that a start first shows the loading scene with a percentage label, and that the UIScene
 * is active three seconds later.
 */
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void LoadingSceneShowsProgressThenTheTownIsActive()
        {
            Start();
            Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
            Wait(0.1f);
            Assert.EndsWith("%", Find<LoadingUI>().progressText.text);
            Wait(3);
            Assert.Equal("UIScene", SceneManager.GetActiveScene().name);
        }
    }
}
