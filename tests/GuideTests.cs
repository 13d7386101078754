// The town tutorial and the town's moving parts (issue 9): the guide's steps, the cars, the clouds
// and small animations, and the main screen's rewarded video.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts the town through the player program from a chosen guide state and steps through the
    /// town tutorial with Next. Next clicks the guide button and returns the number of the step
    /// then shown. Other tests check the cars on the road graph, the clouds and small animations,
    /// and what the ad button writes to the log. Reset is called within a test to clear the save
    /// and the singletons, so the next Town starts fresh.
    /// </summary>
    public class GuideTests : GameTest
    {
        static NewPlayerData Save => NewPlayerData.Instance;

        static void Town()
        {
            Start();
            Wait(3);
        }

        /// <summary>The guide's button; returns the step then shown.</summary>
        static int Next(float wait = 0.1f)
        {
            Player.Program.Run("click SLGGuideUI.ClickGuideBtn");
            Wait(wait);
            return SLGGuideUI.Instance.showList.FindIndex(s => s.activeSelf) + 6;
        }

        [Fact]
        public void TutorialShowsTheStepsFromTheGuideStateOpensTheirWindowsFillsTheTextsAndSavesTheState()
        {
            Town();
            // A new save shows no tutorial step.
            Assert.DoesNotContain(SLGGuideUI.Instance.showList, s => s.activeSelf);
            Reset();
            Save.SetGuideState(1);
            Town();
            SLGGuideUI g = SLGGuideUI.Instance;
            Assert.True(g.showList[0].activeSelf && !g.boxObj.activeSelf);
            // The longer waits on some steps give the windows they open time to appear.
            Assert.Equal(7, Next(0.6f));
            Assert.True(TaskController.Instance.showObj.activeSelf);
            Assert.Equal(8, Next(6.1f));
            // Step 8 raises building 1 to level 1 and shows the coin total.
            Assert.Equal((8, 1, Save.GetCoinNum().ToString()), (g.m_guideId, Save.GetBuildLevelById(1), g.g8CoinNum.text));
            Assert.Equal(9, Next());
            Assert.Equal(10, Next());
            Assert.Equal(("2", false), (g.g10ScaleFactor.text, TaskController.Instance.showObj.activeSelf));
            // Step 11 saves guide state 2.
            Assert.Equal((11, 2), (Next(), Save.GetGuideState()));
            Assert.Equal(12, Next(0.2f));
            Assert.True(DailyMissionUI.Instance.transform.GetChild(0).gameObject.activeSelf);
            // The reward shown is the fourth field of the daily mission info, index 3, after an X.
            Assert.Equal("X" + Save.GetDailyMissoinInfo().Split(';')[3], g.g12RewardCoinNum.text);
            // Tuple elements are evaluated left to right, so these are three clicks in order.
            Assert.Equal((13, 14, 15), (Next(), Next(), Next()));
            Assert.False(DailyMissionUI.Instance.transform.GetChild(0).gameObject.activeSelf);
            Next();
            Assert.Equal(3, Save.GetGuideState());
            // The last step saves guide state 3 and opens the loading screen.
            Assert.True(JiaFeiSceneManager.Instance.loadingUI.gameObject.activeSelf);

            // Back from a run that got no box: the box steps open the new player's box, then the
            // ability upgrade.
            Reset();
            Save.SetGuideState(3);
            Town();
            g = SLGGuideUI.Instance;
            Assert.Equal(16, g.m_guideId);
            Assert.True(g.boxObj.activeSelf);
            Assert.Equal(17, Next(0.6f));
            Assert.True(TBWindowController.Instance.showObj.activeSelf);
            Assert.Equal((18, 19), (Next(), Next()));
            Assert.DoesNotContain(g.g17BoxList, b => b.activeSelf);
            Assert.Equal(5, Next());
            // Opening the new player's box leaves no box waiting.
            Assert.Empty(Save.GetHangonTBList());
            Assert.True(TBWindowController.Instance.truelyOpenPanel.gameObject.activeSelf);
            Player.Program.Run("click GetObjectsShow.Button_CloseTruelyOpenPanel");
            Assert.Equal(20, g.m_guideId);
            Assert.Equal((21, 4), (Next(), Save.GetGuideState()));
            Save.SetMat_BroleNum(50);
            Assert.Equal(22, Next());
            Assert.True(ChooseCharcterController.Instance.showObj.activeSelf);
            Character cat = CharacterData.Instance.GetCharacter(1001);
            // The needed count is (int)(x + 1) times costEachUpgrade. With an x of 2 and a cost of
            // 10, it would read 50/30.
            Assert.Equal("50/" + (int)(cat.originalAndMax[0].x + 1) * cat.costEachUpgrade, g.g22NeeNum.text);
            Assert.Equal(5, Next());
            Player.Program.Quit();
            // Quit saves the state: guide state 5, and the first character upgraded once.
            Assert.Equal((5, 1f), (new NewPlayerData().GetGuideState(), new NewPlayerData().GetHadCharacters()[0].upgrateTimes.x));
        }

        [Fact]
        public void CarsFollowTheLinksTurnAtRandomAreReplacedAtADeadEndAndTheFasterSlowsOnContact()
        {
            Town();
            RoadManager roads = RoadManager.instance;
            Car[] cars = roads.carParent.GetComponentsInChildren<Car>();
            Assert.Equal(3, cars.Length);
            // Every car starts on a link that exists in mapArray.
            Assert.All(cars, c => Assert.True(roads.mapArray[c.currentIndex, c.targetIndex]));
            Vector3 Point(int i) => roads.transform.GetChild(i).position;
            void Put(Car c, int from, int to, Vector3 at)
            {
                (c.currentIndex, c.targetIndex, c.transform.position) = (from, to, at);
            }

            // Two cars kept off the dead ends meanwhile.
            Put(cars[1], 1, 2, new Vector3(5f, -6f));
            Put(cars[2], 1, 2, new Vector3(5f, -3f));

            // At point 3, coming from 2, the road goes on to 0 or up the spur to 4.
            var turns = Enumerable.Range(0, 20).Select(_ =>
            {
                Put(cars[0], 2, 3, Point(3));
                Engine.Step();
                return cars[0].targetIndex;
            }).Distinct().OrderBy(t => t);
            // Over 20 tries the sorted distinct targets are 0 and 4, so both ways are taken and
            // the car never turns back to 2.
            Assert.Equal(new[] { 0, 4 }, turns);

            // The spur's end: the car goes and a new one starts at an end point.
            Put(cars[0], 3, 4, Point(4));
            Wait(0.1f);
            Assert.True(cars[0] == null);
            // The new car is the one not in the first array.
            Car added = roads.carParent.GetComponentsInChildren<Car>().Single(c => !cars.Contains(c));
            Assert.Contains(added.currentIndex, roads.endPoints);

            // Two cars meet on the road: the faster crawls until they part; the cat notes a car.
            Put(cars[1], 0, 1, new Vector3(-3f, -8f));
            Put(cars[2], 0, 1, new Vector3(-3.3f, -8f));
            // Putting the third car on the cat's position is what makes the cat write its log
            // line.
            Put(added, 5, 0, SLGController.Instance.cat.transform.position);
            Vector3[] was = { cars[1].transform.position, cars[2].transform.position };
            Assert.Contains("Cat", Logged(Engine.Step).Split(Environment.NewLine));
            float[] moved = { (cars[1].transform.position - was[0]).magnitude, (cars[2].transform.position - was[1]).magnitude };
            // The slowed car moves 0.1 units per second, 0.1/30 in one frame. The other moves more
            // than 1/30.
            Assert.Equal(0.1f / 30f, moved.Min(), 4);
            Assert.True(moved.Max() > 1f / 30f);
            // The car that moved less is the one that was slowed.
            Car fast = moved[0] < moved[1] ? cars[1] : cars[2];
            Put(fast, 0, 1, new Vector3(3f, -8f));
            Engine.Step();
            // Six units away the cars have parted, and the slowed car moves more than 1/30 in a
            // frame again.
            Assert.True(fast.transform.position.x - 3f > 1f / 30f);
        }

        [Fact]
        public void CloudsAreScatteredOverTheMaskAndBobAndTheSmallAnimationsPlay()
        {
            Town();
            CloudSpawner spawner = CloudSpawner.instance;
            Transform[] scene = spawner.cloudParent.Cast<Transform>().ToArray();
            Transform light = Find<ItemLight>().transform;
            float z = light.eulerAngles.z;
            Assert.Equal(10, scene.Length);
            spawner.Spawn();
            // Spawn destroys every cloud placed at start-up and then makes 10 new ones.
            Assert.True(scene.All(c => c == null));
            Transform[] clouds = spawner.cloudParent.Cast<Transform>().ToArray();
            Assert.Equal(10, clouds.Length);
            Assert.All(clouds, c => Assert.True(Mathf.Abs(c.position.x) <= 15f && c.position.y >= -24f && c.position.y <= 14f));
            var ys = Enumerable.Range(0, 300).Select(_ => { Engine.Step(); return clouds[0].position.y; }).ToArray();
            // Across 300 frames the first cloud both rises and falls, so the step directions take
            // both values.
            Assert.True(ys.Zip(ys.Skip(1), (a, b) => b > a).Distinct().Count() == 2);

            Assert.True(GameObject.Find("GoButton").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("go1"));
            Animator pose = SLGController.Instance.ChooseRoleJiafeiSuitChange.GetComponent<Animator>();
            Assert.Contains(new[] { "CaBoLi", "Happy", "ShenZhan", "NaoTou", "YuBei", "Hand" }, s => pose.GetCurrentAnimatorStateInfo(0).IsName(s));
            // Adding 360 before the % keeps the difference positive. -1000° plus 1080° is 80°.
            Assert.Equal(80f, (light.eulerAngles.z - z + 360f) % 360f, 0);   // -1000° is +80°

            BeginScript begin = Find<BeginScript>();
            Assert.False(begin.gam2.activeSelf);
            UnityEngine.Object.Destroy(begin.gam1);
            Wait(0.1f);
            // Destroying gam1 makes gam2 active within 0.1 s.
            Assert.True(begin.gam2.activeSelf);

            Transform sign = Find<BoundingCheck>().transform;
            Assert.True(sign.GetChild(0).gameObject.activeSelf);
            sign.GetChild(0).gameObject.SetActive(false);
            sign.GetComponent<SpriteRenderer>().enabled = false;
            Wait(0.1f);
            // With the sign's sprite renderer disabled, its first child is active again within 0.1
            // s after being hidden.
            Assert.True(sign.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void AdButtonShowsTheRewardedVideoThroughAdHelper()
        {
            Town();
            string log = Logged(() => Player.Program.Run("click SLGController.ClickAdBtn"));
            // The log shows the video watched to the end and AdHelper's result for video 1.
            Assert.Contains("rewarded video key_1 watched to the end", log);
            Assert.Contains("AdHelper video 1 result: 1", log);
        }
    }
}
