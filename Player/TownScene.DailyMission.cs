// The daily mission window (issue 6): its panel as child 0, the mission view (picture, texts,
// progress, three stars, countdown), the empty view, the streak labels and the streak reward panel.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Wires each part of the window to a DailyMissionUI field as it is created; every Label
        /// starts with empty text.
        /// </summary>
        static void TownDailyMission(Transform ui)
        {
            GameObject go = Make("DailyMission", ui);
            var w = go.AddComponent<DailyMissionUI>();
            // The panel starts hidden while the root stays active, and with it the mission view,
            // the empty view, the streak labels and the reward panel.
            Transform panel = Child("DailyMissionPanel", go.transform, false).transform;
            // Both views are created active; which one shows is left to the component.
            w.hasMisson = Child("HasMission", panel);
            Transform has = w.hasMisson.transform;
            w.missionIcon = Child("MissionIcon", has).AddComponent<Image>();
            w.missionName = Label("MissionName", has);
            w.missionNum = Label("MissionNum", has);
            w.missionName2 = Label("MissionName2", has);
            w.missionHint = Label("MissionHint", has);
            w.hasTime = Label("HasTime", has);
            w.rewardCoinNum = Label("RewardNum", has);
            // Appends to the component's own list, so statList must already exist; Star1 ends up
            // at index 0 and Star3 at index 2.
            for (int i = 1; i <= 3; i++)
                w.statList.Add(Child("Star" + i, has).transform);
            w.noMision = Child("NoMission", panel);
            w.noTime = Label("NoTime", w.noMision.transform);
            w.LianjiDay = Label("LianjiDay", panel);
            w.LianjiHint = Label("LianjiHint", panel);
            w.LianRewardPanel = Child("LianjiRewardPanel", panel, false).transform;
            w.LianjiCoinT = Label("LianjiCoin", w.LianRewardPanel);
            w.LianjiJewelT = Label("LianjiJewel", w.LianRewardPanel);
            w.LianjiTailT = Label("LianjiDaiBi", w.LianRewardPanel);
            // Activated only after every field above has been assigned.
            go.SetActive(true);
        }
    }
}
