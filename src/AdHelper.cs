/*
 * The game's wrapper of the ad and analytics services: analytics events, interstitials by placement
 * or by the way a run ended, and rewarded videos whose result goes back to the screen that asked.
 */
using UnityEngine;

public class AdHelper : NewSingletonBase<AdHelper>
{
    /// <summary>
    /// 看完视频后要通知的界面
    /// </summary>
    public enum Ad_CallBack
    {
        GameReviveUI,   // 复活界面
    }

    public void SendUmengEvent(int id, string a = "", string b = "", string c = "")
    {
        Services.Analytics.Event(id, a, b, c);
    }

    public void ShowInterstitialAd(int pos)
    {
        Services.AdService.ShowInterstitial("pos_" + pos);
    }

    public void ShowInterstitialAd(MZInterstitialAdPos pos)
    {
        Services.AdService.ShowInterstitial(pos.ToString());
    }

    public void ShowInterstitialAd(AdManger.EndType endType)
    {
        Services.AdService.ShowInterstitial("end_" + endType);
    }

    public void ShowVideoAd(int key)
    {
        Services.AdService.ShowRewardedVideo("key_" + key, result =>
        {
            Debug.Log("AdHelper video " + key + " result: " + result);
        });
    }

    public void ShowVideoAd(Ad_CallBack callBack)
    {
        Services.AdService.ShowRewardedVideo(callBack.ToString(), result =>
        {
            switch (callBack)
            {
                case Ad_CallBack.GameReviveUI:
                    GameReviveUI.Instance.WatchAdCallBack(result);
                    break;
            }
        });
    }
}
