/*
 * Analytics event ids of the town's main buttons, passed to AdHelper.SendUmengEvent as ints. The
 * number is the button's own: the other events use the literal ids 8..76, and 1..7 and 15 are free.
 */
public static class UmengEventId
{
    public const int main_btn1 = 1;     // 去跑酷
    public const int main_btn2 = 2;     // 建造
    public const int main_btn3 = 3;     // 宝箱
    public const int main_btn4 = 4;     // 每日任务
    public const int main_btn5 = 5;     // 商店
    public const int main_btn6 = 6;     // 角色
    public const int main_btn7 = 7;     // 设置
    public const int main_btn15 = 15;   // 宝箱商店
}
