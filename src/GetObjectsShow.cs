/*
 * Opens a chest: GetObject picks the chest model and a reward id from the chest type, draws four
 * reward rows through GetRewardPropsStr, credits each one to the player at once and queues an
 * IconNum per reward in iconNumList. The panel then reveals the queue one reward per Button_image
 * call, starting from SetTouchEnable. Each call advances the chest animators by how many rewards
 * are left, shows the next icon and amount, and marks that entry shown. iconNumList,
 * m_allRewardCount and m_touch are the state shared between opening and revealing, so GetObject
 * must run before the first reveal. Button_CloseTruelyOpenPanel hides the panel and returns to the
 * chest window.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using System;
public class GetObjectsShow : MonoBehaviour {
    /// <summary>
    /// These sprites also tag the reward kind: Button_image compares a reward's iconSp by reference
    /// against coin, gem, daibi and mat1 to mat4 to decide what the secondary text shows.
    /// </summary>
    public Sprite coin;
    public Sprite gem;
    public Sprite daibi;
    public Sprite mat1, mat2, mat3, mat4, prop1, prop2;
    /// <summary>
    /// Secondary images shown beside material rewards: HuaBan for mat1, DoubleCoin for mat2, XiTie
    /// for mat3 and FJ for mat4.
    /// </summary>
    public Sprite FJ, XiTie, HuaBan, DoubleCoin;
    private bool m_bNeedBackToSuccess;
    /// <summary>
    /// Chest models. GetObject activates exactly one of them per open, chosen by chest type, but
    /// every reveal sends its trigger to all four animators.
    /// </summary>
    public GameObject baoxiang1;
    public GameObject baoxiang2;
    public GameObject baoxiang3;
    public GameObject baoxiang4;
    private int currentId
    {
        get { return SLGController.Instance.catSuitChange.currentId; }
    }
    /// <summary>
    /// One queued reward: its sprite, its amount text such as "x95", and whether Button_image has
    /// already shown it.
    /// </summary>
    [System.Serializable]
    public class IconNum
    {
        public Sprite iconSp;
        public string text;
        public bool hadShow;
    }
    /// <summary>
    /// Rewards for the current open, in the order they were drawn. GetObject fills it, Button_image
    /// consumes it front to back, and it is cleared once every entry has been shown.
    /// </summary>
    public List<IconNum> iconNumList = new List<IconNum>();
    //抽Tb
    public void GetObject(TBType type, bool needBackToSuccess = false)
    {
        AdHelper.Instance.ShowInterstitialAd(8);
        gameObject.SetActive(true);
        // Resets the reveal state left from a previous open; m_allRewardCount is rebuilt from the
        // new queue at the end of this method.
        m_touch = false;
        m_allRewardCount = 0;
        AudioManger.Instance.PlaySound("openBox", 1);
        int rewardId = 0;
        // The chest type selects both the visible model and the reward id whose rows
        // GetRewardPropsStr draws from; a type not listed here leaves every model as it was and
        // the id at 0.
        switch (type)
        {
            case TBType.BigTB:
                baoxiang1.SetActive(false);
                baoxiang2.SetActive(false);
                baoxiang3.SetActive(false);
                baoxiang4.SetActive(true);
                rewardId = 1004;
                break;
            case TBType.CoinTB:
                baoxiang1.SetActive(false);
                baoxiang2.SetActive(false);
                baoxiang3.SetActive(true);
                baoxiang4.SetActive(false);
                rewardId = 1002;
                break;
            case TBType.FreeTB:
                baoxiang1.SetActive(true);
                baoxiang2.SetActive(false);
                baoxiang3.SetActive(false);
                baoxiang4.SetActive(false);
                rewardId = 1001;
                break;
        }
        // While the guide state is 4 or less, reward id 1003 replaces the id chosen above, but the
        // model already chosen for the chest type stays visible.
        if (NewSingletonBase<NewPlayerData>.Instance.GetGuideState() <= 4)
        {
            rewardId = 1003;
        }
        m_bNeedBackToSuccess = needBackToSuccess;
        TB tb = TreasureBoxData.Instance.GetTB(type);
        // Drops any entries left over from a previous open, so only this open's rewards are
        // revealed.
        iconNumList.Clear();
        Debug.Log("GetRewardPropsStr(rewardId) : " + GetRewardPropsStr(rewardId));
        List<string> Prop_nums = new List<string>();
        // The draw string has the form prop;amount#prop;amount, so splitting on # gives one entry
        // per reward, and splitting each entry on ; gives its prop id and amount.
        Prop_nums = ConvertTool.StringToAnyTypeList<string>(GetRewardPropsStr(rewardId), '#');
        for (int j = 0; j < Prop_nums.Count; j++)
        {
            List<int> prop_num = ConvertTool.StringToAnyTypeList<int>(Prop_nums[j], ';');
            int prop_id = prop_num[0];
            int prop_number = prop_num[1];
            // Each recognised prop id adds a display entry and credits the amount straight to
            // player data, so the rewards are kept even if the panel closes before they are
            // revealed; ids outside 1 to 7 add no entry and no credit.
            switch (prop_id)
            {
                case 1:
                    IconNum icon1 = new IconNum();
                    iconNumList.Add(icon1);
                    icon1.iconSp = coin;
                    icon1.text = "x" + prop_number.ToString();
                    icon1.hadShow = false;
                    NewSingletonBase<NewPlayerData>.Instance.SetCoinNum(NewSingletonBase<NewPlayerData>.Instance.GetCoinNum() + prop_number);
                    break;
                case 2:
                    IconNum icon2 = new IconNum();
                    iconNumList.Add(icon2);
                    icon2.iconSp = gem;
                    icon2.text = "x" + prop_number.ToString();
                    icon2.hadShow = false;
                    NewSingletonBase<NewPlayerData>.Instance.SetJewelNum(NewSingletonBase<NewPlayerData>.Instance.GetJewelNum() + prop_number);
                    break;
                case 3:
                    IconNum icon3 = new IconNum();
                    iconNumList.Add(icon3);
                    icon3.iconSp = daibi;
                    icon3.text = "x" + prop_number.ToString();
                    icon3.hadShow = false;
                    NewSingletonBase<NewPlayerData>.Instance.SetDaiBiNum(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() + prop_number);

                    break;
                case 4:
                    IconNum icon4 = new IconNum();
                    iconNumList.Add(icon4);
                    icon4.iconSp = mat1;
                    icon4.text = "x" + prop_number.ToString();
                    icon4.hadShow = false;
                    NewSingletonBase<NewPlayerData>.Instance.SetMat_BroleNum(NewSingletonBase<NewPlayerData>.Instance.GetMat_BroleNum() + prop_number);
                    break;
                case 5:
                    IconNum icon5 = new IconNum();
                    iconNumList.Add(icon5);
                    icon5.iconSp = mat2;
                    icon5.text = "x" + prop_number.ToString();
                    icon5.hadShow = false;
                    NewSingletonBase<NewPlayerData>.Instance.SetMat_DoubleNum(NewSingletonBase<NewPlayerData>.Instance.GetMat_DoubleNum() + prop_number);
                    break;
                case 6:
                    IconNum icon6 = new IconNum();
                    iconNumList.Add(icon6);
                    icon6.iconSp = mat3;
                    icon6.text = "x" + prop_number.ToString();
                    icon6.hadShow = false;
                    NewSingletonBase<NewPlayerData>.Instance.SetMat_MagNum(NewSingletonBase<NewPlayerData>.Instance.GetMat_MagNum() + prop_number);
                    break;
                case 7:
                    IconNum icon7 = new IconNum();
                    iconNumList.Add(icon7);
                    icon7.iconSp = mat4;
                    icon7.text = "x" + prop_number.ToString();
                    icon7.hadShow = false;
                    NewSingletonBase<NewPlayerData>.Instance.SetMat_PlaneNum(NewSingletonBase<NewPlayerData>.Instance.GetMat_PlaneNum() + prop_number);
                    break;
            }
        }        
        // Every entry was just created unshown, so this counts the whole queue: 4 when all four
        // props are recognised, fewer when some ids were skipped. Button_image compares this total
        // with the remaining count to tell the first reveal from later ones.
        for (int j = 0; j != iconNumList.Count; j++)
        {
            if (!iconNumList[j].hadShow)
            {
                m_allRewardCount++;
            }
        }
    }
    /// <summary>
    /// Pairs a material id with a count, both set by the constructor.
    /// </summary>
    public class GetMatNum
    {
        public int id;
        public int num;
        public GetMatNum(int id, int num)
        {
            this.id = id;
            this.num = num;
        }
    }
    /// <summary>
    /// Builds the reward string for rewardId by drawing four distinct rows from RewardData. Rows
    /// are indexed from 1 to GetDataRow inclusive, and each drawn row is removed from the candidate
    /// list so no row repeats; at least four rows must therefore carry rewardId. Each amount is the
    /// row's base plus a random offset. Random.Range on ints excludes its upper bound, so a base of
    /// 100 with a float of 10 gives an amount from 90 to 109.
    /// </summary>
    public string GetRewardPropsStr(int rewardId)
    {
        List<int> rewardIdList = new List<int>();
        string propsStr = string.Empty;
        int num = UnityEngine.Random.Range(0, 100);
        for (int i = 1; i <= RewardData.Instance.GetDataRow(); i++)
        {
            if (RewardData.Instance.GetRewardId(i) == rewardId)
            {
                rewardIdList.Add(i);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            int index = rewardIdList[UnityEngine.Random.Range(0, rewardIdList.Count)];
            rewardIdList.Remove(index);
            int prop = RewardData.Instance.GetProp(index);
            int propNum = RewardData.Instance.GetNum(index) + UnityEngine.Random.Range(-RewardData.Instance.GetNumFloat(index), RewardData.Instance.GetNumFloat(index));
            // Each pick appends "prop;amount#"; two picks, for example, give "1;95#4;3#" before
            // the trailing # is cut.
            propsStr += prop + ";" + propNum + "#";
        }
        // Removes the final separator so that splitting on # yields no empty entry; the check
        // skips the cut when nothing was appended.
        if (propsStr != string.Empty)
        {
            propsStr = propsStr.Substring(0, propsStr.Length - 1);
        }
        return propsStr;
    }
    /// <summary>
    /// Returns the first entry not yet shown, or null when the queue is empty or fully shown.
    /// Entries are marked in order, so successive calls walk the queue front to back.
    /// </summary>
    public IconNum GetCurrentReward()
    {
        for (int i = 0; i != iconNumList.Count; i++)
        {
            if (!iconNumList[i].hadShow)
            {
                return iconNumList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Reveals the first reward at once, then sets m_touch, which GetObject cleared at the start of
    /// the open.
    /// </summary>
    public void SetTouchEnable()
    {
        Button_image();
        m_touch = true;
    }
    private int m_allRewardCount;
    private bool m_touch;
    public Image showImg;
    public Image LeveShowImg;
    public Text showText;
    public Text AddShowText;
    public GameObject m_showRewardObj;
    /// <summary>
    /// Reveals the next unshown reward. It picks the chest animator trigger from the remaining
    /// count, fills the main icon and amount, fills the secondary image and text by reward kind,
    /// and finally marks the entry shown. When nothing is left, it clears the queue and hides
    /// ButtonImage.
    /// </summary>
    public void Button_image()
    {
        ButtonImage.SetActive(true);
        IconNum iconNum = GetCurrentReward();
        if (iconNum == null)
        {
            iconNumList.Clear();
            ButtonImage.SetActive(false);
        }
        else
        {
            // The count is taken before the current entry is marked shown, so with four rewards
            // the successive calls see 4, 3, 2 and 1 and fire first, second, third and fourth in
            // turn.
            int leftRewardNum = 0;
            for (int i = 0; i < iconNumList.Count; i++)
            {
                if (!iconNumList[i].hadShow)
                {
                    leftRewardNum++;
                }
            }
            if (leftRewardNum == 3)
            {
                baoxiang1.GetComponent<Animator>().SetBool("second", true);
                baoxiang2.GetComponent<Animator>().SetBool("second", true);
                baoxiang3.GetComponent<Animator>().SetBool("second", true);
                baoxiang4.GetComponent<Animator>().SetBool("second", true);
            }
            else if (leftRewardNum == 2)
            {
                baoxiang1.GetComponent<Animator>().SetBool("third", true);
                baoxiang2.GetComponent<Animator>().SetBool("third", true);
                baoxiang3.GetComponent<Animator>().SetBool("third", true);
                baoxiang4.GetComponent<Animator>().SetBool("third", true);
            }
            else if (leftRewardNum == 1)
            {
                baoxiang1.GetComponent<Animator>().SetBool("fourth", true);
                baoxiang2.GetComponent<Animator>().SetBool("fourth", true);
                baoxiang3.GetComponent<Animator>().SetBool("fourth", true);
                baoxiang4.GetComponent<Animator>().SetBool("fourth", true);
                // The last reward hides ButtonImage again, right after this call switched it on at
                // its start.
                ButtonImage.SetActive(false);
            }
            else if (leftRewardNum >= 4)
            {
                // Equal counts mean nothing has been shown yet, so this is the first reveal.
                // Boxtrue fires only when more than four rewards are queued and some have already
                // been shown.
                if (m_allRewardCount - leftRewardNum == 0)
                {
                    baoxiang1.GetComponent<Animator>().SetBool("first", true);
                    baoxiang2.GetComponent<Animator>().SetBool("first", true);
                    baoxiang3.GetComponent<Animator>().SetBool("first", true);
                    baoxiang4.GetComponent<Animator>().SetBool("first", true);
                }
                else
                {
                    baoxiang1.GetComponent<Animator>().SetBool("Boxtrue", true);
                    baoxiang2.GetComponent<Animator>().SetBool("Boxtrue", true);
                    baoxiang3.GetComponent<Animator>().SetBool("Boxtrue", true);
                    baoxiang4.GetComponent<Animator>().SetBool("Boxtrue", true);
                }
            }
            m_showRewardObj.SetActive(false);
            showImg.sprite = iconNum.iconSp;
            showText.text = iconNum.text;
            // Default position for the secondary text; the currency branches below move it to x
            // 90.
            AddShowText.transform.localPosition = new Vector3(181, 0, 0);
            // For each owned character, the template from CharacterData is given the player's
            // upgrade counts, so the material checks below use that character's current levels.
            List<Character> list = NewSingletonBase<NewPlayerData>.Instance.GetHadCharacters();
            // With no owned characters this loop never runs, and the secondary image and text keep
            // whatever the previous reveal set.
            foreach (var ch in list)
            {
                int id = ch.characterId;
                if (id == ch.characterId)
                {
                    Character character = CharacterData.Instance.GetCharacter(id);
                    character.upgrateTimes = ch.upgrateTimes;
                    if (character.upgrateTimes == ch.upgrateTimes)
                    {
                        //计算升级所需材料
                        int material1Need = ChooseCharcterController.Instance.GetMaterial1Need(character);
                        int material2Need = ChooseCharcterController.Instance.GetMaterial2Need(character);
                        int material3Need = ChooseCharcterController.Instance.GetMaterial3Need(character);
                        int material4Need = ChooseCharcterController.Instance.GetMaterial4Need(character);

                        int mat_brole = NewSingletonBase<NewPlayerData>.Instance.GetMat_BroleNum();
                        int mat_double = NewSingletonBase<NewPlayerData>.Instance.GetMat_DoubleNum();
                        int mat_mag = NewSingletonBase<NewPlayerData>.Instance.GetMat_MagNum();
                        int mat_plane = NewSingletonBase<NewPlayerData>.Instance.GetMat_PlaneNum();
                        // A material shows the ready text when the player's stock, which already
                        // includes this chest's credit, meets the need and the matching stat still
                        // has room: upgrade count plus original value must be below max minus one.
                        // For example, upgrateTimes.x of 2 with originalAndMax[0] of (1, 5) gives
                        // 3 < 4, so that character can upgrade. mat1 to mat4 use x, y, z, w and
                        // originalAndMax entries 0 to 3.
                        if (iconNum.iconSp == mat1)
                        {
                            LeveShowImg.sprite = HuaBan;
                            if (mat_brole >= material1Need)
                                if ((int)character.upgrateTimes.x + (int)character.originalAndMax[0].x < (int)character.originalAndMax[0].y - 1)
                                {
                                    AddShowText.text = "现可升级";
                                    // The break leaves the character loop, so the ready text stays
                                    // once any owned character qualifies; when none qualifies,
                                    // every character sets the description text.
                                    break;
                                }
                            AddShowText.text = "技能升级道具";
                        }
                        else if (iconNum.iconSp == mat2)
                        {
                            LeveShowImg.sprite = DoubleCoin;
                            if (mat_double >= material2Need)
                                if ((int)character.upgrateTimes.y + (int)character.originalAndMax[1].x < (int)character.originalAndMax[1].y - 1)
                                {
                                    AddShowText.text = "现可升级";
                                    break;
                                }
                            AddShowText.text = "技能升级道具";
                        }
                        else if (iconNum.iconSp == mat3)
                        {
                            LeveShowImg.sprite = XiTie;
                            if (mat_mag >= material3Need)
                                if ((int)character.upgrateTimes.z + (int)character.originalAndMax[2].x < (int)character.originalAndMax[2].y - 1)
                                {
                                    AddShowText.text = "现可升级";
                                    break;
                                }
                            AddShowText.text = "技能升级道具";
                        }
                        else if (iconNum.iconSp == mat4)
                        {
                            LeveShowImg.sprite = FJ;
                            if (mat_plane >= material4Need)
                                if ((int)character.upgrateTimes.w + (int)character.originalAndMax[3].x < (int)character.originalAndMax[3].y - 1)
                                {
                                    AddShowText.text = "现可升级";
                                    break;
                                }
                            AddShowText.text = "技能升级道具";
                        }
                        else
                        {
                            // Currency rewards show the player's new total instead, moved to x 90.
                            // Coins and daibi are read back from the on-screen counters with
                            // int.Parse, and gems are read from player data.
                            LeveShowImg.sprite = iconNum.iconSp;
                            if (iconNum.iconSp == coin)
                            {
                                int coin = int.Parse(SLGController.Instance.commonCoinText.text);
                                AddShowText.text = coin.ToString();
                                AddShowText.transform.localPosition = new Vector3(90, 0, 0);
                            }
                            if (iconNum.iconSp == gem)
                            {
                                int gem = NewSingletonBase<NewPlayerData>.Instance.GetJewelNum();
                                AddShowText.text = gem.ToString();
                                AddShowText.transform.localPosition = new Vector3(90, 0, 0);
                            }
                            if (iconNum.iconSp == daibi)
                            {
                                int daibi = int.Parse(SLGController.Instance.commonDaibiText.text);
                                AddShowText.text = daibi.ToString();
                                AddShowText.transform.localPosition = new Vector3(90, 0, 0);
                            }
                        }
                    }
                }
            }
            // Shows the entry and marks it last, so GetCurrentReward returns the next entry on the
            // following call.
            showImg.gameObject.SetActive(true);
            showText.gameObject.SetActive(true);
            m_showRewardObj.SetActive(true);
            iconNum.hadShow = true;
           
            
        }
    }

    public GameObject ButtonImage;

    /// <summary>
    /// Closes the panel. It refreshes the chest window's counter from GetMiaoBiNum plus SetBI,
    /// switches ButtonImage back on for the next open, and shows the chest window again. At guide
    /// state 3 it also calls SLGGuideUI.Show with 20.
    /// </summary>
    public void Button_CloseTruelyOpenPanel()
    {
        TBWindowController.Instance.needNumText.text = (NewSingletonBase<NewPlayerData>.Instance.GetMiaoBiNum() + NewSingletonBase<NewPlayerData>.Instance.SetBI()).ToString();
        AudioManger.Instance.PlaySound("se_105");
        ButtonImage.SetActive(true);
        gameObject.SetActive(false);
        m_showRewardObj.SetActive(false);

        TBWindowController.Instance.Show();
        if (NewSingletonBase<NewPlayerData>.Instance.GetGuideState() == 3)
        {
            SLGGuideUI.Instance.Show(20);
        }

    }
    public GameObject[] m_boxAni = new GameObject[3];
}
