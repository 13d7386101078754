/*
 * Runs the shop screen. Start fills the currency-pack rows from PayData commodity ids 1 up to
 * lists.Count and the gift-bundle rows from ids 7 to 11, and sets the holiday discount state once
 * in holidayLeftDay. Purchases go through PayManager.Pay with a callback. Currency packs credit
 * the pack amount; gift bundles unlock a hero and credit the amounts listed in the bundle content.
 * The gift buttons are rolled again on enable, on Show and after every gift purchase attempt.
 * m_lastUITag records which screen opened the shop so closing can return there, and SettingWindow
 * reads m_lasUI to hold back its preview popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopController : MonoBehaviour {
    public static ShopController Instance;
    public GameObject showObj;

    [SerializeField]
    public GameObject resumeBuyObj;

    /// <summary>
    /// One row per currency pack. Row i shows commodity id i + 1.
    /// </summary>
    public List<CommmodityShow> lists;

    public Transform coinBtn;
    public Transform jewelBtn;
    public Transform noviceBtn;
    public Transform mofashiBtn;
    public Transform degulaBtn;
    

    /// <summary>
    /// Gift rows: GiftList[k] shows PayData id k + 7, so ids 7 to 11 fill rows 0 to 4.
    /// </summary>
    public List<GiftShow> GiftList;

    public Animator anim;

    public GameObject successTipObj;

    public GameObject DBObj;
    public GameObject JEObj;
    public Text numT;

    /// <summary>
    /// Selection highlight per pack. YbgList[i] belongs to pack id i + 1.
    /// </summary>
    public List<GameObject> YbgList = new List<GameObject>();
    /// <summary>
    /// The discount display lists are indexed by gift id minus 9, so ids 9, 10 and 11 map to
    /// entries 0, 1 and 2.
    /// </summary>
    public List<GameObject> normalP = new List<GameObject>();
    public List<GameObject> disP = new List<GameObject>();
    public List<Text> normalPrice = new List<Text>();
    public List<Text> disPrice = new List<Text>();
    public List<Text> disLeaveTime = new List<Text>();
    public List<Text> disTip = new List<Text>();

    /// <summary>
    /// Set by Buy and cleared in OnEnable. If it is still set when the shop is disabled, a random
    /// gift popup is offered.
    /// </summary>
    private bool hasClickedBuy = false;

    /// <summary>
    /// Commodity id of the last Buy. BuySuccess looks the pack up by this id.
    /// </summary>
    private int currentId = -1;

    /// <summary>
    /// Days left in the discount. A negative value means no discount. Set once in Start.
    /// </summary>
    public int holidayLeftDay = -1;

    public string m_lastUITag = string.Empty;

    public  string m_lasUI = string.Empty;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        resumeBuyObj.SetActive(false);
        for (int i = 1; i <= lists.Count; i++)
        {
            // Commodity ids start at 1, which is why the row index is i - 1.
            Commodity  data = PayData.Instance.GetCommodityData(i);
            lists[i - 1].getNum.text = "x" + data.getNum.ToString();
            lists[i - 1].RMBNum.text = data.RMBNum.ToString() +" 元";
            if (data.type == MoneyType.Jewel)
            {
                lists[i - 1].Icon.sprite = Resources.Load("PayType/Jewel", typeof(Sprite)) as Sprite;
            }
            else
            {
                lists[i - 1].Icon.sprite = Resources.Load("PayType/mb", typeof(Sprite)) as Sprite;
            }
        }

        for (int index = 7; index <= 8; index++)
        {
            GiftList[index-7].Price.text = PayData.Instance.GetPrice(index) + " 元";
            // Bundle content is a list of entries split by '#', each an int pair split by ';'
            // holding a reward kind and an amount. Kind 1 fills the coin label and kind 3 the
            // jewel label. Example: "1;500#3;20" shows 500 coins and 20 jewels.
            List<string> tmpstrList = PayData.Instance.GetContent(index).StringToAnyTypeList<string>('#');
            for (int i = 0; i < tmpstrList.Count; i++)
            {
                List<int> tmpInList = tmpstrList[i].StringToAnyTypeList<int>(';');
                if(tmpInList[0] == 1)
                {
                    GiftList[index - 7].CoinNum.text = tmpInList[1] + "";
                }
                if (tmpInList[0] == 3)
                {
                    GiftList[index - 7].JewelNum.text = tmpInList[1] + "";
                }
            }
        }
        holidayLeftDay = HolidayData.Instance.GetChineseHoliday();
        // Within six days of the first-play day, this window overrides the holiday value, and the
        // discount runs for 6 minus the days elapsed. Example: first day 100 and today 103 leaves
        // 3 days. A first day later in the year than today was last year: first day 364 and today
        // 2 in the next year is 3 days elapsed in a 365-day year.
        int playedDays = DateTime.Now.DayOfYear - NewPlayerData.Instance.GetFirstDay();
        if (playedDays < 0)
        {
            playedDays += DateTime.IsLeapYear(DateTime.Now.Year - 1) ? 366 : 365;
        }
        if (playedDays <= 6)
        {
            holidayLeftDay = 6 - playedDays;
        }
        Debug.Log("holidayLeftDay: " + holidayLeftDay);
        List<float> zheStrs = new List<float>();
        zheStrs.Clear();
        // Discount tags for disTip, each shown with a suffix. disTip must have at most three
        // entries.
        zheStrs.Add(1.6f);
        zheStrs.Add(2f);
        zheStrs.Add(2.6f);
        for (int i = 0; i < disTip.Count; i++)
        {
            disTip[i].text = zheStrs[i] + "折";
        }

        if (holidayLeftDay >= 0)
        {
            normalPrice[0].text = PayData.Instance.GetPrice(9) + "";
            disPrice[0].text = PayData.Instance.GetPrice(21) + " 元";
            normalP[0].SetActive(false);
            disP[0].SetActive(true);
        }
        else
        {
            normalP[0].SetActive(true);
            disP[0].SetActive(false);
            GiftList[2].Price.text = PayData.Instance.GetPrice(9) + " 元";
        }
        // The reward labels for id 9 are filled the same way whatever price is shown.
        List<string> timStrList = PayData.Instance.GetContent(9).StringToAnyTypeList<string>('#');
        
        for (int i = 0; i < timStrList.Count; i++)
        {
            List<int> tmpInList = timStrList[i].StringToAnyTypeList<int>(';');
            if (tmpInList[0] == 1)
            {
                GiftList[2].CoinNum.text = tmpInList[1] + "";
            }
            if (tmpInList[0] == 3)
            {
                GiftList[2].JewelNum.text = tmpInList[1] + "";
            }
        }

        for (int index = 10; index <= 11; index++)
        {
            // Discounted ids sit 12 above their normal ids, so ids 10 and 11 show prices from ids
            // 22 and 23 next to their normal prices in entries 1 and 2.
            if (holidayLeftDay >= 0)
            {
                normalPrice[index - 9].text = PayData.Instance.GetPrice(index) + "";
                disPrice[index - 9].text = PayData.Instance.GetPrice(index + 12) + " 元";
                normalP[index - 9].SetActive(false);
                disP[index - 9].SetActive(true);
            }
            else
            {
                // Without a discount, the normal price goes into GiftList rows 3 and 4 instead.
                normalP[index - 9].SetActive(true);
                disP[index - 9].SetActive(false);
                GiftList[index - 7].Price.text = PayData.Instance.GetPrice(index) + "";
            }
            List<string> tmpListStr = PayData.Instance.GetContent(index).StringToAnyTypeList<string>('#');
            for (int i = 0; i < tmpListStr.Count; i++)
            {
                List<int> tmpInList = tmpListStr[i].StringToAnyTypeList<int>(';');
                if (tmpInList[0] == 1)
                {
                    GiftList[index - 7].CoinNum.text = tmpInList[1] + "";
                }
                if (tmpInList[0] == 3)
                {
                    GiftList[index - 7].JewelNum.text = tmpInList[1] + "";
                }
            }
        }
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void Show()
    {
        SLGController.Instance.showUI = "Shop";
        SLGController.Instance.GemUp.SetActive(false);
        SLGController.Instance.CommonUp.SetActive(true);
        SettingWindow.Instance.CheckShowYuLu();
        showObj.SetActive(true);
        SetGiftButtonsShow();
        SetHolidayLeaveTime();
    }

    public void Hide()
    {
        SLGController.Instance.showUI = "Main";
        SLGController.Instance.GemUp.SetActive(true);
        SLGController.Instance.CommonUp.SetActive(false);
        showObj.SetActive(false);
        BackToLastUI();
    }

    public void OnEnable()
    {
        hasClickedBuy = false;
        for (int i = 0; i < YbgList.Count; i++)
        {
            YbgList[i].SetActive(false);
        }
        SetGiftButtonsShow();
    }

    public void SetGiftButtonsShow()
    {
        // The parity of a roll from 0 to 99 shows either the coin button or the jewel button, with
        // an even chance each.
        int random = UnityEngine.Random.Range(0, 100);
        coinBtn.gameObject.SetActive(random % 2 == 0);
        jewelBtn.gameObject.SetActive(!(random % 2 == 0));
        noviceBtn.gameObject.SetActive(false);
        mofashiBtn.gameObject.SetActive(false);
        degulaBtn.gameObject.SetActive(false);

        List<Transform> tmpList = new List<Transform>();
        tmpList.Clear();
        // A hero gift is offered only when that hero is not owned yet. The novice gift also
        // requires that it has never been bought.
        if (NewPlayerData.Instance.GetNoviceGiftBuy()==0 && !NewPlayerData.Instance.HasXihaRole())
        {
            tmpList.Add(noviceBtn);
        }
        if (!NewPlayerData.Instance.HasMofashiRole())
        {
            tmpList.Add(mofashiBtn);
        }
        if (!NewPlayerData.Instance.HasDegulaRole())
        {
            tmpList.Add(degulaBtn);
        }
        // When all three hero gifts are available, one is hidden at random, so at most two hero
        // buttons show.
        if (tmpList.Count ==3)
        {
            int index = UnityEngine.Random.Range(0, 3);
            for (int i = 0; i < tmpList.Count; i++)
            {
                tmpList[i].gameObject.SetActive(!(i == index));
            }
        }
        else
        {
            for (int i = 0; i < tmpList.Count; i++)
            {
                tmpList[i].gameObject.SetActive(true);
            }
        }
        // With no hero gift left to offer, both currency buttons are shown.
        if (tmpList.Count == 0)
        {
            coinBtn.gameObject.SetActive(true);
            jewelBtn.gameObject.SetActive(true);
        }
    }

    public void OnDisable()
    {
        if (hasClickedBuy)
        {
            // The popup is offered only if a buy was clicked during this visit and the popup
            // manager exists.
            if (GiftPopUpManager.Instance)
            {
                 GiftPopUpManager.Instance.GiftPopUpRandomGift(3);
            }
        }
    }

    public void Buy(int id)
    {
        for (int i = 0; i < YbgList.Count; i++)
        {
            // Highlights only the chosen pack. Ids start at 1, so row i matches id i + 1.
            YbgList[i].SetActive(id == (i + 1));
        }
        hasClickedBuy = true;
        currentId = id;
        // The result arrives in BuySuccess, which reads currentId, so currentId must still hold
        // this id then.
        PayManager.Instance.Pay(currentId, BuySuccess);
    }

    public void BuySuccess(int pid, string res)
    {
        // Only the result "1" counts as success. Any other result changes nothing.
        if ("1".Equals(res))
        {
            Commodity data = PayData.Instance.GetCommodityData(currentId);
            // Adds getNum to the matching balance and shows the matching icon in the tip. Any
            // other type credits nothing here but still shows the tip.
            if (data.type == MoneyType.Daibi)
            {
                DBObj.SetActive(true);
                JEObj.SetActive(false);
                NewPlayerData.Instance.SetDaiBiNum(NewPlayerData.Instance.GetDaiBiNum() + data.getNum);
            }
            else if (data.type == MoneyType.Jewel)
            {
                DBObj.SetActive(false);
                JEObj.SetActive(true);
                NewPlayerData.Instance.SetJewelNum(NewPlayerData.Instance.GetJewelNum()+ data.getNum);
            }
            numT.text = "+" + data.getNum;
            successTipObj.SetActive(true);
            NewPlayerData.Instance.SaveData();
        }
    }

    public void ClickCloseSuccessTip()
    {
        successTipObj.SetActive(false);
    }

    /// <summary>
    /// 购买失败
    /// </summary>
    private void BuyFail()
    {
        SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "购买失败！", null);
    }

    public void CloseShopWindow()
    {
        // The return path depends on the tag. BoxOpen hides the shop at once and restores both
        // headers. HeroBuy reopens the hero window. Any other tag plays the close clip and clears
        // m_lasUI. An ad is offered in every case.
        if (m_lastUITag == "BoxOpen")
        {
            AudioManger.Instance.PlaySound("se_105", 1);
            showObj.SetActive(false);
            SLGController.Instance.CommonUp.SetActive(true);
            SLGController.Instance.GemUp.SetActive(true);
        }
        else if (m_lastUITag == "HeroBuy")
        {
            AudioManger.Instance.PlaySound("se_105", 1);
            showObj.SetActive(false);
            SLGController.Instance.Button_OpenChangeCharacterWindow();
        }
        else
        {
            AudioManger.Instance.PlaySound("se_105", 1);
            anim.Play("ShopPanel_3");
            SLGController.Instance.CommonUp.SetActive(true);
            SetLastUI(string.Empty);
        }
        AdHelper.Instance.ShowInterstitialAd(MZInterstitialAdPos.ad_shop);
    }

    public void ClickGiftButton(int bid)
    {
        GameGiftUI.Instance.Show((GiftType)bid);
    }

    public void ClickBuyGiftButton(int gid)
    {
        Debug.Log("ClickBuyGiftButton : " + gid);
        // Buttons pass gift numbers starting at 1, so adding 6 gives PayData ids from 7. While a
        // discount runs, ids 9 to 11 switch to their discounted ids 12 higher. Example: gid 4
        // becomes 10, then 22.
        gid += 6;
        if (gid >= 9 && gid <= 11)
        {
            if (holidayLeftDay >= 0)
            {
                gid += 12;
            }
        }
        PayManager.Instance.Pay(gid, BuyGiftCallBack);
    }

    public void BuyGiftCallBack(int gid, string res)
    {
        if ("1".Equals(res))
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "购买成功", null);
            

            // Maps a discounted id back to its normal id (22 becomes 10), so both prices grant the
            // same hero and rewards.
            if (gid > 20)
            {
                gid -= 12;
            }
            // Subtracting 6 turns the PayData id back into the GiftType value the button passed.
            switch ((GiftType)(gid - 6))
            {
                case GiftType.GiftType_Novice:
                    Character ch1 = CharacterData.Instance.GetCharacter(1004);
                    NewPlayerData.Instance.SetHadCharacters(ch1);
                    NewPlayerData.Instance.SetNoviceGiftBuy(1);
                    break;
                case GiftType.GiftType_Mofashi:
                    Character ch2 = CharacterData.Instance.GetCharacter(1007);
                    NewPlayerData.Instance.SetHadCharacters(ch2);
                    break;
                case GiftType.GiftType_Degula:
                    Character ch3 = CharacterData.Instance.GetCharacter(1009);
                    NewPlayerData.Instance.SetHadCharacters(ch3);
                    break;
            }
            List<string> strS = PayData.Instance.GetContent(gid).StringToAnyTypeList<string>('#');
            for (int i = 0; i < strS.Count; i++)
            {
                List<int> interS = strS[i].StringToAnyTypeList<int>(';');
                // Kind 1 adds coins. Kind 3 adds to the DaiBi balance; this is the same entry the
                // shop row shows as its jewel amount.
                if (interS[0] == 1)
                {
                    NewPlayerData.Instance.SetCoinNum(NewPlayerData.Instance.GetCoinNum() + interS[1]);
                }
                if (interS[0]==3)
                {
                    NewPlayerData.Instance.SetDaiBiNum(NewPlayerData.Instance.GetDaiBiNum() + interS[1]);
                }
            }
            // Saved right after crediting.
            NewPlayerData.Instance.SaveData();
        }
        // Runs on failure too, so the buttons are rolled again after every purchase attempt.
        SetGiftButtonsShow();
    }

    public void SetLastUITag(string tag)
    {
        m_lastUITag = tag;
    }

    public void SetLastUI(string tag)
    {
        m_lasUI = tag;
    }

    public void BackToLastUI()
    {
        Debug.Log("BackToLastUI m_lastUITag = " + m_lastUITag);
        // With no tag recorded, nothing is reopened. Unknown tags also reopen nothing.
        if(m_lastUITag == string.Empty)
        {
            return;
        }
        switch (m_lastUITag)
        {
            case "MainMenu":
                // MainMenu reopens nothing. It only removes the listeners on the warning panel's
                // confirm button.
                SLGWarningController.instance.confirmButton.onClick.RemoveAllListeners();
                break;
            case "Task":
                SLGController.Instance.Button_OpenDailyTask();
                break;
            case "BoxOpen":
                SLGController.Instance.Button_OpenTBWindow();
                break;
            case "HeroBuy":
                SLGController.Instance.Button_OpenChangeCharacterWindow();
                break;
            case "Build":
                SLGController.Instance.Button_OpenTaskWindow();
                break;
            default:
                break;
        }
    }

    //IOS恢复安卓没有
    public void ClickResumeBuyBtn()
    {
        PayManager.Instance.IosResumePay(9);
    }

    public void SetHolidayLeaveTime()
    {
        // Works only while a discount runs. With days left, the text shows the days plus the hours
        // part of DailyMissionManager's remaining span. On the last day it shows hours and
        // minutes.
        if (holidayLeftDay >= 0)
        {
            string txtStr = string.Empty;
            if (holidayLeftDay > 0)
            {
                txtStr = "剩余时间: " + holidayLeftDay + "天" + DailyMissionManager.Instance.GetRemainingTimeSpan().Hours + "小时";
            }
            else
            {
                TimeSpan time = DailyMissionManager.Instance.GetRemainingTimeSpan();
                txtStr = "剩余时间: " + time.Hours + "小时" + time.Minutes + "分";
            }
            for (int i = 0; i < disLeaveTime.Count; i++)
            {
                disLeaveTime[i].text = txtStr;
            }
        }
    }

    public void Update()
    {
        // On the last day the text is rebuilt every frame so the minutes count down. On earlier
        // days it is set only when the shop is shown.
        if (holidayLeftDay == 0)
        {
            SetHolidayLeaveTime();
        }
    }

    /// <summary>
    /// Serializable so each row's labels can be wired in the Inspector.
    /// </summary>
    [Serializable]
    public class CommmodityShow
    {
        public Image Icon;
        public Text getNum;
        public Text RMBNum;
    }
    [Serializable]
    public class GiftShow
    {
        public Text Price;
        public Text CoinNum;
        public Text JewelNum;
    }
}
