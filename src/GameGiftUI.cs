/*
 * Shows a gift-purchase panel for one GiftType at a time and grants its rewards. Show stores the
 * type in m_giftType and InitShowByType uses it to pick the title, content, price and buy-or-get
 * button. The close and buy buttons both end in BuyGiftCallBack, which grants characters and
 * currencies, saves player data, refreshes the shop's gift buttons and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameGiftUI : MonoBehaviour
{
    public static GameGiftUI Instance;
    public GiftType m_giftType;
    public GameObject panelObj;
    public Transform titleTrans,contentTrans, buyTrans, getTrans;
    public Text priceLabel;
    public void Awake()
    {
        Instance = this;
    }
	
    public void Show(GiftType type)
    {
        // A second Show while the panel is open is ignored, so the first gift type stays until
        // Hide.
        if (panelObj.activeInHierarchy)
        {
            return;
        }
        m_giftType = type;
        panelObj.SetActive(true);
        InitShowByType();
    }

    public void Hide()
    {
        panelObj.SetActive(false);
    }

    public void InitShowByType()
    {
        for (int i = 0; i < titleTrans.childCount; i++)
        {
            // The child index is the enum value minus one: a gift type of 2 activates child 1 and
            // hides the rest, in both the title and the content lists.
            titleTrans.GetChild(i).gameObject.SetActive(((int)m_giftType-1)==i);
        }
        for (int i = 0; i < contentTrans.childCount; i++)
        {
            contentTrans.GetChild(i).gameObject.SetActive(((int)m_giftType - 1) == i);
        }
        // Price entries are offset by 6 from the gift type, so type 1 reads price 7;
        // BuyGiftCallBack uses the same offset to read the content.
        priceLabel.text = PayData.Instance.GetPrice((int) m_giftType + 6) + "";
        // A pay policy of 2 or more swaps the buy button for the get button.
        if (NewSingletonBase<NewPlayerData>.Instance.GetPayPolicy() >= 2)
        {
            buyTrans.gameObject.SetActive(false);
            getTrans.gameObject.SetActive(true);
        }
        else
        {
            buyTrans.gameObject.SetActive(true);
            getTrans.gameObject.SetActive(false);
        }
    }

    public void ClickCloseBtn()
    {
        // With pay policy 3, closing the Mofashi gift grants it instead of only closing the panel.
        if (NewSingletonBase<NewPlayerData>.Instance.GetPayPolicy() == 3 && m_giftType == GiftType.GiftType_Mofashi)
        {
            ClickBuyButton();
        }
        else
        {
            Hide();
        }
    }

    public void ClickBuyButton()
    {
        BuyGiftCallBack(true);
    }

    public void BuyGiftCallBack(bool Success)
    {
       
        if (Success)
        {
            switch (m_giftType)
            {
                case GiftType.GiftType_Novice:
                    Character chr = CharacterData.Instance.GetCharacter(1006);
                    NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(chr);
                    NewSingletonBase<NewPlayerData>.Instance.SetNoviceGiftBuy(1);
                    break;
                case GiftType.GiftType_Mofashi:
                    Character chr2 = CharacterData.Instance.GetCharacter(1007);
                    NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(chr2);
                    break;
                case GiftType.GiftType_Degula:
                    Character chr3 = CharacterData.Instance.GetCharacter(1009);
                    NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(chr3);
                    break;

            }

            // Content is '#'-separated entries of ';'-separated ints, kind then amount. For
            // example "1;500#3;20" adds 500 coins and 20 DaiBi; other kinds are skipped.
            List<string> data = ConvertTool.StringToAnyTypeList<string>(PayData.Instance.GetContent((int)m_giftType + 6), '#');
            for (int i = 0; i < data.Count; i++)
            {
                List<int> item = ConvertTool.StringToAnyTypeList<int>(data[i], ';');
                if (item[0] == 1)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetCoinNum(NewSingletonBase<NewPlayerData>.Instance.GetCoinNum() + item[1]);
                }
                if (item[0] == 3)
                {
                    NewSingletonBase<NewPlayerData>.Instance.SetDaiBiNum(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() + item[1]);
                }
            }

            NewSingletonBase<NewPlayerData>.Instance.SaveData();
        }

        // This is reached on failure too, so the shop buttons refresh and the panel closes either
        // way.
        if (ShopController.Instance != null)
        {
            ShopController.Instance.SetGiftButtonsShow();
        }
        Hide();
    }
}
