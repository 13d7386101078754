/*
 * Shows the current daily mission in a panel that pauses the run. Show sets GameData.pauseRun,
 * pauses the player's animations and fills in the icon, description, progress and star rating.
 * Closing resumes the animations and calls PlayerController.realStartRun before hiding the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameMissionUI : MonoBehaviour
{
	public static GameMissionUI Instance;
	public Image iconImg;
	public Text nameText;
	public Text missionTip;
	public List<Transform> starList=new List<Transform>();
	public void Awake()
	{
		Instance = this;
	}
	public void Show()
	{
		// Only the first child is toggled, so this object stays active while the panel is hidden.
		this.transform.GetChild(0).gameObject.SetActive(true);
		MonoSingletonBase<GameData>.Instance.pauseRun = true;
		PlayerController.Instance.OnExitRunAnimation();
		PlayerController.Instance.PlayerPauseAnimation();
		InitMissionInfo();
	}

	public void InitMissionInfo()
	{
		if (DailyMissionManager.Instance != null && NewSingletonBase<NewPlayerData>.Instance.GetDailyMissoinInfo() != "")
		{
			// The mission info is a ';'-separated list of integers, and its first entry is the
			// mission type used for every lookup below.
			List<int> dailyMissionList = ConvertTool.StringToAnyTypeList<int>(NewSingletonBase<NewPlayerData>.Instance.GetDailyMissoinInfo(), ';');
			int missionType = dailyMissionList[0];
			int pictureID = DailyMissionData.Instance.GetPictureId(missionType);
			this.iconImg.sprite = Resources.Load("Picture/" + pictureID, typeof(Sprite)) as Sprite;
			nameText.text = "每日任务：" + DailyMissionData.Instance.GetExplain(missionType);
			// Progress reads as done/needed, with the count taken from the manager for the
			// mission's daily type.
			missionTip.text = DailyMissionManager.Instance.GetDailyNumsByType(DailyMissionData.Instance.GetDailyMissionType(missionType)) + "/" + DailyMissionData.Instance.GetMissonNeedNum(missionType);
			
			for (int i = 0; i < starList.Count; i++)
			{
				// Only the star whose position equals the mission's star value is shown, so a
				// value of 2 shows the second star alone.
				starList[i].gameObject.SetActive(i+1==DailyMissionData.Instance.GetMissionStar(missionType));
			}
		}
	}
	public void Hide()
	{
		this.transform.GetChild(0).gameObject.SetActive(false);
	}
	public void CloseBtnClicked()
	{
		PlayerController.Instance.PlayerResumeAnimation();
		PlayerController.Instance.realStartRun();
		Hide();
	}
}
