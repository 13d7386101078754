/*
 * Rewarded-video placements, cast to int for AdHelper.ShowVideoAd.
 */
public enum AdKey
{
    SLGMain = 1,    // 小镇主界面
}
