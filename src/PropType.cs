/*
 * Run power-ups, cast to int for GameMainUI.StartUsePropTime, whose switch reads 1..5.
 */
public enum PropType
{
    PropType_Brole = 1,     // 冲撞
    PropType_Magnet = 2,    // 磁铁
    PropType_Fly = 3,       // 飞行
    PropType_2X = 4,        // 双倍金币
    PropType_2X_Score = 5,  // 双倍分数
}
