/*
 * Runs the treasure-box window: a free box on a cooldown measured against TimeServer, and a queue
 * of hang-on boxes kept in NewPlayerData. Only the front box of the queue can be started, opened
 * free once its countdown ends, or opened early for DaiBi after a confirm panel. Update polls both
 * timers every frame and rewrites the buttons, the clock texts and the BoxNum price.
 * RefreshHangonTB redraws the three waiting slots after each change to the queue. Paid opens go
 * through OpenConfirmPanel, whose button opens the box, adjusts MiaoBi, takes the price, runs an
 * optional callback and closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TBWindowController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts such as UIFrameEvent
    /// reach.
    /// </summary>
    public static TBWindowController Instance;

    public GameObject showObj;

    public GameObject confirmPanel;
    public Text tip;
    public Image payIcon;
    public Text payNum;
    public Image tbIcon;
    public Text tbName;
    public Button confirmButton;

    public GetObjectsShow truelyOpenPanel;

    public GameObject openFreeTBButton;
    public GameObject freeClockcount;
    public Text freeTBNumText;
    public Text freeClockText;

    public GameObject bigHangonTBParent;
    public Image chosenHangonTB;
    public Image chosenHangonTBBG;

    public GameObject BugTB;
    public Image hangonTB2;
    public Image hangonTB3;
    public Image hangonTB4;

    public GameObject hangonClockcount;
    public Text hangonHangonClockText;
    public GameObject beginHangonButton;
    public GameObject OpenButton;
    public GameObject openHangonFreeButton;
    public GameObject openHangonCoinButton;
    public Text atOnceNeedNum;

    public Sprite smallBG;
    public Sprite bigBG;

    public Sprite smallTBIcon;
    public Sprite bigTBIcon;

    public Animator anim;

    /// <summary>
    /// True while the front hang-on box has a start time. RefreshBigHangonTB rewrites it every
    /// frame and SwitchHangonBox reads it to refuse reordering.
    /// </summary>
    private bool isHanging;
    public Text needNumText;
    private void Awake()
    {

        Instance = this;
    }

    private void Start()
    {
        // Draws the waiting slots once; the free box and the front box are redrawn by Update every
        // frame.
        RefreshHangonTB();
    }

    /// <summary>
    /// Marks showUI as "TB"; Hide sets it back to "Main".
    /// </summary>
    public void Show()
    {
        SLGController.Instance.CommonUp.SetActive(true);
        showObj.SetActive(true);
        SLGController.Instance.showUI = "TB";
    }

    public void Hide()
    {
        SLGController.Instance.showUI = "Main";
        showObj.SetActive(false);
        // Hide returns to the screen ShopController remembers; CloseTBWindow instead routes by
        // m_lastUITag.
        ShopController.Instance.BackToLastUI();
    }
    /// <summary>
    /// Hides the window and the shared top bar and also closes the character chooser; every open
    /// path ends here.
    /// </summary>
    public void OpenHide()
    {
        SLGController.Instance.CommonUp.SetActive(false);
        showObj.SetActive(false);
        ChooseCharcterController.Instance.Hide();
    }

    private void Update()
    {
        // Runs every frame, so the clocks tick and the free and open buttons appear with no other
        // trigger.
        RefreshFreeTB();
        RefreshBigHangonTB();
    }


    public void Button_OpenCoinTB()
    {
        AdHelper.Instance.SendUmengEvent(11);
        
        // The price is MiaoBi plus SetBI(), but it is checked against DaiBi and later paid in
        // DaiBi; e.g. MiaoBi 120 and SetBI() 20 need 140 DaiBi.
        int need = (NewSingletonBase<NewPlayerData>.Instance.GetMiaoBiNum())+ NewSingletonBase<NewPlayerData>.Instance.SetBI();
        int daoHave = NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum();
        if (daoHave >= need)
        {
            // Any type other than COIN takes the DaiBi branch in the confirm handler, so JEWEL
            // here deducts DaiBi.
            OpenConfirmPanel(TBType.CoinTB, "确定要打开吗", PayType.JEWEL, need);
        }
        else
        {
            //跳转商店内钻石获取
            SLGWarningController.instance.OpenWarningPanel(WarningType.obtain, "喵币不足，无法开启");
            SLGWarningController.instance.monyeLessType = 3;
            // The listener removes itself after one click, so each later warning adds a fresh one.
            SLGWarningController.instance.ObtainButton.onClick.AddListener(() =>
            {
                SLGController.Instance.Button_TBShop();
                AdHelper.Instance.SendUmengEvent(75);
                SLGWarningController.instance.ObtainButton.onClick.RemoveAllListeners();
            });
        }
    }
    /// <summary>
    /// Fills the panel for one box type and price and rebinds confirmButton. Nothing is charged
    /// until the button is pressed. Then the box opens, MiaoBi is updated, payNumInt is taken in
    /// coins for COIN or in DaiBi for any other type, method runs (callers use it to pop the queue)
    /// and the window closes.
    /// </summary>
    private void OpenConfirmPanel(TBType type, string tipStr, PayType payType, int payNumInt, CallBack method = null)
    {
        confirmPanel.SetActive(true);
        AudioManger.Instance.PlaySound("se_103", 1);
        TB newTB = TreasureBoxData.Instance.GetTB(type);
        tip.text = tipStr;
        if (payType == PayType.COIN)
        {
            AdHelper.Instance.SendUmengEvent(13);
            // COIN and JEWEL load the same icon path; other types such as DAIBI leave payIcon
            // showing its previous sprite.
            payIcon.sprite = (Resources.Load("PayType/mb", typeof(Sprite)) as Sprite);
        }
        else if (payType == PayType.JEWEL)
        {
            AdHelper.Instance.SendUmengEvent(11);
            payIcon.sprite = (Resources.Load("PayType/mb", typeof(Sprite)) as Sprite);

        }
        // The number shown here is the price the confirm button takes.
        payNum.text = payNumInt.ToString();
        tbIcon.sprite= (Resources.Load(newTB.path, typeof(Sprite)) as Sprite);
        tbName.text = newTB.name;
        Debug.Log("open new box") ;
        // Clearing first leaves exactly one handler bound, so reopening the panel cannot stack
        // charges.
        confirmButton.onClick.RemoveAllListeners();
        
        confirmButton.onClick.AddListener(() =>
        {
            Debug.Log("TruelyOpen confirmButton confirmButton");
            // The box is granted before MiaoBi and the price are touched.
            TruelyOpen(type);
            // MiaoBi becomes MiaoBi plus SetBI(), but any sum of 200 or more is stored as 180.
            // E.g. 150 + 30 = 180 is stored as is, while 190 + 20 = 210 becomes 180.
            if (NewSingletonBase<NewPlayerData>.Instance.GetMiaoBiNum()+ NewSingletonBase<NewPlayerData>.Instance.SetBI()>= 200)
            {
                NewSingletonBase<NewPlayerData>.Instance.SetMiaoBiNum(180);
            }
            else
            {
                NewSingletonBase<NewPlayerData>.Instance.SetMiaoBiNum(NewSingletonBase<NewPlayerData>.Instance.GetMiaoBiNum() + NewSingletonBase<NewPlayerData>.Instance.SetBI());
            }
            // Unbinding inside the handler makes each binding fire only once.
            confirmButton.onClick.RemoveAllListeners();
            if (payType == PayType.COIN)
            {
                AdHelper.Instance.SendUmengEvent(14);
                // Uses the captured payNumInt, so the amount taken is the one displayed when the
                // panel opened.
                NewSingletonBase<NewPlayerData>.Instance.SetCoinNum(NewSingletonBase<NewPlayerData>.Instance.GetCoinNum() - payNumInt);
            }
            else
            {
                AdHelper.Instance.SendUmengEvent(12);
                NewSingletonBase<NewPlayerData>.Instance.SetDaiBiNum(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() - payNumInt);
            }
            // Runs after the charge and before RefreshHangonTB, so a box it removes from the queue
            // disappears from the slots straight away.
            if (method != null)
            {
                method();
            }
            RefreshHangonTB();
            confirmPanel.gameObject.SetActive(false);
            OpenHide();
        });
        RefreshHangonTB();
    }

    /// <summary>
    /// Hands the type to truelyOpenPanel.GetObject with false, sends event 10 and redraws the
    /// slots. It changes neither currency nor the queue, so callers do both.
    /// </summary>
    public void TruelyOpen(TBType type)
    {
        Debug.Log("TruelyOpen type = " + type);
        truelyOpenPanel.GetObject(type, false);
        AdHelper.Instance.SendUmengEvent(10);
        RefreshHangonTB();
        
    }
    private void OnEnable()
    {

    }

    /// <summary>
    /// Opens the free box without checking the cooldown; its button is only active while
    /// RefreshFreeTB finds the cooldown over.
    /// </summary>
    public void Button_OpenFreeTB()
    {
        AdHelper.Instance.SendUmengEvent(9);
        TruelyOpen(TBType.FreeTB);
        TB freeTb = TreasureBoxData.Instance.GetTB(TBType.FreeTB);
        int time = freeTb.time;
        DateTime lastTime = NewSingletonBase<NewPlayerData>.Instance.GeTLastOpenFreeTBTime();
        TimeSpan NowTime = TimeServer.instance.Now - lastTime;
        int sNowTime = (int)(NowTime.TotalSeconds);
        // After a gap of at least two cooldowns, the stored time is rebased on now minus a span
        // derived from time. Otherwise that span is added to the old stored time. TimeSpan(long)
        // counts in ticks.
        if (sNowTime >= time * 2)
        {
            NewSingletonBase<NewPlayerData>.Instance.SetLastOpenFreeTBTime(TimeServer.instance.Now - new TimeSpan(time * 62135596800L / 6213L));
        }
        else
        {
            NewSingletonBase<NewPlayerData>.Instance.SetLastOpenFreeTBTime(lastTime + new TimeSpan(time * 62135596800L / 6213L));
        }
        OpenHide();
    }

    public void RefreshFreeTB()
    {
        TB freeTb = TreasureBoxData.Instance.GetTB(TBType.FreeTB);
        int time = freeTb.time;
        // A missing time (DateTime.MinValue) becomes now, so a new player starts with the clock
        // running rather than an open box.
        if (NewSingletonBase<NewPlayerData>.Instance.GeTLastOpenFreeTBTime() == DateTime.MinValue)
        {
            NewSingletonBase<NewPlayerData>.Instance.SetLastOpenFreeTBTime(TimeServer.instance.Now);
        }
        DateTime lastTime = NewSingletonBase<NewPlayerData>.Instance.GeTLastOpenFreeTBTime();
        TimeSpan NowTime = TimeServer.instance.Now - lastTime;
        int sNowTime = (int)(NowTime.TotalSeconds);
        if (sNowTime >= time)
        {
            openFreeTBButton.SetActive(true);
            freeClockcount.SetActive(false);
        }
        else
        {
            openFreeTBButton.SetActive(false);
            freeClockcount.SetActive(true);
        }

        freeTBNumText.text = "免费宝箱";

        // The clock shows the time left in the current cycle: with time 600 and 250 s elapsed it
        // shows 350. At 700 s it shows 500, although the open button is already visible.
        freeClockText.text = TimeServer.SecondToHour(time - (sNowTime % time)) ;
    }

    public void SwitchHangonBox(int index)
    {
        // isHanging comes from the last RefreshBigHangonTB, so the front box cannot be swapped out
        // once started.
        if (isHanging)
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "挂机中的宝箱无法交换哦");
            return;
        }

        List<HangonTBData> newList = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();
        // Moves the entry at index to the front; e.g. [A,B,C] with index 2 becomes [C,A,B,C], then
        // RemoveAt(3) leaves [C,A,B].
        newList.Insert(0, newList[index]);
        newList.RemoveAt(index + 1);
        NewSingletonBase<NewPlayerData>.Instance.SetHangonTBList(newList);
        RefreshHangonTB();
    }

    //搜集购买
    public void Button_BuyTBBox()
    {
        // Takes a fixed 1000 coins when the balance covers it, queues a BigTB through NewPlayerData
        // and redraws the slots; otherwise only a warning appears.
        AdHelper.Instance.SendUmengEvent(13);
        int coinNum = 1000;
        if (coinNum <= NewSingletonBase<NewPlayerData>.Instance.GetCoinNum())
        {
            NewSingletonBase<NewPlayerData>.Instance.SetCoinNum(NewSingletonBase<NewPlayerData>.Instance.GetCoinNum() - coinNum);
            TB newTb = NewSingletonBase<NewPlayerData>.Instance.GetTB(TBType.BigTB);
            RefreshHangonTB();
            AdHelper.Instance.SendUmengEvent(14);

        }
        else
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "金币不足");
        }
    }

    /// <summary>
    /// Redraws the front hang-on box and, while it is counting down, keeps BoxNum in step with the
    /// elapsed time.
    /// </summary>
    public void RefreshBigHangonTB()
    {
        List<HangonTBData> hangonList = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();
        // BugTB appears only when the queue is empty.
        if (hangonList.Count == 0)
        {
            BugTB.SetActive(true);
        }
        else
        {
            BugTB.SetActive(false);
        }
        if (hangonList.Count > 0)
        {
            bigHangonTBParent.SetActive(true);
            HangonTBData newTBData = hangonList[0];
            // BigTB shows the big sprites and every other type the small ones.
            if (newTBData.type == TBType.BigTB)
            {
                chosenHangonTBBG.sprite = bigBG;
                chosenHangonTB.sprite = bigTBIcon;
            }
            else
            {
                chosenHangonTBBG.sprite = smallBG;
                chosenHangonTB.sprite = smallTBIcon;
            }
            // An empty beginTime means Button_BeginHangon has not yet been pressed for this box.
            if (newTBData.beginTime == string.Empty)
            {
                beginHangonButton.SetActive(true);
                isHanging = false;
            }
            else
            {
                isHanging = true;
                // Parses the text that Button_BeginHangon wrote with Now.ToString().
                DateTime beginTime = Convert.ToDateTime(newTBData.beginTime);
                TimeSpan nowTime = TimeServer.instance.Now - beginTime;
                TB TBBoxTb = new TB();
                TBBoxTb = TreasureBoxData.Instance.GetTB(newTBData.type);
                // These checks run in sequence, so the last one that holds wins and BoxNum drops
                // by 5 per full hour from 40 to 5. E.g. 2.5 h matches the first three and leaves
                // 30; 8 h leaves 5.
                if ((int)nowTime.TotalSeconds < 3600)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(40);
                }
                if ((int)nowTime.TotalSeconds >= 3600)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(35);
                }
                if ((int)nowTime.TotalSeconds >= 2 * 3600)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(30);
                }
                if ((int)nowTime.TotalSeconds >= 3 * 3600)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(25);
                }
                if ((int)nowTime.TotalSeconds >= 4 * 3600)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(20);
                }
                if ((int)nowTime.TotalSeconds >= 5 * 3600)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(15);
                }
                if ((int)nowTime.TotalSeconds >= 6 * 3600)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(10);
                }
                if ((int)nowTime.TotalSeconds >= 7 * 3600)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(5);
                }
                // Once elapsed time reaches the box's time, the free open button shows and BoxNum
                // goes back to 40, overriding the tier set above.
                if (nowTime.TotalSeconds >= TBBoxTb.time)
                {
                    openHangonFreeButton.SetActive(true);
                    hangonClockcount.SetActive(false);
                    OpenButton.SetActive(false);
                    NewSingletonBase<NewPlayerData>.Instance.SetBoxNum(40);

                }
                else
                {
                    hangonClockcount.SetActive(true);
                    // Shows the seconds left, e.g. a 7200 s box started 3000 s ago shows 4200 s.
                    hangonHangonClockText.text = TimeServer.SecondToHour((float)(TBBoxTb.time - nowTime.TotalSeconds));
                    openHangonCoinButton.SetActive(true);
                    atOnceNeedNum.text = GetNeedNum().ToString();
                }
            }
        }
    }

    /// <summary>
    /// Hides all slots and buttons through CloseAll, then shows slots 2 to 4 for queue entries 1 to
    /// 3; entries past the fourth get no slot. bigHangonTBParent stays hidden until the next Update
    /// restores it.
    /// </summary>
    public void RefreshHangonTB()
    {
        CloseAll();

        List<HangonTBData> hangonList = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();

        if (hangonList.Count > 1)
        {
            hangonTB2.gameObject.SetActive(true);
            if (hangonList[1].type == TBType.BigTB)
            {
                // BigTB entries get the big icon and other types the small one.
                hangonTB2.gameObject.GetComponent<Image>().sprite = bigTBIcon;
            }
            else
            {
                hangonTB2.gameObject.GetComponent<Image>().sprite = smallTBIcon;
            }
        }

        if (hangonList.Count > 2)
        {
            hangonTB3.gameObject.SetActive(true);
            if (hangonList[2].type == TBType.BigTB)
            {
                hangonTB3.gameObject.GetComponent<Image>().sprite = bigTBIcon;
            }
            else
            {
                hangonTB3.gameObject.GetComponent<Image>().sprite = smallTBIcon;
            }
        }

        if (hangonList.Count > 3)
        {
            hangonTB4.gameObject.SetActive(true);
            if (hangonList[3].type == TBType.BigTB)
            {
                hangonTB4.gameObject.GetComponent<Image>().sprite = bigTBIcon;
            }
            else
            {
                hangonTB4.gameObject.GetComponent<Image>().sprite = smallTBIcon;
            }
        }
    }

    /// <summary>
    /// Stamps the front box with the current TimeServer time as text and saves the queue. That
    /// starts the countdown RefreshBigHangonTB reads. The queue must not be empty.
    /// </summary>
    public void Button_BeginHangon()
    {
        AudioManger.Instance.PlaySound("se_107", 1);

        List<HangonTBData> hangonList = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();
        int haveDb = NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum();
        HangonTBData hangonTbData = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList()[0];

        TB TBBoxTb = new TB();
        TBBoxTb = TreasureBoxData.Instance.GetTB(hangonTbData.type);

        if (hangonTbData.type == TBType.BigTB)
        {
            // For BigTB, BoxNum is copied into payNum.
            payNum.text = NewSingletonBase<NewPlayerData>.Instance.GetBoxNum().ToString();
        }

        hangonList[0].beginTime = TimeServer.instance.Now.ToString();
        Debug.Log(TimeServer.instance.Now.ToString());
        NewSingletonBase<NewPlayerData>.Instance.SetHangonTBList(hangonList);
        OpenButton.SetActive(true);
        RefreshHangonTB();
    }

    /// <summary>
    /// Opens the front box's type for free, then removes it from the queue. Its button is only
    /// shown once the countdown has ended, and the queue must not be empty.
    /// </summary>
    public void Button_OpenAtOnceFree()
    {
        AdHelper.Instance.SendUmengEvent(9);
        TruelyOpen(NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList()[0].type);
        List<HangonTBData> newList = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();
        newList.RemoveAt(0);
        NewSingletonBase<NewPlayerData>.Instance.SetHangonTBList(newList);
        RefreshHangonTB();
        OpenHide();
    }

    /// <summary>
    /// Returns the early-open price: the current BoxNum, which RefreshBigHangonTB keeps in step
    /// with the front box's elapsed time whatever its type.
    /// </summary>
    private int GetNeedNum()
    {
        int haveDb = NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum();
        HangonTBData hangonTbData = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList()[0];
        TB TBBoxTb = new TB();
        TBBoxTb = TreasureBoxData.Instance.GetTB(hangonTbData.type);


        if (hangonTbData.type == TBType.BigTB)
        {
            return NewSingletonBase<NewPlayerData>.Instance.GetBoxNum();
        }

        return NewSingletonBase<NewPlayerData>.Instance.GetBoxNum();
    }

    public void Button_OpenAtOnceCoin()
    {
        AdHelper.Instance.SendUmengEvent(9);
        HangonTBData hangonTbData = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList()[0];

        // GetNeedNum runs once for this check and again for the price; both read the same BoxNum
        // unless it changes in between.
        if (NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() >= GetNeedNum())
        {
            // DAIBI makes the confirm handler take DaiBi, and this callback pops the front box
            // only after it has been opened.
            OpenConfirmPanel(hangonTbData.type, "确定立即打开吗？", PayType.DAIBI, GetNeedNum(), () =>
            {
                List<HangonTBData> hangonList = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();
                TB TBBoxTb = new TB();
                TBBoxTb = TreasureBoxData.Instance.GetTB(hangonList[0].type);

                hangonList.RemoveAt(0);
                NewSingletonBase<NewPlayerData>.Instance.SetHangonTBList(hangonList);
            });
        }
        else
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.obtain, "喵币不足，无法开启");
            SLGWarningController.instance.monyeLessType = 3;
            SLGWarningController.instance.ObtainButton.onClick.AddListener(() =>
            {
                SLGController.Instance.Button_TBShop();
                AdHelper.Instance.SendUmengEvent(75);
                SLGWarningController.instance.ObtainButton.onClick.RemoveAllListeners();
            });
        }
        RefreshHangonTB();
    }

    /// <summary>
    /// Removes the front queue entry and opens a BigTB regardless of that entry's type, without any
    /// charge.
    /// </summary>
    public void GuideOpenBigBox()
    {
        List<HangonTBData> hangonList = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();

        TB TBBoxTb = new TB();
        TBBoxTb = TreasureBoxData.Instance.GetTB(hangonList[0].type);

        hangonList.RemoveAt(0);
        NewSingletonBase<NewPlayerData>.Instance.SetHangonTBList(hangonList);

        RefreshHangonTB();
        TruelyOpen(TBType.BigTB);
        OpenHide();
    }


    /// <summary>
    /// Hides the hang-on widgets; RefreshHangonTB and the next Update decide which of them return.
    /// </summary>
    private void CloseAll()
    {
        bigHangonTBParent.SetActive(false);
        hangonTB2.gameObject.SetActive(false);
        hangonTB3.gameObject.SetActive(false);
        hangonTB4.gameObject.SetActive(false);
        hangonClockcount.SetActive(false);
        beginHangonButton.SetActive(false);
        openHangonCoinButton.SetActive(false);
        openHangonFreeButton.SetActive(false);
    }

    /// <summary>
    /// Shows an interstitial ad, then routes by m_lastUITag. "HeroBuy" reopens the character window
    /// and "Build" the task window, while "BoxOpen" clears the tag and closes everything. With any
    /// other tag the window stays as it is.
    /// </summary>
    public void CloseTBWindow()
    {
        AdHelper.Instance.ShowInterstitialAd(3);

        if (ShopController.Instance.m_lastUITag == "HeroBuy")
        {
            AudioManger.Instance.PlaySound("se_105", 1);
            showObj.SetActive(false);
            SLGController.Instance.CommonUp.SetActive(true);
            SLGController.Instance.Button_OpenChangeCharacterWindow();
        }

        if ((ShopController.Instance.m_lastUITag == "Build"))
        {
            AudioManger.Instance.PlaySound("se_105", 1);
            showObj.SetActive(false);
            SLGController.Instance.CommonUp.SetActive(true);
            SLGController.Instance.Button_OpenTaskWindow();
        }

        if (ShopController.Instance.m_lastUITag == "BoxOpen")
        {
            AudioManger.Instance.PlaySound("se_105", 1);
            ShopController.Instance.SetLastUI(string.Empty);
            showObj.SetActive(false);
            SLGController.Instance.CommonUp.SetActive(false);
        }
    }
}
