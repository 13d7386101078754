/*
 * Moves this object to follow a target each frame, copying its rotation and position, with
 * optional per-axis smoothing that ends by itself once that axis catches up. Y eases toward the
 * target at a fixed speed, while X and Z close a fraction of the gap per frame; SetDampingXZ
 * starts that smoothing. ChangeMainCameraVertex tweens the child camera between a high and a low
 * framing over two seconds.
 */
using DG.Tweening;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Core.Surrogates;

public class CameraFollower : MonoBehaviour {
    public Transform targetTrans;
    [Tooltip("Y轴角色掉落时相机的加速运动的重力加速度")]
    public float gravity_down = 6f;
    [Tooltip("Y轴角色跳起时相机的加速运动的重力加速度")]
    public float gravity_up = 6f;
    /// <summary>
    /// Fraction of the remaining X/Z gap closed per frame, shared by both axes: 0.5 halves the gap
    /// each frame, and 1 snaps to the target.
    /// </summary>
    public float dampingXZ = 0.5f;

    public Vector3 highPos = new Vector3(0f, 4.3f, -4.2f);
    public Vector3 highRotation = new Vector3(18f, 0, 0f);
    public Vector3 lowPos = new Vector3(0, 3.8f, -4f);
    public Vector3 lowRotation = new Vector3(16f, 0, 0);
    public bool dampingYFlag = false;
    public bool dampingXFlag = false;
    public bool dampingZFlag = false;

    private bool changeDampXZ = false;
    /// <summary>
    /// Amount added to dampingXZ per frame while changeDampXZ is on, so the smoothing tightens
    /// until it reaches 1.
    /// </summary>
    private float changeDampXZDelta = 0.1f;
    public float camBoardOffSet = 1.25f;
    public static CameraFollower Instance;

    public Camera startCamera;
    public Camera mainCamera;
    public GameObject kaiChangObj;
    public Material xibuBkgM, yulinBkgM;
    public Transform bkgMP;

    private void Awake()
    {
        Instance = this;
    }
    void Update ()
    {
        // Any axis whose damping flag is off copies the target exactly.
        float z = targetTrans.position.z;
        float x = targetTrans.position.x;
        float y = targetTrans.position.y;
            float targetY = targetTrans.position.y;
        if (dampingYFlag)
        {
          
            if (targetY < transform.position.y)//如果玩家掉落
            {
                // The camera moves down at gravity_down units per second but never below the
                // target. At y 5 with target 3, speed 6 and a 0.02 s frame, it goes to 4.88.
                targetY = transform.position.y - gravity_down * Time.smoothDeltaTime;
                targetY = Mathf.Max(targetY, targetTrans.position.y);//Max即如果targetY > 玩家实时位置的y，那么镜头会逐渐向下
            }
            else
            {
                targetY = transform.position.y + gravity_up * Time.smoothDeltaTime;
                targetY = Mathf.Min(targetY, targetTrans.position.y);
            }
            y = targetY;
            // Y damping ends once the camera is within 0.0001 of the target; after that Y follows
            // directly.
            if (Mathf.Abs(targetTrans.position.y - targetY) <= 0.0001f)
            {
                dampingYFlag = false;
            }
        }
        if (dampingXFlag)
        {
            if (changeDampXZ)
            {
                dampingXZ = Mathf.Min(dampingXZ + changeDampXZDelta, 1f);
                changeDampXZ = dampingXZ < 1f;
            }
            // With dampingXZ 0.5, camera x 0 and target x 4, the camera moves to 2, then 3, and so
            // on, and stops damping once it is within 0.05.
            float targetX = Mathf.Lerp(transform.position.x, targetTrans.position.x, dampingXZ);//线性插值
            x = targetX;
            if (Mathf.Abs(targetTrans.position.x - targetX) <= 0.05f)
            {
                dampingXFlag = false;
                changeDampXZ = false;
            }
        }
        if (dampingZFlag)
        {
            if (changeDampXZ)
            {
                dampingXZ = Mathf.Min(dampingXZ + changeDampXZDelta, 1f);
                changeDampXZ = dampingXZ < 1f;
            }
            float targetZ = Mathf.Lerp(transform.position.z, targetTrans.position.z, dampingXZ);
            z = targetZ;
            if (Mathf.Abs(targetTrans.position.z - targetZ) <= 0.05f)
            {
                dampingZFlag = false;
                changeDampXZ = false;
            }
        }
        transform.position = new Vector3(x, y, z);
        transform.rotation = targetTrans.rotation;
    }
    /// <summary>
    /// An axis starts smoothing only if it is not already smoothing, smoothing was requested, and
    /// the camera is off the target on that axis. The change settings are overwritten on every
    /// call.
    /// </summary>
    public void SetDampingXZ(bool dampingX,bool dampingZ,float value = 0.5f,bool changeDampXZ = false, float deltaChange = 0.1f)
    {
        if (dampingXFlag == false)
        {
            if (dampingX)
            {
                dampingXFlag = dampingX && transform.position.x != targetTrans.position.x;// 不等于是true
                dampingXZ = value;
            }
        }
        if (dampingZFlag == false)
        {
            if (dampingZ)
            {
                dampingZFlag = dampingZ && transform.position.z != targetTrans.position.z;
                dampingXZ = value;
            }
        }
        this.changeDampXZ = changeDampXZ;
        this.changeDampXZDelta = deltaChange;
    }

    /// <summary>
    /// Type 1 tweens to the high framing; any other value tweens to the low one.
    /// </summary>
    public void ChangeMainCameraVertex(int type)
    {
        if(type == 1)
        {
            DOTween.To(() => mainCamera.transform.localPosition, x => mainCamera.transform.localPosition = x, highPos,2f);
            DOTween.To(() => mainCamera.transform.localEulerAngles , x => mainCamera.transform.localEulerAngles = x, highRotation, 2f);
        }
        else
        {
            DOTween.To(() => mainCamera.transform.localPosition, x => mainCamera.transform.localPosition = x, lowPos, 2f);
            DOTween.To(() => mainCamera.transform.localEulerAngles, x => mainCamera.transform.localEulerAngles = x, lowRotation, 2f);
        }
    }
}
