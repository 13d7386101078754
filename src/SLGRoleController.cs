/*
 * Drives the single town character. MoveTo asks NavMesh2D for a waypoint list to a random point at
 * a building, Update walks that list one waypoint at a time, and when the list runs out the
 * character faces the building and speaks one of its lines through RoleCloudController. The
 * isMoving flag ties these together: while it is set, MoveTo ignores new targets and the
 * background coroutine skips its random show animations. Awake sets the static instance so other
 * scripts can reach the character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SLGRoleController : MonoBehaviour
{
    /// <summary>
    /// Remaining waypoints. Update moves toward path[0] and removes it on arrival, so a null or
    /// empty list means the walk is over.
    /// </summary>
    public List<Vector2> path;
    [HideInInspector]
    public Animator anim;
    public static SLGRoleController instance;
    public bool isMoving;
    public float moveSpeed;

    private BaseSLGBuilding targetBuilding;
    /// <summary>
    /// Counts MoveTo calls made while already standing at the chosen point. A new walk resets it to
    /// 1, and its value limits which of the building's lines may be picked.
    /// </summary>
    private int thisTargetNum;

    private void Awake()
    {
        instance = this;
        anim = GetComponent<Animator>();
    }

    private void Start()
    {
        StartCoroutine(SLGRandomShow());
    }

    void Update()
    {
        if (path != null && path.Count != 0)
        {
            transform.position = Vector2.MoveTowards(transform.position, path[0], moveSpeed * Time.deltaTime);
            // On arrival the waypoint is dropped and the speech cloud is hidden. Until then the
            // character keeps turning toward the next waypoint.
            if (Vector2.Distance(transform.position, path[0]) < 0.01f)
            {
                path.RemoveAt(0);
                RoleCloudController.instance.cloudParent.SetActive(false);
            }
            else
            {
                ThreeDLookAtTwoD(path[0]);
            }
        }
        else if (isMoving)
        {
            // Runs once per walk: the path has run out but isMoving is still set. It clears the
            // flag, speaks a random line from the target building if it has any, and faces the
            // building.
            isMoving = false;
            if (targetBuilding.words != null && targetBuilding.words.Count > 0)
            {
                RoleCloudController.instance.ShowWords(targetBuilding.words[UnityEngine.Random.Range(0, targetBuilding.words.Count)]);
            }
            ThreeDLookAtTwoD(targetBuilding.transform.position);
            anim.SetBool("IsRun", false);
        }
        else
        {
            anim.SetBool("IsRun", false);
        }
    }

    private void ThreeDLookAtTwoD(Vector2 target)
    {
        Vector2 look = target - new Vector2(transform.position.x, transform.position.y);

        // Turns the 2D direction into a yaw. Atan2 gives the angle from +x, scaled to degrees, and
        // the code subtracts that angle from 90. Example: a target straight to the right gives 0,
        // so the yaw is 90; a target straight up gives 90, so the yaw is 0.
        Vector3 angle = new Vector3(0, 90 - Mathf.Atan2(look.y, look.x) / 3.1415926f * 180, 0);

        transform.localEulerAngles = angle;
    }

    public void MoveTo(BaseSLGBuilding building)
    {
        if (isMoving)
        {
            return;
        }
        var pos = building.GetRandomPoint();
        targetBuilding = building;
        // Within 0.1 of the chosen point counts as already there. The character does not walk and
        // only speaks a line.
        if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), pos) < 0.1f)
        {
            thisTargetNum++;
            ThreeDLookAtTwoD(building.transform.position);
            // Repeated calls widen the pool of lines. With thisTargetNum at 5 or less, index 0 or
            // 1 is picked; at 6 to 8, index 0 to 2; after that, always index 2. These branches
            // read up to index 2, so they rely on the building having at least three lines.
            if (thisTargetNum <= 5)
            {
                RoleCloudController.instance.ShowWords(targetBuilding.words[UnityEngine.Random.Range(0, 2)]);
            }
            else if (thisTargetNum <= 8)
            {
                RoleCloudController.instance.ShowWords(targetBuilding.words[UnityEngine.Random.Range(0, 3)]);
            }
            else if (thisTargetNum > 8)
            {
                RoleCloudController.instance.ShowWords(targetBuilding.words[2]);
            }
            return;
        }
        path = NavMesh2D.GetPath(transform.position, pos);
        thisTargetNum = 1;
        anim.SetBool("IsRun", true);
        anim.Play("run");
        isMoving = true;
    }

    public void SetTo(AnimObjectShow target)
    {
        transform.position = new Vector3(target.tempNavPoint.position.x, target.tempNavPoint.position.y, transform.position.z);
        ThreeDLookAtTwoD(new Vector2(target.transform.position.x, target.transform.position.y));
    }

    public void SetTo(Vector3 pos)
    {
        transform.position = pos;
        ThreeDLookAtTwoD(pos);
    }

    public void PlayRandomShow()
    {
        // The int overload of Range excludes 5, so each of the five show clips is equally likely.
        int showType = UnityEngine.Random.Range(0, 5);
        switch (showType)
        {
            case 0:
                anim.Play("Show1");
                break;
            case 1:
                anim.Play("Show2");
                break;
            case 2:
                anim.Play("Show3");
                break;
            case 3:
                anim.Play("Show4");
                break;
            case 4:
                anim.Play("Show5");
                break;
        }
    }

    public void SetToIdle()
    {
        anim.Play("Idle");
    }

    IEnumerator SLGRandomShow()
    {
        // A destroyed Unity object compares as false, so the loop ends once the component is
        // destroyed.
        while (this)
        {
            // Waits 5 to 10 seconds between shows. A show that comes due while walking is skipped,
            // not queued.
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
            if (!isMoving)
            {
                PlayRandomShow();
            }
        }
    }
}
