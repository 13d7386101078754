/*
 * Drives the chest screen's countdowns every frame from the player's last free-chest time and the
 * first idle-reward chest, both measured against TimeServer's clock. Update runs BoxTime, which
 * writes the free-refresh countdown and picks which refresh badge to show, then ButtonBox, which
 * switches the open and closed chest visuals. Because ButtonBox runs second, its choices for
 * FreeOpen, FreeGuanBi and DaKai win within the same frame. All state is read from NewPlayerData
 * and TreasureBoxData; the only write is seeding the free-chest time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BoxScript : MonoBehaviour
{
    public static BoxScript intance;

    //大开 关闭
    public GameObject DaKai;
    public GameObject GuanBi;
    //免费
    public GameObject FreeOpen;
    public GameObject FreeGuanBi;

    //锤子
    public GameObject ChuiZi;

    //免费刷新
    public GameObject RefreshFree;
    public Text RefreshFreeText;

    //挂机刷新
    public GameObject RefreshBigHangon;
    public Text HangonText;

    /// <summary>
    /// 宝箱刷新时间
    /// </summary>
    private void BoxTime()
    {
        //免费宝箱时间
        TB FreeTB = TreasureBoxData.Instance.GetTB(TBType.FreeTB);
        int FreeTime = FreeTB.time;

        // DateTime.MinValue marks a free chest that was never opened; seeding it with the current
        // time starts the first countdown at a full period. BoxTime runs first, so it seeds.
        if (NewSingletonBase<NewPlayerData>.Instance.GeTLastOpenFreeTBTime() == DateTime.MinValue)
        {
            NewSingletonBase<NewPlayerData>.Instance.SetLastOpenFreeTBTime(TimeServer.instance.Now);
        }
        //上一次领取免费时间
        DateTime lastFreeOpen = NewSingletonBase<NewPlayerData>.Instance.GeTLastOpenFreeTBTime();
        TimeSpan sinceFreeOpen = TimeServer.instance.Now - lastFreeOpen;

        int secondsSinceFreeOpen = (int)sinceFreeOpen.TotalSeconds;
        // Shows the time to the next free refresh as the period minus the remainder of elapsed
        // time: with a 3600 s period and 4000 s elapsed, 4000 % 3600 = 400, so 3200 s is shown.
        RefreshFreeText.text = TimeServer.SecondToHour(FreeTime - secondsSinceFreeOpen % FreeTime);
        var list = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();
        if (list.Count > 0)
        {
            HangonTBData tbdata = list[0];
            
            // An empty beginTime means the idle chest exists but has not started, so only the
            // free-refresh badge is decided here.
            if (tbdata.beginTime == string.Empty)
            {
                

                RefreshBigHangon.SetActive(false);
                //免费刷新两次
                if (secondsSinceFreeOpen / FreeTime >= 2)
                {
                    // Integer division counts whole periods passed: 7500 s with a 3600 s period
                    // gives 2, which hides both badges, while 4000 s gives 1, which shows
                    // RefreshFree.
                    RefreshFree.SetActive(false);
                    RefreshBigHangon.SetActive(false);


                }
                //免费刷新一次
                else if (secondsSinceFreeOpen / FreeTime >= 1)
                {
                    RefreshFree.SetActive(true);
                    RefreshBigHangon.SetActive(false);

                   

                }
                else if (secondsSinceFreeOpen / FreeTime < 1)
                {
                    RefreshFree.SetActive(false);
                    FreeGuanBi.SetActive(true);
                    DaKai.SetActive(false);
                }
            }
            else
            {
                TB tb = TreasureBoxData.Instance.GetTB(tbdata.type);
                RefreshFree.SetActive(true);
                RefreshBigHangon.SetActive(true);
                // beginTime is stored as text and parsed with Convert.ToDateTime, which follows
                // the current culture's date format.
                DateTime hangonBegin = Convert.ToDateTime(tbdata.beginTime);
                TimeSpan sinceHangonBegin = TimeServer.instance.Now - hangonBegin;
                if (secondsSinceFreeOpen / FreeTime >= 2)
                {
                    RefreshFree.SetActive(false);
                    RefreshBigHangon.SetActive(false);
                    return;
                }
                else
                {
                    // Compares the seconds until the next free refresh with the seconds left on
                    // the idle chest. With 3200 s against 1800 − 600 = 1200 s, the idle chest ends
                    // first, so while it is still running RefreshBigHangon is shown instead of
                    // RefreshFree.
                    if (FreeTime - secondsSinceFreeOpen % FreeTime > tb.time - sinceHangonBegin.TotalSeconds)
                    {
                        if (sinceHangonBegin.TotalSeconds >= tb.time)
                        {
                            RefreshFree.SetActive(true);
                            RefreshBigHangon.SetActive(false);
                        }
                        else
                        {
                            RefreshBigHangon.SetActive(true);
                            RefreshFree.SetActive(false);
                        }
                    }
                    else
                    {
                        RefreshBigHangon.SetActive(false);
                        RefreshFree.SetActive(true);
                    }

                }

                HangonText.text = TimeServer.SecondToHour((float)(tb.time - sinceHangonBegin.TotalSeconds));
            }
               
        }
        else
        {
            RefreshBigHangon.SetActive(false);
        }

        
    }
    // Update is called once per frame
    void Update()
    {
        BoxTime();

        ButtonBox();
    }

    private void ButtonBox()
    {

        TB FreeTB = TreasureBoxData.Instance.GetTB(TBType.FreeTB);
        int FreeTime = FreeTB.time;

        DateTime lastFreeOpen = NewSingletonBase<NewPlayerData>.Instance.GeTLastOpenFreeTBTime();
        TimeSpan sinceFreeOpen = TimeServer.instance.Now - lastFreeOpen;

        int secondsSinceFreeOpen = (int)sinceFreeOpen.TotalSeconds;
        // The free chest shows as openable once a full period has passed since the last open.
        if (secondsSinceFreeOpen >= FreeTime)
        {
            FreeOpen.SetActive(true);
            FreeGuanBi.SetActive(false);
        }
        else
        {
            FreeOpen.SetActive(false);
            FreeGuanBi.SetActive(true);
        }



        var list = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();
        // With no idle chest only the open visual is hidden; GuanBi and ChuiZi keep whatever state
        // they already had.
        if (list.Count == 0)
        {
            DaKai.SetActive(false);
        }
        else if (list.Count > 0)
        {
            HangonTBData tbdata = list[0];
            
            // An idle chest that has not started leaves DaKai, GuanBi and ChuiZi unchanged.
            if (tbdata.beginTime != string.Empty)
            {
                DateTime hangonBegin = Convert.ToDateTime(tbdata.beginTime);
                TimeSpan sinceHangonBegin = TimeServer.instance.Now - hangonBegin;
                TB tb = TreasureBoxData.Instance.GetTB(tbdata.type);
                if (sinceHangonBegin.TotalSeconds >= tb.time)
                {
                    DaKai.SetActive(true);
                    GuanBi.SetActive(false);
                    // ChuiZi is optional, so it is only toggled when assigned.
                    if (ChuiZi != null)
                    {
                        ChuiZi.SetActive(false); 
                    }
                }
                else
                {
                    DaKai.SetActive(false);
                    GuanBi.SetActive(true);
                    if (ChuiZi != null)
                    {
                        ChuiZi.SetActive(true);
                    }
                }
            }
        }
    }
}
