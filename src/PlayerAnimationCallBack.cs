using UnityEngine;

/// <summary>
/// Animator state behaviour that, on entering a state, resets the bool or trigger parameters that
/// lead into it, so each transition fires once. It also tells PlayerController when the run state
/// is entered or left, and hides the parachute when the fly landDown state ends. It does nothing
/// until PlayerAnimationController.Init assigns animatorController.
/// </summary>
public class PlayerAnimationCallBack : StateMachineBehaviour
{
    /// <summary>
    /// Assigned at runtime by PlayerAnimationController.Init, not in the inspector.
    /// </summary>
    [HideInInspector]
    public PlayerAnimationController animatorController;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animatorController == null)
        {
            return;
        }

        // Names are full paths from the base layer, including sub-state machines such as highDown
        // and fly.
        if (stateInfo.IsName("BaseLayer.run"))
        {
            animatorController.ResetRunBool();
            animatorController.ResetReviveBool();
            PlayerController.Instance.OnEnterRunAnimation();
        }
        else if (stateInfo.IsName("BaseLayer.BroleRshift"))
        {

        }
        else if (stateInfo.IsName("BaseLayer.roll"))
        {
            animatorController.ResetRollTrigger();
        }
        else if (stateInfo.IsName("BaseLayer.Rchangeline"))
        {
            animatorController.ResetSlideRight();
        }
        else if (stateInfo.IsName("BaseLayer.Lchangeline"))
        {
            animatorController.ResetSlideLeft();
        }
        else if (stateInfo.IsName("BaseLayer.die01"))
        {
            // Every death state sets the death int back to 0 and clears HighDownBool, so neither
            // leads back into its state.
            animatorController.ResetNormalDead();
            animatorController.ResetHighDownBool();
        }
        else if (stateInfo.IsName("BaseLayer.die02"))
        {
            animatorController.ResetNormalDead();
            animatorController.ResetHighDownBool();
        }
        else if (stateInfo.IsName("BaseLayer.die03"))
        {
            animatorController.ResetNormalDead();
            animatorController.ResetHighDownBool();
        }
        else if (stateInfo.IsName("BaseLayer.die04"))
        {
            animatorController.ResetNormalDead();
            animatorController.ResetHighDownBool();
        }
        else if (stateInfo.IsName("BaseLayer.jump_up"))
        {
            // Only Jump is cleared here. JumpFlag stays set until the jump action resets it on
            // exit or interrupt.
            animatorController.ResetJumpBool();
        }
        else if (stateInfo.IsName("BaseLayer.roll2"))
        {
            animatorController.ResetJumpToRollBool();
        }
        else if (stateInfo.IsName("BaseLayer.highDown.JumpL"))
        {
            // JumpL and JumpR are reset on entry to their states in highDown. They are also
            // cleared by ResetJumpFlagBool.
            animatorController.ResetJumpLBool();
        }
        else if (stateInfo.IsName("BaseLayer.highDown.JumpR"))
        {
            animatorController.ResetJumpRBool();
        }
        else if (stateInfo.IsName("BaseLayer.highDown.highdown_land"))
        {
            animatorController.ResetHighDownLandBool();
        }
        else if (stateInfo.IsName("BaseLayer.fly.takeOff"))
        {
            // Only Fly is cleared on takeOff. FlyFlag stays until ResetFlyFlagBool.
            animatorController.ResetFlyBool();
        }
        else if (stateInfo.IsName("BaseLayer.happyRun"))
        {
            animatorController.ResetHappyRun();
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animatorController == null)
        {
            return;
        }

        // The slide bools are reset on both entering and leaving the lane-change states.
        if (stateInfo.IsName("BaseLayer.Rchangeline"))
        {
            animatorController.ResetSlideRight();
        }
        else if (stateInfo.IsName("BaseLayer.Lchangeline"))
        {
            animatorController.ResetSlideLeft();
        }
        else if (stateInfo.IsName("BaseLayer.die01"))
        {

        }
        else if (stateInfo.IsName("BaseLayer.die02"))
        {

        }
        else if (stateInfo.IsName("BaseLayer.die03"))
        {

        }
        else if (stateInfo.IsName("BaseLayer.roll"))
        {

        }
        else if (stateInfo.IsName("BaseLayer.run"))
        {
            PlayerController.Instance.OnExitRunAnimation();
        }
        else if (stateInfo.IsName("BaseLayer.jump_up"))
        {

        }
        else if (stateInfo.IsName("BaseLayer.takeOff"))
        {

        }
        else if (stateInfo.IsName("BaseLayer.fly.landDown"))
        {
            // The parachute shown by FeiDisappear is hidden once the fly landing state ends.
            animatorController.jiangluosanT.gameObject.SetActive(false);
        }
    }
}
