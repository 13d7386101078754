/*
 * Tracks one run: coins, distance, score, timers and stunt counters. It raises events when coins,
 * distance or score change, and feeds daily-mission progress. Update advances time only while
 * pauseRun is false, and other scripts also check that flag. Setting the distance periodically
 * rotates the track bend through TrackMoveData. InitMissionData clears the counters before a run,
 * and GameSuccess ends it, records the level and best score, and saves.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoSingletonBase<GameData> {

	public int nowLevelId = 1;
    public int roadSubject = 1;
	public int coinSoundIndex = 1;
	/// <summary>
	/// Multiplies every score gain in AddGameScore.
	/// </summary>
	public int doubleScoreFactor = 1;
	public int roadDifficulty = 1;
	/// <summary>
	/// When true, time counting stops, and coin groups and moving obstacles freeze.
	/// </summary>
	public bool pauseRun=false;
	public int littleRunNum =0;
	public bool hasFly = false;

	public int missionValue =0;
	public int reviveNum;

	/// <summary>
	/// The counters are floats even though most of them count whole events. InitMissionData zeroes
	/// them.
	/// </summary>
	public float m_GetCoin =0.0f;
	public float m_RunDistance =0.0f;
	public float m_GameScore =0.0f;
	public float jumpBlockNum =0.0f;
	public float magnetGetCoin =0.0f;
	public float m_RunTime =0.0f;
	public float m_highRoadTime =0.0f;
	public float m_broleTime =0.0f;
	public float m_flyTime =0.0f;
	public float m_mangetTime =0.0f;
	public float m_doubleCoinTime =0.0f;
	public float m_missionExtendTime =0.0f;
	/// <summary>
	/// Collects frame time until it reaches one second, which yields one daily run-time tick.
	/// </summary>
	public float m_addTime = 0.0f;


	public float flyDistance =0.0f;
	public float flyTimes =0.0f;
	public float rollTimes =0.0f;
	public float bigJumpTimes =0.0f;
	public float doubleChangeTimes =0.0f;
	public bool m_doubleChangeCheck =false;
	public float broleRunDistance =0.0f;
	public float downFormHigh =0.0f;
	public float flyCoins =0.0f;
	public float broleNums =0.0f;
	public float pastDisaster =0.0f;

	public void Awake()
	{

	}

	public override void Init ()
	{

	}

	public  void Update(){
		GameDataTimeAdder ();
	}

	public void RealChangeSubject()
	{
		// Swaps between subjects 1 and 2. Any other value becomes 1.
		if (roadSubject == 1) {
			roadSubject = 2;
		} else {
			roadSubject = 1;
		}
		LightsController.Instance.ChangeSunjectLight ();
	}
	public void CheckBkgMaterial()
	{
		if (roadSubject == 2) {
			CameraFollower.Instance.bkgMP.GetComponent<MeshRenderer> ().material=CameraFollower.Instance.yulinBkgM;
		}else{
			CameraFollower.Instance.bkgMP.GetComponent<MeshRenderer> ().material=CameraFollower.Instance.xibuBkgM;
		}
	}
		

	public delegate void GameDataChangeHandler(float dataNum);
	public event GameDataChangeHandler CoinEvent;
	/// <summary>
	/// Daily progress receives the coins of this pickup: with 10 coins, adding 1 reports 1 and the
	/// total becomes 11.
	/// </summary>
	public void AddCoin(float value)
	{

		if (DailyMissionManager.Instance != null) {
			DailyMissionManager.Instance.AddDailyNums (DailyMissionType.Mission_CoinNums, (int)value);
		}
		m_GetCoin += value;
		if (CoinEvent != null) {
			CoinEvent (m_GetCoin);
		}
	}

	public event GameDataChangeHandler DistanceEvent;
	/// <summary>
	/// The distance event receives the value truncated to an int.
	/// </summary>
	public void SetRunDistance(float value)
	{
		m_RunDistance = value;
		if (DistanceEvent != null) {
			DistanceEvent ((int)m_RunDistance);
		}
	    // This fires on every call whose truncated distance is a positive multiple of 150, so
	    // frames at 150.2 and 150.7 each trigger it.
	    if(((int)m_RunDistance>0) && ((int)m_RunDistance %150 ==0))
        {
            TrackMoveData.Instance.ResetCurverControl();
        }
    }


	public event GameDataChangeHandler ScoreEvent;
	public void AddGameScore(float value)
	{
        // For example, a player factor of 1.5, a value of 10 and a doubleScoreFactor of 2 add 30.
        m_GameScore += (NewPlayerData.Instance.GetScoreFactor() * value*doubleScoreFactor);

        if (ScoreEvent != null) {
			ScoreEvent ((int)m_GameScore);
		}
	}
	public void AddJumpBlockNum(float num)
	{
		jumpBlockNum += num;

	}

	public void AddMagnetGetCoin(int num)
	{
		magnetGetCoin += num;
	}

  
	/// <summary>
	/// Subtracting one second keeps the remainder: 1.02 becomes 0.02, so a slow frame is not lost.
	/// Each frame can issue at most one tick.
	/// </summary>
	public void GameDataTimeAdder()
	{
		if (pauseRun)
			return;
		float tempDelatT = Time.deltaTime;

		m_RunTime += tempDelatT;
		m_addTime += tempDelatT;


		if(m_addTime >= 1f)
		{
			m_addTime--;

			if (DailyMissionManager.Instance != null) {
				DailyMissionManager.Instance.AddDailyNums (DailyMissionType.Mission_RunTime, 1);
			}
		}
	}


	public void AddFlyDistance(float dis)
	{
		flyDistance += dis;

	}
		
	public void AddFlyTimes(int nums)
	{
		flyTimes += nums;
	}
		
	public void AddRollTimes()
	{
		rollTimes++;
	}
		
	public void AddBigJumpTimes()
	{
		bigJumpTimes++;
	}
		

    /// <summary>
    /// Raises m_doubleChangeCheck for one second through a coroutine.
    /// </summary>
    public void DoubleChangeCheck() {
        StopCoroutine("DoubleChangeCheckTime");
        StartCoroutine("DoubleChangeCheckTime");
    }

    IEnumerator DoubleChangeCheckTime() {
        m_doubleChangeCheck = true;
        yield return new WaitForSeconds(1f);
        m_doubleChangeCheck = false;
    }

	public void AddDoubleChangeTimes()
	{
		doubleChangeTimes++;
	}
		
	public void AddBroleRunDis(float dis)
	{
		broleRunDistance+=dis;
	}
		
	public void AddDownFormHigh()
	{
		downFormHigh++;
	}
		

	public void AddFlyCoints(float num)
	{
		flyCoins += num;
	}
		
	public void AddBroleNums()
	{
		broleNums++;
	}
		
	public void AddPastDisaster()
	{
		pastDisaster++;
	}

	/// <summary>
	/// Resets the per-run counters, roadDifficulty and the HUD when it exists. roadSubject,
	/// coinSoundIndex, pauseRun, reviveNum and m_addTime keep their values.
	/// </summary>
	public void InitMissionData()
	{
		m_GetCoin =0.0f;
		m_RunDistance =0.0f;
		m_GameScore =0.0f;
		jumpBlockNum =0.0f;
		magnetGetCoin =0.0f;
		m_RunTime =0.0f;
		m_highRoadTime =0.0f;
		m_broleTime =0.0f;
		m_flyTime =0.0f;
		m_mangetTime =0.0f;
		m_doubleCoinTime =0.0f;
		m_missionExtendTime =0.0f;


		flyDistance =0.0f;
		flyTimes =0.0f;
		rollTimes =0.0f;
		bigJumpTimes =0.0f;
		doubleChangeTimes =0.0f;
		broleRunDistance =0.0f;
		downFormHigh =0.0f;
		flyCoins =0.0f;
		broleNums =0.0f;
		pastDisaster =0.0f;

		roadDifficulty = 1;

        if (GameMainUI.Instance) {
            GameMainUI.Instance.SetCoinNum(0);
            GameMainUI.Instance.SetScoreNum(0);
        }
		
	}

	public void GameSuccess()
	{
		StartCoroutine (GameSuccessAddData (0.5f));
	}

	/// <summary>
	/// After the delay it pauses the run and increments the run level. The success screen gets true
	/// only when this score beats the stored best, which is then replaced. Player data is saved
	/// last.
	/// </summary>
	IEnumerator GameSuccessAddData(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);

		pauseRun = true;
		PlayerController.Instance.PlayerPauseAnimation ();

        NewPlayerData.Instance.SetRunLevel (NewPlayerData.Instance.GetRunLevel() + 1);
		if (m_GameScore > NewPlayerData.Instance.GetScore()) {
			NewPlayerData.Instance.SetScore( (int)m_GameScore);
			GameSuccessUI.Instance.Show (true);
		} else {
			GameSuccessUI.Instance.Show (false);
		}

		NewPlayerData.Instance.SaveData ();


	}





}
