/*
 * Keeps an orthographic camera inside the rectangle between two corner pivots. It clamps the
 * camera's position in LateUpdate, after other scripts have moved it in that frame.
 */
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// 运营相机并且在限定位置的范围内
/// </summary>
public class SLGCameraController : MonoBehaviour
{
    [LabelText("左下角的Pivot")]
    public Transform leftButtomPivot;
    [LabelText("右上角的Pivot")]
    public Transform rightTopPivot;
    private SLGCameraMove cameraMove;
    private SLGCameraZoom cameraZoom;
    private Camera cam;
    private Vector2 widthClamp;
    private Vector2 heightClamp;
    // Start is called before the first frame update
    void Start()
    {
        cameraMove = GetComponent<SLGCameraMove>();
        cameraZoom = GetComponent<SLGCameraZoom>();
        cam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // orthographicSize is half the visible height, and scaling it by the aspect ratio gives
        // half the width: size 5 on 1920x1080 gives about 8.9.
        float camWidth = cam.orthographicSize / Screen.height * Screen.width;
        // The clamp ranges shrink the pivot rectangle by those half-extents so the view edges stay
        // inside it.
        widthClamp = new Vector2(leftButtomPivot.position.x + camWidth,rightTopPivot.transform.position.x - camWidth);
        float camHeight = cam.orthographicSize;
        heightClamp = new Vector2(leftButtomPivot.position.y + camHeight,rightTopPivot.transform.position.y - camHeight);
        transform.position = new Vector3(Mathf.Clamp(transform.position.x,widthClamp.x,widthClamp.y),Mathf.Clamp(transform.position.y,heightClamp.x,heightClamp.y),transform.position.z);
        Debug.Log("SLGCameraController: " + transform.position);
    }

    /// <summary>
    /// Draws the clamp rectangle from the most recent LateUpdate; all corners are at zero before
    /// the first one runs.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Vector3 tempPos1 = new Vector3(widthClamp.x,heightClamp.x,1);
        Vector3 tempPos2 = new Vector3(widthClamp.x,heightClamp.y,1);
        Vector3 tempPos3 = new Vector3(widthClamp.y,heightClamp.x,1);
        Vector3 tempPos4 = new Vector3(widthClamp.y,heightClamp.y,1);
        

        Gizmos.DrawLine(tempPos1,tempPos2);
        Gizmos.DrawLine(tempPos1,tempPos3);
        Gizmos.DrawLine(tempPos3,tempPos4);
        Gizmos.DrawLine(tempPos2,tempPos4);
    }
}
