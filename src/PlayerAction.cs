/*
 * Base class for player actions run by a PlayerActionRoot: Init binds the root, ActionEnter starts
 * the action, Update forwards to ActionUpdate only while it is active, and ActionExit or
 * ActionInterrupt ends it. On exit a queued repeat re-enters the action; otherwise control passes
 * to returnAction, or the root removes the action.
 */
using UnityEngine;

public class PlayerAction
{

    // 动作组ID
    public int groupId;

    // 优先级
    public int priority;


    // 相同优先级是否可中断
    public bool interrupt_prioritySame = true;


    // 是否可自我中段
    public bool interrupt_self;

    // 是否允许持续进入
    public bool continueEnterFlag;

    // 最大继续执行次数
    public int maxContinueEnterCount;  

    // 当前执行次数
    private int m_continueEnterCount;


    // 动作是否激活
    protected bool actionActive;
    public bool isCurrent
    {
        get
        {
            return actionActive;
        }
    }

    //当前激活时间
    public float actionActiveTime;

    public PlayerAction preAction;

    // 当前动作退出时返回的上个动作
    public PlayerAction returnAction;  

    private PlayerActionRoot actoinRoot;

    public virtual void Init(PlayerActionRoot actoinRoot)
    {
        this.actoinRoot = actoinRoot;
        actionActive = false;
        actionActiveTime = 0;
    }

    // 动作进入时
    public virtual void ActionEnter()
    {
        actionActive = true;
        actionActiveTime = 0;
    }


    // 动作没有打断继续进入时
    public virtual void ActionContinueEnter()
    {
        // With maxContinueEnterCount 1, one repeat request while the action runs raises the count
        // to 1, further requests are ignored, and ActionExit then replays the action once.
        if (continueEnterFlag && m_continueEnterCount < maxContinueEnterCount)
        {
            m_continueEnterCount ++;
        }
    }

    // 清空重复次数
    public virtual void ClearContinueCount()
    {
        m_continueEnterCount = 0;
    }


    // 动作更新调度
    public void Update()
    {
        if (!actionActive) return;
        ActionUpdate();
    }

    // 动作更新
    public virtual void ActionUpdate()
    {
        // Counts seconds since the last ActionEnter; subclasses call base first so this timer
        // keeps running.
        actionActiveTime += Time.deltaTime;
    }

    // 动作被打断时的处理
    public virtual void ActionInterrupt()
    {
        actionActive = false;
        actionActiveTime = 0;
        // Unlike ActionExit, an interrupt drops queued repeats and does not call the root.
        m_continueEnterCount = 0;
    }

    // 动作执行完时退出
    public virtual void ActionExit()
    {
        actionActive = false;
        actionActiveTime = 0;
               
        if (continueEnterFlag && m_continueEnterCount > 0)
        {
            m_continueEnterCount--;
            ActionEnter();
        }
        else if (returnAction != null)
        {
            actoinRoot.NextAction(returnAction);
        }
        else
        {            
            actoinRoot.RemoveAction(this);
        }
    }
}
