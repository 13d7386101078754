/*
 * Drives the character selection screen, where the current character id is always read from the
 * shared suit changer. Every navigation or purchase step first changes or reads that id, then
 * calls RefreshCharacter to redraw. RefreshCharacter classifies the character as equipped, owned,
 * unbought or locked, and picks the matching state panel and layout. It then fills four ability
 * bars through SetAbilityUpgrate and shows whichever price field wins. The upgrade buttons check
 * the level cap and compare the material cost with the player's stock, then either open an obtain
 * warning or spend material, save the character and redraw that bar. Show must be paired with
 * Hide, because Show subscribes the swipe handler and only Hide removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;




public class ChooseCharcterController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the screen; if more than one instance wakes, the
    /// last one replaces the earlier ones.
    /// </summary>
    public static ChooseCharcterController Instance;
    public GameObject showObj;
    public GameObject upAbilityUpgratePanel;
    public GameObject Light;
    public GameObject Light1;
    public GameObject downAbilityUpgratePanel;
    public GameObject equippedState;
    public GameObject ownedState;
    public GameObject lockedState;
    public GameObject unBoughtState;
    public GameObject upArrow;
    public GameObject dontHadCharacterUpgradeMask;
    public Image payIcon;
    public Text payNum;
    public Text characterName;
    public Sprite coinIcon;
    public Sprite gemIcon;
    public Sprite bulidcon;
    public Sprite RmbIcon;

    #region Ability
    /// <summary>
    /// Each ability has an upper and a lower bar whose children are level segments indexed from
    /// zero. SetAbilityUpgrate colors the first max of them, so each bar needs at least max
    /// children.
    /// </summary>
    public Transform ability1Up;
    public Transform ability1Down;
    /// <summary>
    /// Shows "had/need" for the material this ability costs, with "had" in red when it is below
    /// "need"; it is hidden at the level cap.
    /// </summary>
    public Text ability1Need;
    public Transform ability2Up;
    public Transform ability2Down;
    public Text ability2Need;
    public Transform ability3Up;
    public Transform ability3Down;
    public Text ability3Need;
   public Transform ability4Up;
    public Transform ability4Down;
    public Text ability4Need;
    public Transform stateAndSwitch;
    public Transform catCamera;
    public Transform upPos;
    public Transform downPos;
    /// <summary>
    /// maxColor marks every segment up to the cap, and upgratedColor is painted over the segments
    /// already reached.
    /// </summary>
    public Color maxColor;
    public Color upgratedColor;
    #endregion
    #region 特殊角色言语
    /// <summary>
    /// At most one of these is visible, and only for an unowned character whose id is 1002, 1003 or
    /// 1005; GetCharacter switches them.
    /// </summary>
    public Text text1;
    public Text text2;
    public Text text3;

    #endregion
    /// <summary>
    /// Read live from the suit changer on every access, so right after SetSuit the new id is seen;
    /// the screen keeps no copy of its own.
    /// </summary>
    private int currentId
    {
        get
        {
            return SLGController.Instance.catSuitChange.currentId;
        }
    }

    public GameObject cats;
    /// <summary>
    /// SetAbilityUpgrate receives abilityN_3 as leve, abilityN_1 and abilityN_2 as abile1 and
    /// abile2, and imageN_4 as abile3. Of these, leve is the only one left visible at the level
    /// cap.
    /// </summary>
    public GameObject ability1_1, ability1_2, ability1_3, image1_4;
    public GameObject ability2_1, ability2_2, ability2_3, image2_4;
    public GameObject ability3_1, ability3_2, ability3_3, image3_4;
    public GameObject ability4_1, ability4_2, ability4_3, image4_4;
    /// <summary>
    /// Each lower-panel image is shown only while its ability is at the cap.
    /// </summary>
    public GameObject downImage1, downImage2, downImage3, downImage4;
    public Animator anim;

    /// <summary>
    /// Material icons on the obtain warning; each upgrade button turns on exactly one of them for
    /// the material it lacks.
    /// </summary>
    public GameObject HuaBan, Coin2, XiTie, FJ;
    /// <summary>
    /// Shown together with the revive count in FHNum while the current character's FuHuoNum is
    /// above zero.
    /// </summary>
    public GameObject FuHuo;
    public Text FHNum;
    /// <summary>
    /// Turned on only for the unbought state and off for equipped and owned.
    /// </summary>
    public GameObject HuiHua;

    private void Awake()
    {
        Instance = this;
       
    }

    /// <summary>
    /// Marks the role screen as the active UI, turns on the shared top bar and player button, and
    /// redraws for the current id. It also subscribes to swipes, so calling it twice without Hide
    /// adds FingerSwipe twice and one swipe would then step two characters.
    /// </summary>
    public void Show()
    {
        SLGController.Instance.showUI = "Role";
        SLGController.Instance.CommonUp.SetActive(true);
        SLGController.Instance.PlayerButton.SetActive(true);
        showObj.SetActive(true);
        RefreshCharacter();
        Lean.Touch.LeanTouch.OnFingerSwipe += FingerSwipe;
    }

    /// <summary>
    /// Undoes Show. It sets the UI state back to main, swaps the common bar for the gem bar,
    /// unsubscribes from swipes, and turns off the character camera, the panel and the revive
    /// badge.
    /// </summary>
    public void Hide()
    {
        SLGController.Instance.showUI = "Main";
        SLGController.Instance.PlayerButton.SetActive(false);
        SLGController.Instance.GemUp.SetActive(true);
        SLGController.Instance.CommonUp.SetActive(false);
        Lean.Touch.LeanTouch.OnFingerSwipe -= FingerSwipe;
        SLGController.Instance.characterCamera.enabled = false;
        showObj.SetActive(false);
        FuHuo.SetActive(false);
    }

    /// <summary>
    /// Upper layout, used only for the equipped state. It lifts the state/switch block to y -89,
    /// against -136 in the lower layout; the camera position is the same in both layouts.
    /// </summary>
    public void Button_OpenUpAbilityUpgrate()
    {
        upAbilityUpgratePanel.SetActive(true);
        downAbilityUpgratePanel.SetActive(false);
        stateAndSwitch.localPosition = new Vector3(0, -89, 0);
        catCamera.localPosition = new Vector3(0, -0.42f, 5);

    }


    /// <summary>
    /// Lower layout, used by RefreshCharacter for every state other than equipped.
    /// </summary>
    public void Button_OpenDownAbilityUpgrate()
    {
        upAbilityUpgratePanel.SetActive(false);
        downAbilityUpgratePanel.SetActive(true);
        stateAndSwitch.transform.localPosition = new Vector3(0, -136, 0);
        catCamera.localPosition = new Vector3(0, -0.42f, 5);
        
    }

    /// <summary>
    /// Ignored while the previous slide is still moving, so a quick tap or swipe cannot start a
    /// second transition. The suit is set before RefreshCharacter because currentId is read from
    /// the suit changer.
    /// </summary>
    public void Button_ShowNextCharacter()
    {
        if (RolePreAndNext.instance.isMoving == true)
            return;
        GameObject.Find("loding1").GetComponent<Animator>().Play("loding1_1");
        SLGController.Instance.catSuitChange.SetSuit(SLGController.Instance.catSuitChange.NextIndex);
        RolePreAndNext.instance.Next();
        AudioManger.Instance.PlaySound("CharacterChangeSound", 1, 0.0f);
        RefreshCharacter();
    }

    /// <summary>
    /// Mirror of Button_ShowNextCharacter, using PreIndex, Pre and the other loading animation.
    /// </summary>
    public void Button_ShowPreCharacter()
    {
        if (RolePreAndNext.instance.isMoving == true)
            return;
        GameObject.Find("loding1").GetComponent<Animator>().Play("loding2_1");
        SLGController.Instance.catSuitChange.SetSuit(SLGController.Instance.catSuitChange.PreIndex);
        RolePreAndNext.instance.Pre();
        AudioManger.Instance.PlaySound("CharacterChangeSound", 1, 0.0f);
        RefreshCharacter();
    }

   
    /// <summary>
    /// Unlocks the character by progress instead of payment. It is added to the owned list once the
    /// score factor minus one is at least its BulidID; for example, a factor of 4 unlocks BulidID 3
    /// but not 4. Otherwise a warning panel opens.
    /// </summary>
    public void Button_Bulid()
    {
        Character currentCharacter = CharacterData.Instance.GetCharacter(currentId);
        int mapId = TaskController.Instance.GetUnlockSubject();
        for (int i = mapId + 3, j = mapId; j < i; j++)
        {

            int levelId = j * 4 + 1;
            int val = NewSingletonBase<NewPlayerData>.Instance.GetBuildLevelById(j + 1);
            if (NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor() - 1 >= currentCharacter.BulidID)
            {
                NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(currentCharacter);
                RefreshCharacter();

            }
            else//条件未完成  弹出警告界面
            {
                SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "条件未完成", null);
            }
            // The condition does not depend on j, so it is checked and answered once.
            break;
        }
    }

    /// <summary>
    /// Only a character with an RMBPrice above zero starts a payment, using the pay id PayData maps
    /// to the current id. The result comes back through BuyCharacterBack.
    /// </summary>
    public void Button_Buy()
    {
        bool flag = false;
        Character currentCharacter = CharacterData.Instance.GetCharacter(currentId);
        if (currentCharacter.RMBPrice > 0)
        {
            PayManager.Instance.Pay(PayData.Instance.GetCharacterPayId(currentId), BuyCharacterBack);
        }
    }

    /// <summary>
    /// Payment callback in which only the result string "1" counts as success; any other result
    /// changes nothing and shows nothing. On success the upgrade counts are zeroed before the
    /// character is stored, so a bought character starts at its base levels, and the redraw moves
    /// the screen to the owned state.
    /// </summary>
    public void BuyCharacterBack(int pid, string res)
    {
        if ("1".Equals(res))
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "购买成功", null);
            Character currentCharacter = CharacterData.Instance.GetCharacter(currentId);
            currentCharacter.upgrateTimes = Vector4.zero;
            NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(currentCharacter);
            RefreshCharacter();
            AudioManger.Instance.PlaySound("se_114", 1, 0.0f);
        }
    }



    /// <summary>
    /// Stores the current id as chosen and dresses the separate chosen-role display in the same
    /// suit. The redraw then reports state 1 and switches to the upper layout, after which an
    /// interstitial ad with argument 5 is requested.
    /// </summary>
    public void Button_Equip()//装备
    {
        NewSingletonBase<NewPlayerData>.Instance.SetChosenCharacter(currentId);
        SLGController.Instance.ChooseRoleJiafeiSuitChange.SetSuit(currentId);
        RefreshCharacter();

        AdHelper.Instance.ShowInterstitialAd(5);
    }

    /// <summary>
    /// Ability 1 upgrade, paid with the material counted by GetMat_BroleNum. The cap is
    /// originalAndMax[0].y - x upgrades (x 2 and y 5 allow 3), and at the cap only the warning and
    /// a sound result.
    /// </summary>
    public void Button_Ability1Upgrate()
    {
        Character currentCharacter = GetCharacter();
        int maxUpgrateTimesBase0 = (int)(currentCharacter.originalAndMax[0].y - currentCharacter.originalAndMax[0].x);
        int currentUpgrateTimesBase0 = (int)currentCharacter.upgrateTimes[0];
        if (currentUpgrateTimesBase0 >= maxUpgrateTimesBase0)
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "已到达最高等级，无法升级", null);
            AudioManger.Instance.PlaySound("se_113", 1, 0.0f);
            return;
        }
        int materialNeed = GetMaterial1Need(currentCharacter);
        int hadMaterial = NewSingletonBase<NewPlayerData>.Instance.GetMat_BroleNum();

      
        // On a shortfall the warning shows the missing amount (need 30 with 18 held shows 12),
        // with HuaBan as the only icon. The added listener opens the shop and then removes every
        // listener on the obtain button, so it fires once.
        if (materialNeed > hadMaterial)
        {
            ability1_1.SetActive(true);
            ability1_2.SetActive(false);
            ability1_3.SetActive(false);
            SLGWarningController.instance.OpenWarningPanel(WarningType.obtain, "获取缺少的\n" + (materialNeed - hadMaterial), null);
            FJ.SetActive(false);
            HuaBan.SetActive(true);
            XiTie.SetActive(false);
            Coin2.SetActive(false);
            SLGWarningController.instance.ObtainButton.onClick.AddListener(delegate ()
            {
                SLGController.Instance.Button_OpenShopWindowInMain();
                SLGWarningController.instance.ObtainButton.onClick.RemoveAllListeners();
            });
            AudioManger.Instance.PlaySound("se_113", 1, 0.0f);
        }
        else
        {
            ability1_1.SetActive(false);
            ability1_2.SetActive(true);
            // The count is raised before the character is saved and before SetAbilityUpgrate runs,
            // so the bar and text describe the next level. For example, with x 2, costEachUpgrade
            // 10 and 45 held, paying 30 leaves 15 against a new need of 40, which then shows in
            // red.
            currentCharacter.upgrateTimes[0]++;
            NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(currentCharacter);
            NewSingletonBase<NewPlayerData>.Instance.SetMat_BroleNum(hadMaterial - materialNeed);

            RolePreAndNext.instance.LeveUp();
            SetAbilityUpgrate(ability1Up,
                ability1Down,
                ability1Need,
                (int)currentCharacter.originalAndMax[0].x,
                (int)currentCharacter.upgrateTimes[0],
                (int)currentCharacter.originalAndMax[0].y,
                NewSingletonBase<NewPlayerData>.Instance.GetMat_BroleNum(),
                GetMaterial1Need(currentCharacter),ability1_3,ability1_1,ability1_2,image1_4, downImage1);
            GameObject.Find("AbilityUpSlot1").GetComponent<Animator>().Play("AbilityUpSlot_2");
            anim.Play("AbilityUpSlot_2");
            AudioManger.Instance.PlaySound("se_109", 1, 0.0f);
        }
    }

    /// <summary>
    /// Same flow as ability 1 for index 1, paid with the GetMat_DoubleNum material and showing
    /// Coin2 on a shortfall.
    /// </summary>
    public void Button_Ability2Upgrate()
    {
        Character currentCharacter = GetCharacter();
        int maxUpgrateTimesBase0 = (int)(currentCharacter.originalAndMax[1].y - currentCharacter.originalAndMax[1].x);
        int currentUpgrateTimesBase0 = (int)currentCharacter.upgrateTimes[1];
        if (currentUpgrateTimesBase0 >= maxUpgrateTimesBase0)
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "已到达最高等级，无法升级", null);
            AudioManger.Instance.PlaySound("se_113", 1, 0.0f);
            return;
        }
        int materialNeed = GetMaterial2Need(currentCharacter);
        int hadMaterial = NewSingletonBase<NewPlayerData>.Instance.GetMat_DoubleNum();
       
        if (materialNeed > hadMaterial)
        {
            ability2_1.SetActive(true);
            ability2_2.SetActive(false);
            ability2_3.SetActive(false);
            SLGWarningController.instance.OpenWarningPanel(WarningType.obtain, "获取缺少的\n" + (materialNeed - hadMaterial), null);
            FJ.SetActive(false);
            HuaBan.SetActive(false);
            XiTie.SetActive(false);
            Coin2.SetActive(true);
            SLGWarningController.instance.ObtainButton.onClick.AddListener(delegate ()
            {
                SLGController.Instance.Button_OpenShopWindowInMain();
                SLGWarningController.instance.ObtainButton.onClick.RemoveAllListeners();
            });
            AudioManger.Instance.PlaySound("se_113", 1, 0.0f);

        }
        else
        {
            ability2_1.SetActive(false);
            ability2_2.SetActive(true);
            currentCharacter.upgrateTimes[1]++;

            anim.Play("Image_2");

            RolePreAndNext.instance.LeveUp();
            NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(currentCharacter);
            NewSingletonBase<NewPlayerData>.Instance.SetMat_DoubleNum(hadMaterial - materialNeed);

            SetAbilityUpgrate(ability2Up,
                ability2Down,
                ability2Need,
                (int)currentCharacter.originalAndMax[1].x,
                (int)currentCharacter.upgrateTimes[1],
                (int)currentCharacter.originalAndMax[1].y,
                NewSingletonBase<NewPlayerData>.Instance.GetMat_DoubleNum(),
                GetMaterial2Need(currentCharacter), ability2_3, ability2_1, ability2_2,image2_4, downImage2);
            GameObject.Find("AbilityUpSlot2").GetComponent<Animator>().Play("AbilityUpSlot_2_2");
            AudioManger.Instance.PlaySound("se_109", 1, 0.0f);
        }
    }

    /// <summary>
    /// Same flow for index 2, paid with the GetMat_MagNum material and showing XiTie on a
    /// shortfall.
    /// </summary>
    public void Button_Ability3Upgrate()
    {
        Character currentCharacter = GetCharacter();
        int maxUpgrateTimesBase0 = (int)(currentCharacter.originalAndMax[2].y - currentCharacter.originalAndMax[2].x);
        int currentUpgrateTimesBase0 = (int)currentCharacter.upgrateTimes[2];
        if (currentUpgrateTimesBase0 >= maxUpgrateTimesBase0)
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "已到达最高等级，无法升级", null);
            AudioManger.Instance.PlaySound("se_113", 1, 0.0f);
            return;
        }
        int materialNeed = GetMaterial3Need(currentCharacter);
        int hadMaterial = NewSingletonBase<NewPlayerData>.Instance.GetMat_MagNum();

       

        if (materialNeed > hadMaterial)
        {
            ability3_1.SetActive(true);
            ability3_2.SetActive(false);
            ability3_3.SetActive(false);
            SLGWarningController.instance.OpenWarningPanel(WarningType.obtain, "获取缺少的\n" + (materialNeed - hadMaterial), null);
            FJ.SetActive(false);
            HuaBan.SetActive(false);
            XiTie.SetActive(true);
            Coin2.SetActive(false);
            SLGWarningController.instance.ObtainButton.onClick.AddListener(delegate ()
            {
                SLGController.Instance.Button_OpenShopWindowInMain();
                SLGWarningController.instance.ObtainButton.onClick.RemoveAllListeners();
            });
            AudioManger.Instance.PlaySound("se_113", 1, 0.0f);

        }
        else
        {
            ability3_1.SetActive(false);
            ability3_2.SetActive(true);
            currentCharacter.upgrateTimes[2]++;

            anim.Play("Image_2");

            RolePreAndNext.instance.LeveUp();
            NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(currentCharacter);
            NewSingletonBase<NewPlayerData>.Instance.SetMat_MagNum(hadMaterial - materialNeed);

            SetAbilityUpgrate(ability3Up,
                ability3Down,
                ability3Need,
                (int)currentCharacter.originalAndMax[2].x,
                (int)currentCharacter.upgrateTimes[2],
                (int)currentCharacter.originalAndMax[2].y,
                NewSingletonBase<NewPlayerData>.Instance.GetMat_MagNum(),
                GetMaterial3Need(currentCharacter), ability3_3, ability3_1, ability3_2, image3_4,downImage3);
            GameObject.Find("AbilityUpSlot3").GetComponent<Animator>().Play("AbilityUpSlot_3_2");
            AudioManger.Instance.PlaySound("se_109", 1, 0.0f);
        }
    }

    /// <summary>
    /// Same flow for index 3, paid with the GetMat_PlaneNum material and showing FJ on a shortfall.
    /// </summary>
    public void Button_Ability4Upgrate()
    {
        Character currentCharacter = GetCharacter();
        int maxUpgrateTimesBase0 = (int)(currentCharacter.originalAndMax[3].y - currentCharacter.originalAndMax[3].x);
        int currentUpgrateTimesBase0 = (int)currentCharacter.upgrateTimes[3];
        if (currentUpgrateTimesBase0 >= maxUpgrateTimesBase0)
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "已到达最高等级，无法升级", null);
            AudioManger.Instance.PlaySound("se_113", 1, 0.0f);
            return;
        }
        int materialNeed = GetMaterial4Need(currentCharacter);
        int hadMaterial = NewSingletonBase<NewPlayerData>.Instance.GetMat_PlaneNum();

        

        if (materialNeed > hadMaterial)
        {
            ability4_1.SetActive(true);
            ability4_2.SetActive(false);
            ability4_3.gameObject.SetActive(false);
            SLGWarningController.instance.OpenWarningPanel(WarningType.obtain, "获取缺少的\n" + (materialNeed - hadMaterial), null);
            FJ.SetActive(true);
            HuaBan.SetActive(false);
            XiTie.SetActive(false);
            Coin2.SetActive(false);
            SLGWarningController.instance.ObtainButton.onClick.AddListener(delegate ()
            {
                SLGController.Instance.Button_OpenShopWindowInMain();
                SLGWarningController.instance.ObtainButton.onClick.RemoveAllListeners();
            });
            AudioManger.Instance.PlaySound("se_113", 1, 0.0f);

        }
        else
        {
            ability4_1.SetActive(false);
            ability4_2.SetActive(true);
            currentCharacter.upgrateTimes[3]++;

            anim.Play("Image_2");

            RolePreAndNext.instance.LeveUp();

            NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(currentCharacter);
            NewSingletonBase<NewPlayerData>.Instance.SetMat_PlaneNum(hadMaterial - materialNeed);

            SetAbilityUpgrate(ability4Up,
                ability4Down,
                ability4Need,
                (int)currentCharacter.originalAndMax[3].x,
                (int)currentCharacter.upgrateTimes[3],
                (int)currentCharacter.originalAndMax[3].y,
                NewSingletonBase<NewPlayerData>.Instance.GetMat_PlaneNum(),
                GetMaterial4Need(currentCharacter), ability4_3, ability4_1, ability4_2, image4_4, downImage4);
            GameObject.Find("AbilityUpSlot4").GetComponent<Animator>().Play("AbilityUpSlot_4_2");
            AudioManger.Instance.PlaySound("se_109", 1, 0.0f);
        }
    }

    /// <summary>
    /// Returns the CharacterData definition with the owned upgrade counts copied in, or null when
    /// the current id is not in the owned list. As a side effect it sets text1 to text3: all hidden
    /// for an owned character, and for an unowned one only the text tied to 1002, 1003 or 1005 is
    /// shown, none for other ids.
    /// </summary>
    public Character GetCharacter()
    {
        List<Character> list = NewSingletonBase<NewPlayerData>.Instance.GetHadCharacters();
        foreach (var item in list)
        {
            if (item.characterId == currentId)
            {
                Character character = CharacterData.Instance.GetCharacter(currentId);
                character.upgrateTimes = item.upgrateTimes;
                text1.gameObject.SetActive(false);
                text2.gameObject.SetActive(false);
                text3.gameObject.SetActive(false);

                return character;
            }
        }
        if (currentId == 1002)
        {
            text1.gameObject.SetActive(true);
            text2.gameObject.SetActive(false);
            text3.gameObject.SetActive(false);
        }
        else if (currentId == 1003)
        {
            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(true);
            text3.gameObject.SetActive(false);
        }
        else if(currentId == 1005)
        {
            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(false);
            text3.gameObject.SetActive(true);
        }
        else
        {
            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(false);
            text3.gameObject.SetActive(false);
        }
        
        return null;
    }

    /// <summary>
    /// All four state panels are hidden first so that exactly one is visible afterwards. The layout
    /// chosen here is the one the ability bars below are drawn into.
    /// </summary>
    public void RefreshCharacter()
    {
        SLGRoleController.instance.PlayRandomShow();
        ownedState.SetActive(false);
        unBoughtState.SetActive(false);
        lockedState.SetActive(false);
        equippedState.SetActive(false);
        // 1 is equipped, 2 owned, 3 unbought and 4 in the unlock list, as decided by
        // CheckCharacterState.
        int characterState = CheckCharacterState();
        if (characterState == 1)
        {
            equippedState.SetActive(true);

            Button_OpenUpAbilityUpgrate();
            dontHadCharacterUpgradeMask.SetActive(false);
            upArrow.SetActive(true);
            HuiHua.SetActive(false);
        }
        else if (characterState == 2)
        {
            ownedState.SetActive(true);

            Button_OpenDownAbilityUpgrate();
            dontHadCharacterUpgradeMask.SetActive(false);
            upArrow.SetActive(true);
            HuiHua.SetActive(false);
        }
        else if (characterState == 3)
        {
            unBoughtState.SetActive(true);

            Button_OpenDownAbilityUpgrate();
            dontHadCharacterUpgradeMask.SetActive(true);
            upArrow.SetActive(false);
            HuiHua.SetActive(true);
        }
        else if (characterState == 4)
        {
            lockedState.SetActive(true);

            Button_OpenDownAbilityUpgrate();
            dontHadCharacterUpgradeMask.SetActive(true);
            upArrow.SetActive(false);
        }

        // An unowned character gets null here and falls back to its base definition drawn with
        // zero upgrades, so its bars show the starting level and the first upgrade's cost.
        Character currentCharacter = GetCharacter();
        if (currentCharacter == null)
        {
            currentCharacter = CharacterData.Instance.GetCharacter(currentId);
            SetAbilityUpgrate(ability1Up,
               ability1Down,
               ability1Need,
               (int)currentCharacter.originalAndMax[0].x,
               0,
               (int)currentCharacter.originalAndMax[0].y,
               NewSingletonBase<NewPlayerData>.Instance.GetMat_BroleNum(),
               GetMaterial1Need(currentCharacter),ability1_3,ability1_1,ability1_2,image1_4, downImage1);
            SetAbilityUpgrate(ability2Up,
               ability2Down,
               ability2Need,
               (int)currentCharacter.originalAndMax[1].x,
               0,
               (int)currentCharacter.originalAndMax[1].y,
               NewSingletonBase<NewPlayerData>.Instance.GetMat_DoubleNum(),
               GetMaterial2Need(currentCharacter), ability2_3, ability2_1, ability2_2, image2_4, downImage2);
            SetAbilityUpgrate(ability3Up,
               ability3Down,
               ability3Need,
               (int)currentCharacter.originalAndMax[2].x,
               0,
               (int)currentCharacter.originalAndMax[2].y,
               NewSingletonBase<NewPlayerData>.Instance.GetMat_MagNum(),
               GetMaterial3Need(currentCharacter), ability3_3, ability3_1, ability3_2, image3_4, downImage3);
            SetAbilityUpgrate(ability4Up,
               ability4Down,
               ability4Need,
               (int)currentCharacter.originalAndMax[3].x,
               0,
               (int)currentCharacter.originalAndMax[3].y,
               NewSingletonBase<NewPlayerData>.Instance.GetMat_PlaneNum(),
               GetMaterial4Need(currentCharacter), ability4_3, ability4_1, ability4_2, image4_4, downImage4);
        }
        else
        {
            SetAbilityUpgrate(ability1Up,
               ability1Down,
               ability1Need,
               (int)currentCharacter.originalAndMax[0].x,
               (int)currentCharacter.upgrateTimes[0],
               (int)currentCharacter.originalAndMax[0].y,
               NewSingletonBase<NewPlayerData>.Instance.GetMat_BroleNum(),
               GetMaterial1Need(currentCharacter), ability1_3, ability1_1, ability1_2, image1_4, downImage1);
            SetAbilityUpgrate(ability2Up,
               ability2Down,
               ability2Need,
               (int)currentCharacter.originalAndMax[1].x,
               (int)currentCharacter.upgrateTimes[1],
               (int)currentCharacter.originalAndMax[1].y,
               NewSingletonBase<NewPlayerData>.Instance.GetMat_DoubleNum(),
               GetMaterial2Need(currentCharacter), ability2_3, ability2_1, ability2_2, image2_4, downImage2);
            SetAbilityUpgrate(ability3Up,
               ability3Down,
               ability3Need,
               (int)currentCharacter.originalAndMax[2].x,
               (int)currentCharacter.upgrateTimes[2],
               (int)currentCharacter.originalAndMax[2].y,
               NewSingletonBase<NewPlayerData>.Instance.GetMat_MagNum(),
               GetMaterial3Need(currentCharacter), ability3_3, ability3_1, ability3_2, image3_4, downImage3);
            SetAbilityUpgrate(ability4Up,
               ability4Down,
               ability4Need,
               (int)currentCharacter.originalAndMax[3].x,
               (int)currentCharacter.upgrateTimes[3],
               (int)currentCharacter.originalAndMax[3].y,
               NewSingletonBase<NewPlayerData>.Instance.GetMat_PlaneNum(),
               GetMaterial4Need(currentCharacter), ability4_3, ability4_1, ability4_2, image4_4, downImage4);
        }

        // The price checks run in this order and each later match overwrites icon and number, so
        // RMBPrice beats BulidID, which beats gemPrice, which beats coinPrice. For example,
        // coinPrice 500 with RMBPrice 6 shows the RMB icon and 6.
        characterName.text = currentCharacter.name;
        if (currentCharacter.coinPrice > 0)
        {
            payIcon.sprite = coinIcon;
            payNum.text = currentCharacter.coinPrice.ToString();
        }

        if (currentCharacter.gemPrice > 0)
        {
            payIcon.sprite = gemIcon;
            payNum.text =currentCharacter.gemPrice.ToString();
        }

        // A positive FuHuoNum shows the revive badge with its count, and zero hides it.
        if (currentCharacter.FuHuoNum >0)
        {
            FuHuo.SetActive(true);
            FHNum.text = "可复活"+ currentCharacter.FuHuoNum .ToString()+ "次";
        }

        if (currentCharacter.FuHuoNum == 0)
        {
            FuHuo.SetActive(false);
        }

        if (currentCharacter.BulidID > 0)
        {
            payIcon.sprite = bulidcon;
            payNum.text = currentCharacter.BulidID.ToString();
        }

        if (currentCharacter.RMBPrice > 0)
        {
            payIcon.sprite = RmbIcon;
            payNum.text = currentCharacter.RMBPrice.ToString();
        }
    }

    /// <summary>
    /// Cost of the next ability-1 upgrade, which is the next level number (base plus upgrades plus
    /// one) times costEachUpgrade. The int cast applies to that sum before the multiply, so x 2
    /// with one upgrade and cost 10 gives 4 × 10 = 40.
    /// </summary>
    public int GetMaterial1Need(Character currentCharacter)
    {
        
        return ((int)(currentCharacter.originalAndMax[0].x + currentCharacter.upgrateTimes[0] + 1f) * currentCharacter.costEachUpgrade);
    }

    /// <summary>
    /// Same formula for ability index 1.
    /// </summary>
    public int GetMaterial2Need(Character currentCharacter)
    {

        return ((int)(currentCharacter.originalAndMax[1].x + currentCharacter.upgrateTimes[1] + 1f) * currentCharacter.costEachUpgrade);

    }

    /// <summary>
    /// Same formula for ability index 2.
    /// </summary>
    public int GetMaterial3Need(Character currentCharacter)
    {
 

        return ((int)(currentCharacter.originalAndMax[2].x + currentCharacter.upgrateTimes[2] + 1f) * currentCharacter.costEachUpgrade);
    }

    /// <summary>
    /// Same formula for ability index 3.
    /// </summary>
    public int GetMaterial4Need(Character currentCharacter)
    {

        return ((int)(currentCharacter.originalAndMax[3].x + currentCharacter.upgrateTimes[3] + 1f) * currentCharacter.costEachUpgrade);
    }

    /// <summary>
    /// 设置四个属性增加以及UI
    /// </summary>
    /// <param name="upParent">上面分区的UI界面父物体</param>
    /// <param name="downParent">下面分区的UI界面父物体</param>
    /// <param name="hadNeed">title显示已拥有资源以及升级需求资源</param>
    /// <param name="original">属性初始值</param>
    /// <param name="upgrateTime">已升级次数</param>
    /// <param name="max">满级时属性最大值</param>
    /// <param name="had">已拥有资源</param>
    /// <param name="need">升级需求资源数量</param>
    public void SetAbilityUpgrate(Transform upParent, Transform downParent, Text hadNeed, int original, int upgrateTime,int max, int had, int need,
        GameObject leve, GameObject abile1, GameObject abile2, GameObject abile3, GameObject downImage)
    {
        #region UP
       

        //UI显示初始化
        foreach (Transform item in upParent)
        {
            // Every segment is cleared to transparent first, so segments past a lower cap do not
            // keep the colors left by a character with a higher cap.
            item.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        //设置总的UI显示
        for (int i = 0; i < max; i++)
        {
            // Segments 0 to max-1 get maxColor; GetChild throws if the bar has fewer than max
            // children.
            upParent.GetChild(i).GetComponent<Image>().color = maxColor;
            // Replays the animation on the highest reached segment, at index original +
            // upgrateTime - 1, so base 2 with one upgrade animates child 2. The sum must be at
            // least 1, or GetChild(-1) throws.
            upParent.GetChild(upgrateTime + original -1).GetComponent<Animator>().Play("Image_2");
            // Cap test: original + upgrateTime > max - 1 means the level has reached max, which
            // matches the buttons' check upgrateTimes >= y - x.
            if (upgrateTime + original > max - 1)
            {
                leve.SetActive(true);
                abile1.SetActive(false);
                abile2.SetActive(false);
                abile3.SetActive(false);
                hadNeed.gameObject.SetActive(false);
            }
            else
            {
                leve.SetActive(false);
                abile1.SetActive(true);
                abile2.SetActive(true);
                abile3.SetActive(true);
                hadNeed.gameObject.SetActive(true);
            }

        }
        //设置现有虞姬的属性显示
        for (int i = 0; i < upgrateTime + original; i++)
        {
            // Reached segments are recolored over maxColor. With base 2, one upgrade and max 5,
            // children 0 to 2 become upgratedColor and 3 to 4 keep maxColor.
            upParent.GetChild(i).GetComponent<Image>().color = upgratedColor;
        }

        //UI属性值
        string hadText = had < need ? "<color=#ff0000>" + had.ToString() + "</color>" : had.ToString();
        // Uses a rich-text color tag, so 18 held against 30 needed renders a red "18" followed by
        // "/30".
        hadNeed.text = hadText+ "/" + need.ToString();

        // This block runs after the loop and sets the final visibility. Both capped branches show
        // only leve and hide the text, while below the cap abile1, abile3 and the text are shown
        // and abile2 is hidden.
        if (need > had && upgrateTime + original > max - 1)
        {
            leve.SetActive(true);
            abile1.SetActive(false);
            abile2.SetActive(false);
            abile3.SetActive(false);
            hadNeed.gameObject.SetActive(false);
        }
        else if (need <= had && upgrateTime + original > max - 1)
        {
            leve.SetActive(true);
            abile1.SetActive(false);
            abile2.SetActive(false);
            abile3.SetActive(false);
            hadNeed.gameObject.SetActive(false);
        }
        else
        {
            leve.SetActive(false);
            abile1.SetActive(true);
            abile2.SetActive(false);
            abile3.SetActive(true);
            hadNeed.gameObject.SetActive(true);
        }

        #endregion
        #region DOWN
        //UI显示初始化
        foreach (Transform item in downParent)
        {
            // The lower bar repeats the clearing and coloring without the animation or text, and
            // only toggles downImage at the cap.
            item.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        for (int i = 0; i < max; i++)
        {
            downParent.GetChild(i).GetComponent<Image>().color = maxColor;
            if (upgrateTime + original > max - 1)
            {
                downImage.SetActive(true);
            }
            else
            {
                downImage.SetActive(false);
            }
        }

        //设置现有虞姬的属性显示
        for (int i = 0; i < upgrateTime + original; i++)
        {
            // Same reached-level coloring as the upper bar, so both bars always show the same
            // level.
            downParent.GetChild(i).GetComponent<Image>().color = upgratedColor;
        }
        #endregion
    }

    /// <summary>
    /// Checks in priority order. The chosen character comes first, so an equipped character returns
    /// 1 although it is also owned; then the owned list gives 2 and the unlock list gives 4.
    /// Anything else, including a null or empty unlock list, gives 3.
    /// </summary>
    int CheckCharacterState()
    {
        int chosenCharacter = NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter();
        if (chosenCharacter == currentId)
        {
            return 1;
        }
        List<Character> list = NewSingletonBase<NewPlayerData>.Instance.GetHadCharacters();
        foreach (var item in list)
        {
            if (item.characterId == currentId)
            {
                return 2;
            }
        }
        List<int> unlockChars = NewSingletonBase<NewPlayerData>.Instance.GetUnlockCharList();
        if (unlockChars != null && unlockChars.Count > 0)
        {
            foreach (var item in unlockChars)
            {
                if (currentId == item)
                {
                    return 4;
                }
            }
        }
        return 3;
    }

    /// <summary>
    /// A leftward swipe (negative x delta) shows the next character and a rightward one the
    /// previous; a swipe with zero x delta does nothing.
    /// </summary>
    private void FingerSwipe(Lean.Touch.LeanFinger finger)
    {
        if (finger.SwipeScreenDelta.x < 0)
        {
            Button_ShowNextCharacter();
        }
        else if (finger.SwipeScreenDelta.x > 0)
        {
            Button_ShowPreCharacter();
        }
    }

    /// <summary>
    /// Plays the closing animation and restores the chosen character's suit, so browsing does not
    /// change the displayed character. It restarts the background music and clears the shop's last
    /// UI, then runs Hide and requests an interstitial ad with argument 3.
    /// </summary>
    public void Button_CloseChangeCharacterWindow()
    {
        AudioManger.Instance.PlaySound("se_105", 1, 0.0f);
        anim.Play("ChooseCharacterWindow_3");
        SLGController.Instance.characterCamera.enabled = false;
        SLGController.Instance.catSuitChange.SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter());
        AudioManger.Instance.PlayMusic("slg_bkg", 0.5f, 0.0f);
        ShopController.Instance.SetLastUI(string.Empty);
        Hide();
        AdHelper.Instance.ShowInterstitialAd(3);
    }


    /// <summary>
    /// Deactivates the GameObject this component sits on and performs none of Hide's steps.
    /// </summary>
    public void ChooseWindow()
    {
        this.gameObject.SetActive(false);
    }
}
