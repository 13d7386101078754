/*
 * Lazily loads the "NewData/RewardData" table. Each row is one possible reward of a reward id:
 * the chests (1001 free, 1002 coin, 1003 guide, 1004 big) draw four of their rows, a daily
 * mission or streak tier (10001 to 10005) pays every row whose Odds (0 to 100) beat the roll.
 * Prop is 1 coin, 2 jewel, 3 DaiBi, 4 to 7 the brole, double, magnet and plane materials, and the
 * amount is Num plus a random offset within NumFloat.
 */
using UnityEngine;

public class RewardData : NewIData
{
    static RewardData instance = null;      // 定义instance
    private RewardData()
    {
        InitData("NewData/RewardData");
    }

    public static RewardData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RewardData();
            }
            return instance;
        }
    }

    public int GetRewardId(int Id)
    {
        return int.Parse(GetProperty("RewardId", Id).ToString());
    }

    public int GetOdds(int Id)
    {
        return int.Parse(GetProperty("Odds", Id).ToString());
    }

    public int GetProp(int Id)
    {
        return int.Parse(GetProperty("Prop", Id).ToString());
    }

    public int GetNum(int Id)
    {
        return int.Parse(GetProperty("Num", Id).ToString());
    }

    public int GetNumFloat(int Id)
    {
        return int.Parse(GetProperty("NumFloat", Id).ToString());
    }
}
