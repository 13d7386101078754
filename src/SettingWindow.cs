/*
 * Runs the settings window. Init registers listeners that send music, sound, quality and
 * preview-toggle changes to AudioManger, QualitySettings and saved data in NewPlayerData, and then
 * assigns the saved values. The preview popup runs as a coroutine chain that restarts itself
 * through CheckShowYuLu; yuLuRoutine holds the current link. The chain stops when the toggle is
 * off at its next check. Show and Hide switch SLGController's showUI between "Setting" and "Main".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SettingWindow : MonoBehaviour {
    public static SettingWindow Instance;
    public GameObject showObj;

    public Slider music;
    public Transform musicHandle;

    public Slider sound;
    public Transform soundHandle;

    public Toggle ifHighQuality;
    public Toggle YuLuToggle;

    public GameObject YuLuPanel;
    public Sprite[] YuLuPhoto;
    public Image Yu;
    private Animator anim;
    private int totalSecond = 0;
    /// <summary>
    /// Handle to the running preview coroutine. Keeping it lets CheckShowYuLu stop the old timer
    /// before starting a new one, so only one timer is alive.
    /// </summary>
    private Coroutine yuLuRoutine;

    public GameObject YuLuButton;

    public void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    public void Start()
    {
        // The Animator lives on showObj. Both closing the window and opening the preview play clip
        // SettingWindow_3 on it.
        anim = showObj.transform.GetComponent<Animator>();
        totalSecond = 0;
        CheckShowYuLu();
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void Show()
    {
        SLGController.Instance.showUI = "Setting";
        showObj.SetActive(true);
        AdHelper.Instance.ShowInterstitialAd(MZInterstitialAdPos.ad_setting);
    }

    /// <summary>
    /// 检查是否开启预告,开启自动预告
    /// </summary>
    public void CheckShowYuLu()
    {
        if (YuLuToggle.isOn)
        {
            if (yuLuRoutine != null)
            {
                StopCoroutine(yuLuRoutine);
            }
            yuLuRoutine = StartCoroutine(DelayYuLuCheck());
        }
    }

    /// <summary>
    /// 延迟自动检查
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayYuLuCheck()
    {
        // There are two timers. If the panel is hidden, the coroutine waits 120 seconds before
        // trying to open it. If the panel is already open, it only shows the button again after 2
        // seconds and reschedules.
        if (YuLuPanel.gameObject.activeInHierarchy == false)
        {
            yield return new WaitForSeconds(120);
            // The toggle is checked again because it may have changed during the wait. The popup
            // also waits while ShopController has an m_lasUI tag set. Either way the check is
            // rescheduled.
            if (ShopController.Instance.m_lasUI == string.Empty && YuLuToggle.isOn == true)
            {
                YuLuPanel.SetActive(true);
                YuLuButton.SetActive(true);
                anim.Play("SettingWindow_3");
                int photoCount = UnityEngine.Random.Range(1, 25);
                for (int i = 0; i < photoCount; i++)
                {
                    Yu.sprite = YuLuPhoto[i];
                }
                CheckShowYuLu();
            }
            else
            {
                CheckShowYuLu();
            }
        }
        else
        {
            yield return new WaitForSeconds(2);
            YuLuButton.SetActive(true);
            CheckShowYuLu();
        }
    }


    /// <summary>
    /// 关闭预告
    /// </summary>
    public void Button_YuLu()
    {
        // Hides only the panel. The button stays visible and the coroutine chain keeps running.
        YuLuPanel.SetActive(false);
    }

    public void Init()
    {
        Debug.Log("SystemInfo os: " + SystemInfo.operatingSystem);
        // Sets the sliders from AudioManger's current volumes before any listener exists, so these
        // assignments save nothing.
        music.value = AudioManger.Instance.MusicVolume;
        sound.value = AudioManger.Instance.SoundVolume;
        System.Func<bool> function = () =>
        {
            if (QualitySettings.GetQualityLevel() == 1)//GetQualityLevel  
            {
                return true;
            }
            else
            {
                return false;
            }
        };
        ifHighQuality.isOn = function();
        // The slider value is scaled by 0.1 to give the volume and is saved as an int. Example:
        // slider value 5 gives volume 0.5, saves 5, and scales the handle to 1.0 (0.5 times 2).
        music.onValueChanged.AddListener(delegate (float value)
        {
            float volume = value * 0.1F;
            AudioManger.Instance.MusicVolume = volume;
            NewPlayerData.Instance.SetMusic((int)value);
            musicHandle.localScale = new Vector3(volume, volume, volume) * 2;
        });

        sound.onValueChanged.AddListener(delegate (float value)
        {
            float volume = value * 0.1F;
            AudioManger.Instance.SoundVolume = volume;
            NewPlayerData.Instance.SetSound((int)value);
            soundHandle.localScale = new Vector3(volume, volume, volume) * 2;
        });

        // Turning the toggle on restarts the timer. Turning it off needs no stop, because the
        // pending coroutine finds the toggle off at its next check and does not reschedule.
        YuLuToggle.onValueChanged.AddListener(delegate (bool Istrue)
        {
            if (Istrue== true)
            {
                CheckShowYuLu();
            }
            NewPlayerData.Instance.SetYuLu(Istrue);
        });

        ifHighQuality.onValueChanged.AddListener(delegate (bool isTrue)
        {
            if (isTrue)
            {
                bool use2xSize = false;
                Debug.Log("SystemInfo.operatingSystem.ToLower() : " + SystemInfo.operatingSystem.ToLower());
                if (SystemInfo.operatingSystem.ToLower().Contains("android os 6.0"))
                {
                    Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! SystemInfo operatingSystem Android6.0");
                    use2xSize = true;
                }
                if (use2xSize)
                {
                    QualitySettings.SetQualityLevel(1, true);//setQualityLevel  
                }
                else
                {
                    QualitySettings.SetQualityLevel(1, true);//setQualityLevel  
                }
            }
            else
            {
                QualitySettings.SetQualityLevel(0, true);//setQualityLevel  
            }
            NewPlayerData.Instance.SetIfUseHighQuality(isTrue);
        });

        // These run after the listeners are registered, so any saved value that differs from the
        // current one fires its listener and applies and saves it again.
        music.value = NewPlayerData.Instance.GetMusic();
        sound.value = NewPlayerData.Instance.GetSound();
        ifHighQuality.isOn = NewPlayerData.Instance.GetIfUseHightQuality();
        YuLuToggle.isOn = NewPlayerData.Instance.GetYuLu();
    }

    public void SetToDefault()
    {
        // The defaults also pass through the listeners when they change a value. A value of 5
        // becomes volume 0.5.
        music.value = 5;
        sound.value = 5;
        ifHighQuality.isOn = true;
        YuLuToggle.isOn = true;
    }

    public void Button_CloseSettingWindow()
    {
        AudioManger.Instance.PlaySound("se_105", 1);
        // Only plays the close clip and offers an ad. showObj stays active and showUI keeps
        // "Setting" until Hide runs.
        anim.Play("SettingWindow_3");
        AdHelper.Instance.ShowInterstitialAd(MZInterstitialAdPos.ad_other);
    }

    public void Hide()
    {
        SLGController.Instance.showUI = "Main";
        showObj.SetActive(false);
    }
}
