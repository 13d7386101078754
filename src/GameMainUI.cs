/*
 * Drives the in-run HUD. Coin and score text follow events from GameData, and Update advances up
 * to five power-up timers and a daily-mission countdown every frame. StartUsePropTime starts a
 * timer, and Update fills its bar. When the bar is full, Update hides the icon, tells
 * PlayerController to end the effect and calls ResetPropsImgPos to repack the icons still active.
 * The shared GameData.pauseRun flag, set by the pause and mission screens, freezes the power-up
 * timers but not the countdown text. Filling a treasure-box slot pops the box panel open for a few
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;


public class GameMainUI : MonoBehaviour
{
	/// <summary>
	/// Assigned in Init rather than Awake, so Init must have run before other screens use Instance.
	/// </summary>
	public static GameMainUI Instance;
	public Text m_CoinNum;
	public Transform treasureBox;
	public Transform boxLights;
	public List<Transform> boxListTrans;
	public Transform MissonIcon;
	public Image broleImg;
	public Image broleBar;
	public Image magnetImg;
	public Image magnetBar;
	public Image planeImg;
	public Image planeBar;
	public Image doubleCoinImg;
	public Image doubleCoinBar;
	public Image doubleScoreImg;
	public Image doubleScoreBar;
	public int usePropType;

	/// <summary>
	/// Each power-up has an elapsed time, a full duration and a check flag, and Update only
	/// advances a timer while its flag is true.
	/// </summary>
	public float broleTime = 0f;
	public float broleFullTime;
	public float mangetTime = 0f;
	public float mangetfullTime;
	public float planeTime = 0f;
	public float planeFullTime;
	public float doubleScoreTime = 0f;
	public float doubleScoreFullTime;
	public float doubleCoinTime = 0f;
	public float doubleCoinFullTime;
	public bool checkBrole = false;
	public bool checkManget = false;
	public bool checkPlane = false;
	public bool checkDoubleCoin = false;
	public bool checkDoubleScore = false;

	public Image bigImg;
	public Image bigBar;
	public bool checkBig = false;

	public GameObject pauseObj;
	public Text m_ScoreText;
	public Text m_ScoreFactorText;
	public Text dailyCoinNum;
	public GameObject huodeObj;
	public Animator jifenAni;
	public Transform baiPing;
	public Text dailyTime;

	private float wd = Screen.width / 2;

	/// <summary>
	/// Set by the pause and revive screens while they are open and cleared when play resumes; this
	/// class writes it only in PauseBtnClicked.
	/// </summary>
	public bool pause = false;

	void OnEnable()
	{
		// Subscribing before Show means every later coin or score change rewrites the matching
		// text.
		MonoSingletonBase<GameData>.Instance.CoinEvent += SetCoinNum;
		MonoSingletonBase<GameData>.Instance.ScoreEvent += SetScoreNum;
		Show();
	}

	void OnDisable()
	{
		MonoSingletonBase<GameData>.Instance.CoinEvent -= SetCoinNum;
		MonoSingletonBase<GameData>.Instance.ScoreEvent -= SetScoreNum;
	}

	public void Init()
	{
		Instance = this;
	}

	public void Show()
	{
		this.gameObject.SetActive(true);

		//设置暂停按钮
		pauseObj.SetActive(NewSingletonBase<NewPlayerData>.Instance.GetGuideState() >= 1);

		//重置时间
		broleFullTime = PowerUpgradeData.Instance.GetBroleTime();
		mangetfullTime = PowerUpgradeData.Instance.GetMagTime();
		planeFullTime = PowerUpgradeData.Instance.GetPlaneTime();
		doubleCoinFullTime = PowerUpgradeData.Instance.GetDoubleCoinTime();
		// Unlike the other four durations, which come from PowerUpgradeData, double score always
		// lasts a fixed 18 seconds.
		doubleScoreFullTime = 18;

		//设置宝箱显示
		UpdateBoxShow();
		SetScoreFactor();
	}
	//设置宝箱显示信息
	public void UpdateBoxShow()
	{
		List<HangonTBData> boxList = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList();
		for (int i = 0; i < boxList.Count; i++)
		{
			SetBoxShow(i, boxList[i].type);
		}
	}
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	public void SetCoinNum(float coin)
	{
		m_CoinNum.text = coin + "";
	}

	public void SetScoreNum(float score)
	{
		m_ScoreText.text = score + "";
	}
	public void SetScoreFactor()
	{
		// The shown multiplier is the player's score factor times doubleScoreFactor, so 3 × 2
		// shows 6; the factor's value only decides which animation plays.
		if (MonoSingletonBase<GameData>.Instance.doubleScoreFactor == 2)
		{
			jifenAni.Play("jifen_1");
			m_ScoreFactorText.text = "" + NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor() * MonoSingletonBase<GameData>.Instance.doubleScoreFactor;
		}
		else
		{
			jifenAni.Play("jifen_2_3");
			m_ScoreFactorText.text = "" + NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor() * MonoSingletonBase<GameData>.Instance.doubleScoreFactor;
		}
	}
	//显示每日任务获得的代币
	public void ShowMissionReward(int num)
	{
		// The label stays up for five seconds, after which DelayHideHuode hides it.
		dailyCoinNum.text = "+" + num;
		huodeObj.SetActive(true);
		StopCoroutine("DelayHideHuode");
		StartCoroutine("DelayHideHuode");
	}
	IEnumerator DelayHideHuode()
	{
		yield return new WaitForSeconds(5);
		huodeObj.SetActive(false);
	}
	public void PauseBtnClicked()
	{
		// Ignored while pauseRun is already set, so a second tap does nothing once
		// GamePauseUI.Show has set it.
		if (!MonoSingletonBase<GameData>.Instance.pauseRun)
		{
			GamePauseUI.Instance.Show();
			pause = true;
			// The listener is found by object name and turned back on by
			// GamePauseUI.BackBtnClicked, so both depend on the camera keeping this name.
			GameObject.Find("MainCamera (1)").GetComponent<AudioListener>().enabled = false;
			PlayerController.Instance.OnExitRunAnimation();
		}
	}
	public void Update()
	{
		//每日任务剩余时间
		if (DailyMissionManager.Instance != null && NewSingletonBase<NewPlayerData>.Instance.GetDailyMissoinInfo() != "")
		{
			// This runs before the pause check, so the daily countdown keeps ticking while paused;
			// with no manager or an empty mission string the label is blanked.
			System.TimeSpan time = DailyMissionManager.Instance.GetRemainingTimeSpan();
			dailyTime.text = "每日任务倒计时：" + TimeTool.GetTimeStrByTimeSpan(time);
		}

		else
		{
			dailyTime.text = "";
		}

		// Below this point only elapsed time grows, so every power-up bar freezes while pauseRun
		// is set.
		if (MonoSingletonBase<GameData>.Instance.pauseRun)
		{
			return;
		}
		if (checkBrole)
		{
			broleTime += Time.deltaTime;
			// Mathf.Lerp clamps the fraction to 0..1, so the bar shows the elapsed share of the
			// duration; with a 10 s duration, 5 s gives 0.5, and the bar reaches exactly 1 when
			// time runs out. The other timers follow the same pattern.
			broleBar.fillAmount = Mathf.Lerp(0, 1, broleTime / broleFullTime);
			if (broleBar.fillAmount >= 1)
			{
				broleImg.gameObject.SetActive(false);
				checkBrole = false;
				// Ending the effect through PlayerController keeps gameplay in step with the bar,
				// and repacking closes the gap left by the hidden icon.
				PlayerController.Instance.EndBroleState();
				ResetPropsImgPos();
			}
		}
		if (checkManget)
		{
			mangetTime += Time.deltaTime;
			magnetBar.fillAmount = Mathf.Lerp(0, 1, mangetTime / mangetfullTime);
			if (magnetBar.fillAmount >= 1)
			{
				magnetImg.gameObject.SetActive(false);
				checkManget = false;
				PlayerController.Instance.EndCancle();
				ResetPropsImgPos();
			}
		}
		if (checkPlane)
		{
			planeTime += Time.deltaTime;
			planeBar.fillAmount = Mathf.Lerp(0, 1, planeTime / planeFullTime);
			if (planeBar.fillAmount >= 1)
			{
				planeImg.gameObject.SetActive(false);
				checkPlane = false;
				ResetPropsImgPos();
			}
		}
		if (checkDoubleCoin)
		{
			doubleCoinTime += Time.deltaTime;
			doubleCoinBar.fillAmount = Mathf.Lerp(0, 1, doubleCoinTime / doubleCoinFullTime);
			if (doubleCoinBar.fillAmount >= 1)
			{
				doubleCoinImg.gameObject.SetActive(false);
				checkDoubleCoin = false;
				PlayerController.Instance.EndDoubleCoin();
				ResetPropsImgPos();
			}
		}
		if (checkDoubleScore)
		{
			doubleScoreTime += Time.deltaTime;
			doubleScoreBar.fillAmount = Mathf.Lerp(0, 1, doubleScoreTime / doubleScoreFullTime);
			if (doubleScoreBar.fillAmount >= 1)
			{
				doubleScoreImg.gameObject.SetActive(false);
				checkDoubleScore = false;
				PlayerController.Instance.EndDoubleScore();
				ResetPropsImgPos();
			}
		}
	}

	public void SetBoxShow(int boxIndex, TBType boxType)
	{
		// Only four slots exist; an index outside 0..3 skips the icon but still pops the panel
		// below.
		if (boxIndex >= 0 && boxIndex < 4)
		{
			Transform tempTrans = boxListTrans[boxIndex];
			tempTrans.GetChild(0).gameObject.SetActive(true);
			switch (boxType)
			{
				case TBType.BigTB:
					tempTrans.GetChild(0).GetComponentInChildren<Image>().sprite = Resources.Load("GameSceneUI/TB/BigTBIcon", typeof(Sprite)) as Sprite;
					break;
				case TBType.FreeTB:
					tempTrans.GetChild(0).GetComponentInChildren<Image>().sprite = Resources.Load("GameSceneUI/TB/FreeTBIcon", typeof(Sprite)) as Sprite;
					break;
				case TBType.CoinTB:
					tempTrans.GetChild(0).GetComponentInChildren<Image>().sprite = Resources.Load("GameSceneUI/TB/CoinTBIcon", typeof(Sprite)) as Sprite;
					break;
			}
		}

		// Filling the fourth slot also turns on the lights.
		if (boxIndex == 3)
			boxLights.gameObject.SetActive(true);
		// The panel scales up over 0.5 s, and TreasureBoxHide scales it back to 0 three seconds
		// later.
		treasureBox.DOScale(1f, 0.5f);
		StopCoroutine("TreasureBoxHide");
		StartCoroutine("TreasureBoxHide");
	}
	IEnumerator TreasureBoxHide()
	{
		yield return new WaitForSeconds(3);
		treasureBox.DOScale(0f, 0.5f);
	}
	/// <summary>
	/// Clears every icon, bar and flag at once and calls EndDoubleScore, EndCancle and
	/// EndDoubleCoin on the player.
	/// </summary>
	public void RemoveAllPropEffect()
	{
		broleImg.gameObject.SetActive(false);
		broleBar.fillAmount = 0;
		magnetImg.gameObject.SetActive(false);
		magnetBar.fillAmount = 0;
		planeImg.gameObject.SetActive(false);
		planeBar.fillAmount = 0;
		doubleCoinImg.gameObject.SetActive(false);
		doubleCoinBar.fillAmount = 0;
		doubleScoreImg.gameObject.SetActive(false);
		doubleScoreBar.fillAmount = 0;
		PlayerController.Instance.EndDoubleScore();
		PlayerController.Instance.EndCancle();
		PlayerController.Instance.EndDoubleCoin();
		checkBrole = false;
		checkManget = false;
		checkPlane = false;
		checkDoubleCoin = false;
		checkDoubleScore = false;
	}

	/// <summary>
	/// Types 1 to 5 select the power-up. Starting one that is already running resets its elapsed
	/// time, so the full duration begins again. Any other value changes no timer and only repacks
	/// the icons.
	/// </summary>
	public void StartUsePropTime(int type)
	{
		usePropType = type;
		switch (usePropType)
		{
			case (int)PropType.PropType_Brole:        //冲撞能力
				broleImg.gameObject.SetActive(true);
				broleBar.fillAmount = 0f;
				broleTime = 0f;
				checkBrole = true;
				break;
			case (int)PropType.PropType_Magnet:        //磁铁
				magnetImg.gameObject.SetActive(true);
				magnetBar.fillAmount = 0f;
				mangetTime = 0f;
				checkManget = true;
				break;
			case (int)PropType.PropType_Fly:        //道具时间
				planeImg.gameObject.SetActive(true);
				planeBar.fillAmount = 0f;
				planeTime = 0f;
				checkPlane = true;
				break;
			case (int)PropType.PropType_2X:        //双倍代币
				doubleCoinImg.gameObject.SetActive(true);
				doubleCoinBar.fillAmount = 0f;
				doubleCoinTime = 0f;
				checkDoubleCoin = true;
				break;
			case (int)PropType.PropType_2X_Score:        //双倍分数
				doubleScoreImg.gameObject.SetActive(true);
				doubleScoreBar.fillAmount = 0f;
				doubleScoreTime = 0f;
				checkDoubleScore = true;
				break;
		}
		ResetPropsImgPos();
	}

	/// <summary>
	/// Active icons are laid out left to right in a fixed order, 170 units apart. With magnet and
	/// double score active, magnet sits at x 0 and double score at x 170, whatever order they
	/// started in.
	/// </summary>
	public void ResetPropsImgPos()
	{
		List<Transform> tempList = new List<Transform>();
		if (checkBrole)
		{
			tempList.Add(broleImg.transform);
		}
		if (checkManget)
		{
			tempList.Add(magnetImg.transform);
		}
		if (checkPlane)
		{
			tempList.Add(planeImg.transform);
		}
		if (checkDoubleCoin)
		{
			tempList.Add(doubleCoinImg.transform);
		}
		if (checkDoubleScore)
		{
			tempList.Add(doubleScoreImg.transform);
		}
		for (int i = 0; i < tempList.Count; i++)
		{
			tempList[i].localPosition = new Vector3(170 * i, 0, 0);
		}
	}
	/// <summary>
	/// Clears the brole icon, bar and flag without calling PlayerController; broleTime is reset the
	/// next time StartUsePropTime starts type 1.
	/// </summary>
	public void StopBroleProp()
	{
		broleImg.gameObject.SetActive(false);
		broleBar.fillAmount = 0f;
		checkBrole = false;
	}

	/// <summary>
	/// Each call starts its own 0.2 s delay before baiPing is hidden again.
	/// </summary>
	public void ShowBaiPing()
	{
		baiPing.gameObject.SetActive(true);
		StartCoroutine(DelayRemoveBaiPing());
	}
	IEnumerator DelayRemoveBaiPing()
	{
		yield return new WaitForSeconds(0.2f);
		baiPing.gameObject.SetActive(false);
	}
}
