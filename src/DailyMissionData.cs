/*
 * Lazily loads the "NewData/DailyMissionData" table and reads a mission row's type, required
 * count, star, picture, texts, task prop and reward id. DailyMissionManager buckets rows by Star,
 * counts progress by MissionType and rolls rewards through RewardId.
 */
using UnityEngine;

public class DailyMissionData : NewIData
{
    static DailyMissionData instance = null;      // 定义instance
    DailyMissionData()
    {
        InitData("NewData/DailyMissionData");
    }

    public static DailyMissionData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DailyMissionData();
            }
            return instance;
        }
    }

    public void RefreshData()
    {
        InitData("NewData/DailyMissionData");
    }

    public int GetMissionType(int Id)                   // 获取任务类型
    {
        return int.Parse(GetProperty("Type", Id).ToString());
    }
    /// <summary>
    /// Reads the "MissionType" column, which DailyMissionManager uses as a 1-based counter index.
    /// GetMissionType reads the separate "Type" column.
    /// </summary>
    public int GetDailyMissionType(int Id)                   // 获取任务类型
    {
        return int.Parse(GetProperty("MissionType", Id).ToString());
    }

    /// <summary>
    /// The mission is complete once the progress count is at or above this value.
    /// </summary>
    public int GetMissonNeedNum(int Id)                   // 获取任务总数量
    {
        return int.Parse(GetProperty("Nums", Id).ToString());
    }

    public int GetMissionStar(int Id)                   // 获取任务难度 1，2，3
    {
        return int.Parse(GetProperty("Star", Id).ToString());
    }

    public int GetPictureId(int Id)           
    {
        return int.Parse(GetProperty("PictureId", Id).ToString());
    }

    public string GetExplain(int Id)           
    {
        return GetProperty("Explain", Id).ToString();
    }
    public string GetExplain2(int Id)
    {
        return GetProperty("Explain2", Id).ToString();
    }

    public int GetTaskProp(int Id)           
    {
        return int.Parse(GetProperty("TaskProp", Id).ToString());
    }

    /// <summary>
    /// This value is matched against the RewardId column of RewardData rows when the reward is
    /// rolled.
    /// </summary>
    public int GetRewardId(int Id)           
    {
        return int.Parse(GetProperty("RewardId", Id).ToString());
    }
}
