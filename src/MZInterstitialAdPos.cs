/*
 * Interstitial ad placements named by the screens that show them (AdHelper.ShowInterstitialAd).
 */
public enum MZInterstitialAdPos
{
    ad_setting,     // 设置界面
    ad_shop,        // 商店
    ad_other,       // 其他
}
