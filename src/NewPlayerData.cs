/*
 * The player's save. All values live in one SaveDataClasses.PlayerSaveData, written to PlayerPrefs as
 * JSON by SaveData and read back when Instance is first taken; with nothing saved (a first start, or
 * after PlayerPrefs.DeleteAll) a new player's values are used. Setters change memory only, SaveData
 * persists. CoinChangeEvent and DaibiChangeEvent report new coin and DaiBi amounts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using SaveDataClasses;
using UnityEngine;

/// <summary>
/// Every accessor reads or writes a field of the one PlayerSaveData held in data, which the
/// constructor fills from Load. Only SaveData writes anything to PlayerPrefs, so any change is lost
/// unless SaveData runs later. Most getters hand back the stored list itself, so a caller that
/// edits it edits the save. GetBuildLeve is the exception: it returns a copy. Coins and DaiBi are
/// the only values that notify listeners: their setters skip unchanged amounts and then raise the
/// matching event. Building ids start at 1 and index buildLevels at id - 1.
/// </summary>
public class NewPlayerData : NewSingletonBase<NewPlayerData>
{
    private const string SaveKey = "NewPlayerData";     // PlayerPrefs 的键
    /// <summary>
    /// A new player's buildLevels gets this many zero entries, so ids 1 to 12 are valid there.
    /// </summary>
    private const int BuildingCount = 12;               // 建筑数量
    /// <summary>
    /// Only SetBI returns it; no saved field holds it.
    /// </summary>
    private const int BIStep = 20;                      // 喵币宝箱每次涨价

    /// <summary>
    /// System.Text.Json ignores fields unless IncludeFields is set, and PlayerSaveData is read and
    /// written through its fields. SaveData and Load share these options, so both see the same set
    /// of members.
    /// </summary>
    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
    {
        IncludeFields = true,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SkipEngineMembers } },
    };

    /// <summary>
    /// Replaced only in the constructor; every other method works on this one object in place.
    /// </summary>
    private PlayerSaveData data;

    /// <summary>
    /// Raised only by SetCoinNum, and only when the amount changes; AddCoin goes through it too.
    /// ClearAllEvent drops every subscriber.
    /// </summary>
    public event PlayerDataChangeHandler<int> CoinChangeEvent;
    public event PlayerDataChangeHandler<int> DaibiChangeEvent;

    public NewPlayerData()
    {
        // Runs before any accessor can be called, so data is already filled when a getter first
        // reads it.
        data = Load();
    }

    #region 存档

    public void SaveData()
    {
        // The whole object is written as one JSON string under SaveKey, replacing the previous
        // one.
        PlayerPrefs.SetString(SaveKey, JsonSerializer.Serialize(data, jsonOptions));
        // PlayerPrefs.Save writes to disk now, instead of waiting for the application to quit
        // normally.
        PlayerPrefs.Save();
    }

    private static PlayerSaveData Load()
    {
        if (PlayerPrefs.HasKey(SaveKey))
        {
            // A stored string always takes precedence, so NewPlayer's values apply only when the
            // key is missing.
            return JsonSerializer.Deserialize<PlayerSaveData>(PlayerPrefs.GetString(SaveKey), jsonOptions);
        }
        return NewPlayer();
    }

    /// <summary>
    /// 新玩家: owns and has chosen 1001, and holds enough coins, jewels and DaiBi to try each town
    /// job once.
    /// </summary>
    private static PlayerSaveData NewPlayer()
    {
        PlayerSaveData d = new PlayerSaveData();
        d.guideState = 0;
        d.currentDay = 1;
        d.currentProgress = 0;
        // Holds only the day of the year (1 to 366), so saves from different years with the same
        // date look alike.
        d.firstDay = DateTime.Now.DayOfYear;
        d.buildLevels = new List<int>();
        for (int i = 0; i < BuildingCount; i++)
        {
            d.buildLevels.Add(0);
        }
        // Null here means no finished tasks yet, and GetFinishedTasks returns it unchanged, so
        // callers must handle null.
        d.finishedTasks = null;
        d.runLevel = 1;
        d.score = 0;
        d.chosenCharacter = 1001;
        d.hadCharacters = new List<Character>();
        d.hadCharacters.Add(new Character { characterId = 1001, upgrateTimes = Vector4.zero });
        // Also null for a new player; GetUnlockCharList returns it as is.
        d.unlockCharList = null;
        d.coinNum = 2000;
        d.jewelNum = 100;
        d.daiBiNum = 100;
        d.miaoBiNum = 0;
        d.boxNum = 40;
        d.lastOpenFreeTBTime = DateTime.MinValue;
        // One big box, not started, as GetTB queues it: the town tutorial opens it (SLGGuideUI step 19).
        d.hangonTBList = new List<HangonTBData> { new HangonTBData { type = TBType.BigTB, beginTime = string.Empty } };
        d.noviceGiftBuy = 0;
        d.payPolicy = 0;
        // Eight counters in the ';' form that ConvertTool splits and joins.
        d.dailyNumsStr = "0;0;0;0;0;0;0;0";
        d.dailyMissionInfo = string.Empty;
        // 10 is full volume: AudioManger multiplies by 0.1, so 10 gives 1.0.
        d.music = 10;
        d.sound = 10;
        d.yuLu = true;
        d.highQuality = true;
        return d;
    }

    /// <summary>
    /// Engine objects (a HangonTBData's Text) are not saved, and of engine value types (Vector2,
    /// Vector4) only the fields are.
    /// </summary>
    private static void SkipEngineMembers(JsonTypeInfo info)
    {
        // Lists, strings and numbers have no member list to trim, so only object contracts are
        // filtered.
        if (info.Kind != JsonTypeInfoKind.Object)
        {
            return;
        }
        // True for types defined in the same assembly as UnityEngine.Object, such as its vector
        // types.
        bool engineType = info.Type.Assembly == typeof(UnityEngine.Object).Assembly;
        // The loop counts down so that RemoveAt does not shift entries that are still to be
        // checked.
        for (int i = info.Properties.Count - 1; i >= 0; i--)
        {
            JsonPropertyInfo p = info.Properties[i];
            // Drops any member whose type is a UnityEngine.Object. On engine types it also drops
            // each member not backed by a field, for example computed properties, since only
            // fields have a FieldInfo as AttributeProvider.
            if (typeof(UnityEngine.Object).IsAssignableFrom(p.PropertyType) || (engineType && !(p.AttributeProvider is FieldInfo)))
            {
                info.Properties.RemoveAt(i);
            }
        }
    }

    #endregion

    #region 进度

    public int GetGuideState()
    {
        return data.guideState;
    }

    public void SetGuideState(int state)
    {
        data.guideState = state;
    }

    public int GetCurrentDay()
    {
        return data.currentDay;
    }

    public void SetCurrentDay(int day)
    {
        data.currentDay = day;
    }

    public int GetCurrentProgress()
    {
        return data.currentProgress;
    }

    public void SetCurrentProgress(int progress)
    {
        data.currentProgress = progress;
    }

    public int GetFirstDay()
    {
        return data.firstDay;
    }

    /// <summary>
    /// 12 栋建筑的等级, 按建筑顺序
    /// </summary>
    public List<int> GetBuildLeve()
    {
        // A copy, so changing the returned list leaves the save as it was.
        return new List<int>(data.buildLevels);
    }

    /// <summary>
    /// id 从1开始
    /// </summary>
    public int GetBuildLevelById(int id)
    {
        // id 1 reads index 0; an id of 0, or one above the list's count, throws.
        return data.buildLevels[id - 1];
    }

    public void SetBuildLevel(int id, int level)
    {
        data.buildLevels[id - 1] = level;
    }

    /// <summary>
    /// 1 + the sum of the building levels: 49 when all 12 are at level 4.
    /// </summary>
    public int GetScoreFactor()
    {
        int factor = 1;
        // A new player's twelve zeros give a factor of 1.
        for (int i = 0; i < data.buildLevels.Count; i++)
        {
            factor += data.buildLevels[i];
        }
        return factor;
    }

    public List<int> GetFinishedTasks()
    {
        return data.finishedTasks;
    }

    public void SetFinishedTasks(List<int> tasks)
    {
        data.finishedTasks = tasks;
    }

    public int GetRunLevel()
    {
        return data.runLevel;
    }

    public void SetRunLevel(int level)
    {
        data.runLevel = level;
    }

    public int GetScore()
    {
        return data.score;
    }

    public void SetScore(int score)
    {
        data.score = score;
    }

    #endregion

    #region 角色

    public int GetChosenCharacter()
    {
        return data.chosenCharacter;
    }

    public void SetChosenCharacter(int characterId)
    {
        data.chosenCharacter = characterId;
    }

    public List<Character> GetHadCharacters()
    {
        // The live list: adding to or removing from it changes the save directly.
        return data.hadCharacters;
    }

    /// <summary>
    /// Adds the character, or replaces the owned one with the same characterId.
    /// </summary>
    public void SetHadCharacters(Character character)
    {
        // Linear search by characterId; the first match is replaced, so the list keeps one entry
        // per id as long as every addition goes through here.
        for (int i = 0; i < data.hadCharacters.Count; i++)
        {
            if (data.hadCharacters[i].characterId == character.characterId)
            {
                data.hadCharacters[i] = character;
                return;
            }
        }
        data.hadCharacters.Add(character);
    }

    public List<int> GetUnlockCharList()
    {
        return data.unlockCharList;
    }

    private bool HasCharacter(int characterId)
    {
        for (int i = 0; i < data.hadCharacters.Count; i++)
        {
            if (data.hadCharacters[i].characterId == characterId)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasXihaRole()
    {
        return HasCharacter(1004);
    }

    public bool HasMofashiRole()
    {
        return HasCharacter(1007);
    }

    public bool HasDegulaRole()
    {
        return HasCharacter(1009);
    }

    #endregion

    #region 货币

    public int GetCoinNum()
    {
        return data.coinNum;
    }

    public void SetCoinNum(int num)
    {
        // An unchanged amount returns early, so AddCoin(0) raises no event.
        if (data.coinNum == num)
        {
            return;
        }
        data.coinNum = num;
        // The null check covers the case where nobody has subscribed.
        if (CoinChangeEvent != null)
        {
            CoinChangeEvent(num);
        }
    }

    public void AddCoin(int num)
    {
        // Routed through SetCoinNum so that any change in coins also raises CoinChangeEvent; a
        // negative num subtracts.
        SetCoinNum(data.coinNum + num);
    }

    public int GetJewelNum()
    {
        return data.jewelNum;
    }

    public void SetJewelNum(int num)
    {
        // Unlike coins, jewels have no change event and no equality check.
        data.jewelNum = num;
    }

    public void AddJewel(int num)
    {
        SetJewelNum(data.jewelNum + num);
    }

    public int GetDaiBiNum()
    {
        return data.daiBiNum;
    }

    public void SetDaiBiNum(int num)
    {
        if (data.daiBiNum == num)
        {
            return;
        }
        // The value is stored before the event fires, so a handler that calls GetDaiBiNum sees the
        // new amount.
        data.daiBiNum = num;
        if (DaibiChangeEvent != null)
        {
            DaibiChangeEvent(num);
        }
    }

    public void AddDaiBi(int num)
    {
        SetDaiBiNum(data.daiBiNum + num);
    }

    public int GetMiaoBiNum()
    {
        return data.miaoBiNum;
    }

    public void SetMiaoBiNum(int num)
    {
        data.miaoBiNum = num;
    }

    /// <summary>
    /// Returns (does not set) the fixed step by which the coin box price grows; the callers add it
    /// to MiaoBi.
    /// </summary>
    public int SetBI()
    {
        return BIStep;
    }

    public int GetBoxNum()
    {
        return data.boxNum;
    }

    public void SetBoxNum(int num)
    {
        data.boxNum = num;
    }

    /// <summary>
    /// 移除金币和代币的监听
    /// </summary>
    public void ClearAllEvent()
    {
        // Setting the fields to null inside the class removes all handlers at once, whoever added
        // them.
        CoinChangeEvent = null;
        DaibiChangeEvent = null;
    }

    #endregion

    #region 材料

    public int GetMat_BroleNum()
    {
        return data.matBroleNum;
    }

    public void SetMat_BroleNum(int num)
    {
        data.matBroleNum = num;
    }

    public int GetMat_DoubleNum()
    {
        return data.matDoubleNum;
    }

    public void SetMat_DoubleNum(int num)
    {
        data.matDoubleNum = num;
    }

    public int GetMat_MagNum()
    {
        return data.matMagNum;
    }

    public void SetMat_MagNum(int num)
    {
        data.matMagNum = num;
    }

    public int GetMat_PlaneNum()
    {
        return data.matPlaneNum;
    }

    public void SetMat_PlaneNum(int num)
    {
        data.matPlaneNum = num;
    }

    #endregion

    #region 宝箱

    /// <summary>
    /// DateTime.MinValue when the free box was never opened.
    /// </summary>
    public DateTime GeTLastOpenFreeTBTime()
    {
        return data.lastOpenFreeTBTime;
    }

    public void SetLastOpenFreeTBTime(DateTime time)
    {
        data.lastOpenFreeTBTime = time;
    }

    public List<HangonTBData> GetHangonTBList()
    {
        return data.hangonTBList;
    }

    public void SetHangonTBList(List<HangonTBData> list)
    {
        data.hangonTBList = list;
    }

    /// <summary>
    /// Grants a box: it joins the end of the hang-on queue, not yet started, and its table row is
    /// returned.
    /// </summary>
    public TB GetTB(TBType type)
    {
        HangonTBData box = new HangonTBData();
        box.type = type;
        box.beginTime = string.Empty;
        // Added to the live list in memory only; SaveData must run for the box to stay in the
        // save.
        data.hangonTBList.Add(box);
        // The returned row comes from TreasureBoxData's table for the type, not from the queued
        // entry.
        return TreasureBoxData.Instance.GetTB(type);
    }

    #endregion

    #region 礼包与支付

    public int GetNoviceGiftBuy()
    {
        return data.noviceGiftBuy;
    }

    public void SetNoviceGiftBuy(int buy)
    {
        data.noviceGiftBuy = buy;
    }

    public int GetPayPolicy()
    {
        return data.payPolicy;
    }

    public void SetPayPolicy(int policy)
    {
        data.payPolicy = policy;
    }

    #endregion

    #region 每日任务

    public string GetDailyNumsStr()
    {
        return data.dailyNumsStr;
    }

    public void SetDailyNumsStr(string str)
    {
        data.dailyNumsStr = str;
    }

    /// <summary>
    /// "" when there is no mission, else "missionId;dayOfYear;prop;num".
    /// </summary>
    public string GetDailyMissoinInfo()
    {
        return data.dailyMissionInfo;
    }

    public void SetDailyMissionInfo(string info)
    {
        data.dailyMissionInfo = info;
    }

    public int GetLoginDay()
    {
        return data.loginDay;
    }

    public void SetLoginDay(int day)
    {
        data.loginDay = day;
    }

    public int GetTodayGet()
    {
        return data.todayGet;
    }

    public void SetTodayGet(int get)
    {
        data.todayGet = get;
    }

    public int GetLianji()
    {
        return data.lianji;
    }

    public void SetLianji(int days)
    {
        data.lianji = days;
    }

    public int GetLastGetDay()
    {
        return data.lastGetDay;
    }

    public void SetLastGetDay(int day)
    {
        data.lastGetDay = day;
    }

    public int GetLianjiReward()
    {
        return data.lianjiReward;
    }

    public void SetLianjiReward(int tier)
    {
        data.lianjiReward = tier;
    }

    public void SetVideoRewardNum(int num)
    {
        // Write-only here: no getter in this class reads videoRewardNum.
        data.videoRewardNum = num;
    }

    #endregion

    #region 设置

    public int GetMusic()
    {
        return data.music;
    }

    public void SetMusic(int music)
    {
        // Not clamped. AudioManger reads this only in its Init, so changing it does not alter
        // music that is already playing.
        data.music = music;
    }

    public int GetSound()
    {
        return data.sound;
    }

    public void SetSound(int sound)
    {
        data.sound = sound;
    }

    public bool GetYuLu()
    {
        return data.yuLu;
    }

    public void SetYuLu(bool yuLu)
    {
        data.yuLu = yuLu;
    }

    public bool GetIfUseHightQuality()
    {
        return data.highQuality;
    }

    public void SetIfUseHighQuality(bool highQuality)
    {
        data.highQuality = highQuality;
    }

    #endregion
}
