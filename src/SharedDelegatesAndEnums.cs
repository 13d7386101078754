/*
 * Declares delegates and enums shared across the game: missions, gifts, warning styles, item and
 * road kinds, TBType, weather, currencies, player state and lanes. Each enum's first member is
 * zero unless pinned, so a default field reads as that member, such as
 * DailyMissionType.Mission_None or PlayerLane.PlayerLane_Middle.
 */
using UnityEngine;


public delegate void CallBack();
/// <summary>
/// Generic handler receiving one value of type T.
/// </summary>
public delegate void PlayerDataChangeHandler<T>(T value);
public enum DailyMissionType
{
    Mission_None,            //空
    Mission_BroleNums,        //吃金罐头
    Mission_FlyNums,           //吃彩虹鱼
    Mission_MagnetNums,        //吃磁铁
    Mission_DoubleCoinNums,     //吃双倍金币
    Mission_CoinNums,        //吃1000枚金币
    Mission_RunTime,         //连续跑5min不摔倒
    Mission_JumpNums,        //累计跳跃10次
    Mission_RollNums,        //累计翻滚10次
}

public enum GiftType
{
    GiftType_None,       //空
    GiftType_Coin,       //摸金宝箱
    GiftType_Jewel,      //钻石箱子
    GiftType_Novice,    //新手限时礼包
    GiftType_Mofashi,       //魔法蜜
    GiftType_Degula,        //德古拉果实
}

public enum WarningType
{
    PopUp,      //正在赶来
    Words,      //滚动文字提示 - 限时优惠！
    CallBack,   //FMT 滴滴提示弹窗
    obtain,     //点击获得
    DaiBiPop,   //代币弹窗，走转换
}

/// <summary>
/// Values follow position, so inserting a member shifts all later ones; NewItem_LadderObstacle is
/// 21 and NewItem_HighWallObstacle 22, after CoinHeap at 20.
/// </summary>
public enum NewItemType
{

    NewItem_None, 		//空
    NewItem_CommonObstacle,		//常规障碍物（撞上）
    NewItem_RollObstacle,		//能滚动通过的障碍物（撞上）
    NewItem_JumpObstacle,		//能跳跃通过的障碍物（撞上）
    NewItem_RollAndJumpObstacle, 		//能滚动或跳跃通过的障碍物（撞上）
    NewItem_MovingObstacle, 		//移动障碍物（以上都行，暂时）
    NewItem_Rotate, 		//旋转障碍物（经过就撞上）
    Coin, 		//金币
    SmallBox, 		//小宝箱
    BigBox, 		//大宝箱
    BroleMedal, 		//罐头道具
    MagnetMedal,		//磁铁道具
    AirplaneMedal,		//飞机道具
    DoubleCoinMedal,		//双倍金币道具
    Brole, 		//钩子罐头（吃到）
    Magnet, 		//磁铁（吃到）
    Airplane,		//飞机（吃到）
    DoubleCoin,		//双倍金币（吃到）
    SprintJump,		//起跳器
    DoubleScore, 		//加倍器
    CoinHeap,		//金币堆
    NewItem_LadderObstacle, 		//能爬梯子通过的障碍物（撞上）
    NewItem_HighWallObstacle, 		//能跳到上面或者侧面通过的障碍物（撞上）





}

/// <summary>
/// Values start at 2, so casting 0 or 1 yields no named member.
/// </summary>
public enum TBType
{
    BigTB = 2, //大转盘
    FreeTB = 3, //免费抽一次
    CoinTB = 4//金币转盘

}

public enum WeatherType
{

    DayNone,		//平常，晚上
    DayRain,		//灰雾
    DayLeaves		//树叶

}

public enum RoadType
{
	RoadType_None,		//空
	RoadType_Straight,		//直道
	RoadType_StraightUD,		//直道上下
	RoadType_TurnLeft,		//左转
	RoadType_TurnRight,		//右转
	RoadType_Trap,		//陷阱
	RoadType_Disaster1,		//灾害类型1--骑士冲锋
	RoadType_Disaster2,		//灾害类型2--魔法星星
	RoadType_Straight1to2,		//扩宽（1到2）
	RoadType_Straight2to1,		//变窄（2到1）
};

public enum RoadHeight
{

    RoadHeight_Road,		//平的
    RoadHeight_HalfHighRoad,		//半高的，抬高的
    RoadHeight_HighRoad ,		//高的，抬高的
    RoadHeight_Ladder 		//梯子

}
/// <summary>
/// Members are numbered by position in a different order from PayType, so a numeric cast changes
/// meaning: MoneyType.Coin is 1, which is PayType.JEWEL.
/// </summary>
public enum MoneyType
{
    RMB,
    Coin,
    Jewel,
    Daibi
}

public enum PlayerState
{
	PlayerState_Run,		//跑
	PlayerState_Jump,		//跳
	PlayerState_Roll,		//滚
	PlayerState_Fly,		//飞
	PlayerState_Dead ,		//死亡
	PlayerState_Start ,		//开始前

}

public enum PlayerLane
{

    PlayerLane_Middle,		//中间道
    PlayerLane_Left,		//左道
    PlayerLane_Right,		//右道

}

public enum PayType
{
    RMB=0, //现金
    JEWEL=1, //钻石
    COIN=2, //金币
    DAIBI=3 //代币，在这要使用金币进行购买

}
