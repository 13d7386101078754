/*
 * Moves the player one lane to the left of its run direction over changeTime seconds. ActionEnter
 * computes a target coordinate from the current road node and sets a constant sideways velocity on
 * PlayerController. ActionUpdate watches for the player to reach or pass that target, then snaps
 * to it and exits. The sideways move is only computed when runDirection lies along the x or z
 * axis.
 */
using UnityEngine;

public class PlayerAction_ChangeLineLeft : PlayerAction
{
	private float targetPos;
	/// <summary>
	/// -1 turns the lane offset toward the left of the run direction; the right lane change uses
	/// +1.
	/// </summary>
	private float changeType = -1f;
	
	/// <summary>
	/// Shares the XZ group with the right lane change, can be cut off by an equal-priority action,
	/// and can queue one repeat, but only while playLane is not Middle.
	/// </summary>
	public override void Init(PlayerActionRoot actoinRoot)
	{
		base.Init(actoinRoot);
		groupId = PlayerActionRoot.ACTION_GROUP_XZ;
		priority = 0;
		interrupt_prioritySame = true;
		interrupt_self = false;
		continueEnterFlag = true;
		maxContinueEnterCount = 1;
	}
	
	public override void ActionContinueEnter()
	{
		if(PlayerController.Instance.playLane == PlayerLane.PlayerLane_Middle) return;
		base.ActionContinueEnter();
	}
	
	
	
	public override void ActionEnter()
	{
		// When the player is already in the left lane, the action exits at once, which still
		// zeroes velocities and hands control on like a finished move.
		if(PlayerController.Instance.playLane == PlayerLane.PlayerLane_Left)
		{
			ActionExit();
			return;
		}

		base.ActionEnter();
		
		PlayerController.Instance.m_bChangeLane = true;
        PlayerController.Instance.ResetDoubleJump();

        // The product is 0 only when x or z is 0; for a diagonal direction no target or velocity
        // is set, and only the animation plays.
        if (PlayerController.Instance.runDirection.x * PlayerController.Instance.runDirection.z == 0)
        {
            PlayerController.Instance.m_changeLaneType = 1;
            PlayerController.Instance.beforeChangeRoadType = PlayerController.Instance.inRoadNode.roadType;
            float _distance = 0f;
            if (PlayerController.Instance.runDirection.x == 0)
            {
				// From the middle lane the target lies one LINE_DIST from the node; from the right
				// lane it is the node itself. For example, running along +z with the node at x 0
				// and LINE_DIST 2, the target is 0 + (-1)*2*1 = -2.
				targetPos = (PlayerController.Instance.playLane == PlayerLane.PlayerLane_Middle)
                    ? PlayerController.Instance.inRoadNode.transform.localPosition.x + changeType * PlayerController.LINE_DIST * PlayerController.Instance.runDirection.z
					: PlayerController.Instance.inRoadNode.transform.localPosition.x;
                _distance = targetPos - PlayerController.Instance.transform.localPosition.x;
                // The velocity covers the remaining distance in changeTime seconds, and its sign
                // carries the direction.
                PlayerController.Instance.velocity_x = _distance / PlayerController.Instance.changeTime;
                PlayerController.Instance.velocity_z = 0;
            }
            else
            {
				// Along x the sign flips: running +x from the middle lane, the target z is node z
				// + LINE_DIST.
				targetPos = (PlayerController.Instance.playLane == PlayerLane.PlayerLane_Middle)
                    ? PlayerController.Instance.inRoadNode.transform.localPosition.z - changeType * PlayerController.LINE_DIST * PlayerController.Instance.runDirection.x
					: PlayerController.Instance.inRoadNode.transform.localPosition.z;
                _distance = targetPos - PlayerController.Instance.transform.localPosition.z;
                PlayerController.Instance.velocity_x = 0;
                PlayerController.Instance.velocity_z = _distance / PlayerController.Instance.changeTime;
            }
            
        }
		PlayerController.Instance.ChangeLineAnim(1);
        
	}
	
	public override void ActionUpdate()
	{
		base.ActionUpdate();
		if (PlayerController.Instance.runDirection.x * PlayerController.Instance.runDirection.z == 0)
        {
            if (PlayerController.Instance.runDirection.x == 0)
            {
                if (PlayerController.Instance.runDirection.z > 0)
                {
                    // Moving left while running +z lowers x, so reaching or passing the target
                    // ends the move, and snapping removes the overshoot of the last frame.
                    if (PlayerController.Instance.transform.position.x <= targetPos)
                    {
                        PlayerController.Instance.transform.position = new Vector3(targetPos, PlayerController.Instance.transform.position.y, PlayerController.Instance.transform.position.z);
                        ActionExit();
                    }
                }
                else if (PlayerController.Instance.runDirection.z < 0)
                {
                    if (PlayerController.Instance.transform.position.x >= targetPos)
                    {
                        PlayerController.Instance.transform.position = new Vector3(targetPos, PlayerController.Instance.transform.position.y, PlayerController.Instance.transform.position.z);
                        ActionExit();
                    }
                }
            }
            else
            {
                if (PlayerController.Instance.runDirection.x > 0f)
                {
                    if (PlayerController.Instance.transform.position.z >= targetPos)
                    {
                        
                        PlayerController.Instance.transform.position = new Vector3(PlayerController.Instance.transform.position.x, PlayerController.Instance.transform.position.y, targetPos);
                        ActionExit();
                    }
                }
                else if (PlayerController.Instance.runDirection.x < 0f)
                {
                    if (PlayerController.Instance.transform.position.z <= targetPos)
                    {
                        PlayerController.Instance.transform.position = new Vector3(PlayerController.Instance.transform.position.x, PlayerController.Instance.transform.position.y, targetPos);
                        ActionExit();
                    }
                }
            }
        }

	}
	
	public override void ActionInterrupt()
	{
		base.ActionInterrupt();
		PlayerController.Instance.SetLandAfterChangeLine(1);
        PlayerController.Instance.animationController.ResetJumpLBool();
        PlayerController.Instance.animationController.ResetRotate();
	}
	
	public override void ActionExit()
	{
        // Velocities are cleared before base.ActionExit, because a queued repeat re-enters inside
        // it and sets new velocities that must not be wiped.
        PlayerController.Instance.velocity_x = 0f;
        PlayerController.Instance.velocity_z = 0f;
        PlayerController.Instance.SetLandAfterChangeLine(1);
        PlayerController.Instance.m_bChangeLane = false;
		base.ActionExit();
	}
}
