/*
 * Wraps the character's Animator, mostly as named set and reset pairs for bool, int, float and
 * trigger parameters. Some of these pairs also show or hide the props (plane, parachute, magnet
 * effect). Init links every PlayerAnimationCallBack on the animator back to this component.
 * ZRotate and YRotate run coroutines that tilt the model for a few frames and then snap it back to
 * zero. ResetAllAnim returns the parameters, props and rotation to their defaults.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PlayerAnimationController : MonoBehaviour
{
    /// <summary>
    /// Filled from the same GameObject by Init, which must run before any set or reset call.
    /// </summary>
    public Animator anim;

    public Transform jiafeimaoT;
    public Transform feijiT;
    /// <summary>
    /// Shown by FeiDisappear and hidden by ResetFeiTransform or by the callback when fly landDown
    /// ends. feijiT is shown by SetFlyBool.
    /// </summary>
    public Transform jiangluosanT;
    public Transform mangetT;

    private float maxRotateYAngle_Z;
    private bool rotateZRight = true;
    /// <summary>
    /// Vector3.back is (0, 0, -1), so adding it lowers the Z angle. A right tilt therefore turns to
    /// negative Z.
    /// </summary>
    private Vector3 rotateZDirRight = Vector3.back;
    private float maxRotateZAngle = 10f;

    private bool rotateYRight = true;
    /// <summary>
    /// The y component sets the turn direction about Y, and the z component is the sign used with
    /// maxRotateYAngle_Z. Both are negated for the other direction.
    /// </summary>
    private Vector3 rotateYDirRight = new Vector3(0, 1, -1);
    private float maxRotateYAngle = 20f;
    private float maxRotateYAngle_X = -10f;

    public void Init()
    {
        anim = this.GetComponent<Animator>();

        // Hands this controller to every PlayerAnimationCallBack instance on the animator's states
        // so they can reset parameters.
        PlayerAnimationCallBack[] callbacks = anim.GetBehaviours<PlayerAnimationCallBack>();
        for (int i = 0; i < callbacks.Length; i++)
        {
            callbacks[i].animatorController = this;
        }
    }

    /// <summary>
    /// Returns rotation, props and all parameters to their idle values, with no death id, flags or
    /// triggers set.
    /// </summary>
    public void ResetAllAnim()
    {
        ResetRotate();
        ResetEndFlyBool();
        ResetFeiTransform();
        ResetFlyFlagBool();
        ResetHighDownBool();
        ResetJumpFlagBool();
        ResetHighDownLandBool();
        ResetJumpToRollBool();
        ResetNormalDead();
        ResetReviveBool();
        ResetRollTrigger();
        ResetRunBool();
        ResetSlideLeft();
        ResetSlideRight();
        ResetHappyRun();
    }

    // anim set

    // 设置向左平移
    public void SetSlideLeft()
    {
        anim.SetBool("SlideLeft", true);
    }
    // 设置向左平移重置
    public void ResetSlideLeft()
    {
        anim.SetBool("SlideLeft", false);
    }
    // 设置向右平移
    public void SetSlideRight()
    {
        anim.SetBool("SlideRight", true);
    }
    // 设置向右平移重置
    public void ResetSlideRight()
    {
        anim.SetBool("SlideRight", false);
    }
    // 设置普通死亡动作
    public void SetNormalDead(int deadId)
    {
        // The int selects a death state. 0 means none, and the die states reset it to 0 on entry.
        anim.SetInteger("NormalDeadInt", deadId);
    }
    // 设置普通死亡动作重置
    public void ResetNormalDead()
    {
        anim.SetInteger("NormalDeadInt", 0);
    }
    // 设置复活动作
    public void SetReviveBool()
    {
        anim.SetBool("ReviveBool", true);
    }
    // 设置复活动作重置
    public void ResetReviveBool()
    {
        anim.SetBool("ReviveBool", false);
    }
    // 设置翻滚动作
    public void SetRollTrigger()
    {
        anim.SetTrigger("RollTrigger");
    }
    // 设置翻滚动作重置
    public void ResetRollTrigger()
    {
        // Clears a roll trigger that has not been used yet. The callback does this when the roll
        // state is entered.
        anim.ResetTrigger("RollTrigger");
    }
    // 设置默认跑动动作
    public void SetRunBool()
    {
        anim.SetBool("Run", true);
    }
    // 设置默认跑动动作重置
    public void ResetRunBool()
    {
        anim.SetBool("Run", false);
    }

    // 设置跳跃标识
    public void SetJumpFlagBool()
    {
        anim.SetBool("JumpFlag", true);
    }
    // 设置跳跃相关动作重置
    public void ResetJumpFlagBool()
    {
        // Clearing JumpFlag also clears Jump, JumpL and JumpR, so one call resets all jump
        // parameters.
        anim.SetBool("JumpFlag", false);
        ResetJumpBool();
        ResetJumpLBool();
        ResetJumpRBool();
    }

    // 设置跳跃动作
    public void SetJumpBool()
    {
        // Setting Jump also sets JumpFlag, which stays after the callback clears Jump.
        anim.SetBool("Jump", true);
        SetJumpFlagBool();
    }
    // 设置跳跃动作重置
    public void ResetJumpBool()
    {
        anim.SetBool("Jump", false);
    }

    // 设置高空下落脚着地后的动作
    public void SetHighDownLandBool()
    {
        anim.SetBool("HighDownLand", true);
    }
    // 设置高空下落脚着地后的动作重置
    public void ResetHighDownLandBool()
    {
        anim.SetBool("HighDownLand", false);
    }

    // 设置跳跃翻滚动作
    public void SetJumpToRollBool()
    {
        anim.SetBool("JumpToRoll", true);
    }
    // 设置跳跃翻滚动作重置
    public void ResetJumpToRollBool()
    {
        anim.SetBool("JumpToRoll", false);
    }

    // 设置跳跃左段动作
    public void SetJumpLBool()
    {
        anim.SetBool("JumpL", true);
    }
    // 设置跳跃左段动作重置
    public void ResetJumpLBool()
    {
        anim.SetBool("JumpL", false);
    }

    // 设置跳跃右段动作
    public void SetJumpRBool()
    {
        anim.SetBool("JumpR", true);
    }
    // 设置跳跃右段动作重置
    public void ResetJumpRBool()
    {
        anim.SetBool("JumpR", false);
    }

    // 设置高跳跃动作
    public void SetHighDownBool()
    {
        anim.SetBool("HighDownBool", true);
    }
    // 设置高跳跃动作重置
    public void ResetHighDownBool()
    {
        anim.SetBool("HighDownBool", false);
    }

    // 设置飞行动作
    public void SetFlyBool()
    {
        // Starting flight also shows the plane prop and sets FlyFlag.
        anim.SetBool("Fly", true);
        feijiT.gameObject.SetActive(true);
        SetFlyFlagBool();
    }
    // 设置飞行动作重置
    public void ResetFlyBool()
    {
        anim.SetBool("Fly", false);
    }

    // 设置飞行标识
    public void SetFlyFlagBool()
    {
        anim.SetBool("FlyFlag", true);
    }
    // 设置飞行标识重置
    public void ResetFlyFlagBool()
    {
        anim.SetBool("FlyFlag", false);
        ResetFlyBool();
    }

    // 设置飞行结束动作
    public void SetEndFlyBool()
    {
        anim.SetBool("EndFlyBool", true);
    }
    // 设置飞行结束动作重置
    public void ResetEndFlyBool()
    {
        anim.SetBool("EndFlyBool", false);
    }

    // 设置无敌动作
    public void SetHappyRun()
    {
        anim.SetBool("Happy", true);
    }
    // 设置无敌动作重置
    public void ResetHappyRun()
    {
        anim.SetBool("Happy", false);
    }

    // 飞机消失
    public void FeiDisappear()
    {
        // Swaps the plane for the parachute; the parachute is hidden again when fly landDown ends.
        feijiT.gameObject.SetActive(false);
        jiangluosanT.gameObject.SetActive(true);
    }
    // 重置兔子的飞机
    public void ResetFeiTransform()
    {
        feijiT.gameObject.SetActive(false);
        // Also hides PlayerController's fly effect.
        PlayerController.Instance.flyEffectTrans.gameObject.SetActive(false);
        jiangluosanT.gameObject.SetActive(false);
    }

    // 设置吸金币特效显示
    public void SetMangetShow(bool show)
    {
        mangetT.gameObject.SetActive(show);
    }

    public void DieAnimationEnd()
    {

    }

    // 暂停动画
    public void PauseAnimation()
    {
        // Speed 0 freezes the animator, and resuming sets it back to exactly 1.
        anim.speed = 0;
    }
    // 恢复动画
    public void ResumeAnimation()
    {
        anim.speed = 1;
    }

    public void SetBroleBlendFloat(float broleBlend)
    {
        anim.SetFloat("BroleBlend", broleBlend);
    }

    public bool CurrentInRunAnimation()
    {
        // Checks layer 0 only. During a transition the current state is still the one being left.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("run"))
        {
            return true;
        }
        return false;
    }

    public void ResetRotate()
    {
        transform.localEulerAngles = Vector3.zero;
        StopCoroutine("CorZRotate");
        StopCoroutine("CorYRotate");
    }

    /// <summary>
    /// The direction is stored in a field that the coroutine reads, and a running tilt is stopped
    /// before a new one starts.
    /// </summary>
    public void ZRotate(bool rotateRight)
    {
        rotateZRight = rotateRight;
        StopCoroutine("CorZRotate");
        StartCoroutine("CorZRotate");
    }

    IEnumerator CorZRotate()
    {
        yield return new WaitForEndOfFrame();

        // Worked example for a right tilt: Z starts at -5. Five steps of 2 along (0, 0, -1) reach
        // -15. Three steps of 10/3 back return it to -5, and the final tween with duration 0 snaps
        // it to zero. A left tilt mirrors these values.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotateZRight ? -5 : 5);

        int rotateCount = 5;
        float rotateSpeed = maxRotateZAngle / rotateCount;

        Vector3 rotateFlag = rotateZRight ? rotateZDirRight : rotateZDirRight * -1;

        for (int i = 0; i < rotateCount; i++)
        {
            transform.localEulerAngles += rotateFlag * rotateSpeed;
            yield return new WaitForEndOfFrame();
        }

        int resetRotateCount = 3;

        rotateSpeed = maxRotateZAngle / resetRotateCount;

        rotateFlag *= -1;

        for (int i = 0; i < resetRotateCount; i++)
        {
            transform.localEulerAngles += rotateFlag * rotateSpeed;
            yield return new WaitForEndOfFrame();
        }

        // 位移返回重置
        transform.DOLocalRotate(Vector3.zero, 0, RotateMode.Fast);
    }

    public void YRotate(bool rotateRight)
    {
        rotateYRight = rotateRight;
        StopCoroutine("CorYRotate");
        StartCoroutine("CorYRotate");
    }

    // rotateYRight 往换路方向翻滚
    IEnumerator CorYRotate()
    {
        // Clears the Y and Z angles but keeps X.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0,  0);

        // Up to 3 frames of 20/3 degrees about Y in the turn direction, plus -10/3 about X each
        // step. Example: a right turn reaches Y +20 and X -10. The loop stops as soon as the
        // character is grounded.
        int rotateCount = 3;
        float rotateSpeed = maxRotateYAngle / rotateCount;

        float rotateSpeed_Z = maxRotateYAngle_Z / rotateCount;
        float rotateSpeed_X = maxRotateYAngle_X / rotateCount;

        Vector3 rotateFlag = rotateYRight ? rotateYDirRight : rotateYDirRight * -1;

        for (int i = 0; i < rotateCount; i++)
        {
            if(PlayerController.Instance.characterController.isGrounded == true)
            {
                break;
            }

            transform.localEulerAngles += new Vector3(rotateSpeed_X, rotateFlag.y * rotateSpeed, rotateFlag.z * rotateSpeed_Z);
            yield return new WaitForEndOfFrame();
        }

        // 等待两帧
        int countTemp = 2;
        // Holds the pose for up to two frames while still airborne.
        while (countTemp > 0 && PlayerController.Instance.characterController.isGrounded == false)
        {
            countTemp--;
            yield return new WaitForEndOfFrame();
        }

        // If the character is already grounded, no unwind steps run and the final snap to zero
        // does the reset. Otherwise 5 steps of 4 degrees turn Y back.
        int resetRotateCount = PlayerController.Instance.characterController.isGrounded ? 0 : 5;

        rotateSpeed = maxRotateYAngle / resetRotateCount;
        rotateSpeed_Z = maxRotateYAngle_Z / resetRotateCount;
        rotateSpeed_X = maxRotateYAngle_X / resetRotateCount;

        rotateFlag *= -1;

        for (int i = 0; i < resetRotateCount; i++)
        {
            if (PlayerController.Instance.characterController.isGrounded == true)
            {
                break;
            }

            transform.localEulerAngles += new Vector3(rotateSpeed_X, rotateFlag.y * rotateSpeed, rotateFlag.z * rotateSpeed_Z);
            yield return new WaitForEndOfFrame();
        }

        // 位移返回重置
        transform.DOLocalRotate(Vector3.zero, 0, RotateMode.Fast);
    }
}
