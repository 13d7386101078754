/*
 * Turns player input into runner actions: InputDetect, called by outside code, runs keyboard
 * checks, touch-swipe checks or both, according to the keyInput and touchInput flags. Keys map
 * one-to-one onto PlayerController calls. A press stores its position in currentPos, and each
 * frame the drag from that point is checked until its squared length passes a threshold. The drag
 * angle then picks one of four directions. While the tutorial guide shows, that direction goes to
 * the guide UI; otherwise it becomes a lane change, jump or roll once the guide state is above
 * zero.
 */
using UnityEngine;

public class PlayerInputController : MonoBehaviour
{
    public bool keyInput = false;
    public bool touchInput = false;
    /// <summary>
    /// Set on press and cleared after one swipe fires, on release or on death, so each press yields
    /// at most one action.
    /// </summary>
    bool activeInput = false;

    

    /// <summary>
    /// Pointer position at press time; every later drag is measured from here, not from the
    /// previous frame.
    /// </summary>
    Vector2 currentPos;

    //新的输入检测函数都在这
    public void InputDetect()
    {
        // There is no Update here, and the Down checks hold for one frame only, so this must be
        // called every frame to catch input.
        if (keyInput == true)
        {
            DetectKeys();
        }
        if (touchInput == true)
        {
            DirectionAngleInput();
        }
    }


	/// <summary>
	/// The else-if chain handles at most one key per frame, in the order A, D, W, S, F, Q, R, T; A
	/// and D pass 1 and 2 to ChangeLane, the same values the left and right swipes use.
	/// </summary>
	public void DetectKeys()
	{
        if (Input.GetKeyDown(KeyCode.A))
        {
            PlayerController.Instance.ChangeLane(1);
        }

        else if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerController.Instance.ChangeLane(2);
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            PlayerController.Instance.PlayerJump(false);
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            PlayerController.Instance.PlayerRoll();
        }
        else if (Input.GetKeyDown(KeyCode.F))
        {
            PlayerController.Instance.PlayStartFly();
        }
        else if (Input.GetKeyDown(KeyCode.Q))
        {
            PlayerController.Instance.PlayerJump(true);
        }
        else if (Input.GetKeyDown(KeyCode.R))
        {
            PlayerController.Instance.PlayerRevive();
        }
        else if (Input.GetKeyDown(KeyCode.T))
        {
            PlayerController.Instance.PlayerBroleChange(1f);
        }
    }

    void DirectionAngleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            currentPos = Input.mousePosition;
            activeInput = true;
        }

        if (Input.GetMouseButton(0) && activeInput == true)
        {
            // A death mid-drag ends the press, so no swipe fires afterwards.
            if (PlayerController.Instance.playerState == PlayerState.PlayerState_Dead)
            {
                activeInput = false;
                return;
            }

            float angle = GetAngleAtan2(currentPos, Input.mousePosition);
            float length = GetMoveLength(currentPos, Input.mousePosition);
            // GetMoveLength returns the squared distance, so 144 means a 12-pixel drag; e.g. a
            // drag of (9, 9) gives 81 + 81 = 162 and fires.
            if (length > 144f)
            {
                // Truncates to whole degrees and shifts the -180..180 range from Atan2 to 0..359;
                // e.g. -30 becomes 330, a right swipe.
                int value = (int)angle;
                value += 360;
                value = value % 360;
                if (PlayerController.Instance.playerState != PlayerState.PlayerState_Dead)
                {
                    if ((value >= 0 && value < 45) || (value > 315 && value <= 360))   //right
                    {
                        // While the guide shows, the swipe goes to GuideTouchMove with 2 right, 4
                        // up, 3 left, 5 down, and the player does not move.
                        if (NoviceGuideManager.Instance.GuideInShow())
                        {
                            GameGuideUI.Instance.GuideTouchMove(2);
                        }
                        else
                        {
                            if (NewSingletonBase<NewPlayerData>.Instance.GetGuideState() > 0)
                            {
                                PlayerController.Instance.ChangeLane(2);
                            }
                        }
                    }
                    else if (value >= 45 && value < 135)   //up
                    {
                        if (NoviceGuideManager.Instance.GuideInShow())
                        {
                            GameGuideUI.Instance.GuideTouchMove(4);
                        }
                        else
                        {
                            // Up and left swipes also need pauseRun to be false, which the debug
                            // panel sets while it is open; right and down swipes do not check it.
                            if (NewSingletonBase<NewPlayerData>.Instance.GetGuideState() > 0 && MonoSingletonBase<GameData>.Instance.pauseRun == false)
                            {
                                PlayerController.Instance.PlayerJump(false);
                            }
                        }
                    }
                    else if (value >= 135 && value < 225) //left
                    {
                        if (NoviceGuideManager.Instance.GuideInShow())
                        {
                            GameGuideUI.Instance.GuideTouchMove(3);
                        }
                        else
                        {
                            if (NewSingletonBase<NewPlayerData>.Instance.GetGuideState() > 0 && MonoSingletonBase<GameData>.Instance.pauseRun == false)
                            {
                                PlayerController.Instance.ChangeLane(1);
                            }
                        }
                    }
                    else        //down
                    {
                        if (NoviceGuideManager.Instance.GuideInShow())
                        {
                            GameGuideUI.Instance.GuideTouchMove(5);
                        }
                        else
                        {
                            if (NewSingletonBase<NewPlayerData>.Instance.GetGuideState() > 0)
                            {
                                PlayerController.Instance.PlayerRoll();
                            }
                        }
                    }
                }

                // Cleared whether or not an action ran, so a held drag cannot fire again until the
                // next press.
                activeInput = false;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            activeInput = false;
        }
    }

    /// <summary>
    /// Skips the square root; the caller compares against a squared threshold.
    /// </summary>
    public static float GetMoveLength(Vector3 form, Vector3 to)
    {
        float yLength = to.y - form.y;
        float xLength = to.x - form.x;

        return yLength * yLength + xLength * xLength;
    }

    /// <summary>
    /// newPos is just (to.x, form.y), so this is Atan2 of the y and x differences in degrees, with
    /// 0 pointing right and 90 up in screen space.
    /// </summary>
    public static float GetAngleAtan2(Vector3 form, Vector3 to)
    {
        Vector3 newPos = Vector3.zero;
        newPos.x = to.x;
        newPos.y = form.y;
        float dy = to.y - newPos.y;
        float dx = newPos.x - form.x;

        return RadToDegree(Mathf.Atan2(dy, dx));
    }

    /// <summary>
    /// Uses Atan of the slope instead, so the result stays within -90..90; e.g. drags of (1, 1) and
    /// (-1, -1) both give 45.
    /// </summary>
    public static float GetAngle(Vector3 form, Vector3 to)
    {
        Vector3 newPos = Vector3.zero;
        newPos.x = to.x;
        newPos.y = form.y;
        float dy = to.y - newPos.y;
        float dx = newPos.x - form.x;
        float slope = dy / dx;
        return RadToDegree(Mathf.Atan(slope));
    }

    public static float RadToDegree(float radians)
    {
        return radians * 180 / Mathf.PI;
    }
}
