/*
 * Tracks daily mission progress per mission type, draws a new mission of a random star level each
 * new day, and grants its reward when progress reaches the required count. Mission rows are
 * bucketed by star at start. The active mission is kept in the player data as a semicolon string
 * of mission id, day and reward, and the counters are saved as another semicolon string.
 * Completing a mission pays out, clears the mission and counters, and updates the daily claim
 * streak.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using DG.Tweening;

public class DailyMissionManager : MonoBehaviour
{
    public static DailyMissionManager Instance;

    public string missionInfoStr;
    /// <summary>
    /// The index is the mission type minus one, matching DailyMissionData.GetDailyMissionType.
    /// </summary>
    public List<int> DmnList = new List<int>();   // 统计1天内 不同类型任务的 完成次数
    public List<int> Start1List = new List<int>();
    public List<int> Start2List  = new List<int>();
    public List<int> Start3List  = new List<int>();

    public void Awake()
    {
        // The object is kept across scene loads, so Instance stays valid after the first scene.
        Instance = GetComponent<DailyMissionManager>();
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        DmnList.Clear();
        // The counters are reloaded from the saved semicolon string, replacing the current list.
        DmnList = ConvertTool.StringToAnyTypeList<int>(NewPlayerData.Instance.GetDailyNumsStr(), ';');

        Start1List.Clear();
        Start2List.Clear();
        Start3List.Clear();
        // Rows run from 1 to the table's row count. Rows whose star is not 1, 2 or 3 go into no
        // bucket and are never drawn.
        for (int i = 1; i <= DailyMissionData.Instance.GetDataRow(); i++)
        {
            int star = DailyMissionData.Instance.GetMissionStar(i);
            switch (star)
            {
                case 1:
                    Start1List.Add(i);
                    break;
                case 2:
                    Start2List.Add(i);
                    break;
                case 3:
                    Start3List.Add(i);
                    break;
            }
        }
        // This runs after the buckets are filled, because a new day draws a mission from them.
        AutoReflushMission1();
    }

    /// <summary>
    /// 获取类型为type的次数
    /// </summary>
    /// <param name="type">当前类型</param>
    /// <returns></returns>
    public int GetDailyNumsByType(int type)
    {
        // Types outside 1..count yield 0 rather than throwing.
        if (type >= 1 && type <= DmnList.Count)
        {
            return DmnList[type - 1];
        }

        return 0;
    }

    /// <summary>
    /// 判断当前物品是否已经完成
    /// </summary>
    /// <param name="dmId">当前物品Id</param>
    /// <returns></returns>
    public bool MissionCompleted(int dmId)
    {
        int needNum = DailyMissionData.Instance.GetMissonNeedNum(dmId);
        int nowNum = GetDailyNumsByType(DailyMissionData.Instance.GetDailyMissionType(dmId));
        return nowNum >= needNum;
    }

    /// <summary>
    /// 增加由type类型的任务数量
    /// </summary>
    /// <param name="dmType"></param>
    /// <param name="num"></param>
    public void AddDailyNums(DailyMissionType dmType, int num)
    {

        // Progress is counted only while a mission is active. After the reward, the mission info
        // is empty, so later calls do nothing.
        if (NewPlayerData.Instance.GetDailyMissoinInfo() != string.Empty)
        {
            int type = (int)dmType - 1;
            if (type >= 0 && type < DmnList.Count)
            {
                DmnList[type] += num;
            }

            List<int> dailyList = ConvertTool.StringToAnyTypeList<int>(NewPlayerData.Instance.GetDailyMissoinInfo(), ';');
            // Field 0 is the mission id and field 1 the day it was drawn. Fields 2 and 3 are the
            // first reward's prop type and amount.
            int taskID = dailyList[0];

            if (MissionCompleted(taskID))
            {
                Debug.Log("Auto AddReward");
                // The reward is paid before the mission info is cleared, because AddReward reads
                // it.
                AddReward();
                NewPlayerData.Instance.SetTodayGet(1);
                NewPlayerData.Instance.SetDailyMissionInfo(string.Empty);
                ClearAllDailyNums();



                int lianji = NewPlayerData.Instance.GetLianji();
                int lastDay = NewPlayerData.Instance.GetLastGetDay();
                int todayDay = (TimeServer.instance.Now.Date - DateTime.MinValue).Days;
                // The streak counts whole days, also across a month end. If the last claim was on
                // day 3, claiming on day 4 extends the streak and claiming on day 5 resets it to 1.
                if (todayDay - lastDay > 1)
                {
                    lianji = 1;
                    NewPlayerData.Instance.SetLianji(lianji);
                  
                }
                else
                {
                    lianji++;
                    NewPlayerData.Instance.SetLianji(lianji);
                    
                }
                NewPlayerData.Instance.SetLastGetDay(todayDay);

                NewPlayerData.Instance.SaveData();
            }
            // The counters are saved even when the mission is not yet complete.
            SaveDailyNumsData();
        }
    }

    /// <summary>
    /// 清空该类型的任务次数
    /// </summary>
    /// <param name="dmType"></param>
    public void ClearDailyNums(DailyMissionType dmType)
    {

        int type = (int)dmType - 1;
        if (type >= 0 && type < DmnList.Count)
        {
            DmnList[type] = 0;
        }
        SaveDailyNumsData();
    }

    /// <summary>
    /// 清楚所有的
    /// </summary>
    public void ClearAllDailyNums()
    {
        for (int i = 0; i < DmnList.Count; i++)
        {
            DmnList[i] = 0;
        }
        SaveDailyNumsData();
    }

    /// <summary>
    /// 保存所有的
    /// </summary>
    public void SaveDailyNumsData()
    {
        string saveStr = ConvertTool.AnyTypeListToString(DmnList, ";");
        NewPlayerData.Instance.SetDailyNumsStr(saveStr);
    }

    /// <summary>
    /// 随机获取一个每日任务ID
    /// </summary>
    /// <param name="manual">是否手动点击刷新 Debug</param>
    /// <returns>返回一个任务ID</returns>
    public int GetDailyMissionId(bool manual = false)
    {
        int rate3 = 55;
        int rate2 = 35;
        int rate1 = 10;

        if (manual)
        {
            rate3 = 45;
            rate2 = 40;
            rate1 = 15;
        }

        // r runs from 0 to 100. Below 10 picks a 3-star mission, below 10 + 35 a 2-star one, and
        // anything else a 1-star one, so r 40 gives 2-star. An empty bucket throws when indexed.
        int r = UnityEngine.Random.Range(0, 101);

        if (r < rate1) return Start3List[UnityEngine.Random.Range(0, Start3List.Count)];
        else if (r < rate1 + rate2) return Start2List[UnityEngine.Random.Range(0, Start2List.Count)];
        else return Start1List[UnityEngine.Random.Range(0, Start1List.Count)];
    }

    /// <summary>
    /// 获取奖励 道具列表字符串
    /// </summary>
    /// <param name="rewardId">获取RewardID</param>
    /// <returns></returns>
    public string GetRewardPropsStr(int rewardId)
    {
        string rewardStr = string.Empty;
        // One roll is shared by all rows, so every row for this reward with odds above r pays out.
        // With odds 30 and 80, r 50 grants only the second row.
        int r = UnityEngine.Random.Range(0, 100);

        for (int i = 1; i <= RewardData.Instance.GetDataRow(); i++)
        {
            if (RewardData.Instance.GetRewardId(i) == rewardId && r < RewardData.Instance.GetOdds(i))
            {
                int prop = RewardData.Instance.GetProp(i);
                // The amount can go below the base by up to the float and above it by up to one
                // less than the float: base 100 with float 10 gives 90 to 109.
                int num = RewardData.Instance.GetNum(i) + UnityEngine.Random.Range(-RewardData.Instance.GetNumFloat(i), RewardData.Instance.GetNumFloat(i));
                rewardStr += prop + ";" + num + "#";
            }
        }

        if (rewardStr != string.Empty)
        {
            // The trailing '#' is removed, giving "prop;num#prop;num".
            rewardStr = rewardStr.Substring(0, rewardStr.Length - 1);
        }

        return rewardStr;
    }

    /// <summary>
    /// 获取的奖励
    /// </summary>
    public void AddReward()
    {
        List<int> dailyList = ConvertTool.StringToAnyTypeList<int>(NewPlayerData.Instance.GetDailyMissoinInfo(), ';');

        // Prop type 1 is coin, 2 is jewel and 3 is DaiBi. Any other type grants nothing but still
        // shows the reward panel.
        int propType = dailyList[2];
        int propNum = dailyList[3];

        switch (propType)
        {
            case 1:
                NewPlayerData.Instance.AddCoin(propNum);
                break;
            case 2:
                NewPlayerData.Instance.AddJewel(propNum);
                break;
            case 3:
                NewPlayerData.Instance.AddDaiBi(propNum);
                break;
        }

        if (GameMainUI.Instance != null)
        {
            GameMainUI.Instance.ShowMissionReward(propNum);
        }
    }

    /// <summary>
    /// 获取剩余时间(持续1天)
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetRemainingTimeSpan()
    {
        //获取系统的当前时间
        DateTime nowTime = TimeServer.instance.Now;
        //返回的dateTime对象将为前面的日期加上1天
        DateTime targetTime = nowTime.AddDays(1);
        //重新整理成一个明天的0点
        targetTime = new DateTime(targetTime.Year, targetTime.Month, targetTime.Day, 00, 00, 00);
        // At 22:30 this returns 1:30, the time left until the next local midnight.
        return targetTime.Subtract(nowTime);
    }

    /// <summary>
    /// 自动刷新每日任务
    /// </summary>
    public void AutoReflushMission1()
    {
        int daynow = TimeServer.instance.Now.DayOfYear;
        int dayPre = NewPlayerData.Instance.GetLoginDay();

        
        // A new day is detected when the day of year differs from the stored login day. The draw,
        // the counter reset and the video reward reset then happen once per day.
        if (daynow != dayPre)
        {
            dayPre = daynow;
            NewPlayerData.Instance.SetLoginDay(daynow);
            NewPlayerData.Instance.SetTodayGet(0);
            int id = GetDailyMissionId();
            string mission = id + ";" + daynow + ";" + GetRewardPropsStr(DailyMissionData.Instance.GetRewardId(id));
            NewPlayerData.Instance.SetDailyMissionInfo(mission);

            ClearAllDailyNums();
            NewPlayerData.Instance.SetVideoRewardNum(0);

            NewPlayerData.Instance.SaveData();
        }
        else
        {
            // On the same day after the reward was claimed, the mission info stays empty and the
            // counters stay at zero.
            if (NewPlayerData.Instance.GetTodayGet() == 1)
            {
                NewPlayerData.Instance.SetDailyMissionInfo(string.Empty);
                ClearAllDailyNums();
                NewPlayerData.Instance.SaveData();
            }
        }

    }

    public void GetLianjiReward(int rewardId)
    {
        string rewardStr = GetRewardPropsStr(rewardId);
        // Each '#' entry is a "prop;num" pair, paid out the same way as AddReward.
        List<string> suplyList = ConvertTool.StringToAnyTypeList<string>(rewardStr, '#');
        if (suplyList != null && suplyList.Count > 0)
        {
            for (int i = 0; i < suplyList.Count; i++)
            {

                List<int> itemForm = ConvertTool.StringToAnyTypeList<int>(suplyList[i], ';');
                switch (itemForm[0])
                {
                    case 1:
                        NewPlayerData.Instance.AddCoin(itemForm[1]);
                        break;
                    case 2:
                        NewPlayerData.Instance.AddJewel(itemForm[1]);
                        break;
                    case 3:
                        NewPlayerData.Instance.AddDaiBi(itemForm[1]);
                        break;
                }
            }
        }
    }
}
