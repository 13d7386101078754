// The character screen (issue 8): its window (state panels, price, revive badge, the four ability
// bars up and down, the material explanations), the five-cat carousel and the obtain warning's
// material icons; and the settings window with its YuLu panel.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The screen is wired onto a `ChooseCharcterController`. `Warnings/ObtainWarningPanel`
        /// under `ui`, and `slg.cat` and `slg.ChooseRoleJiafeiSuitChange`, are read rather than
        /// created, so they must exist before this runs.
        /// </summary>
        static void TownCharacterScreen(Transform ui, SLGController slg)
        {
            var c = Child("ChooseCharacter", ui).AddComponent<ChooseCharcterController>();
            // Assigns `showObj` and takes its transform in one expression; the window starts
            // hidden.
            Transform win = (c.showObj = Child("ChooseCharacterWindow", c.transform, false)).transform;
            c.anim = c.showObj.AddComponent<Animator>();
            Child("loding1", win).AddComponent<Animator>();
            c.characterName = Label("CharacterName", win);
            c.equippedState = Child("EquippedPanel", win, false);
            c.ownedState = Child("OwnedPanel", win, false);
            c.lockedState = Child("LockedPanel", win, false);
            c.unBoughtState = Child("UnBoughtPanel", win, false);
            c.payIcon = Child("PayIcon", c.unBoughtState.transform).AddComponent<Image>();
            c.payNum = Label("PayNum", c.unBoughtState.transform);
            c.FuHuo = Child("FuHuo", win, false);
            c.FHNum = Label("FHNum", c.FuHuo.transform);
            c.maxColor = Color.gray;
            c.upgratedColor = Color.yellow;
            c.upAbilityUpgratePanel = Child("AbilityUpPanel", win, false);
            c.downAbilityUpgratePanel = Child("AbilityDownPanel", win, false);
            // Each bar has a segment per level up to the highest cap in CharacterData.
            CharacterData data = CharacterData.Instance;
            // Ids are taken as consecutive from 1001, so with 3 rows it reads 1001 to 1003. If
            // their `originalAndMax` y values peak at 5, 8 and 6, `most` is 8 and every bar gets 8
            // segments.
            int most = Enumerable.Range(1001, data.GetDataRow()).SelectMany(id => data.GetCharacter(id).originalAndMax).Max(v => (int)v.y);
            for (int n = 1; n <= 4; n++)
            {
                // Field names are built from `n`, so n = 2 sets `ability2Up`, `ability2Down` and
                // `ability2Need`. The controller needs public fields with exactly these names.
                SetField(c, "ability" + n + "Up", Bar("Ability" + n + "Up", c.upAbilityUpgratePanel.transform, most, true));
                SetField(c, "ability" + n + "Down", Bar("Ability" + n + "Down", c.downAbilityUpgratePanel.transform, most, false));
                SetField(c, "ability" + n + "Need", Label("Ability" + n + "Need", c.upAbilityUpgratePanel.transform));
                Child("AbilityUpSlot" + n, win).AddComponent<Animator>();
            }
            // The path is searched under `ui`; the four material objects created inside it start
            // hidden.
            Transform obtain = ui.Find("Warnings/ObtainWarningPanel");
            c.HuaBan = Child("HuaBan", obtain, false);
            c.Coin2 = Child("Coin2", obtain, false);
            c.XiTie = Child("XiTie", obtain, false);
            c.FJ = Child("FJ", obtain, false);
            // This one hidden `PlayerButton` is shared by `slg`, `LightButton` and
            // `OutAllExplain`.
            slg.PlayerButton = Child("PlayerButton", ui, false);
            // The material icons open their explanation; a tap on it closes it.
            GameObject lights = Child("MaterialButtons", win);
            lights.AddComponent<Animator>();
            var light = lights.AddComponent<LightButton>();
            light.PlayerButton = slg.PlayerButton;
            light.explainBG = Child("ExplainPanel", win, false);
            // The explanation panel repeats the four material names of the obtain warning, but
            // under its own parent.
            light.FJ = Child("FJ", light.explainBG.transform, false);
            light.Coin2 = Child("Coin2", light.explainBG.transform, false);
            light.HuaBan = Child("HuaBan", light.explainBG.transform, false);
            light.XiTie = Child("XiTie", light.explainBG.transform, false);
            var outAll = light.explainBG.AddComponent<OutAllExplain>();
            outAll.explainBG = light.explainBG;
            outAll.PlayerButton = slg.PlayerButton;
            // The carousel of five cats the character camera shows; the chosen-role cat poses.
            var carousel = Child("RoleCarousel", slg.cat.transform.parent).AddComponent<RolePreAndNext>();
            // Creates `RoleCat0` to `RoleCat4` under the carousel, which is placed beside
            // `slg.cat` under the same parent.
            for (int i = 0; i < 5; i++)
            {
                GameObject cat = CatModel("RoleCat" + i, carousel.transform);
                cat.AddComponent<Animator>();
                cat.AddComponent<ShowAnim>();
            }
            slg.cats = carousel.gameObject;
            GameObject chosen = slg.ChooseRoleJiafeiSuitChange.gameObject;
            chosen.AddComponent<Animator>();
            chosen.AddComponent<UIShowAnim>().jiaFei = chosen;
        }

        /// <summary>An ability bar: one segment (Image, and Animator above) per level.</summary>
        static Transform Bar(string name, Transform parent, int levels, bool animated)
        {
            // Creates segments `Level1` to `Level{levels}`; with 0 levels the bar stays empty. Up
            // bars get an `Animator` on each segment, down bars do not.
            Transform bar = Child(name, parent).transform;
            for (int i = 1; i <= levels; i++)
            {
                GameObject segment = Child("Level" + i, bar);
                segment.AddComponent<Image>();
                if (animated)
                    segment.AddComponent<Animator>();
            }
            return bar;
        }

        static void SetField(object target, string field, object value)
        {
            // `GetField` with no binding flags finds only public instance or static fields. A name
            // that does not match returns null, and `SetValue` then throws.
            target.GetType().GetField(field).SetValue(target, value);
        }

        /// <summary>The settings window (volume sliders 0..10, quality and YuLu toggles) and the
        /// YuLu panel beside it, with the 24 pictures it picks from.</summary>
        static void TownSettingWindow(Transform ui)
        {
            var s = Child("Setting", ui).AddComponent<SettingWindow>();
            Transform win = (s.showObj = Child("SettingWindow", s.transform, false)).transform;
            s.showObj.AddComponent<Animator>();
            ClipEnd(s.showObj.AddComponent<UIFrameEvent>(), "SettingWindow_3", "SettingClose");
            s.music = Child("Music", win).AddComponent<Slider>();
            s.sound = Child("Sound", win).AddComponent<Slider>();
            // Both sliders step in whole numbers up to 10, with the minimum left at the slider's
            // default.
            foreach (Slider slider in new[] { s.music, s.sound })
            {
                slider.maxValue = 10f;
                slider.wholeNumbers = true;
            }
            s.ifHighQuality = Child("HighQuality", win).AddComponent<Toggle>();
            s.YuLuToggle = Child("YuLu", win).AddComponent<Toggle>();
            s.YuLuPanel = Child("YuLuPanel", s.transform, false);
            s.Yu = Child("Yu", s.YuLuPanel.transform).AddComponent<Image>();
            s.YuLuButton = Child("YuLuButton", s.YuLuPanel.transform, false);
            // Loads `YuLu/1` to `YuLu/24` from Resources, so index 0 holds picture 1. A picture
            // that is not found leaves a null entry.
            s.YuLuPhoto = Enumerable.Range(1, 24).Select(i => Resources.Load<Sprite>("YuLu/" + i)).ToArray();
        }
    }
}
