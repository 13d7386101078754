/*
 * Holds the ways a run ends, each with its own interstitial (AdHelper.ShowInterstitialAd).
 */
public static class AdManger
{
    public enum EndType
    {
        Manual,     // 暂停后主动退出
        Death,      // 死亡后结束
    }
}
