// Treasure boxes (issue 5): the free box, the coin box, the hang-on queue and the main screen's
// badges, with the clock moved through TimeServer; the rules of the early-open price and the coin
// box price cap.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the game and drives it through Player.Program clicks while moving the
    /// server clock forward with Later; the clock is put back when the test is disposed.
    /// </summary>
    public class BoxTests : GameTest, IDisposable
    {
        static NewPlayerData Save => NewPlayerData.Instance;
        static TBWindowController TB => TBWindowController.Instance;

        /// <summary>
        /// Resets the clock offset before the shared cleanup, so a later test does not start hours
        /// ahead of real time.
        /// </summary>
        void IDisposable.Dispose()
        {
            TimeServer.instance.offset = TimeSpan.Zero;
            Dispose();
        }

        /// <summary>A player past the guides, in the town with the box window open.</summary>
        static void Town()
        {
            // Guide state 5 skips the guides, and the three seconds let the town load before the
            // box window's button is clicked.
            Save.SetGuideState(5);
            Start();
            Wait(3);
            Click("SLGController.Button_OpenTBWindow");
        }

        static void Click(string method)
        {
            // Runs the named handler through the player's command line, as a press on its button
            // would.
            Player.Program.Run("click " + method);
        }

        static void Later(double hours)
        {
            // The offset accumulates across calls, so Later(0.5) then Later(1) puts the clock 1.5
            // hours ahead; the short wait lets timers and badges redraw from the new time.
            TimeServer.instance.offset += TimeSpan.FromHours(hours);
            Wait(0.1f);
        }

        /// <summary>The seconds a countdown text shows.</summary>
        static double Secs(Text t)
        {
            // Countdown text is in TimeSpan form: for example, 00:09:58 gives 598.
            return TimeSpan.Parse(t.text).TotalSeconds;
        }

        static (int, int, int, int) Stock()
        {
            // Coins, DaiBi and the two materials, in that order, for comparing before and after an
            // open.
            return (Save.GetCoinNum(), Save.GetDaiBiNum(), Save.GetMat_BroleNum(), Save.GetMat_MagNum());
        }

        [Fact]
        public void FreeBoxOpensAfterItsCooldownCreditsFourRewardsAtOnceAndRevealsThemOneByOne()
        {
            Town();
            Assert.True(TB.showObj.activeSelf && TB.freeClockcount.activeSelf && !TB.openFreeTBButton.activeSelf);
            // A fresh free box has a ten-minute cooldown; the range allows for seconds passing
            // while the town starts.
            Assert.InRange(Secs(TB.freeClockText), 595, 600);
            Later(10 / 60.0);
            Assert.True(TB.openFreeTBButton.activeSelf && !TB.freeClockcount.activeSelf);
            var before = Stock();
            Click("TBWindowController.Button_OpenFreeTB");
            var after = Stock();
            // Rewards are credited at the click, before the panel reveals any of them.
            int[] got = { after.Item1 - before.Item1, after.Item2 - before.Item2, after.Item3 - before.Item3, after.Item4 - before.Item4 };
            // Each reward falls in its own range: coins 80 to 119, DaiBi 3 to 6, and each material
            // 1 or 2.
            Assert.True(got[0] >= 80 && got[0] < 120 && got[1] >= 3 && got[1] < 7 && got[2] >= 1 && got[2] < 3 && got[3] >= 1 && got[3] < 3);
            GetObjectsShow show = TB.truelyOpenPanel;
            Assert.True(show.gameObject.activeSelf && !TB.showObj.activeSelf);
            var shown = new List<string>();
            // Each click on the image reveals the next reward, and after the fourth click the
            // image is hidden.
            for (int i = 0; i < 4; i++)
            {
                Assert.True(show.ButtonImage.activeSelf);
                Click("GetObjectsShow.Button_image");
                shown.Add(show.showText.text);
            }
            Assert.False(show.ButtonImage.activeSelf);
            // Shown texts are x followed by the amount; sorting both sides checks the same four
            // amounts without fixing the order they are revealed in.
            Assert.Equal(got.Select(n => "x" + n).OrderBy(s => s), shown.OrderBy(s => s));
            Click("GetObjectsShow.Button_CloseTruelyOpenPanel");
            // Closing the panel returns to the window, and the cooldown restarts at ten minutes.
            Assert.True(TB.showObj.activeSelf && TB.freeClockcount.activeSelf && !TB.openFreeTBButton.activeSelf);
            Assert.InRange(Secs(TB.freeClockText), 595, 600);
        }

        [Fact]
        public void CoinBoxConfirmsAtItsPriceTakesDaiBiAndRaisesThePriceAndTooFewDaiBiLeadToTheShop()
        {
            Town();
            Assert.Equal("20", TB.needNumText.text);
            Click("TBWindowController.Button_OpenCoinTB");
            Assert.True(TB.confirmPanel.activeSelf);
            Assert.Equal(("20", "金币宝箱"), (TB.payNum.text, TB.tbName.text));
            // The confirm panel takes time to close, hence the wait; cancelling spends nothing,
            // leaving the starting 100 DaiBi.
            Click("ConFirm.CloseConfirmPanel");
            Wait(1.5f);
            Assert.False(TB.confirmPanel.activeSelf);
            Assert.Equal(100, Save.GetDaiBiNum());
            Click("TBWindowController.Button_OpenCoinTB");
            Player.Program.Run("press ConfirmButton");
            // Confirming takes the 20 DaiBi, and the test also expects the MiaoBi count to read
            // 20.
            Assert.Equal((80, 20), (Save.GetDaiBiNum(), Save.GetMiaoBiNum()));
            Assert.True(TB.truelyOpenPanel.gameObject.activeSelf && !TB.confirmPanel.activeSelf);
            Click("GetObjectsShow.Button_CloseTruelyOpenPanel");
            // After one open the price has risen from 20 to 40.
            Assert.Equal("40", TB.needNumText.text);
            // 39 is one short of 40: the open is refused with a warning instead of the confirm
            // panel, and the warning's button leads to the shop without spending anything.
            Save.SetDaiBiNum(39);
            Click("TBWindowController.Button_OpenCoinTB");
            SLGWarningController w = SLGWarningController.instance;
            Assert.True(w.ObtainWarningPanel.activeSelf && !TB.confirmPanel.activeSelf);
            Assert.Equal("喵币不足，无法开启", w.obtainWarningText.text);
            w.ObtainButton.onClick.Invoke();
            Assert.True(ShopController.Instance.showObj.activeSelf);
            Assert.Equal(39, Save.GetDaiBiNum());
        }

        [Fact]
        public void HangonBoxesAreBoughtOrWonStartedOpenedEarlyForDaiBiOrFreeWhenDone()
        {
            // 1500 coins pay for one box bought with coins and leave too few for a second.
            Save.SetCoinNum(1500);
            Town();
            Assert.True(TB.beginHangonButton.activeSelf && !TB.BugTB.activeSelf && !TB.hangonTB2.gameObject.activeSelf);
            Click("TBWindowController.Button_BuyTBBox");
            Click("TBWindowController.Button_BuyTBBox");
            Assert.Equal("金币不足", SLGWarningController.instance.wordsWarningText.text);
            List<HangonTBData> queue = Save.GetHangonTBList();
            // The one purchase took 1000 coins; the queue now holds two boxes and its second slot
            // is shown.
            Assert.Equal((500, 2), (Save.GetCoinNum(), queue.Count));
            Assert.True(TB.hangonTB2.gameObject.activeSelf);
            HangonTBData bought = queue[1];
            // Switching slot 1 moves the bought box to the front, which is the box the begin
            // button starts.
            Click("TBWindowController.SwitchHangonBox 1");
            Assert.Same(bought, Save.GetHangonTBList()[0]);
            Click("TBWindowController.Button_BeginHangon");
            Assert.True(TB.hangonClockcount.activeSelf && !TB.beginHangonButton.activeSelf);
            // A hang-on box runs for eight hours; the lower bound allows a few seconds of slack.
            Assert.InRange(Secs(TB.hangonHangonClockText), 8 * 3600 - 5, 8 * 3600);
            // While the front box runs, swapping is refused and the order stays unchanged.
            Click("TBWindowController.SwitchHangonBox 1");
            Assert.Equal("挂机中的宝箱无法交换哦", SLGWarningController.instance.wordsWarningText.text);
            Assert.Same(bought, Save.GetHangonTBList()[0]);
            Later(2.5);
            // At 2.5 hours the early-open price is 30: it starts at 40 and drops 5 for each whole
            // hour that has passed.
            Assert.Equal("30", TB.atOnceNeedNum.text);
            Click("TBWindowController.Button_OpenAtOnceCoin");
            Assert.Equal("30", TB.payNum.text);
            TB.confirmButton.onClick.Invoke();
            // Paying 30 of the 100 DaiBi leaves 70, and the opened box is removed from the queue.
            Assert.Equal((70, 1), (Save.GetDaiBiNum(), Save.GetHangonTBList().Count));
            Assert.True(TB.truelyOpenPanel.gameObject.activeSelf);
            Click("GetObjectsShow.Button_CloseTruelyOpenPanel");
            Click("TBWindowController.Button_BeginHangon");
            Later(8);
            // Once its eight hours pass, the remaining box opens for free, which leaves the queue
            // empty.
            Assert.True(TB.openHangonFreeButton.activeSelf && !TB.OpenButton.activeSelf && !TB.hangonClockcount.activeSelf);
            Click("TBWindowController.Button_OpenAtOnceFree");
            Assert.True(TB.truelyOpenPanel.gameObject.activeSelf);
            Assert.Empty(Save.GetHangonTBList());
            Player.Program.Quit();
            // Fresh NewPlayerData instances read the saved values, so quitting must have written
            // both the DaiBi and the empty queue.
            Assert.Equal((70, 0), (new NewPlayerData().GetDaiBiNum(), new NewPlayerData().GetHangonTBList().Count));
        }

        [Fact]
        public void MainScreenBadgesFollowTheFreeAndHangonTimers()
        {
            Town();
            BoxScript b = Find<BoxScript>();
            Assert.True(b.FreeGuanBi.activeSelf && !b.FreeOpen.activeSelf && !b.RefreshFree.activeSelf);
            // The main screen's free badge shows the same countdown text as the window.
            Assert.Equal(TB.freeClockText.text, b.RefreshFreeText.text);
            Later(10 / 60.0);
            Assert.True(b.FreeOpen.activeSelf && !b.FreeGuanBi.activeSelf && b.RefreshFree.activeSelf);
            Click("TBWindowController.Button_BuyTBBox");
            Click("TBWindowController.Button_BeginHangon");
            // The extra wait lets the badges pick up the hang-on that was just started.
            Wait(0.1f);
            Assert.True(b.GuanBi.activeSelf && b.ChuiZi.activeSelf && !b.DaKai.activeSelf);
            Assert.Equal(TB.hangonHangonClockText.text, b.HangonText.text);
            Later(8);
            Assert.True(b.DaKai.activeSelf && !b.GuanBi.activeSelf && !b.ChuiZi.activeSelf);
        }

        [Fact]
        public void EarlyOpenPriceFallsFiveAnHourFromFortyToFive()
        {
            Town();
            Click("TBWindowController.Button_BuyTBBox");
            Click("TBWindowController.Button_BeginHangon");
            var prices = new List<string>();
            for (int h = 0; h < 8; h++)
            {
                // The first reading is half an hour in and the rest are one hour apart, so each
                // falls mid-hour: 40 at 0.5 h, down to 5 at 7.5 h.
                Later(h == 0 ? 0.5 : 1);
                prices.Add(TB.atOnceNeedNum.text);
            }
            Assert.Equal(new[] { "40", "35", "30", "25", "20", "15", "10", "5" }, prices);
        }

        [Fact]
        public void EarlyOpenPriceOfAnotherHangonBoxTypeFollowsTheHoursToo()
        {
            // A queued box of another type with no begin time waits, unstarted, in the first slot.
            Save.SetHangonTBList(new List<HangonTBData> { new HangonTBData { type = TBType.CoinTB, beginTime = string.Empty } });
            Town();
            Click("TBWindowController.Button_BeginHangon");
            // At twelve minutes no whole hour has passed, so the price is the full 40, the same as
            // for a bought box.
            Later(0.2);
            Assert.Equal("40", TB.atOnceNeedNum.text);
            Click("TBWindowController.Button_OpenAtOnceCoin");
            Assert.Equal("40", TB.payNum.text);
        }

        [Fact]
        public void OpeningPanelLaysOutItsActiveBagsInRowsEnoughForThem()
        {
            Town();
            Click("TBWindowController.Button_OpenFreeTB");
            // The four reward bags share a parent that lays them out; setting a 300 by 200 area
            // makes their positions predictable.
            GameObject[] bags = TB.truelyOpenPanel.m_boxAni;
            var fit = bags[0].transform.parent.GetComponent<TruelyOpenSelfFit>();
            fit.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 200);
            Func<int, Vector2> at = i => ((RectTransform)bags[i].transform).anchoredPosition;
            // With 3 columns each cell is 100 wide, so the lone active bag sits in the first cell,
            // centred at -150 + 50 = -100.
            fit.coloum = 3;
            bags[1].SetActive(false);
            bags[2].SetActive(false);
            // The layout is applied on a later frame, hence the waits.
            Wait(0.1f);
            Assert.Equal(new Vector2(-100, 0), at(0));
            // With 2 columns the cells are 150 wide, so the two active bags centre at -75 and 75,
            // and the hidden first bag takes no cell.
            fit.coloum = 2;
            bags[0].SetActive(false);
            bags[1].SetActive(true);
            bags[2].SetActive(true);
            Wait(0.1f);
            Assert.Equal((new Vector2(-75, 0), new Vector2(75, 0)), (at(1), at(2)));
        }

        [Fact]
        public void CoinBoxPriceGrowsByTwentyUpToTwoHundred()
        {
            Save.SetDaiBiNum(5000);
            Town();
            var prices = new List<int>();
            for (int i = 0; i < 11; i++)
            {
                // The handler is called directly, without the player's command line; the 5000
                // DaiBi are enough for eleven opens.
                TB.Button_OpenCoinTB();
                prices.Add(int.Parse(TB.payNum.text));
                TB.confirmButton.onClick.Invoke();
            }
            // Prices run 20, 40, up to 200, and the eleventh stays capped at 200; that spends 1100
            // + 200 = 1300.
            Assert.Equal(Enumerable.Range(1, 10).Select(i => 20 * i).Append(200), prices);
            Assert.Equal(5000 - 1300, Save.GetDaiBiNum());
        }
    }
}
