// The town tutorial and the town's moving parts (issue 9): the guide's step panels 6..22 with the
// texts the steps fill; the cars on the road graph; the clouds scattered over the mask; the small
// animations (GoTime, ItemLight, BeginScript's pair, BoundingCheck) and the inert holders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static void TownGuide(Transform map, Transform ui, SLGController slg)
        {
            TownMovingParts(map, ui, slg);
            var g = Child("Guide", ui).AddComponent<SLGGuideUI>();
            // One panel a step, showList[gid - 6]; each ends in the button that calls ClickGuideBtn.
            g.showList = Enumerable.Range(6, 17).Select(id => Child("GuidePanel" + id, g.transform, false)).ToList();
            foreach (GameObject step in g.showList)
                Child("GuideButton", step.transform).AddComponent<Button>();
            g.g8CoinNum = Label("CoinNum", g.showList[8 - 6].transform);
            g.g10ScaleFactor = Label("ScaleFactor", g.showList[10 - 6].transform);
            g.g12RewardCoinNum = Label("RewardCoinNum", g.showList[12 - 6].transform);
            g.g15FreeBoxTime = Label("FreeBoxTime", g.showList[15 - 6].transform);
            // The boxes queued behind the front one (the window's hang-on boxes 2..4).
            g.g17BoxList = Enumerable.Range(2, 3).Select(i => Child("Box" + i, g.showList[19 - 6].transform, false)).ToList();
            g.g22NeeNum = Label("NeedNum", g.showList[22 - 6].transform);
            // The main screen's box button stays hidden until the box steps.
            g.boxObj = ui.Find("Downs/TBButton").gameObject;
        }

        static void TownMovingParts(Transform map, Transform ui, SLGController slg)
        {
            Transform prefabs = Make("TownPrefabs").transform;

            // Roads: a loop round the first area with two spurs; the spur ends are where cars come
            // and go.
            var roads = Child("Roads", map).AddComponent<RoadManager>();
            Vector2[] points = { new Vector2(-5f, -8f), new Vector2(5f, -8f), new Vector2(5f, 0f), new Vector2(-5f, 0f), new Vector2(-5f, 8f), new Vector2(-9f, -8f) };
            for (int i = 0; i < points.Length; i++)
                Child("Point" + i, roads.transform).transform.position = points[i];
            roads.mapArray = new bool[points.Length, points.Length];
            foreach (var (a, b) in new[] { (0, 1), (1, 2), (2, 3), (3, 0), (3, 4), (0, 5) })
                roads.mapArray[a, b] = roads.mapArray[b, a] = true;
            roads.endPoints = new List<int> { 4, 5 };
            roads.carParent = Child("Cars", map).transform;
            roads.carNum = 3;
            roads.carList = Enumerable.Range(1, 2).Select(n =>
            {
                GameObject car = Child("Car" + n, prefabs);
                car.tag = "Car";
                car.AddComponent<SpriteRenderer>();
                car.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
                car.AddComponent<Rigidbody2D>().isKinematic = true;
                var c = car.AddComponent<Car>();
                c.pc1 = Resources.Load<Sprite>("Car/car" + n + "_1");
                c.pc2 = Resources.Load<Sprite>("Car/car" + n + "_2");
                c.speedRange = new Vector2(1f, 2f);
                return car;
            }).ToList();
            // The town cat notices the cars it meets.
            slg.cat.AddComponent<BoxCollider2D>();
            slg.cat.AddComponent<PlayerCat>();

            // Clouds over the map's mask, scattered as the spawner's button left them in the scene.
            var clouds = Child("Clouds", map).AddComponent<CloudSpawner>();
            clouds.cloudParent = Child("CloudParent", clouds.transform).transform;
            clouds.mask = Child("CloudMask", clouds.transform).AddComponent<SpriteRenderer>();
            clouds.mask.size = new Vector2(20f, 48f);
            clouds.cloudPrefabs = Enumerable.Range(1, 3).Select(n =>
            {
                var cloud = Child("Cloud" + n, prefabs).AddComponent<CloudController>();
                cloud.gameObject.AddComponent<SpriteRenderer>();
                cloud.speedRange = new Vector2(0.1f, 0.3f);
                cloud.intervalRange = new Vector2(2f, 4f);
                return cloud.gameObject;
            }).ToArray();
            clouds.sizeRange = new Vector2(0.8f, 1.5f);
            clouds.maxCount = 10;
            clouds.Spawn();

            // Small animations: the go button's nudge, the light behind the video button, the
            // opening pair, a sign that lights up when seen; and the holders that do nothing.
            Transform downs = slg.Downs.transform;
            GameObject go = Child("GoButton", downs);
            go.AddComponent<Animator>();
            go.AddComponent<GoTime>();
            GameObject ad = Child("AdButton", downs);
            ad.AddComponent<click>();
            Child("AdLight", ad.transform).AddComponent<ItemLight>();
            var begin = Child("BeginAnim", ui).AddComponent<BeginScript>();
            begin.gam1 = Child("Opening", begin.transform);
            begin.gam2 = Child("AfterOpening", begin.transform, false);
            GameObject sign = Child("Sign", map);
            sign.AddComponent<SpriteRenderer>();
            sign.AddComponent<BoundingCheck>();
            Child("SignLight", sign.transform, false);
            Child("BG", map).AddComponent<SetBG>();
            ui.gameObject.AddComponent<SetMainUIIcon>();
            slg.cat.AddComponent<Test3>().ac = slg.cat.GetComponent<Animator>();
        }
    }
}
