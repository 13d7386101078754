// The character screen and the settings (issue 8): browse, get, equip, upgrade, settings; the rules
// of the material need and of the carousel's wrap-around ids.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test opens the character screen from the town and reads its panels, the carousel and
    /// the saved data.
    /// </summary>
    public class CharacterTests : GameTest
    {
        static NewPlayerData Save => NewPlayerData.Instance;
        static ChooseCharcterController Window => ChooseCharcterController.Instance;
        static SLGWarningController Warnings => SLGWarningController.instance;

        static void Open()
        {
            // Touch events outlive a test: drop the swipe handlers of screens earlier tests left open.
            typeof(Lean.Touch.LeanTouch).GetField("OnFingerSwipe", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // Three seconds let the town load before its button opens the screen.
            Start();
            Wait(3);
            Player.Program.Run("click SLGController.Button_OpenChangeCharacterWindow");
        }

        /// <summary>A click on the character screen, then the carousel's slide.</summary>
        static void Click(string method)
        {
            // Callers pass only the handler name; the screen's class name is prefixed here.
            Player.Program.Run("click ChooseCharcterController." + method);
            Wait(0.5f);
        }

        /// <summary>The name, the one state panel shown, and the price.</summary>
        static (string, string, string) Shown()
        {
            // Single throws unless exactly one of the four state panels is active, so the test
            // also fails if two show at once.
            GameObject state = new[] { Window.equippedState, Window.ownedState, Window.unBoughtState, Window.lockedState }.Single(p => p.activeSelf);
            return (Window.characterName.text, state.name, Window.payNum.text);
        }

        static int Reached(Transform bar)
        {
            // Counts the segments of an upgrade bar coloured as reached.
            return bar.Cast<Transform>().Count(s => s.GetComponent<Image>().color == Window.upgratedColor);
        }

        static int[] CarouselIds()
        {
            // Ids of the carousel's cats, in child order.
            return RolePreAndNext.instance.transform.Cast<Transform>().Select(c => c.GetComponent<SuitChange>().currentId).ToArray();
        }

        [Fact]
        public void BrowseOpensOnTheChosenCatAndSwipesAndButtonsRedrawThePanel()
        {
            Character owned = CharacterData.Instance.GetCharacter(1003);
            // Cat 1003 is owned with its second ability raised twice.
            owned.upgrateTimes = new Vector4(0, 2, 0, 0);
            Save.SetHadCharacters(owned);
            Open();
            // The screen opens on the chosen cat, equipped, with no price shown.
            Assert.Equal(("加菲猫", "EquippedPanel", ""), Shown());
            // The need text shows the held amount, 0, in red against the need of 6.
            Assert.Equal("<color=#ff0000>0</color>/6", Window.ability1Need.text);
            Assert.False(Window.FuHuo.activeSelf);
            // A swipe left shows the next cat, as the next button does.
            Player.Program.Swipe("left");
            Wait(0.5f);
            Assert.Equal(("西部警长", "UnBoughtPanel", "24"), Shown());
            Assert.Equal((Window.bulidcon, "可复活1次"), (Window.payIcon.sprite, Window.FHNum.text));
            // Reached segments give each ability's level: 6 and 5 here.
            Assert.Equal((6, 5), (Reached(Window.ability1Down), Reached(Window.ability2Down)));
            Click("Button_ShowNextCharacter");
            Assert.Equal(("丛林探险家", "OwnedPanel", "36"), Shown());
            Assert.Equal((5, 8), (Reached(Window.ability1Down), Reached(Window.ability2Down)));
            Click("Button_ShowNextCharacter");
            Assert.Equal(("嘻哈猫", "UnBoughtPanel", "6"), Shown());
            // This cat's price uses a different payment icon from the building-unlocked cat.
            Assert.Equal(Window.RmbIcon, Window.payIcon.sprite);
            // A swipe right goes back one cat.
            Player.Program.Swipe("right");
            Wait(0.5f);
            Assert.Equal("丛林探险家", Shown().Item1);
        }

        [Fact]
        public void BuildUnlocksOnceEnoughIsBuiltAndBuyAsksBilling()
        {
            Open();
            Click("Button_ShowNextCharacter");
            // The second cat unlocks by building; with the buildings at their starting levels the
            // unlock is refused and nothing is added.
            Click("Button_Bulid");
            Assert.Equal("条件未完成", Warnings.wordsWarningText.text);
            Assert.DoesNotContain(Save.GetHadCharacters(), c => c.characterId == 1002);
            // Bringing buildings 1 to 6 to level 4 meets the condition.
            for (int id = 1; id <= 6; id++)
                Save.SetBuildLevel(id, 4);
            Click("Button_Bulid");
            Assert.Contains(Save.GetHadCharacters(), c => c.characterId == 1002);
            Click("Button_ShowNextCharacter");
            Click("Button_ShowNextCharacter");
            // Buying the fourth cat goes through billing, which by default does not succeed, so
            // the cat is not added.
            Click("Button_Buy");
            Assert.DoesNotContain(Save.GetHadCharacters(), c => c.characterId == 1004);
            Assert.NotEqual("购买成功", Warnings.wordsWarningText.text);
            // With the billing result set to 1 the purchase goes through; finally puts 0 back even
            // if the click throws, so later tests still see the default.
            Services.MUtils.PayResult = "1";
            try
            {
                Click("Button_Buy");
            }
            finally
            {
                Services.MUtils.PayResult = "0";
            }
            Assert.Contains(Save.GetHadCharacters(), c => c.characterId == 1004);
            Assert.Equal(("购买成功", "OwnedPanel"), (Warnings.wordsWarningText.text, Shown().Item2));
        }

        [Fact]
        public void TheChosenCatsPoseTurnsItAwayAndBackToFacingFront()
        {
            Open();
            Transform cat = SLGController.Instance.ChooseRoleJiafeiSuitChange.transform;
            // HappyEnd leaves the chosen cat rotated, and HappyPlay returns it to the identity
            // rotation.
            Player.Program.Run("click UIShowAnim.HappyEnd");
            Assert.True(cat.localRotation != Quaternion.identity);
            Player.Program.Run("click UIShowAnim.HappyPlay");
            Assert.True(cat.localRotation == Quaternion.identity);
        }

        [Fact]
        public void EquipChoosesTheCatSavesItAndDressesTheTownCat()
        {
            Save.SetHadCharacters(CharacterData.Instance.GetCharacter(1003));
            Open();
            // Two next clicks reach 1003 from the cat the screen opens on.
            Click("Button_ShowNextCharacter");
            Click("Button_ShowNextCharacter");
            Click("Button_Equip");
            Assert.Equal("EquippedPanel", Shown().Item2);
            SuitChange chosen = SLGController.Instance.ChooseRoleJiafeiSuitChange;
            Assert.Equal(1003, chosen.currentId);
            // Equipping dresses the screen's cat in the chosen cat's outfit, here its hat child.
            Assert.True(chosen.transform.Find("Hat_Explorer").gameObject.activeSelf);
            Click("Button_CloseChangeCharacterWindow");
            // Closing the screen passes the choice to the town cat.
            Assert.Equal(1003, SLGController.Instance.catSuitChange.currentId);
            Player.Program.Quit();
            Assert.Equal(1003, new NewPlayerData().GetChosenCharacter());
        }

        [Fact]
        public void UpgradeSpendsMaterialUpToTheCapAndAShortfallLeadsToTheShop()
        {
            Save.SetGuideState(5);
            // This is material for five raises of the first ability, 6+7+8+9+10 = 40, plus 3 left
            // over.
            Save.SetMat_BroleNum(6 + 7 + 8 + 9 + 10 + 3);
            Open();
            for (int i = 0; i < 5; i++)
                Click("Button_Ability1Upgrate");
            // Each raise costs one more than the last; the ability ends five levels up and reaches
            // all 10 segments.
            Assert.Equal((5f, 3), (Save.GetHadCharacters()[0].upgrateTimes.x, Save.GetMat_BroleNum()));
            Assert.Equal(10, Reached(Window.ability1Up));
            // At the cap the raise is refused without spending the 3 left over.
            Click("Button_Ability1Upgrate");
            Assert.Equal("已到达最高等级，无法升级", Warnings.wordsWarningText.text);
            Assert.Equal(3, Save.GetMat_BroleNum());
            Click("Button_Ability2Upgrate");
            // The second ability needs more than the 3 held, so the obtain warning opens with the
            // material icon and the shortfall of 6.
            Assert.True(Warnings.ObtainWarningPanel.activeSelf && Window.Coin2.activeSelf);
            Assert.Equal("获取缺少的\n6", Warnings.obtainWarningText.text);
            Player.Program.Run("click PopScrip.Button_PopUpWarningPanelClose");
            // Closing the warning takes time, hence the wait before both are hidden.
            Wait(1.5f);
            Assert.False(Warnings.ObtainWarningPanel.activeSelf || Window.Coin2.activeSelf);
            Click("Button_Ability2Upgrate");
            // The obtain button leaves the character screen and opens the box window.
            Player.Program.Run("press ObtainButton");
            Assert.False(Window.showObj.activeSelf);
            Assert.True(TBWindowController.Instance.showObj.activeSelf);
        }

        [Fact]
        public void SettingsSetVolumesAndAreSavedAndYuLuShowsOnItsTimerWhenNoPanelIsOpen()
        {
            Open();
            // Two minutes pass with the character screen open and the YuLu panel stays hidden;
            // after the screen closes, two more minutes bring it up.
            Wait(120);
            GameObject yuLu = SettingWindow.Instance.YuLuPanel;
            Assert.False(yuLu.activeSelf);
            Click("Button_CloseChangeCharacterWindow");
            Wait(120);
            Assert.True(yuLu.activeSelf);
            Player.Program.Run("click SLGController.Button_OpenSettingWindow");
            SettingWindow s = SettingWindow.Instance;
            Assert.True(s.showObj.activeSelf);
            // Slider values 3 and 7 become volumes 0.3 and 0.7 and are saved as set.
            s.music.value = 3;
            s.sound.value = 7;
            // Turning high quality off drops the quality level to 0.
            s.ifHighQuality.isOn = false;
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            s.YuLuToggle.isOn = false;
            Assert.Equal((0.3f, 0.7f), (AudioManger.Instance.MusicVolume, AudioManger.Instance.SoundVolume));
            Assert.Equal((3, 7, false, false), (Save.GetMusic(), Save.GetSound(), Save.GetIfUseHightQuality(), Save.GetYuLu()));
            Player.Program.Run("click SettingWindow.Button_CloseSettingWindow");
            Wait(1.5f);
            Assert.False(s.showObj.activeSelf);
        }

        [Fact]
        public void MaterialNeedIsTheNextLevelTimesTheCost()
        {
            Open();
            Character c = CharacterData.Instance.GetCharacter(1002);
            c.upgrateTimes = new Vector4(1, 2, 0, 3);
            // Cost 2; levels 6, 5, 5, 5 raised by 1, 2, 0, 3; the need is (level + 1) * cost.
            Assert.Equal(new[] { 16, 16, 12, 18 }, new[] { Window.GetMaterial1Need(c), Window.GetMaterial2Need(c), Window.GetMaterial3Need(c), Window.GetMaterial4Need(c) });
        }

        [Fact]
        public void CarouselIdsWrapAroundBothEnds()
        {
            // With 1009 chosen, the carousel centres it and wraps past the last id to 1001 and
            // 1002.
            Save.SetChosenCharacter(1009);
            Open();
            Assert.Equal(new[] { 1007, 1008, 1009, 1001, 1002 }, CarouselIds());
            // Next from 1009 wraps to 1001, which the town cat also wears, and the carousel shifts
            // by one.
            Click("Button_ShowNextCharacter");
            Assert.Equal(1001, SLGController.Instance.catSuitChange.currentId);
            Assert.Equal(new[] { 1008, 1009, 1001, 1002, 1003 }, CarouselIds());
            // Two steps back from 1001 wrap through 1009 to 1008.
            Click("Button_ShowPreCharacter");
            Click("Button_ShowPreCharacter");
            Assert.Equal(1008, SLGController.Instance.catSuitChange.currentId);
            Assert.Equal(new[] { 1006, 1007, 1008, 1009, 1001 }, CarouselIds());
        }
    }
}
