/*
 * Runs the jump action in the vertical (Y) action group. On entry it takes the next flag from the
 * queue filled by PlayerActionRoot.Jump, picks a height of 6 (big jump) or 1.8, and starts the
 * upward move, the jump animation and the daily jump count. Each update first waits for the peak,
 * then waits to land. After landing it plays the land animation and exits after 0.1 s.
 * Interrupting clears the queued flags; a normal exit keeps them for the next entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 跳跃
/// </summary>
public class PlayerAction_Jump : PlayerAction
{
    /// <summary>
    /// 跳跃阶段 
    /// 0=开始跳跃 => 1=开始下降 
    /// </summary>
    public int jumpStatus;

    /// <summary>
    /// 是否为大跳
    /// </summary>
    public bool bigJumpFlag;

    /// <summary>
    /// Target height above curRoadHeight: 1.8 for a normal jump, 6 for a big jump.
    /// </summary>
    private float m_jumpHeight;   // 跳跃高度

    /// <summary>
    /// 是否上升阶段结束
    /// </summary>
    private bool m_animDownFlag;
    /// <summary>
    /// 下落落地动画中的临时时间
    /// </summary>
    private float m_landTimeTemp;
    /// <summary>
    /// 落地动画的最大时间
    /// </summary>
    private float m_landTime = 0.1f;

    // 连跳的大跳情况
    public List<bool> continueBigJumpFlag = new List<bool>();

    // 初始化
    public override void Init(PlayerActionRoot actoinRoot)
    {
        base.Init(actoinRoot);
        groupId = PlayerActionRoot.ACTION_GROUP_Y;
        // Jump and roll share priority 1, so each can interrupt the other. With interrupt_self
        // false and continueEnterFlag true, pressing jump while jumping makes
        // PlayerActionRoot.ChangeAction call ActionContinueEnter instead of restarting.
        priority = 1;
        interrupt_prioritySame = true;
        interrupt_self = false;
        continueEnterFlag = true;
        maxContinueEnterCount = 1;

        m_landTimeTemp = 0;
        continueBigJumpFlag.Clear();
    }

    // 跳跃入口
    public override void ActionEnter()
    {
        base.ActionEnter();

        // 连跳，某一次是大跳取该次的大跳情况
        if (continueBigJumpFlag.Count > 0)
        {
            // The queue is first in, first out. Example: Jump(true) then Jump(false) queue [true,
            // false]. This entry takes true and leaves [false] for the next entry. If the queue is
            // empty, bigJumpFlag keeps its current value, which exit and interrupt set to false.
            bigJumpFlag = continueBigJumpFlag[0];
            continueBigJumpFlag.RemoveAt(0);
        }

        jumpStatus = 0;
        m_animDownFlag = false;
        m_landTimeTemp = 0;

        PlayerController.Instance.playerState = PlayerState.PlayerState_Jump;
        m_jumpHeight = bigJumpFlag ? PlayerController.BIG_JUMP_HEIGHT : PlayerController.JUMP_HEIGHT;
        PlayerController.Instance.acceleration_y = PlayerController.ACCELERATION_Y_GRAVITY;
        PlayerController.Instance.SetJumpMove_Y(m_jumpHeight);
        // A CharacterController updates isGrounded only when Move is called, so this tiny downward
        // step refreshes it before the jump's own updates read it.
        PlayerController.Instance.characterController.Move(new Vector3(0, -0.01f, 0) * Time.smoothDeltaTime);

        PlayerController.Instance.animationController.SetJumpBool();
        // Clears a land flag that may remain from an earlier landing, so the new jump does not
        // start in the land animation.
        PlayerController.Instance.animationController.ResetHighDownLandBool();

        if (DailyMissionManager.Instance != null)
        {
            DailyMissionManager.Instance.AddDailyNums(DailyMissionType.Mission_JumpNums, 1);
        }
    }

    // 跳跃开始下降
    public void StartFall()
    {
        jumpStatus = 1;
    }

    // 跳跃的刷新函数
    public override void ActionUpdate()
    {
        base.ActionUpdate();

        // The rising phase ends when the character is grounded, when it reaches road height plus
        // jump height, or when vertical speed is zero. Example: on a road at height 3, a normal
        // jump turns to falling once y >= 4.8.
        if (jumpStatus == 0)
        {
            if (PlayerController.Instance.characterController.isGrounded == true)
            {
                StartFall();
            }
            else if (PlayerController.Instance.transform.position.y >= m_jumpHeight + PlayerController.Instance.curRoadHeight || PlayerController.Instance.velocity_y == 0)
            {
                StartFall();
            }
        }

        if (jumpStatus == 1 && PlayerController.Instance.characterController.isGrounded == true)
        {
            // Sets the land bool once, on the first grounded frame of the fall. The timer then
            // adds up over grounded frames and is not reset if the character leaves the ground
            // again.
            if (m_landTimeTemp == 0)
            {
                PlayerController.Instance.animationController.SetHighDownLandBool();
            }

            m_landTimeTemp += Time.deltaTime;
            if (m_landTimeTemp >= m_landTime)
            {
                ActionExit();
            }
        }
    }


    // 被打断
    public override void ActionInterrupt()
    {
        PlayerController.Instance.animationController.ResetJumpFlagBool();
        PlayerController.Instance.animationController.ResetHighDownLandBool();

        // Unlike exit, interrupt also empties the queued big-jump flags and clears the land bool,
        // so an interrupted chain does not carry flags into a later jump.
        bigJumpFlag = false;
        jumpStatus = 0;
        m_landTimeTemp = 0;
        continueBigJumpFlag.Clear();
        PlayerController.Instance.ResetMove_Y();

        base.ActionInterrupt();
    }

    // 跳跃退出
    public override void ActionExit()
    {
        // Only the jump flags are reset here. HighDownLand is cleared on the next entry or by the
        // animator callback.
        PlayerController.Instance.animationController.ResetJumpFlagBool();

        bigJumpFlag = false;
        jumpStatus = 0;
        m_landTimeTemp = 0;
        PlayerController.Instance.ResetMove_Y();

        base.ActionExit();
    }
}
