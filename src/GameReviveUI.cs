/*
 * Offers a revive after the player dies, with an 8-second countdown that ends the game when it
 * runs out. The player can revive for free while GameData.reviveNum is above zero, for 10 tokens,
 * or by watching a video ad whose result arrives in WatchAdCallBack. Buying tokens or watching the
 * ad pauses the countdown through PauseTime, and ResumeTime restarts it and refreshes the shown
 * balance; each Show starts it unpaused. Every revive path hides the screen, calls
 * PlayerController.PlayerRevive and clears GameMainUI.pause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameReviveUI : MonoBehaviour
{
    public static GameReviveUI Instance;
    public float m_TotalTime = 8.0f;
    public float m_pastTime;
    public Text countTimeText;
    public Image progressImg;

    public Animator animator;
    public Text dbNum;

    public GameObject freeRevive;
    public GameObject adRevive;

    /// <summary>
    /// InCount runs the countdown until it ends, and pauseTime halts it while the token purchase
    /// screen is open or the video ad plays.
    /// </summary>
    private bool InCount;
    private bool pauseTime;

    public void Init()
    {
        Instance = this;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        m_TotalTime = 8.0f;
        m_pastTime = 0f;
        countTimeText.text = "" + m_TotalTime;
        InCount = true;
        pauseTime = false;
        GameMainUI.Instance.pause = true;

        dbNum.text = "" + NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum();

        // Only one of the free and ad buttons is shown: the free one while revives remain, the ad
        // one otherwise.
        if (MonoSingletonBase<GameData>.Instance.reviveNum > 0)
        {
            freeRevive.SetActive(true);
            adRevive.SetActive(false);
        }
        else
        {
            freeRevive.SetActive(false);
            adRevive.SetActive(true);
        }

    }

    public void Update()
    {
        if (pauseTime)
        {
            return;
        }
        if (!InCount)
        {
            return;
        }
        m_pastTime += Time.deltaTime;
        // The label counts down whole seconds, so at 2.7 s elapsed it shows 8 - 2 = 6. The bar and
        // the end check use a fixed 8 s, so the bar empties from full and is 0.75 full at 2 s.
        countTimeText.text = "" + (m_TotalTime - (int)m_pastTime);
        float scale = Mathf.Lerp(1, 0, m_pastTime / 8f);
        progressImg.fillAmount = scale;
        if (m_pastTime >= 8f)
        {
            // Clearing InCount first keeps GameOverShow from running again on later frames.
            InCount = false;

            GameOverShow();
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    public IEnumerator DelayHide()
    {
        animator.Play("GameReviveUI_3");
        yield return new WaitForSeconds(0.5f);
        this.gameObject.SetActive(false);
        // Resets the inner panel's scale to one for the next Show.
        this.transform.GetChild(0).GetChild(0).localScale = Vector3.one;
    }

    public void PauseTime()
    {
        pauseTime = true;
    }

    public void ResumeTime()
    {
        pauseTime = false;

        dbNum.text = "" + NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum();
    }
    public void GameOverShow()
    {
        AdHelper.Instance.ShowInterstitialAd(AdManger.EndType.Death);
        Hide();
        MonoSingletonBase<GameData>.Instance.GameSuccess();
    }

    public void ClickCoinRevive()
    {
        AdHelper.Instance.SendUmengEvent(62, "", "", "");
        AudioManger.Instance.PlaySound("se_101", 1f, 0);
        // A revive costs 10 tokens. With fewer, the countdown pauses and the purchase screen opens
        // asking for 10.
        if (NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() >= 10)
        {
            NewSingletonBase<NewPlayerData>.Instance.SetDaiBiNum(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() - 10);
            PlayerRevive();
            GameMainUI.Instance.pause = false;
        }
        else
        {
            PauseTime();
            GameBuyDBUI.Instance.InitUIInfo(10);
            GameBuyDBUI.Instance.Show();
        }
    }

    public void ClickFreeReviveBtn()
    {
        if (MonoSingletonBase<GameData>.Instance.reviveNum > 0)
        {
            MonoSingletonBase<GameData>.Instance.reviveNum--;
            AudioManger.Instance.PlaySound("se_101", 1f, 0);
            PlayerRevive();
            GameMainUI.Instance.pause = false;
        }
    }

    public void ClickAdReviveBtn()
    {
        // The countdown waits while the video ad plays; WatchAdCallBack resumes it if no revive comes.
        PauseTime();
        AudioManger.Instance.PlaySound("se_101", 1f, 0);

        AdHelper.Instance.ShowVideoAd(AdHelper.Ad_CallBack.GameReviveUI);
    }

    public void WatchAdCallBack(string res)
    {
        // Only a result of "1" revives; any other result resumes the countdown.
        if ("1".Equals(res))
        {
            PlayerRevive();
            GameMainUI.Instance.pause = false;
        }
        else
        {
            ResumeTime();
        }
    }

    public void PlayerRevive()
    {
        Hide();
        PlayerController.Instance.PlayerRevive();
    }
}
