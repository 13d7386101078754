// The shop (issue 7): the panel that ShopController shows and hides is its own object, on at the
// town's start so Awake and Start fill the rows and the discount, then hidden, so each visit runs
// OnEnable and OnDisable: six currency packs, five gift rows (the last three with normal and
// discount prices), the gift buttons, the success tip. Its close clip ends in UIFrameEvent.CloseShop.
// Then the gift pop-up (GameGiftUI), the gift buttons panel and the pop-up manager.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static void TownShop(Transform ui)
        {
            GameObject go = Child("ShopPanel", ui);
            Transform panel = go.transform;
            var shop = go.AddComponent<ShopController>();
            shop.showObj = go;
            shop.anim = go.AddComponent<Animator>();
            ClipEnd(go.AddComponent<UIFrameEvent>(), "ShopPanel_3", "CloseShop");
            go.AddComponent<HiddenAfterStart>();
            shop.lists = new List<ShopController.CommmodityShow>();
            for (int id = 1; id <= 6; id++)
            {
                Transform row = Child("Pack" + id, panel).transform;
                shop.lists.Add(new ShopController.CommmodityShow { Icon = Child("PackIcon", row).AddComponent<Image>(), getNum = Label("PackNum", row), RMBNum = Label("PackPrice", row) });
                shop.YbgList.Add(Child("PackSelected", row, false));
            }
            shop.GiftList = new List<ShopController.GiftShow>();
            for (int k = 1; k <= 5; k++)
            {
                Transform row = Child("Gift" + k, panel).transform;
                // Gifts 3..5 (ids 9..11): the normal price, or the old price beside the discount.
                Transform normal = k < 3 ? row : Child("NormalP", row).transform;
                shop.GiftList.Add(new ShopController.GiftShow { Price = Label("GiftPrice", normal), CoinNum = Label("GiftCoin", row), JewelNum = Label("GiftJewel", row) });
                if (k < 3)
                    continue;
                Transform dis = Child("DisP", row, false).transform;
                shop.normalP.Add(normal.gameObject);
                shop.disP.Add(dis.gameObject);
                shop.normalPrice.Add(Label("OldPrice", dis));
                shop.disPrice.Add(Label("DisPrice", dis));
                shop.disLeaveTime.Add(Label("DisLeaveTime", dis));
                shop.disTip.Add(Label("DisTip", dis));
            }
            Transform buttons = Child("GiftButtons", panel).transform;
            shop.coinBtn = Child("CoinGiftButton", buttons).transform;
            shop.jewelBtn = Child("JewelGiftButton", buttons).transform;
            shop.noviceBtn = Child("NoviceGiftButton", buttons).transform;
            shop.mofashiBtn = Child("MofashiGiftButton", buttons).transform;
            shop.degulaBtn = Child("DegulaGiftButton", buttons).transform;
            shop.successTipObj = Child("SuccessTip", panel, false);
            shop.DBObj = Child("DaiBiIcon", shop.successTipObj.transform);
            shop.JEObj = Child("JewelIcon", shop.successTipObj.transform);
            shop.numT = Label("SuccessNum", shop.successTipObj.transform);

            var gift = Child("GiftPopUp", ui).AddComponent<GameGiftUI>();
            gift.panelObj = Child("GiftPanel", gift.transform, false);
            gift.titleTrans = Child("Title", gift.panelObj.transform).transform;
            gift.contentTrans = Child("Content", gift.panelObj.transform).transform;
            for (int t = 1; t <= 5; t++)
            {
                Child("Title" + t, gift.titleTrans);
                Child("Content" + t, gift.contentTrans);
            }
            gift.buyTrans = Child("BuyButton", gift.panelObj.transform).transform;
            gift.getTrans = Child("GetButton", gift.panelObj.transform).transform;
            gift.priceLabel = Label("GiftPopUpPrice", gift.panelObj.transform);

            var giftButtons = Child("GiftButtonsHolder", ui).AddComponent<GiftButtonsPanel>();
            giftButtons.panelObj = Child("GiftButtonsPanel", giftButtons.transform, false);
            Transform b = giftButtons.panelObj.transform;
            giftButtons.coinBtn = Child("CoinButton", b).AddComponent<Button>();
            giftButtons.jewelBtn = Child("JewelButton", b).AddComponent<Button>();
            giftButtons.noviceBtn = Child("NoviceButton", b).AddComponent<Button>();
            giftButtons.mofashiBtn = Child("MofashiButton", b).AddComponent<Button>();
            giftButtons.degulaBtn = Child("DegulaButton", b).AddComponent<Button>();
            Child("GiftPopUpManager", ui).AddComponent<GiftPopUpManager>();
        }

        /// <summary>Hides its object once the scripts before it on the object have started.</summary>
        sealed class HiddenAfterStart : MonoBehaviour
        {
            void Start()
            {
                gameObject.SetActive(false);
            }
        }
    }
}
