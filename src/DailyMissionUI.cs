/*
 * Daily mission screen: Show and Hide toggle its first child, swap the shared top bars on
 * SLGController and record the current screen name. InitMissionInfoUI fills the mission view or
 * the empty view from the player's mission string, plus the streak target. Update refreshes both
 * countdown labels every frame. Claiming a streak reward checks the streak against a five-step
 * threshold table, shows and grants the reward and advances the tier; a coroutine then hides the
 * panel a second later and redraws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionUI : MonoBehaviour
{
    public static DailyMissionUI Instance;
    public int m_choosedDmId = 0;
    public int m_choosedDmDay = 0;    //通过选择的任务计算的成就

    public Transform rewardParent;
    public Button getBtn;

    public GameObject ReflushConfirm;
    public GameObject CostObj;         //每日任务花费宝石显示
    public Text costTips;
    public Text freeTips;

    private int m_reflushDay = 0;      //日常任务刷新统计的day


    public GameObject noMision;
    public Text noTime;

    public GameObject hasMisson;
    public Image missionIcon;
    public Text missionName;
    public Text missionNum;
    public Text missionName2;
    public Text missionHint;
    public Text hasTime;
    public Text rewardCoinNum;

    public Text LianjiDay;     //2 5 8 12 30
    public Text LianjiHint;    //（已连续完成任务0天)
    public Image LianjiIMg;

    public Transform LianRewardPanel;
    public Text LianjiCoinT;
    public Text LianjiJewelT;
    public Text LianjiTailT;

    public List<Transform> TaskList = new List<Transform>();
    public List<Transform> RewardList = new List<Transform>();
    public List<Transform> statList = new List<Transform>();
    void Awake()
    {
        Instance = this;
    }

    //每次显示UI时，提示每日任务完成情况
    public void Show()
    {
        Debug.Log("Show daily");
        SLGController.Instance.showUI = "Mission";
        transform.GetChild(0).gameObject.SetActive(true);
        SLGController.Instance.CommonUp.SetActive(true);
        SLGController.Instance.GemUp.SetActive(false);
        InitMissionInfoUI();
    }

    #region 每日任务
    public void Hide()
    {
        Debug.Log("Hide daily");

        SLGController.Instance.showUI = "Main";
        transform.GetChild(0).gameObject.SetActive(false);
        SLGController.Instance.GemUp.SetActive(true);
        SLGController.Instance.CommonUp.SetActive(false);
        //回到主界面后将商店打开状态改为无
        ShopController.Instance.SetLastUI(String.Empty);
        AdHelper.Instance.ShowInterstitialAd(3);
    }


    public void Update()
    {
        if (DailyMissionManager.Instance != null)
        {
            TimeSpan ts = DailyMissionManager.Instance.GetRemainingTimeSpan();

            // Both labels are written every frame, so whichever view is showing stays current.
            hasTime.text = TimeTool.GetTimeStrByTimeSpan(ts);
            noTime.text = TimeTool.GetTimeStrByTimeSpan(ts);
        }
       
    }

    //每日任务界面信息
    public void InitMissionInfoUI()
    {
        string curStr = NewSingletonBase<NewPlayerData>.Instance.GetDailyMissoinInfo();
        // Otherwise the string is ';'-separated ints, read here as the mission id at index 0 and
        // the coin reward at index 3.
        if (curStr != String.Empty)     //有任务时的界面显示
        {
            noMision.SetActive(false);
            hasMisson.SetActive(true);

            List<int> curList = ConvertTool.StringToAnyTypeList<int>(curStr, ';');
            int missionId = curList[0];
            int curPicId = DailyMissionData.Instance.GetPictureId(missionId);
            // A sprite missing from Resources/Picture leaves the Image with no sprite.
            missionIcon.sprite = Resources.Load("Picture/" + curPicId, typeof(Sprite)) as Sprite;
            missionName.text = DailyMissionData.Instance.GetExplain(missionId);
            missionNum.text = "" + DailyMissionData.Instance.GetMissonNeedNum(missionId);
            missionName2.text = DailyMissionData.Instance.GetExplain2(missionId);

            //显示三星任务
            for (int i = 0; i < statList.Count; i++)
            {
                // Only the star object at position star count minus one is shown, e.g. a 2-star
                // mission activates statList[1] alone.
                statList[i].gameObject.SetActive(((i + 1) == DailyMissionData.Instance.GetMissionStar(missionId)));
            }


            if (DailyMissionManager.Instance != null)
            {
                // Reads as (done/needed), e.g. (3/10); without a manager the old text stays.
                missionHint.text = "(" + DailyMissionManager.Instance.GetDailyNumsByType(DailyMissionData.Instance.GetDailyMissionType(missionId)) + "/" + DailyMissionData.Instance.GetMissonNeedNum(missionId) + ")";
            }

            rewardCoinNum.text ="X"+ curList[3];
        }
        else
        {
            noMision.SetActive(true);
            hasMisson.SetActive(false);
        }


        #region 连击设置
        List<int> LianJiList = new List<int>(){
            2,5,8,12,30 
        };

        // GetLianjiReward() is the next tier index and must be 0 to 4 for this table; index 2
        // shows 8天.
        LianjiDay.text = LianJiList[NewSingletonBase<NewPlayerData>.Instance.GetLianjiReward()] + "天";
        LianjiHint.text = "(已连续完成任务" + NewSingletonBase<NewPlayerData>.Instance.GetLianji() + "天)";
        #endregion
    }


    public void ShowLianjiReward() {
        LianRewardPanel.gameObject.SetActive(true);


        // Tier reward rows are 10001 plus the tier index, so this must run before the index
        // advances.
        int LianjID = 10001 + NewSingletonBase<NewPlayerData>.Instance.GetLianjiReward();

        string rewardStr = DailyMissionManager.Instance.GetRewardPropsStr(LianjID);

        // Entries are '#'-separated 'type;amount' pairs: type 1 goes to the coin label, 2 to
        // jewels and 3 to the third label, while other types are ignored. '1;12#2;3' gives X12 and
        // X3, and labels for absent types keep their older text.
        List<string> curStrList = ConvertTool.StringToAnyTypeList<string>(rewardStr, '#');
        for (int i = 0; i < curStrList.Count; i++)
        {
            List<int> tempList = ConvertTool.StringToAnyTypeList<int>(curStrList[i], ';');
            switch (tempList[0])
            {
                case 1:
                    LianjiCoinT.text = "X" + tempList[1];//金币X12
                    break;
                case 2:
                    LianjiJewelT.text = "X" + tempList[1];
                    break;
                case 3:
                    LianjiTailT.text = "X" + tempList[1];
                    break;
            }
        }

        StopCoroutine("DelayCloseLianRewardPanel");
        StartCoroutine("DelayCloseLianRewardPanel");
    }

    IEnumerator DelayCloseLianRewardPanel() {
        yield return new WaitForSeconds(1f);
        LianRewardPanel.gameObject.SetActive(false);

        // Runs after the tier has advanced, so the target now shows the next threshold.
        InitMissionInfoUI();
    }


    //点击获得连击奖励
    public void ClickGetLianjiReward()
    {
        AdHelper.Instance.SendUmengEvent((int)UMengID.DailyPageReceiveRewards,string.Empty,string.Empty,string.Empty);
        List<int> LianJiList = new List<int>(){
            2,5,8,12,30 
        };

        int LianjiNew = LianJiList[NewSingletonBase<NewPlayerData>.Instance.GetLianjiReward()];

        // Example: tier 1 needs 5 days; a streak of 6 claims it and the target moves to 8.
        if (NewSingletonBase<NewPlayerData>.Instance.GetLianji() >= LianjiNew)
        {
            ShowLianjiReward();

            if (DailyMissionManager.Instance != null)
            {
                DailyMissionManager.Instance.GetLianjiReward(10001 + NewSingletonBase<NewPlayerData>.Instance.GetLianjiReward());
            }

          

            // The tier wraps with % 5, so after the 30-day tier the target is 2 again; the streak
            // count is not reset here.
            NewSingletonBase<NewPlayerData>.Instance.SetLianjiReward((NewSingletonBase<NewPlayerData>.Instance.GetLianjiReward() + 1) % 5);
        }
        else
        {
            SLGWarningController.instance.OpenWarningPanel(WarningType.PopUp, "连击数不够，无法领取");
        }
    }
    #endregion
}
