/*
 * Every field of the player's save in one serializable class. NewPlayerData keeps one of these,
 * writes it to PlayerPrefs as JSON and reads it back when the game starts.
 */
using System;
using System.Collections.Generic;

namespace SaveDataClasses
{
    [Serializable]
    public class PlayerSaveData
    {
        // 进度
        public int guideState;              // 新手引导 0 未跑酷引导, 1..5 小镇引导
        public int currentDay;              // 第几天 (从1开始)
        public int currentProgress;         // 当天进度 0..99
        public int firstDay;                // 第一次进游戏的 DayOfYear
        public List<int> buildLevels;       // 12 栋建筑的等级, 按建筑顺序
        public List<int> finishedTasks;     // 完成的任务, 没有时为 null
        public int runLevel;                // 跑酷次数
        public int score;                   // 最高分

        // 角色
        public int chosenCharacter;
        public List<Character> hadCharacters;
        public List<int> unlockCharList;

        // 货币与材料
        public int coinNum;
        public int jewelNum;
        public int daiBiNum;
        public int miaoBiNum;               // 喵币宝箱价格的底数
        public int boxNum;                  // 挂机宝箱立即打开的价格
        public int matBroleNum;
        public int matDoubleNum;
        public int matMagNum;
        public int matPlaneNum;

        // 宝箱
        public DateTime lastOpenFreeTBTime;
        public List<HangonTBData> hangonTBList;

        // 礼包与支付
        public int noviceGiftBuy;           // 新手礼包 0 未买, 1 已买
        public int payPolicy;

        // 每日任务
        public string dailyNumsStr;         // 8 个计数 "n1;...;n8"
        public string dailyMissionInfo;     // "" 或 "missionId;dayOfYear;prop;num"
        public int loginDay;
        public int todayGet;
        public int lianji;
        public int lastGetDay;
        public int lianjiReward;
        public int videoRewardNum;

        // 设置
        public int music;                   // 0..10
        public int sound;                   // 0..10
        public bool yuLu;
        public bool highQuality;
    }
}
