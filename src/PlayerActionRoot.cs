/*
 * Keeps one reusable instance of each player action and at most one current action per group, Y or
 * XZ, in curActions. Init wires the actions, makes run the returnAction of jump, fly and roll, and
 * enters run. ActionUpdate ticks the Y action, then the XZ action. Requests go through
 * ChangeAction, which applies the priority and self-interrupt rules. ForceChangeAction and
 * NextAction skip those rules. The shortcut methods play a sound on every request, even one
 * ChangeAction ignores.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家动作管理器
/// </summary>
public class PlayerActionRoot : MonoBehaviour
{
    /// <summary>
    /// 动作组 - Y轴相关的动作组
    /// </summary>
    public const int ACTION_GROUP_Y = 1;
    /// <summary>
    /// 动作组 - X、Z轴相关的动作组
    /// </summary>
    public const int ACTION_GROUP_XZ = 2;

    /// <summary>
    /// Each action is created once and reused, so field values such as jump's flag queue last
    /// across entries.
    /// </summary>
    public PlayerAction_Jump action_jump = new PlayerAction_Jump();
    public PlayerAction_Fly action_fly = new PlayerAction_Fly();
    public PlayerAction_Run action_run = new PlayerAction_Run();
    public PlayerAction_Roll action_roll = new PlayerAction_Roll();
    public PlayerAction_ChangeLineLeft action_changeLineLeft = new PlayerAction_ChangeLineLeft();
    public PlayerAction_ChangeLineRight action_changeLineRight = new PlayerAction_ChangeLineRight();

    /// <summary>
    /// 当前的动作列表
    /// </summary>
    public Dictionary<int, PlayerAction> curActions = new Dictionary<int, PlayerAction>();

    /// <summary>
    /// Must run before ActionUpdate; it resets curActions and enters run directly without going
    /// through ChangeAction.
    /// </summary>
    public void Init()
    {
        action_jump.Init(this);
        action_fly.Init(this);
        action_run.Init(this);
        action_roll.Init(this);
        action_changeLineLeft.Init(this);
        action_changeLineRight.Init(this);

        action_jump.returnAction = action_run;
        action_fly.returnAction = action_run;
        action_roll.returnAction = action_run;
        action_changeLineLeft.returnAction = null;
        action_changeLineRight.returnAction = null;

        curActions.Clear();
        curActions[action_run.groupId] = action_run;
        action_run.ActionEnter();
    }

    public void ActionUpdate()
    {
        if (curActions.ContainsKey(ACTION_GROUP_Y))
        {
            curActions[ACTION_GROUP_Y].Update();
        }
        if (curActions.ContainsKey(ACTION_GROUP_XZ))
        {
            curActions[ACTION_GROUP_XZ].Update();
        }
    }

    // 换动作
    public void ChangeAction(PlayerAction action)
    {
        // Rules: the same action restarts if interrupt_self is set, or else continues if
        // continueEnterFlag is set. A different action replaces the current one if its priority is
        // higher, or equal while the current action allows same-priority interrupts. Otherwise the
        // request is dropped. Example: run (0) → jump (1) replaces run, and jump's preAction
        // becomes run.
        if (curActions.ContainsKey(action.groupId))
        {
            PlayerAction curAction = curActions[action.groupId];

            // 如果换的是同一个动作
            if (action.isCurrent == true)
            {
                if (curAction.interrupt_self == true)
                {
                    curAction.ActionInterrupt();
                    curAction.ActionEnter();
                }
                else if (curAction.continueEnterFlag == true)
                {
                    curAction.ActionContinueEnter();
                }
            }
            // 如果换不是同一个动作，优先级高的可以打断低级的，或者相同优先级可以打断
            else if ((action.priority > curAction.priority) || (curAction.interrupt_prioritySame == true && action.priority == curAction.priority))
            {
                action.preAction = curAction;
                curAction.ActionInterrupt();
                curActions[action.groupId] = action;
                action.ActionEnter();
            }

            return;
        }

        // 如果该动作组中没有动作
        curActions[action.groupId] = action;
        action.ActionEnter();
    }

    // 强制换动作，不管动作组中的动作
    public void ForceChangeAction(PlayerAction action)
    {
        // An action that is already current is left as it is. Otherwise the group's current action
        // is interrupted, so this expects the group to already hold an action.
        if (action.isCurrent == false)
        {
            curActions[action.groupId].ActionInterrupt();
            curActions[action.groupId] = action;
            action.ActionEnter();
        }
    }

    // 顺滑于当前动作直接跳转至某动作
    public void NextAction(PlayerAction action)
    {
        // The previous action is neither interrupted nor exited. It is only recorded as preAction,
        // and the new action is entered even if it is already current.
        if (curActions.ContainsKey(action.groupId))
        {
            PlayerAction curAction = curActions[action.groupId];
            action.preAction = curAction;
        }
        curActions[action.groupId] = action;
        action.ActionEnter();
    }

    // 删除某分组的某动作
    public void RemoveAction(PlayerAction action)
    {
        RemoveAction(action.groupId);
    }
    /// <summary>
    /// Only drops the entry; no exit or interrupt method is called.
    /// </summary>
    public void RemoveAction(int groupId)
    {
        if (curActions.ContainsKey(groupId))
        {
            curActions.Remove(groupId);
        }
    }

    // 快捷接口

    // 跳跃
    public void Jump(bool bigJump)
    {
        // The flag is queued before ChangeAction so that ActionEnter can read it. If the request
        // is dropped, the flag stays queued for a later jump entry.
        action_jump.continueBigJumpFlag.Add(bigJump);
        ChangeAction(action_jump);
        AudioManger.Instance.PlaySound("jump", 1, 0.0f);
    }

    // 翻滚
    public void Roll()
    {
        ChangeAction(action_roll);
        AudioManger.Instance.PlaySound("roll", 1, 0.0f);
    }

    // 飞行
    public void Fly()
    {
        ChangeAction(action_fly);
        AudioManger.Instance.PlaySound("fly", 1, 0.0f);
    }

    // 左换路
    public void ChangeLine_Left()
    {
        ChangeAction(action_changeLineLeft);
        AudioManger.Instance.PlaySound("changeLeft", 1, 0.0f);
    }
    // 右换路
    public void ChangeLine_Right()
    {
        ChangeAction(action_changeLineRight);
        AudioManger.Instance.PlaySound("changerRight", 1, 0.0f);
    }

    // 强制恢复到run
    public void ForceRun()
    {
        ForceChangeAction(action_run);
    }
}
