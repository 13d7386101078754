// The shop, gift packs and payments (issue 7): the jobs, the gift buttons' choice and the discount
// window. Billing answers unpaid unless a test switches it to paid (and back).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Both shortcuts read the singleton on every use, so after a Reset they reach the new
        /// instance.
        /// </summary>
        static NewPlayerData Save => NewPlayerData.Instance;
        static ShopController Shop => ShopController.Instance;

        static int Saved(string field)
        {
            // Reads the persisted JSON, not the object in memory; a missing field makes the
            // indexer give null and the call throw.
            return JsonNode.Parse(PlayerPrefs.GetString("NewPlayerData"))[field].GetValue<int>();
        }

        /// <summary>A returning player who first played on this day of the year.</summary>
        static void FirstPlayed(int dayOfYear)
        {
            // The save is written first so the JSON holds current values; firstDay is then edited
            // in the parsed copy, and it is stored only after Reset, so the next start loads the
            // edited save.
            Save.SaveData();
            JsonNode save = JsonNode.Parse(PlayerPrefs.GetString("NewPlayerData"));
            save["firstDay"] = dayOfYear;
            Reset();
            PlayerPrefs.SetString("NewPlayerData", save.ToJsonString());
        }

        static void OpenShop(string button = "Button_Shop")
        {
            Start();
            Wait(3);
            Player.Program.Run("click SLGController." + button);
        }

        /// <summary>Clicks, then lets billing answer (paid only when asked).</summary>
        static void Pay(string click, bool paid = false)
        {
            // The answer is switched only around the click and the 0.1 s wait in which billing
            // answers; the finally block puts it back to unpaid even when the click throws.
            Services.MUtils.PayResult = paid ? "1" : "0";
            try
            {
                Player.Program.Run("click " + click);
                Wait(0.1f);
            }
            finally
            {
                Services.MUtils.PayResult = "0";
            }
        }

        static bool On(Transform t) => t.gameObject.activeSelf;

        /// <summary>
        /// Single throws unless the screen dump has exactly one line starting with "panels:".
        /// </summary>
        static string Panels() => Player.Program.Screen().Split('\n').Single(l => l.StartsWith("panels:")).Trim();

        [Theory]
        [InlineData(null, "panels:")]
        [InlineData("Button_OpenTBWindow", "TBPanel")]
        [InlineData("Button_OpenDailyTask", "DailyMissionPanel")]
        [InlineData("Button_OpenChangeCharacterWindow", "ChooseCharacterWindow")]
        public void ShopOpensPricedWithTheFirstDaysDiscountAndClosesBackToWhereItCameFrom(string from, string panel)
        {
            Start();
            Wait(3);
            if (from != null)
                Player.Program.Run("click SLGController." + from);
            // From another panel the shop is opened with that panel's Button_TBShop; with no
            // source panel, with Button_Shop.
            Player.Program.Run("click SLGController." + (from == null ? "Button_Shop" : "Button_TBShop"));
            Assert.StartsWith("panels: ShopPanel", Panels());
            Assert.Equal(("x60", "6 元", "x350", "30 元"), (Shop.lists[0].getNum.text, Shop.lists[0].RMBNum.text, Shop.lists[5].getNum.text, Shop.lists[5].RMBNum.text));
            Assert.Equal(("6 元", "3000", "30", "6 元"), (Shop.GiftList[0].Price.text, Shop.GiftList[0].CoinNum.text, Shop.GiftList[0].JewelNum.text, Shop.GiftList[1].Price.text));
            // A new player: six days of discount, ids 9 to 11 discounted, 10 and 11 shown at the prices of 22 and 23.
            Assert.Equal(("18", "4 元", "30", "8 元"), (Shop.normalPrice[1].text, Shop.disPrice[1].text, Shop.normalPrice[2].text, Shop.disPrice[2].text));
            Assert.True(Shop.disP[1].activeSelf && !Shop.normalP[1].activeSelf && Shop.disP[0].activeSelf);
            Assert.StartsWith("剩余时间: 6天", Shop.disLeaveTime[1].text);
            Player.Program.Run("click ShopController.CloseShopWindow");
            Wait(1.5f);
            Assert.DoesNotContain("ShopPanel", Panels());
            // With no source panel the panels line must be empty after the label; otherwise the
            // panel the shop came from must be open again.
            Assert.True(from == null ? Panels() == panel : Panels().Contains(panel), Panels());
        }

        [Fact]
        public void BuyingAPackCreditsOnlyWhenPaid()
        {
            OpenShop();
            Pay("ShopController.Buy 1");
            // Unpaid, Buy 1 changes nothing: DaiBi and jewels stay at the starting 100 and no
            // success tip shows.
            Assert.Equal((100, 100, false), (Save.GetDaiBiNum(), Save.GetJewelNum(), Shop.successTipObj.activeSelf));
            Pay("ShopController.Buy 4", paid: true);
            // Paid, Buy 4 adds 60 jewels, 100 to 160, both in memory and in the stored save.
            Assert.Equal((100, 160, 160), (Save.GetDaiBiNum(), Save.GetJewelNum(), Saved("jewelNum")));
            Assert.Equal(("+60", true, true), (Shop.numT.text, Shop.successTipObj.activeSelf, Shop.JEObj.activeSelf));
            Pay("ShopController.Buy 2", paid: true);
            // Paid, Buy 2 adds 130 DaiBi: 100 to 230 in the stored save.
            Assert.Equal((230, "+130"), (Saved("daiBiNum"), Shop.numT.text));
        }

        [Fact]
        public void BuyingAGiftAsksForItsDiscountIdAndGrantsTheHeroOnlyWhenPaid()
        {
            OpenShop();
            Pay("ShopController.ClickBuyGiftButton 4");
            // Unpaid, the request still records pay id 22, the discounted id, while the hero is
            // not granted and coins stay at the starting 2000.
            Assert.Equal((22, false, 2000), (PayManager.Instance.m_PayId, Save.HasMofashiRole(), Save.GetCoinNum()));
            Pay("ShopController.ClickBuyGiftButton 4", paid: true);
            Assert.True(Save.HasMofashiRole());
            // Paid: coins 2000 to 5000, DaiBi 100 to 150, and the hero's gift button is then
            // hidden.
            Assert.Equal((5000, 150, 5000), (Save.GetCoinNum(), Save.GetDaiBiNum(), Saved("coinNum")));
            Assert.Equal("购买成功", SLGWarningController.instance.wordsWarningText.text);
            Assert.False(On(Shop.mofashiBtn));
        }

        [Fact]
        public void EachDiscountedGiftShowsThePriceOfTheIdItIsBoughtAt()
        {
            OpenShop();
            // Gifts 3 to 5 map to discount slots 0 to 2; after each click m_PayId holds the id the
            // gift was requested at, and the shown discount price must be that id's price.
            for (int gift = 3; gift <= 5; gift++)
            {
                Pay("ShopController.ClickBuyGiftButton " + gift);
                Assert.Equal((true, false), (Shop.disP[gift - 3].activeSelf, Shop.normalP[gift - 3].activeSelf));
                Assert.Equal(PayData.Instance.GetPrice(PayManager.Instance.m_PayId) + " 元", Shop.disPrice[gift - 3].text);
            }
        }

        [Fact]
        public void GiftPopUpShowsTheGiftAndItsButtonsWorkAsWritten()
        {
            OpenShop();
            GameGiftUI gift = GameGiftUI.Instance;
            gift.Show(GiftType.GiftType_Degula);
            Assert.True(gift.panelObj.activeSelf);
            // For the Degula gift only title child 4 is shown.
            Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(0, 5).Select(i => gift.titleTrans.GetChild(i).gameObject.activeSelf));
            Assert.True(gift.contentTrans.GetChild(4).gameObject.activeSelf && On(gift.buyTrans) && !On(gift.getTrans));
            Assert.Equal("30", gift.priceLabel.text);
            Player.Program.Run("click GameGiftUI.ClickCloseBtn");
            // Closing hides the pop-up without granting the gift.
            Assert.False(gift.panelObj.activeSelf || Save.HasDegulaRole());
            // As written, the pop-up's buy button grants the gift with no billing call.
            gift.Show(GiftType.GiftType_Degula);
            Player.Program.Run("click GameGiftUI.ClickBuyButton");
            Assert.False(gift.panelObj.activeSelf);
            // Stored coins 2000 + 5000 = 7000 and DaiBi 100 + 80 = 180.
            Assert.Equal((true, 7000, 180), (Save.HasDegulaRole(), Saved("coinNum"), Saved("daiBiNum")));

            // Offered on closing the shop after a purchase: only gifts not yet owned.
            Save.SetHadCharacters(CharacterData.Instance.GetCharacter(1007));
            // By now all three hero gifts are out: Degula was granted above, 1007 is owned and the
            // novice gift is marked bought.
            Save.SetNoviceGiftBuy(1);
            var offered = Enumerable.Range(0, 60).Select(_ =>
            {
                // The pop-up is hidden before each round so its state reflects only this round's
                // close.
                gift.Hide();
                Player.Program.Run("click SLGController.Button_Shop");
                Pay("ShopController.Buy 2");
                Player.Program.Run("click ShopController.CloseShopWindow");
                Wait(1.5f);
                return gift.panelObj.activeSelf ? gift.m_giftType : GiftType.GiftType_None;
            }).Distinct().OrderBy(t => t);
            Assert.Equal(new[] { GiftType.GiftType_None, GiftType.GiftType_Coin, GiftType.GiftType_Jewel }, offered);
        }

        [Fact]
        public void GiftButtonsOfferTheHeroesNotOwnedAtMostTwo()
        {
            OpenShop();
            (bool, bool, bool) Heroes() => (On(Shop.noviceBtn), On(Shop.mofashiBtn), On(Shop.degulaBtn));
            for (int i = 0; i < 10; i++)
            {
                Shop.SetGiftButtonsShow();
                var shown = Heroes();
                // Every round must show exactly two of the three hero buttons and exactly one of
                // the coin and jewel buttons.
                Assert.Equal(2, new[] { shown.Item1, shown.Item2, shown.Item3 }.Count(b => b));
                Assert.NotEqual(On(Shop.coinBtn), On(Shop.jewelBtn));
            }
            Save.SetHadCharacters(CharacterData.Instance.GetCharacter(1004));
            Shop.SetGiftButtonsShow();
            Assert.Equal((false, true, true), Heroes());
            Save.SetHadCharacters(CharacterData.Instance.GetCharacter(1007));
            Shop.SetGiftButtonsShow();
            Assert.Equal((false, false, true), Heroes());
            Save.SetHadCharacters(CharacterData.Instance.GetCharacter(1009));
            Shop.SetGiftButtonsShow();
            // With 1004, 1007 and 1009 all owned, no hero button is left and both the coin and
            // jewel buttons show.
            Assert.Equal((false, false, false, true, true), (On(Shop.noviceBtn), On(Shop.mofashiBtn), On(Shop.degulaBtn), On(Shop.coinBtn), On(Shop.jewelBtn)));
        }

        [Theory]
        [InlineData("holiday", 4, 22)]
        [InlineData("first days", 4, 22)]
        [InlineData("none", -1, 10)]
        [InlineData("first played a day later in last year", -1, 10)]
        public void DiscountWindowIsAHolidayOrTheFirstSixDays(string when, int daysLeft, int payId)
        {
            int today = DateTime.Now.DayOfYear;
            // First days: first played two days ago, so 6 − 2 = 4 days are left. A firstDay after
            // today stands for last year. The other cases first played thirty days ago.
            FirstPlayed(when == "first days" ? today - 2 : when.EndsWith("last year") ? today + 1 : today - 30);
            // 3 October 2019: the fourth of seven holiday days.
            if (when == "holiday")
                TimeServer.instance.offset = new DateTime(2019, 10, 3, 12, 0, 0) - DateTime.Now;
            try
            {
                OpenShop();
                Assert.Equal(daysLeft, Shop.holidayLeftDay);
                // Slot 2 is gift 5's discount, shown only inside a window.
                Assert.Equal(daysLeft >= 0, Shop.disP[2].activeSelf);
                string left = Shop.disLeaveTime[2].text;
                Assert.True(daysLeft >= 0 ? left.StartsWith("剩余时间: 4天") : left == "", left);
                Pay("ShopController.ClickBuyGiftButton 4");
                // Inside a window gift 4 is requested at id 22, outside at id 10.
                Assert.Equal(payId, PayManager.Instance.m_PayId);
            }
            finally
            {
                // The offset is cleared even if an assertion fails, so later tests use the real
                // time.
                TimeServer.instance.offset = TimeSpan.Zero;
            }
        }
    }
}
