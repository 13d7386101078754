/*
 * Routes the player's physical contacts and trigger overlaps to the shared PlayerController,
 * CameraFollower and GameData instances by switching on the other collider's tag. Controller hits
 * set the ground level the player stands on and move the camera when that level changes. Trigger
 * entry and exit come in pairs that set and clear road, ladder and straight-end state. Triggers
 * are ignored once the player is dead. A coroutine started by one trigger restores that object's
 * child visuals five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerColliderHandle : MonoBehaviour
{
    /// <summary>
    /// Unity calls this for each collider the CharacterController touches while moving, so a branch
    /// can run on many frames in a row while the player rests on the same surface.
    /// </summary>
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {

        if (hit.collider.CompareTag("HighRoad"))
        {
            PlayerController.Instance.EnterHighRoad();
            // The check runs before roadHeight is assigned, so the camera moves only on the first
            // contact with a high road, not on every later hit.
            if (PlayerController.Instance.roadHeight != RoadHeight.RoadHeight_HighRoad)
            {
                CameraFollower.Instance.ChangeMainCameraVertex(1);
            }
            PlayerController.Instance.roadHeight = RoadHeight.RoadHeight_HighRoad;
            PlayerController.Instance.curRoadHeight = PlayerController.ROAD_HEIGHT_HIGH;
            PlayerController.Instance.inLadder = false;
        }
        else if (hit.collider.CompareTag("HalfHighRoad"))
        {
            PlayerController.Instance.roadHeight = RoadHeight.RoadHeight_HalfHighRoad;
            PlayerController.Instance.curRoadHeight = PlayerController.ROAD_HEIGHT_HALF_HIGH;
            PlayerController.Instance.inLadder = false;
        }
        else if (hit.collider.CompareTag("Road"))
        {
            if (PlayerController.Instance.roadHeight != RoadHeight.RoadHeight_Road)
            {
                CameraFollower.Instance.ChangeMainCameraVertex(2);
            }
            // While a ladder trigger has set inLadder, touching the road leaves the ladder height
            // in place instead of dropping it to ground level.
            if (!PlayerController.Instance.inLadder)
            {
                PlayerController.Instance.roadHeight = RoadHeight.RoadHeight_Road;
                PlayerController.Instance.curRoadHeight = PlayerController.ROAD_HEIGHT_ROAD;
            }
        }
        else if (hit.collider.CompareTag("LadderRoad"))
        {
            PlayerController.Instance.roadHeight = RoadHeight.RoadHeight_Ladder;
            // Height follows the player's y, clamped to the range 0 to 3: y = 4.2 gives 3, y =
            // -0.5 gives 0, and y = 1.2 stays 1.2.
            PlayerController.Instance.curRoadHeight = Mathf.Max(0f, PlayerController.Instance.transform.position.y);
            PlayerController.Instance.curRoadHeight = Mathf.Min(PlayerController.Instance.curRoadHeight, 3f);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // This early return covers every tag, so no pickup, hazard or scoring runs after death.
        if (PlayerController.Instance.playerState == PlayerState.PlayerState_Dead)
            return;
        if (other.CompareTag("Road"))
        {
            if (PlayerController.Instance.playerState != PlayerState.PlayerState_Dead)
            {
                // The road collider may sit one or two levels below its RoadNode, so the parent is
                // tried first and then the grandparent. If neither has a RoadNode, null is passed
                // on.
                RoadNode roadObj = other.transform.parent.GetComponent<RoadNode>();
                if (roadObj == null)
                {
                    roadObj = other.transform.parent.parent.GetComponent<RoadNode>();
                }
                PlayerController.Instance.EnterRoad(roadObj, false);
            }
        }
        else if (other.CompareTag("RoadTurnCheck"))
        {
            RoadNode curRoadNode = other.transform.parent.GetComponent<RoadNode>();
            if (curRoadNode)
            {
                // The second argument is true only for turn-check zones; plain road entry passes
                // false.
                PlayerController.Instance.EnterRoad(curRoadNode, true);
            }
        }
        else if (other.CompareTag("Disaster"))
        {
            PlayerController.Instance.PlayerDead(2, false);
        }
        else if (other.CompareTag("Item"))
        {
            NewItemBase itemBase = other.GetComponent<NewItemBase>();
            if (itemBase)
            {
                itemBase.GetItem(this.transform);
            }
        }
        else if (other.CompareTag("AppearCollider"))
        {
            CollapseObstracle obstracle = other.transform.parent.GetComponent<CollapseObstracle>();
            if (obstracle)
            {
                Debug.Log("CollapseObstracle rotate");
                obstracle.PlayItemAnimationRotate();
            }
        }
        else if (other.CompareTag("jumpblock"))
        {
            // A jump block counts only when it is passed mid-jump. Running into it in any other
            // state adds nothing.
            if (PlayerController.Instance.playerState == PlayerState.PlayerState_Jump)
            {
                GameData.Instance.AddJumpBlockNum(1);
            }
        }
        else if (other.CompareTag("Ladder"))
        {
            // Sets the flag that makes later Road hits keep the ladder height; OnTriggerExit
            // clears it.
            PlayerController.Instance.inLadder = true;
            PlayerController.Instance.roadHeight = RoadHeight.RoadHeight_Ladder;
            PlayerController.Instance.curRoadHeight = Mathf.Max(0f, PlayerController.Instance.transform.position.y);
            PlayerController.Instance.curRoadHeight = Mathf.Min(PlayerController.Instance.curRoadHeight, 3f);
        }
        else if (other.CompareTag("straightEnd"))
        {
            PlayerController.Instance.inStraightEnd = true;
        }
        else if (other.CompareTag("DanQi"))
        {
            Debug.Log("GuangQiang start xiaoshan");
            // The first child of the first child is hidden and the second is shown.
            // DelayResetGuangQiang swaps them back.
            other.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            other.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            GameData.Instance.CheckBkgMaterial();
            StartCoroutine(DelayResetGuangQiang(other.transform));
        }
    }

    /// <summary>
    /// Waits five seconds of scaled game time before restoring the children. Each entry starts its
    /// own coroutine, so two entries within five seconds schedule two restores.
    /// </summary>
    IEnumerator DelayResetGuangQiang(Transform t)
    {
        yield return new WaitForSeconds(5);
        t.GetChild(0).GetChild(0).gameObject.SetActive(true);
        t.GetChild(0).GetChild(1).gameObject.SetActive(false);
    }


    /// <summary>
    /// Undoes the state that OnTriggerEnter set, and finds the RoadNode the same way.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (PlayerController.Instance.playerState == PlayerState.PlayerState_Dead)
            return;
        if (other.CompareTag("Road"))
        {
            if (PlayerController.Instance.playerState != PlayerState.PlayerState_Dead)
            {
                RoadNode roadObj = other.transform.parent.GetComponent<RoadNode>();
                if (roadObj == null)
                {
                    roadObj = other.transform.parent.parent.GetComponent<RoadNode>();
                }
                PlayerController.Instance.LeaveRoad(roadObj);
            }
        }
        else if (other.CompareTag("RoadTurnCheck"))
        {
            // Leaving a turn zone resets the lane instead of calling LeaveRoad.
            PlayerController.Instance.ResetPlayerLane();
        }
        else if (other.CompareTag("Ladder"))
        {
            PlayerController.Instance.inLadder = false;
        }
        else if (other.CompareTag("straightEnd"))
        {
            PlayerController.Instance.inStraightEnd = false;
        }
    }
}
