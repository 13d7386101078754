/*
 * Bends the track: ResetCurverControl eases the near and far bend vectors to new targets over
 * easeTime seconds, and inReset stays true while it eases. deltaId is the track bend row applied.
 */
using UnityEngine;

public class CurverControl : MonoBehaviour
{
    public static CurverControl Instance;
    public bool inReset;
    public int deltaId;
    public float easeTime = 3f;
    public Vector4 nearCurve;
    public Vector4 farCurve;

    private Vector4 fromNear, fromFar, toNear, toFar;
    private float easedTime;

    void Awake()
    {
        Instance = this;
    }

    public void ResetCurverControl(Vector4 near, Vector4 far)
    {
        fromNear = nearCurve;
        fromFar = farCurve;
        toNear = near;
        toFar = far;
        easedTime = 0;
        inReset = true;
    }

    void Update()
    {
        if (!inReset)
        {
            return;
        }
        easedTime += Time.deltaTime;
        float t = Mathf.Clamp(easedTime / easeTime, 0, 1);
        nearCurve = fromNear + (toNear - fromNear) * t;
        farCurve = fromFar + (toFar - fromFar) * t;
        if (t >= 1)
        {
            inReset = false;
        }
    }
}
