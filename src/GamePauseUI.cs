/*
 * Runs the pause menu opened from GameMainUI. Show sets GameData.pauseRun and pauses the player's
 * animations, and the menu offers quitting the run or going back to it. When a daily mission
 * exists, a mission panel is shown and the title moves up to make room for it. Going back plays a
 * closing animation, and 0.1 s later clears pauseRun and resumes the player. The audio listener
 * and GameMainUI.pause are restored at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GamePauseUI : MonoBehaviour
{
	public static GamePauseUI Instance;
	public Animator pauseAnimator;
	public Transform titleT;
	public GameObject missionObj;
	public Image iconImg;
	public Text nameText;
	public Text missionTip;
	public Text remainTimeL;
	public List<Transform> starList=new List<Transform>();
	public void Init()
	{
		Instance = this;
	}
	public void Show()
	{
		this.gameObject.SetActive(true);
		StopCoroutine("DelayClose");
		MonoSingletonBase<GameData>.Instance.pauseRun = true;
		PlayerController.Instance.PlayerPauseAnimation();

		InitMissionInfo();
	}

    public void InitMissionInfo()
    {
		if (DailyMissionManager.Instance != null && NewSingletonBase<NewPlayerData>.Instance.GetDailyMissoinInfo() != "")
        {
			this.missionObj.SetActive(true);
			// The title sits at y 360 above the mission panel, or at y 90 when no panel is shown.
			this.titleT.localPosition = new Vector3(this.titleT.localPosition.x,360,this.titleT.localPosition.z);
			List<int> dailyMissionList = ConvertTool.StringToAnyTypeList<int>(NewSingletonBase<NewPlayerData>.Instance.GetDailyMissoinInfo(), ';');
			int missionType = dailyMissionList[0];
			int pictureID = DailyMissionData.Instance.GetPictureId(missionType);
			this.iconImg.sprite = Resources.Load("Picture/" + pictureID, typeof(Sprite)) as Sprite;
			nameText.text = "每日任务：" + DailyMissionData.Instance.GetExplain(missionType);
			missionTip.text = DailyMissionManager.Instance.GetDailyNumsByType(DailyMissionData.Instance.GetDailyMissionType(missionType)) + "/" + DailyMissionData.Instance.GetMissonNeedNum(missionType);
			
			for (int i = 0; i < starList.Count; i++)
			{
				starList[i].gameObject.SetActive(i+1==DailyMissionData.Instance.GetMissionStar(missionType));
			}
			System.TimeSpan time=DailyMissionManager.Instance.GetRemainingTimeSpan();
			// Update rewrites this label with TimeTool formatting every frame while the menu is
			// active.
			this.remainTimeL.text = time.Hours + ":" + time.Minutes + ":" + time.Seconds;
        }
        else
        {
			this.missionObj.SetActive(false);
			this.titleT.localPosition = new Vector3(this.titleT.localPosition.x,90,this.titleT.localPosition.z);
        }
    }
	public void Update()
    {
		// Runs whenever the menu is active, so the mission countdown stays current even though the
		// run is paused.
		if(DailyMissionManager.Instance!=null)
		{
			System.TimeSpan time=DailyMissionManager.Instance.GetRemainingTimeSpan();
			this.remainTimeL.text = TimeTool.GetTimeStrByTimeSpan(time);
		}
    }
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}


	public void QuitBtnClicked()
	{
		AdHelper.Instance.SendUmengEvent(65, "", "", "");
		AudioManger.Instance.PlaySound("se_101", 1f, 0);
		// GameSuccess ends the run before the interstitial is requested and the menu hides.
		MonoSingletonBase<GameData>.Instance.GameSuccess();
		AdHelper.Instance.ShowInterstitialAd(AdManger.EndType.Manual);
		Hide();
	}
	public void BackBtnClicked()
	{
		AudioManger.Instance.PlaySound("backToUI", 1f, 0);
		pauseAnimator.Play("GamePauseUI_3");
		// The 0.1 s delay lets the closing animation start before pauseRun is cleared and the
		// object is hidden.
		StopCoroutine("DelayClose");
		StartCoroutine("DelayClose");

		GameObject.Find("MainCamera (1)").GetComponent<AudioListener>().enabled = true;
		GameMainUI.Instance.pause = false;
		PlayerController.Instance.OnEnterRunAnimation();
	}

	public IEnumerator DelayClose()
	{
		yield return new WaitForSeconds(0.1f);
		CloseGamePause();
	}
	public void CloseGamePause()
	{
		MonoSingletonBase<GameData>.Instance.pauseRun = false;
		PlayerController.Instance.PlayerResumeAnimation();
		Hide();
	}
}
