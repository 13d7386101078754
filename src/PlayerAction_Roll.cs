/*
 * Runs the roll action in the Y group. It cancels vertical motion first. On the ground it fires
 * the roll trigger. In the air it drops the character straight to the ground found below and plays
 * the jump-to-roll animation. Either way it exits after one second of active time and counts one
 * roll toward the daily mission. Because interrupt_self is true, a new roll request during a roll
 * restarts it.
 */
using UnityEngine;

/// <summary>
/// 翻滚，高空也可进行翻滚
/// </summary>
public class PlayerAction_Roll : PlayerAction
{
    /// <summary>
    /// Both durations are 1 s, so the ground roll and the air roll end at the same time.
    /// </summary>
    public const float ROLL_TIME = 1.0f;
    public const float JUMP_ROLL_TIME = 1.0f;
    private float animTime;

    // 初始化
    public override void Init(PlayerActionRoot actoinRoot)
    {
        base.Init(actoinRoot);
        groupId = PlayerActionRoot.ACTION_GROUP_Y;
        priority = 1;
        interrupt_prioritySame = true;
        interrupt_self = true;
        continueEnterFlag = false;
        maxContinueEnterCount = 0;
    }

    // 翻滚入口
    public override void ActionEnter()
    {
        base.ActionEnter();

        // Clears any rising or falling move first, so an air roll does not keep a jump's vertical
        // speed.
        PlayerController.Instance.ResetMove_Y();
        PlayerController.Instance.playerState = PlayerState.PlayerState_Roll;

        if (PlayerController.Instance.characterController.isGrounded == false)
        {
            RaycastHit rayHit;
            float rayGroundHeight = 0;
            // The ray starts 0.51 units behind the character along runDirection and points
            // straight down with no length limit. If it hits nothing, rayGroundHeight stays 0.
            if (Physics.Raycast(PlayerController.Instance.transform.position - PlayerController.Instance.runDirection * 0.51f, Vector3.down, out rayHit))
            {
                // Tagged roads map to fixed heights: HighRoad 3, HalfHighRoad 1.5, Road 0. Any
                // other collider uses the hit point's y. Example: rolling in the air above a
                // HalfHighRoad calls QuickGround(1.5, 0).
                if (rayHit.collider.CompareTag("HighRoad"))
                {
                    rayGroundHeight = PlayerController.ROAD_HEIGHT_HIGH;
                }
                else if (rayHit.collider.CompareTag("HalfHighRoad"))
                {
                    rayGroundHeight = PlayerController.ROAD_HEIGHT_HALF_HIGH;
                }
                else if (rayHit.collider.CompareTag("Road"))
                {
                    rayGroundHeight = PlayerController.ROAD_HEIGHT_ROAD;
                }
                else
                {
                    rayGroundHeight = rayHit.point.y;
                }
            }
            PlayerController.Instance.QuickGround(rayGroundHeight, 0f);

            PlayerController.Instance.animationController.SetJumpToRollBool();
            animTime = JUMP_ROLL_TIME;
        }
        else
        {
            PlayerController.Instance.animationController.SetRollTrigger();
            animTime = ROLL_TIME;
        }

        if (DailyMissionManager.Instance != null)
        {
            DailyMissionManager.Instance.AddDailyNums(DailyMissionType.Mission_RollNums, 1);
        }
    }

    // 翻滚刷新函数
    public override void ActionUpdate()
    {
        base.ActionUpdate();

        // actionActiveTime comes from the base action. Exit happens on the first update where it
        // reaches animTime, which is 1 s in both cases.
        if (actionActiveTime >= animTime)
        {
            ActionExit();
        }
    }

    // 翻滚退出
    public override void ActionExit()
    {
        base.ActionExit();
    }
}
