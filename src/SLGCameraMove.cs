/*
 * Pans the object opposite to the finger drag reported by Lean Touch and clamps the result to the
 * rectangle between two corner pivots, the same bounds SLGCameraController enforces. The clamp
 * ranges are recomputed only while fingers are down, so widthClamp and heightClamp keep the values
 * from the last drag.
 */
using UnityEngine;
using Lean.Touch;
using Sirenix.OdinInspector;
/// <summary>
/// This script allows you to manually move the current GameObject
/// </summary>
public class SLGCameraMove : MonoBehaviour
{
	[Tooltip("The camera the movement will be done relative to (None = MainCamera)")]
	public Camera Camera;

	[Tooltip("Ignore fingers if the finger count doesn't match? (0 = any)")]
	public int RequiredFingerCount;
	[LabelText("左下角的Pivot")]
    public Transform leftButtomPivot;
    [LabelText("右上角的Pivot")]
    public Transform rightTopPivot;
    public Vector2 widthClamp;
    public Vector2 heightClamp;

	[Tooltip("Ignore fingers with StartedOverGui?")]
	public bool IgnoreGuiFingers = true;

	[Tooltip("The distance from the camera the world drag delta will be calculated from (this only matters for perspective cameras)")]
	public float Distance = 1.0f;

	[Tooltip("The sensitivity of the movement, use -1 to invert")]
	public float Sensitivity = 1.0f;

	protected virtual void LateUpdate()
	{
		// Make sure the camera exists
		var cam = LeanTouch.GetCamera(Camera, gameObject);

		if (cam != null)
		{
			// Get the fingers we want to use
			var fingers = LeanTouch.GetFingers(IgnoreGuiFingers, RequiredFingerCount);

			// Calculate the screenDelta value based on these fingers
			if (fingers != null && fingers.Count > 0)
			{
				var worldDelta = LeanGesture.GetWorldDelta(fingers, Distance, cam);

				// Same half-extent math as SLGCameraController: orthographicSize is half the
				// visible height, times width over height for half the width.
				float camWidth = cam.orthographicSize / Screen.height * Screen.width;
			    widthClamp = new Vector2(leftButtomPivot.position.x + camWidth,rightTopPivot.transform.position.x - camWidth);
			    float camHeight = cam.orthographicSize;
			    heightClamp = new Vector2(leftButtomPivot.position.y + camHeight,rightTopPivot.transform.position.y - camHeight);
			    //输入开始才会控制，如果摄像头固定好了，那么输入固定
			    transform.position -= worldDelta * Sensitivity;
			    // Clamping after the move keeps each frame's result inside the bounds, so a fast
			    // drag stops at the edge.
			    transform.position = new Vector3(Mathf.Clamp(transform.position.x,widthClamp.x,widthClamp.y),Mathf.Clamp(transform.position.y,heightClamp.x,heightClamp.y),transform.position.z);

			}
		}
	}
	/// <summary>
	/// Draws the clamp rectangle computed during the last drag.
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
