/*
 * Shows one of four warning panels chosen by WarningType, sets its text and wires the matching
 * button to an optional callback. PopUp and CallBack share one panel and confirm button; Words
 * only shows text; obtain and DaiBiPop have their own panels and buttons. Any callback run resets
 * monyeLessType to 0 first.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 警告界面根据Type弹出
/// </summary>
/// 
public class SLGWarningController : MonoBehaviour
{
    /// <summary>
    /// Static access point set in Awake; the main screen opens every warning through it.
    /// </summary>
    public static SLGWarningController instance;
    private void Awake()
    {
        instance = this;
    }


    public GameObject popUpWarningPanel;      //弹窗
    public Text popUpWarningText;


    public GameObject wordsWarningPanel;      //文字
    public Text wordsWarningText;

    public GameObject ObtainWarningPanel;
    public Text obtainWarningText;
    public GameObject TiShi;

    /// <summary>
    /// Also closed directly by the main screen after a token exchange or a jump to the shop.
    /// </summary>
    public GameObject DaiBiWarningPanel;


    public Button confirmButton;      //确认按钮
    public Button ObtainButton;
    public Button DaiBiButton;

    public Text DaiText;
    public Text NumDai;

    public GameObject CoinTishi;
    /// <summary>
    /// Reset to 0 here whenever a confirm callback runs.
    /// </summary>
    public int monyeLessType;

    /// <summary>
    /// 打开警告框，text为警告内容，callback为按下确认按钮后执行的回调，如果为null则默认只关闭警告框
    /// </summary>
    /// <param name="text"></param>
    /// <param name="callback"></param>
    public void OpenWarningPanel(WarningType type, string text, CallBack callback = null)
    {
        // The warning sound plays for every type, including Words.
        AudioManger.Instance.PlaySound("se_103");
        switch (type)
        {

            case WarningType.PopUp:
                popUpWarningPanel.SetActive(true);
                popUpWarningText.text = text;
                // Clears all of the button's listeners after running, so each opening's callback
                // fires at most once. A null callback just clears the listeners.
                confirmButton.onClick.AddListener(() =>
                {
                    if (callback != null)
                    {
                        monyeLessType = 0;
                        callback();
                    }
                    confirmButton.onClick.RemoveAllListeners();
                });
                break;
            case WarningType.Words:
                wordsWarningPanel.SetActive(true);
                wordsWarningText.text = text;

                break;
            case WarningType.CallBack:
                popUpWarningPanel.SetActive(true);
                popUpWarningText.text = text;
                // Unlike PopUp, this forces the confirm button visible before wiring it.
                confirmButton.gameObject.SetActive(true);
                confirmButton.onClick.AddListener(() =>
                {
                    if (callback != null)
                    {
                        monyeLessType = 0;
                        callback();
                    }
                    confirmButton.onClick.RemoveAllListeners();
                });
                break;

            case WarningType.obtain:

                ObtainWarningPanel.SetActive(true);
                obtainWarningText.text = text;
                // The obtain button is shown only once the guide state reaches 4. The listener is
                // added either way.
                if (NewSingletonBase<NewPlayerData>.Instance.GetGuideState() >= 4)
                {
                    ObtainButton.gameObject.SetActive(true);
                }
                else
                {
                    ObtainButton.gameObject.SetActive(false);
                }
                ObtainButton.onClick.AddListener(() =>
                {
                    if (callback != null)
                    {
                        monyeLessType = 0;
                        callback();
                    }
                    ObtainButton.onClick.RemoveAllListeners();
                });
                break;
            case WarningType.DaiBiPop:

                DaiBiWarningPanel.SetActive(true);
                DaiText.text = text;
                DaiBiButton.gameObject.SetActive(true);
                // Like the others, clears the button's listeners after running, so each opening's
                // callback fires at most once.
                DaiBiButton.onClick.AddListener(() =>
                {
                    if (callback != null)
                    {
                        monyeLessType = 0;
                        callback();
                    }
                    DaiBiButton.onClick.RemoveAllListeners();
                });
                break;




        }
    }
}
