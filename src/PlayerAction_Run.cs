/*
 * Runs the default Y-group action, with priority 0, so any Y action of equal or higher priority
 * can replace it. While running, it watches for a fall off an edge: airborne and below the current
 * road height. It then sets the high-down animation and cancels vertical motion. On landing it
 * plays the land animation, and after 0.1 s it clears the fall state and fires the one-shot
 * highDownLandCallBack.
 */
using UnityEngine;

/// <summary>
/// 跑动
/// </summary>
public class PlayerAction_Run : PlayerAction
{
    /// <summary>
    /// 下落离开地面时开始
    /// </summary>
    private bool m_highDownFlag;
    public bool highDownFlag { get { return m_highDownFlag; } }

    /// <summary>
    /// 下落动画中的临时时间
    /// </summary>
    private float m_landTimeTemp;

    /// <summary>
    /// 下落落地后广播事件
    /// </summary>
    public CallBack highDownLandCallBack;

    /// <summary>
    /// 下落动画中的最大时间
    /// </summary>
    private float m_landTime = 0.1f;

    // 初始化
    public override void Init(PlayerActionRoot actoinRoot)
    {
        base.Init(actoinRoot);
        groupId = PlayerActionRoot.ACTION_GROUP_Y;
        priority = 0;
        interrupt_prioritySame = true;
        interrupt_self = true;
        continueEnterFlag = false;
        maxContinueEnterCount = 0;
        highDownLandCallBack = null;
    }

    // 跑动入口
    public override void ActionEnter()
    {
        base.ActionEnter();

        highDownLandCallBack = null;
        PlayerController.Instance.ResetMove_Y();
        PlayerController.Instance.playerState = PlayerState.PlayerState_Run;

        PlayerController.Instance.animationController.ResetHighDownBool();
    }

    // 跑动刷新函数
    public override void ActionUpdate()
    {
        base.ActionUpdate();

        // 高空下降
        if (m_highDownFlag == false && PlayerController.Instance.characterController.isGrounded == false)
        {
            // Being airborne alone is not enough; the character must also be below curRoadHeight.
            // Example: with the road at 3, being ungrounded at y = 2.9 starts the fall, but
            // ungrounded at y = 3.2 does not.
            if (PlayerController.Instance.transform.position.y < PlayerController.Instance.curRoadHeight)
            {
                m_highDownFlag = true;
                PlayerController.Instance.animationController.SetHighDownBool();
                PlayerController.Instance.ResetMove_Y();
            }
        }
        if (m_highDownFlag == true && PlayerController.Instance.characterController.isGrounded == true)
        {
            // The timer is 0 only on the first grounded frame of a landing, so the land bool is
            // set once.
            if (m_landTimeTemp == 0)
            {
                PlayerController.Instance.animationController.SetHighDownLandBool();
                PlayerController.Instance.ResetMove_Y();
            }

            m_landTimeTemp += Time.deltaTime;
            if (m_landTimeTemp >= m_landTime)
            {
                // Clearing the timer and flag here lets the next fall start fresh.
                m_landTimeTemp = 0;
                m_highDownFlag = false;
                PlayerController.Instance.animationController.ResetHighDownBool();

                if (highDownLandCallBack != null)
                {
                    // The field is cleared after the call, so a callback set from inside this call
                    // is also cleared.
                    highDownLandCallBack();
                    highDownLandCallBack = null;
                }
            }
        }
    }

    // 被打断
    public override void ActionInterrupt()
    {
        // m_highDownFlag and the land timer are not touched here, so a fall in progress carries
        // over when run is entered again.
        PlayerController.Instance.animationController.ResetHighDownBool();
        PlayerController.Instance.ResetMove_Y();
        base.ActionInterrupt();
    }

    // 跑动退出
    public override void ActionExit()
    {
        base.ActionExit();
    }
}
