/*
 * Shared tuning constants.
 */
public static class Const
{
    public const float Time_ChooseCharacterMove = 0.3f;     // 选角色界面滑动一格的时间(秒)
}
