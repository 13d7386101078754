/*
 * Pans the camera to a point for a build or level-up moment and can put it back afterwards. MoveTo
 * and MoveToTarget turn off the move and zoom components, record the position and orthographic
 * size, tween the transform, and on arrival, given a task, call SLGController based on task.time.
 * EndMoveToTarget either tweens back to the recorded values or re-enables the components at once.
 * Start must run before any move.
 */
using UnityEngine;
using DG.Tweening;

public class SLGSceneCameraController : MonoBehaviour {
    public static SLGSceneCameraController instance;
    SLGCameraMove cameraMove;
    SLGCameraZoom cameraZoom;
    Camera cam;
    float sizeBeforeMove;

    Vector3 posBeforeMove = Vector3.zero;
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        cameraMove = GetComponent<SLGCameraMove>();
        cameraZoom = GetComponent<SLGCameraZoom>();
        cam = GetComponent<Camera>();
	}

    public void MoveTo(Vector3 pos,float toTime,Task task = null)
    {
        // Disabling the components stops their per-frame updates while the tween moves the camera.
        cameraMove.enabled = false;
        cameraZoom.enabled = false;
        posBeforeMove = transform.position;
        sizeBeforeMove = cam.orthographicSize;
        transform.DOMove(pos, toTime).OnComplete(()=>
        {
            // Arrival triggers PlayAndChangeLook only when there is a task and its time is zero or
            // less. Otherwise it does nothing.
            if (task != null && task.time <= 0)
            {
                SLGController.Instance.PlayAndChangeLook(task);
            }
            
        });
    }
        


    public void MoveToTarget(Vector3 pos, float toTime, Task task = null)
    {

        cameraMove.enabled = false;
        cameraZoom.enabled = false;
        posBeforeMove = transform.position;
        sizeBeforeMove = cam.orthographicSize;
        transform.DOMove(pos, toTime).OnComplete(() =>
        {
            // Without a task the camera only moves. A time of at least 1.5 plays the effect and
            // the look change. Anything lower, zero included, shows levelupEffect and plays the
            // build sound.
            if (task == null)
                return;
            if (task.time >= 1.5f)
            {
                SLGController.Instance.playEffectAndChangeLook(task);
            }
            else
            {
                SLGController.Instance.levelupEffect.SetActive(true);
                AudioManger.Instance.PlaySound("buildHouse");
            }
                


        });
        // This runs as soon as the pan starts, so the zoom-in tween plays alongside the move.
        if (task != null && task.time <= 0)
            transform.GetComponent<SLGCameraZoom>().CheckCameraOrSize();

    }


    /// <summary>
    /// Setter that LeanTween calls each frame with the interpolated size.
    /// </summary>
    void ChangeOrthographicSize(float size)
    {
        cam.orthographicSize = size;
    }

    public void EndMoveToTarget(bool moveToBegin,float toTime)
    {
        if (moveToBegin)
        {
            transform.DOMove(posBeforeMove, toTime);
            // The move and the size tween run for the same duration. Control comes back only when
            // the size tween completes.
            LeanTween.value(gameObject, ChangeOrthographicSize, cam.orthographicSize, sizeBeforeMove, toTime).setOnComplete(()=>
            {
                cameraMove.enabled = true;
                cameraZoom.enabled = true;
            });
        }
        else
        {
            // The camera stays where it is and control comes back at once.
            cameraMove.enabled = true;
            cameraZoom.enabled = true;
        }
        
    }


}
