/*
 * Moments at which a gift may pop up, cast to int for GiftPopUpManager.GiftPopUpRandomGift.
 */
public enum PopUpType
{
    CharacterPage = 1,  // 打开角色界面
}
