// The treasure-box window (issue 5): the free box, the coin box's confirm panel, the hang-on queue's
// front box and its buttons, the panel that opens a box and reveals its rewards, and the main
// screen's box badges (BoxScript) on the bottom bar.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Creates the window's objects in their starting visibility and hands each one to a field
        /// of TBWindowController, GetObjectsShow, baoxiangEffect or BoxScript.
        /// </summary>
        static void TownTB(Transform ui)
        {
            var tb = Child("TB", ui).AddComponent<TBWindowController>();
            // The panel is stored as showObj and also kept as the parent of the window's parts; it
            // starts hidden.
            Transform win = (tb.showObj = Child("TBPanel", tb.transform, false)).transform;
            tb.needNumText = Label("NeedNumText", win);
            tb.freeTBNumText = Label("FreeTBNumText", win);
            // Starting state: the free clock shows and the free-open button is hidden.
            tb.openFreeTBButton = Child("OpenFreeTBButton", win, false);
            tb.freeClockcount = Child("FreeClock", win);
            tb.freeClockText = Label("FreeClockText", tb.freeClockcount.transform);
            tb.BugTB = Child("BuyTBButton", win);
            // The front hang-on box starts hidden, and so do its begin, clock and free-open
            // children; the OpenButton group under it starts shown.
            Transform front = (tb.bigHangonTBParent = Child("BigHangonTB", win, false)).transform;
            tb.beginHangonButton = Child("BeginHangonButton", front, false);
            tb.hangonClockcount = Child("HangonClock", front, false);
            tb.hangonHangonClockText = Label("HangonClockText", tb.hangonClockcount.transform);
            tb.openHangonFreeButton = Child("OpenAtOnceFreeButton", front, false);
            // The early-open group: shown when a countdown begins, hidden when it is done.
            tb.OpenButton = Child("OpenButton", front);
            tb.openHangonCoinButton = Child("OpenAtOnceCoinButton", tb.OpenButton.transform, false);
            tb.atOnceNeedNum = Label("AtOnceNeedNum", tb.openHangonCoinButton.transform);
            // Panel makes the hidden ConfirmPanel with a ConfirmText label inside it, returned
            // through tb.tip.
            tb.confirmPanel = Panel("ConfirmPanel", win, out tb.tip);
            tb.payNum = Label("PayNum", tb.confirmPanel.transform);
            tb.tbName = Label("TBName", tb.confirmPanel.transform);
            tb.confirmButton = Child("ConfirmButton", tb.confirmPanel.transform).AddComponent<Button>();
            // The Animator must come before ClipEnd, which looks it up on the same object;
            // entering state ConfirmBG_3 then calls ConClose after that state's length.
            tb.confirmPanel.AddComponent<Animator>();
            ClipEnd(tb.confirmPanel.AddComponent<ConFirm>(), "ConfirmBG_3", "ConClose");

            // The opening panel, beside the window (opening hides the window).
            GameObject open = Child("TruelyOpenPanel", tb.transform, false);
            // One component is held both as tb.truelyOpenPanel and as show.
            var show = tb.truelyOpenPanel = open.AddComponent<GetObjectsShow>();
            show.ButtonImage = Child("Button_image", open.transform);
            Transform reward = (show.m_showRewardObj = Child("ShowReward", open.transform, false)).transform;
            show.showImg = Child("ShowImg", reward).AddComponent<Image>();
            show.showText = Label("ShowText", reward);
            show.LeveShowImg = Child("LeveShowImg", reward).AddComponent<Image>();
            show.AddShowText = Label("AddShowText", reward);
            // This one close image is shared by all four boxes' effects.
            GameObject close = Child("CloseImage", open.transform, false);
            GameObject bags = Child("Bags", open.transform);
            bags.AddComponent<RectTransform>();
            bags.AddComponent<TruelyOpenSelfFit>();
            // Three bags, daizi0..daizi2, at indices 0..2; each gets a RectTransform like their
            // holder.
            show.m_boxAni = Enumerable.Range(0, 3).Select(i => Child("daizi" + i, bags.transform)).ToArray();
            foreach (GameObject bag in show.m_boxAni)
                bag.AddComponent<RectTransform>();
            // Four hidden boxes; boxes[0] is baoxiang1.
            GameObject[] boxes = Enumerable.Range(1, 4).Select(i => Child("baoxiang" + i, open.transform, false)).ToArray();
            foreach (GameObject box in boxes)
            {
                // Each box has its own Animator and effect, but every effect points at the same
                // button image, close image, three bags and GetObjectsShow.
                box.AddComponent<Animator>();
                var effect = box.AddComponent<baoxiangEffect>();
                effect.Button_image = show.ButtonImage;
                effect.CloseImage = close;
                (effect.m_daizi0, effect.m_daizi1, effect.m_daizi2) = (show.m_boxAni[0], show.m_boxAni[1], show.m_boxAni[2]);
                effect.BottomButton = show;
            }
            (show.baoxiang1, show.baoxiang2, show.baoxiang3, show.baoxiang4) = (boxes[0], boxes[1], boxes[2], boxes[3]);

            // The main screen's box button with its badges.
            var badges = Child("TBButton", ui.Find("Downs")).AddComponent<BoxScript>();
            // The badges live under Downs, found by name, so TownMainScreen must have made Downs
            // first; DaKai, ChuiZi, FreeOpen and RefreshBigHangon start hidden, while GuanBi,
            // FreeGuanBi and RefreshFree start shown.
            badges.DaKai = Child("DaKai", badges.transform, false);
            badges.GuanBi = Child("GuanBi", badges.transform);
            badges.ChuiZi = Child("ChuiZi", badges.transform, false);
            badges.FreeOpen = Child("FreeOpen", badges.transform, false);
            badges.FreeGuanBi = Child("FreeGuanBi", badges.transform);
            badges.RefreshFree = Child("RefreshFree", badges.transform);
            badges.RefreshFreeText = Label("RefreshFreeText", badges.RefreshFree.transform);
            badges.RefreshBigHangon = Child("RefreshBigHangon", badges.transform, false);
            badges.HangonText = Label("HangonText", badges.RefreshBigHangon.transform);
        }
    }
}
