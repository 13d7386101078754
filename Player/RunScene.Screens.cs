// The run screens under the HUD: their labels, buttons and panels sit inside them, so they show and
// hide with their screen. Those shown on demand start hidden.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Everything is built under the canvas, which `RunCanvas` makes with `Make`, so it is
        /// still inactive. Each field is set before any screen's `Awake` runs. Screens made with
        /// `false` stay hidden even after `Run` activates the roots.
        /// </summary>
        static void RunScreens(Transform canvas)
        {
            GameObject go = Part(canvas, "GamePauseUI", false);
            var pause = go.AddComponent<GamePauseUI>();
            pause.pauseAnimator = go.AddComponent<Animator>();
            pause.titleT = Part(go.transform, "Title").transform;
            pause.missionObj = Part(go.transform, "PauseMissionPanel");
            // `MissionInfo` fills the icon and the two labels through out parameters and appends
            // three stars to the existing `starList`, so that list must already exist.
            MissionInfo(pause.missionObj.transform, out pause.iconImg, out pause.nameText, out pause.missionTip, pause.starList);
            // The remaining-time label sits inside the mission panel, so it hides together with
            // it.
            pause.remainTimeL = Label("RemainTime", pause.missionObj.transform);

            go = Part(canvas, "GameReviveUI", false);
            var revive = go.AddComponent<GameReviveUI>();
            revive.countTimeText = Label("CountTime", go.transform);
            revive.progressImg = Part(go.transform, "Progress").AddComponent<Image>();
            revive.dbNum = Label("DaiBiNum", go.transform);
            revive.freeRevive = Part(go.transform, "FreeReviveButton");
            revive.adRevive = Part(go.transform, "AdReviveButton");

            go = Part(canvas, "GameBuyDBUI", false);
            var buy = go.AddComponent<GameBuyDBUI>();
            buy.needDb = Label("NeedDaiBi", go.transform);
            buy.buyNum = Label("BuyNum", go.transform);
            buy.priceNum = Label("Price", go.transform);

            Part(canvas, "GameStartCountUI", false).AddComponent<GameStartCountUI>();
            go = Part(canvas, "GameGuideUI", false);
            go.AddComponent<GameGuideUI>();
            // Creates `GuidePanel1` through `GuidePanel7`, all hidden.
            for (int i = 1; i <= 7; i++)
                Part(go.transform, "GuidePanel" + i, false);

            // These three set Instance in Awake, so they stay active and show a panel inside.
            go = Part(canvas, "GameSuccess");
            var result = go.AddComponent<GameSuccessUI>();
            // The result screen itself stays active; only `SuccessPanel` starts hidden, and the
            // score, coin and best labels and `NewBest` live inside it.
            result.panel = Part(go.transform, "SuccessPanel", false);
            result.scoreText = Label("ResultScore", result.panel.transform);
            result.coinText = Label("ResultCoins", result.panel.transform);
            result.bestText = Label("BestScore", result.panel.transform);
            result.newBest = Part(result.panel.transform, "NewBest");
            // The loading UI is a hidden sibling of `SuccessPanel` rather than its child, so it
            // can show while the panel is hidden.
            result.loadingUI = Part(go.transform, "LoadingUI", false).AddComponent<LoadingUI>();
            result.loadingUI.progressText = Label("ProgressText", result.loadingUI.transform);

            go = Part(canvas, "GameMission");
            var mission = go.AddComponent<GameMissionUI>();
            // Uses the same mission layout as the pause screen, but inside a `MissionPanel` that
            // starts hidden.
            MissionInfo(Part(go.transform, "MissionPanel", false).transform, out mission.iconImg, out mission.nameText, out mission.missionTip, mission.starList);

            go = Part(canvas, "GameTrans");
            // The curtain starts active inside the `GameTrans` screen.
            go.AddComponent<GameTransUI>().curtain = Part(go.transform, "CurtainPanel");
        }

        /// <summary>A daily mission's icon, name, progress and its three stars.</summary>
        static void MissionInfo(Transform panel, out Image icon, out Text name, out Text tip, System.Collections.Generic.List<Transform> stars)
        {
            // Creates Icon, MissionName, MissionProgress and Star1 to Star3 under the panel. The
            // stars are appended in order, so two calls with one list would give six stars.
            icon = Part(panel, "Icon").AddComponent<Image>();
            name = Label("MissionName", panel);
            tip = Label("MissionProgress", panel);
            for (int i = 1; i <= 3; i++)
                stars.Add(Part(panel, "Star" + i).transform);
        }
    }
}
