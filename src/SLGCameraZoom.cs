/*
 * Sets the camera's starting size from the screen height and offers two build zooms. BuildZoomIn
 * tweens the orthographic size down toward a floor of 5. BuildZoomOut only sets targetOSize and
 * startZoomIn. Update then grows the size each frame until it reaches that target, and after each
 * step clamps the position into the width and height ranges of SLGCameraMove on the same object,
 * worked out again for the current size.
 */
using UnityEngine;
using DG.Tweening;

public class SLGCameraZoom : MonoBehaviour
{

    public static SLGCameraZoom intance;
    private float currentZoom = 0;
    /// <summary>The camera that will be zoomed (None = MainCamera)</summary>
    [Tooltip("The camera that will be zoomed (None = MainCamera)")]
    public Camera Camera;

    /// <summary>Allows you to force rotation with a specific amount of fingers (0 = any)</summary>
    [Tooltip("Allows you to force rotation with a specific amount of fingers (0 = any)")]
    public int RequiredFingerCount;

    /// <summary>How quickly the zoom reaches the target value</summary>
    [Tooltip("How quickly the zoom reaches the target value")]
    public float Dampening = 10.0f;

    /// <summary>Ignore fingers with StartedOverGui?</summary>
    [Tooltip("Ignore fingers with StartedOverGui?")]
    public bool IgnoreGuiFingers = true;

    /// <summary>The current FOV/Size</summary>
    [Tooltip("The current FOV/Size")]
    public float Zoom = 50.0f;

    /// <summary>Limit the FOV/Size?</summary>
    [Tooltip("Limit the FOV/Size?")]
    public bool ZoomClamp;

    /// <summary>The minimum FOV/Size we want to zoom to</summary>
    [Tooltip("The minimum FOV/Size we want to zoom to")]
    public float ZoomMin = 10.0f;

    /// <summary>The maximum FOV/Size we want to zoom to</summary>
    [Tooltip("The maximum FOV/Size we want to zoom to")]
    public float ZoomMax = 60.0f;


    float zoomNormal;
    /// <summary>
    /// Size that Update grows toward. It is set by BuildZoomOut and capped at 8.
    /// </summary>
    float targetOSize;
    /// <summary>
    /// While true, Update grows the orthographic size every frame.
    /// </summary>
    bool startZoomIn = false;
    public GameObject Scores;

    public void Awake()
    {
        intance = this;
    }

    /// <summary>
    /// A fixed step per frame, so the speed depends on frame rate: at 60 fps it adds 3 units per
    /// second.
    /// </summary>
    float addDelta = 0.05f;

    public void Update()
    {
        if (startZoomIn)
        {
            Camera.orthographicSize += addDelta;

            // The last step can overshoot by up to one step, for example from 7.97 to 8.02 with a
            // target of 8.
            if (Camera.orthographicSize >= targetOSize)
            {
                startZoomIn = false;
            }

            FixCameraPosition();//修正相机位置
        }
    }


    void FixCameraPosition()
    {//修正位置
        var cameraMove = transform.GetComponent<SLGCameraMove>();
        Vector2 widthClamp = cameraMove.widthClamp;
        Vector2 heightClamp = cameraMove.heightClamp;
        // When both width limits are zero, neither axis is clamped, including height.
        if (widthClamp.x == 0 && widthClamp.y == 0)
            return;
        // The ranges from the last drag were for a smaller size, so they follow the current one,
        // with the same math as SLGCameraMove.
        float camWidth = Camera.orthographicSize / Screen.height * Screen.width;
        widthClamp = new Vector2(cameraMove.leftButtomPivot.position.x + camWidth, cameraMove.rightTopPivot.position.x - camWidth);
        heightClamp = new Vector2(cameraMove.leftButtomPivot.position.y + Camera.orthographicSize, cameraMove.rightTopPivot.position.y - Camera.orthographicSize);

        // Each axis is clamped on its own. With widthClamp (-10, 10) and x = 12, x becomes 10.
        if (transform.position.x >= widthClamp.y)
        {
            transform.position = new Vector3(widthClamp.y, transform.position.y, transform.position.z);
        }
        if (transform.position.x <= widthClamp.x)
        {
            transform.position = new Vector3(widthClamp.x, transform.position.y, transform.position.z);
        }
        if (transform.position.y >= heightClamp.y)
        {
            transform.position = new Vector3(transform.position.x, heightClamp.y, transform.position.z);
        }
        if (transform.position.y <= heightClamp.x)
        {
            transform.position = new Vector3(transform.position.x, heightClamp.x, transform.position.z);
        }
    }

    /// <summary>
    /// Only forwards to BuildZoomIn.
    /// </summary>
    public void CheckCameraOrSize()
    {
        BuildZoomIn();
    }

    public void BuildZoomIn()
    {
        Debug.Log("BuildZoomIn");

        float start = Camera.orthographicSize;
        // A size of 9 gives 6. A size of 7 gives 4, which is raised to 5.
        float target = Camera.orthographicSize - 3f;
        if (target <= 5)
            target = 5;

        // A half-second tween from the current size, with no position clamp afterwards.
        DOTween.To(()=> Camera.orthographicSize, x=> Camera.orthographicSize = x,target,0.5f);
    }

    public void BuildZoomOut()
    {
        Vector2 widthClamp = transform.GetComponent<SLGCameraMove>().widthClamp;
        Vector2 heightClamp = GetComponent<SLGCameraMove>().heightClamp;

        // This local shadows the field, so it only sets the target. Update still grows the size by
        // 0.05 per frame. From 7.2 the target is 7.7; from 7.8 the target is capped at 8.
        float addDelta = 0.5f;
        {
            Debug.Log("BuildZoomOut");

            float start = Camera.orthographicSize;
            float target = Camera.orthographicSize + addDelta;

            if (target >= 8)
                target = 8;

            targetOSize = target;

            startZoomIn = true;



        }

    }

    public void Start()
    {
        // An empty Camera means the main camera, found once here for the zooms.
        Camera = Lean.Touch.LeanTouch.GetCamera(Camera, gameObject);
        // Half the screen height divided by 100. A height of 1080 gives 5.4.
        Zoom = Screen.height / 2f / 100f;
        zoomNormal = Zoom;
        SetZoom(Zoom);

    }

    private void SetZoom(float current)
    {
        // If Lean Touch finds no camera, nothing changes.
        var tmpCamera = Lean.Touch.LeanTouch.GetCamera(Camera, gameObject);

        if (tmpCamera != null)
        {
            // The same value is used as the orthographic size or as the field of view, depending
            // on the projection.
            if (tmpCamera.orthographic == true)
            {
                tmpCamera.orthographicSize = current;
            }
            else
            {
                tmpCamera.fieldOfView = current;
            }
        }
    }
}
