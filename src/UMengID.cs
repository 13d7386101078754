/*
 * Named analytics events of the daily-mission page, cast to int for AdHelper.SendUmengEvent. The
 * values are ids no literal event id in the code uses.
 */
public enum UMengID
{
    DailyPageClickPic = 66,         // 每日任务页 点击图片
    DailyPageReceiveRewards = 67,   // 每日任务页 领取奖励
}
