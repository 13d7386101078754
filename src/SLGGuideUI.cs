/*
 * Runs the menu-side tutorial, guide ids 6 to 22, on top of the saved guide state. OnEnable
 * resumes at the first step of the saved stage (6, 11 or 16). Each ClickGuideBtn performs that
 * step's action on the menu controllers and moves to the next id, either at once or after a delay,
 * saving stages 2 to 5 as they finish. Show activates the panel for an id and fills in its live
 * numbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine.UI;

public class SLGGuideUI : MonoBehaviour {

    public static SLGGuideUI Instance;
    /// <summary>
    /// Current guide id. Hide leaves it unchanged, so ClickGuideBtn still acts on the last shown
    /// step.
    /// </summary>
    public int m_guideId;
    /// <summary>
    /// Entry i is the panel for guide id i + 6, so id 22 uses entry 16.
    /// </summary>
    public List<GameObject> showList = new List<GameObject>();
    public Text g8CoinNum;
    public Text g10ScaleFactor;
    public Text g12RewardCoinNum;
    public Text g15FreeBoxTime;
    public List<GameObject> g17BoxList = new List<GameObject>();
    public Text g22NeeNum;
    public GameObject boxObj;


    public void Awake()
    {
        Instance = this;
    }

    public void OnEnable()
    {
        for (int i = 0; i < showList.Count; i++)
        {
            showList[i].SetActive(false);
        }
        // The box object stays hidden until the guide reaches stage 3.
        if (NewSingletonBase<NewPlayerData>.Instance.GetGuideState() < 3)
        {
            boxObj.SetActive(false);
			ShopController.Instance.m_lasUI = "YinDao";
        }
        else
        {
            boxObj.SetActive(true);
        }
        CheckShowGudieUI();
    }

	public void CheckShowGudieUI()
    {
        // Guide states 1, 2 and 3 resume at ids 6, 11 and 16; any other state shows no panel.
        switch (NewSingletonBase<NewPlayerData>.Instance.GetGuideState())
        {
            case 1:
                m_guideId = 6;
                Show(m_guideId);
                break;
            case 2:
                m_guideId = 11;
                Show(m_guideId);
                break;
            case 3:
                m_guideId = 16;
                Show(m_guideId);
                break;
        }
	}

    public void Show(int gid)
    {
        m_guideId = gid;

        for (int i = 0; i < showList.Count; i++)
        {
            showList[i].SetActive(i == gid - 6);
        }

        switch (gid)
        {
            case 8:
                g8CoinNum.text = NewSingletonBase<NewPlayerData>.Instance.GetCoinNum() + "";
                break;
            case 10:
                g10ScaleFactor.text = NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor() + "";
                break;
            case 12:
                string missionInfo = NewSingletonBase<NewPlayerData>.Instance.GetDailyMissoinInfo();
                // Daily mission info is a list of ';'-separated ints, and the fourth is shown as
                // the reward, so "a;b;c;40" shows X40. An empty string leaves the text as it was.
                if (missionInfo != string.Empty)
                {
                    List<int> dailySet = ConvertTool.StringToAnyTypeList<int>(missionInfo, ';');
                    g12RewardCoinNum.text = "X" + dailySet[3];
                }
                break;
            case 19:
                int hangonCount = NewSingletonBase<NewPlayerData>.Instance.GetHangonTBList().Count;
                for (int i = 0; i < g17BoxList.Count; i++)
                {
                    // Box i shows while at least two hanging boxes remain from it on: with 3 boxes
                    // only slots 0 and 1 appear, and with 1 box none do.
                    if (hangonCount - i >= 2)
                    {
                        g17BoxList[i].SetActive(true);
                    }
                    else
                    {
                        g17BoxList[i].SetActive(false);
                    }
                }
                break;
            case 22:
                Character character = CharacterData.Instance.GetCharacter(1001);
                // The cast applies to the sum before the multiply. Original 1, upgrade times 2 and
                // cost 5 give (1 + 2 + 1) * 5 = 20, shown as owned/needed, such as 7/20.
                int needNum = (int) (character.originalAndMax[0].x + character.upgrateTimes.x + 1)*character.costEachUpgrade;
                g22NeeNum.text = NewSingletonBase<NewPlayerData>.Instance.GetMat_BroleNum() + "/" + needNum;
                break;
        }
    }

    public void Hide()
    {
        for (int i = 0; i < showList.Count; i++)
        {
            showList[i].SetActive(false);
        }
    }

    public void ClickGuideBtn()
    {
        Debug.Log("Click Guide: " + m_guideId);
        // Each step either shows the next id at once, or hides and queues it through
        // DelayShowGuide, which waits 0.5 seconds unless another delay is given.
        switch (m_guideId)
        {
            case 6:
                SLGController.Instance.Button_OpenTaskWindow();
                Hide();
                StopCoroutine(DelayShowGuide(7));
                StartCoroutine(DelayShowGuide(7));
                break;
            case 7:
                TaskController.Instance.firstSlotController.NoTimeConstructButtonOnClick(0);
                Hide();
                StopCoroutine(DelayShowGuide(8,6f));
                StartCoroutine(DelayShowGuide(8,6f));
                break;
            case 8:
                Show(9);
                break;
            case 9:
                TaskController.Instance.CloseTaskWindow();
                Hide();
                StopCoroutine(DelayShowGuide(10, 0.05f));
                StartCoroutine(DelayShowGuide(10, 0.05f));
			    ShopController.Instance.m_lasUI = "YinDao";
                break;
            case 10:
                // Saving stage 2 here means a later OnEnable resumes at id 11.
                NewSingletonBase<NewPlayerData>.Instance.SetGuideState(2);
                Show(11);
                break;
            case 11:
                //打开每日任务
                SLGController.Instance.Button_OpenDailyTask();
                Hide();
                StopCoroutine(DelayShowGuide(12, 0.05f));
                StartCoroutine(DelayShowGuide(12, 0.05f));
                break;
            case 12:
                Show(13);
                break;
            case 13:
                Show(14);
                break;
            case 14:
                DailyMissionUI.Instance.Hide();
                Show(15);
			    ShopController.Instance.m_lasUI = "YinDao";
                break;
            case 15:
                // Stage 3 is saved before Button_Go, so the next OnEnable resumes at id 16.
                NewSingletonBase<NewPlayerData>.Instance.SetGuideState(3);
                SLGController.Instance.Button_Go();
                Hide();
                break;
            case 16:
                //打开宝箱
                SLGController.Instance.Button_OpenTBWindow();
                Hide();
                StopCoroutine(DelayShowGuide(17, 0.05f));
                StartCoroutine(DelayShowGuide(17, 0.05f));
                break;
            case 17:
                Show(18);
                break;
            case 18:
                Show(19);
                break;
            case 19:
                //打开大宝箱
                Hide();
                TBWindowController.Instance.GuideOpenBigBox();
                break;
            case 20:
                TBWindowController.Instance.CloseTBWindow();
                // States 4 and 5 have no case in CheckShowGudieUI, so from here on no stage is
                // resumed on enable.
                NewSingletonBase<NewPlayerData>.Instance.SetGuideState(4);
                Show(21);
                ShopController.Instance.m_lasUI = "YinDao";
                break;
            case 21:
                //提升角色能力
                SLGController.Instance.Button_OpenChangeCharacterWindow();
                Show(22);
                break;
            case 22:
                NewSingletonBase<NewPlayerData>.Instance.SetGuideState(5);
                ChooseCharcterController.Instance.Button_Ability1Upgrate();
                Hide();
                break;
        }
    }

    IEnumerator DelayShowGuide(int id,float time = 0.5f)
    {
        yield return new WaitForSeconds(time);
        Show(id);
    }
}
