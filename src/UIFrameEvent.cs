/*
 * Gives parameterless entry points that hide the settings, shop and treasure-box windows through
 * their shared instances.
 */
using UnityEngine;

public class UIFrameEvent : MonoBehaviour
{

    public void SettingClose()
    {
        SettingWindow.Instance.Hide();
    }

    public void CloseShop()
    {
        ShopController.Instance.Hide();
    }

    public void CloseTBWindow()
    {
        TBWindowController.Instance.Hide();
    }
}
