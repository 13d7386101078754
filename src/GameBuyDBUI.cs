/*
 * Offers a DaiBi purchase sized to a requested amount. InitUIInfo fills in the needed amount and
 * picks the cheaper-sized commodity that covers it. ClickBuyBtn passes that choice to PayManager,
 * and BuySuccess credits the purchase and closes. Instance is set only by Init, never by Unity
 * callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameBuyDBUI : MonoBehaviour
{
    public static GameBuyDBUI Instance;

    public Text needDb;
    public Text buyNum;
    public Text priceNum;

    int myPayId;

    public void Init()
    {
        Instance = this;
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // If the revive screen is open behind this panel, its timer resumes when this closes.
        if (GameReviveUI.Instance.gameObject.activeInHierarchy)
        {
            GameReviveUI.Instance.ResumeTime();
        }
        gameObject.SetActive(false);
    }

    public void InitUIInfo(int needNum)
    {
        needDb.text = needNum + "";
        Commodity dbData = PayData.Instance.GetCommodityData(1);
        // Commodity 1 is used when its amount covers the need, otherwise commodity 2; e.g. need 50
        // and commodity 1 giving 60 picks 1.
        if (dbData.getNum >= needNum)
        {
            buyNum.text = dbData.getNum + "";
            priceNum.text = dbData.RMBNum + "";
            myPayId = 1;
        }
        else
        {
            Commodity dbData2 = PayData.Instance.GetCommodityData(2);
            buyNum.text = dbData2.getNum + "";
            priceNum.text = dbData2.RMBNum + "";
            myPayId = 2;
        }
    }

    public void ClickBuyBtn()
    {
        PayManager.Instance.Pay(myPayId, BuySuccess);
    }

    public void BuySuccess(int pid, string res)
    {
        // Only the result "1" credits anything; any other result leaves the panel open and
        // balances unchanged.
        if ("1".Equals(res)) //购买成功
        {
            AdHelper.Instance.SendUmengEvent(64);
            Commodity d = PayData.Instance.GetCommodityData(myPayId);
            // Credits DaiBi or Jewel by the commodity's type, then saves before closing.
            if (d.type == MoneyType.Daibi)
            {
                NewSingletonBase<NewPlayerData>.Instance.SetDaiBiNum(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() +  d.getNum);
            }
            else if (d.type == MoneyType.Jewel)
            {
                NewSingletonBase<NewPlayerData>.Instance.SetJewelNum(NewSingletonBase<NewPlayerData>.Instance.GetJewelNum() + d.getNum);
            }
            NewSingletonBase<NewPlayerData>.Instance.SaveData();
            ClickCloseBtn();
        }
    }

    public void ClickCloseBtn()
    {
        Hide();
    }
}
