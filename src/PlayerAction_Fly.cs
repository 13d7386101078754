/*
 * Runs the flight power-up in three phases kept in flyStatus. The player climbs at a launch speed
 * to FLY_HEIGHT, hovers until the upgrade's plane time has passed, then falls under
 * ACCELERATION_Y_FLY_FALL until grounded. Entering and both ways of ending switch
 * PlayerController's state, run speed, vertical motion and animation flags.
 */
using UnityEngine;

public class PlayerAction_Fly : PlayerAction
{
    // 0:上升 1：悬空 2：下落
    public int flyStatus;

    /// <summary>
    /// Vertical group at priority 2; an equal-priority action cannot interrupt it, and no repeats
    /// are queued.
    /// </summary>
    public override void Init(PlayerActionRoot actoinRoot)
    {
        base.Init(actoinRoot);
        groupId = PlayerActionRoot.ACTION_GROUP_Y;
        priority = 2;
        interrupt_prioritySame = false;
        interrupt_self = false;
        continueEnterFlag = false;
        maxContinueEnterCount = 0;
    }

    public override void ActionEnter()
    {
        // A second entry while flying is ignored, so it restarts neither the timer nor the climb.
        if (actionActive) return;
        
        base.ActionEnter();
        
        flyStatus = 0;

        PlayerController.Instance.ResetDoubleJump();
        PlayerController.Instance.StopDizze();

        PlayerController.Instance.playerState = PlayerState.PlayerState_Fly;
        PlayerController.Instance.animationController.SetFlyBool();

        PlayerController.Instance.runSpeed = PlayerController.RUN_SPEED_FLY;
        PlayerController.Instance.acceleration_y = 0f;
        PlayerController.Instance.velocity_y = PlayerController.VELOCITY_Y_FLY_LAUNCH;
        // Applies one frame of the launch velocity at once, before the first ActionUpdate.
        PlayerController.Instance.characterController.Move(new Vector3(0, PlayerController.Instance.velocity_y, 0f) * Time.smoothDeltaTime);
    }
    public override void ActionUpdate()
    {
        base.ActionUpdate();

        if (flyStatus == 0)
        {
            if (PlayerController.Instance.transform.position.y >= PlayerController.FLY_HEIGHT)
            {
                PlayerController.Instance.transform.position = new Vector3(PlayerController.Instance.transform.position.x, PlayerController.FLY_HEIGHT, PlayerController.Instance.transform.position.z);
                PlayerController.Instance.velocity_y = 0;
                PlayerController.Instance.acceleration_y = 0;

                flyStatus = 1;
                PlayerController.Instance.flyEffectTrans.gameObject.SetActive(true);
            }
        }
        else if (flyStatus == 1)
        {
            // actionActiveTime counts from entry, so the climb uses up plane time: with 8 seconds
            // of plane time and a 1 second climb, the hover lasts about 7.
            if (actionActiveTime >= PowerUpgradeData.Instance.GetPlaneTime())
            {
                StartFall();
            }
        }
        else if (flyStatus == 2)
        {
            // The fall ends when the character controller reports ground contact, not at a set
            // height.
            if(PlayerController.Instance.characterController.isGrounded == true)
            {
                ActionExit();
            }
        }
    }

    private void StartFall()
    {
        flyStatus = 2;
        PlayerController.Instance.animationController.SetEndFlyBool();
        PlayerController.Instance.acceleration_y = PlayerController.ACCELERATION_Y_FLY_FALL;
        PlayerController.Instance.velocity_y = 0;
        PlayerController.Instance.flyEffectTrans.gameObject.SetActive(false);

        ItemsCreateManager.Instance.FlyCoinDisappear();
        ItemsCreateManager.Instance.RemoveDownItems();
    }

    public override void ActionInterrupt()
    {
        // Undoes the same movement and animation state as a normal exit, but skips the coin clear
        // and leaves flyStatus for the next entry to reset.
        PlayerController.Instance.ResetMove_Y();
        PlayerController.Instance.runSpeed = PlayerController.RUN_SPEED_DEFAULT;
        PlayerController.Instance.animationController.ResetFlyFlagBool();
        PlayerController.Instance.animationController.ResetEndFlyBool();

		PlayerController.Instance.animationController.ResetFeiTransform();
		
        base.ActionInterrupt();
    }

    public override void ActionExit()
    {
        ItemsCreateManager.Instance.FlyCoinDisappear();
        flyStatus = 0;
        PlayerController.Instance.ResetMove_Y();
        PlayerController.Instance.runSpeed = PlayerController.RUN_SPEED_DEFAULT;
        PlayerController.Instance.animationController.ResetFlyFlagBool();
        PlayerController.Instance.animationController.ResetEndFlyBool();

		PlayerController.Instance.animationController.ResetFeiTransform();
		
        // Called last because it hands control to returnAction or removes this action from the
        // root, so the resets must happen first.
        base.ActionExit();
    }
     
}
