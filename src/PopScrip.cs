/*
 * Closes the warning popup: the close handler plays a sound, hides reward and shortage icons held
 * by several controllers, plays the popup's closing state and reports the shortage type. PopButton
 * deactivates the object.
 */
using UnityEngine;

public class PopScrip : MonoBehaviour
{
    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {

    }

    public void Button_PopUpWarningPanelClose()
    {
        AudioManger.Instance.PlaySound("se_105", 1f, 0f);
        ChooseCharcterController.Instance.FJ.SetActive(false);
        ChooseCharcterController.Instance.HuaBan.SetActive(false);
        ChooseCharcterController.Instance.Coin2.SetActive(false);
        ChooseCharcterController.Instance.XiTie.SetActive(false);
        SLGWarningController.instance.TiShi.SetActive(false);
        SLGWarningController.instance.CoinTishi.SetActive(false);
        TaskController.Instance.Jewels.SetActive(false);
        TaskController.Instance.coins.SetActive(false);
        anim.Play("PopUpWarningPanel_3");

        // 按缺钱类型上报关闭事件
        if (SLGWarningController.instance.monyeLessType == 2)
        {
            AdHelper.Instance.SendUmengEvent(74, string.Empty, string.Empty, string.Empty);
        }
        if (SLGWarningController.instance.monyeLessType == 3)
        {
            AdHelper.Instance.SendUmengEvent(76, string.Empty, string.Empty, string.Empty);
        }
        SLGWarningController.instance.monyeLessType = 0;
    }

    public void PopButton()
    {
        gameObject.SetActive(false);
    }
}
