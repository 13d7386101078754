/*
 * Drives the runner every frame. Update reads input, ramps runSpeed from startSpeed toward a
 * difficulty-based target, and moves the CharacterController along runDirection using its own
 * vertical gravity model. It then eases the runner back onto its lane and places VirtualPlayer as
 * the camera's follow target. Lane changes, jumps and rolls are handed to actionRoot, while
 * ChangeLandTween and SetJumpMove_Y set the velocities that MoveForward applies. EnterRoad and
 * LeaveRoad keep RoadCreaterManager adding and removing road segments. Power-ups, dizziness, death
 * and revival toggle shared flags and coroutines that MoveForward, CheckPos and PlayerDead read.
 */
using DG.Tweening;
using SaveDataClasses;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// 全局 Constants
    public static float ACCELERATION_Y_GRAVITY = 55;    // EN: Falling acceleration is 55 in default mode.
    public static float ACCELERATION_Y_GRAVITY2 = 15;   // EN: Acceleration of height drop is 15 in special mode.
    /// <summary>
    /// Share of the jump height spent under the weaker gravity. For a 1.8 jump, the top 0.27 is
    /// covered at 15 and the rest at 55.
    /// </summary>
    public static float HEIGHT_SCALE_CHANGE_GRAVITY = 0.15f;    // EN: Height drop ratio is 0.15 in special mode.
    /// <summary>
    /// Set in Awake, so other scripts can reach the controller from their own Start onward; only
    /// one controller is expected per scene.
    /// </summary>
    public static PlayerController Instance;
    [HideInInspector] public CharacterController characterController;
    PlayerInputController inputController;
    public PlayerAnimationController animationController;
    /// <summary>
    /// Only PlayerState_Dead and PlayerState_Run are tested here. Dead stops movement, lane
    /// centring and road removal.
    /// </summary>
    public PlayerState playerState = PlayerState.PlayerState_Start;
    /// <summary>
    /// Set by EnterHighRoad and cleared the first frame the runner is airborne and not flying,
    /// which counts one drop from a high platform.
    /// </summary>
    bool inHighStep;
    public PlayerLane playLane = PlayerLane.PlayerLane_Middle;
    public RoadNode inRoadNode;
    /// <summary>
    /// Reset to 0 on revive; it is not otherwise read in this class.
    /// </summary>
    public int inRoadId = 0;
    public bool m_bChangeLane;
    /// <summary>
    /// 1 means a move to the left and 2 a move to the right. SetLandAfterChangeLine and
    /// PlayerColliderItemEdge read it after the move has started.
    /// </summary>
    public int m_changeLaneType;
    public bool doubleChangeLine;
    int doubleChangeType;
    public bool doubleJump;
    public bool m_bigJump;
    public bool m_Invincible;
    public bool isProtectShield;
    float protectShieldTime;
    public GameObject magnetCheckCollider;
    public bool m_magnetState;
    public bool doubleCoin;
    public Transform doubleEffect;
    public Transform dizzTrans;    //眩晕
    public Transform flyEffectTrans;
    public ParticleSystem getCoin;
    public Transform runDustEffect;
    public Transform mangetEffect;
    /// <summary>
    /// Not read in this class.
    /// </summary>
    public RoadHeight roadHeight;
    /// <summary>
    /// Speed at the start of the ramp; Update lerps runSpeed from here to targetSpeed over
    /// startSpeedFullTime seconds.
    /// </summary>
    public float startSpeed = 4; //开场慢一点跑
    public float runSpeed = 8;
    public float minSpeed = 8;
    public float maxSpeed = 11;
    public const float RUN_SPEED_DEFAULT = 12;  // EN: default run speed is 12.
    public const float RUN_SPEED_FLY = 30; // EN: speed is 30 when fly.
    public const float VELOCITY_Y_DEFAULT = -0.01f; // EN: Falling speed is -0.01 in default mode.
    public const float VELOCITY_Y_FLY_LAUNCH = 12; // EN: launch speed is 12 when fly
    public const float LAND_DOWN_TIME = 4.8f;
    public const float LINE_DIST = 2; // EN: Distance between lanes is 2.
    public const float JUMP_HEIGHT = 1.8f;// EN: Normal jump height is 1.8.
    public const float BIG_JUMP_HEIGHT = 6;   // EN: Big jump height is 6.
    public const float FLY_HEIGHT = 18; // EN: Fly height is 18.
    public const float ROAD_HEIGHT_ROAD = 0;
    public const float ROAD_HEIGHT_HALF_HIGH = 1.5f; // EN: HalfHigh platform's height is 1.5.
    public const float ROAD_HEIGHT_HIGH = 3; // EN: High platform's height is 3.
    public const float ACCELERATION_Y_FLY_FALL = 2.4f; // EN: Falling acceleration is 2.4 when player is flying.
    /// <summary>
    /// Lateral velocities set by SetMove_XZ_Linear for a lane change. MoveForward adds them on top
    /// of the forward run each frame.
    /// </summary>
    public float velocity_x;
    public float velocity_z;
    CallBack moveXZ_callback;
    /// <summary>
    /// Vertical speed at which jump gravity switches between the two strengths; computed in
    /// SetJumpMove_Y.
    /// </summary>
    public float velocityChangeGravity;
    public bool m_broleState;
    public Transform turn_camPos_left;
    public Transform turn_camPos_right;
    /// <summary>
    /// Height of the road the camera should track. Update compares it with preRoadHeight to notice
    /// a change in platform height.
    /// </summary>
    public float curRoadHeight;
    float preRoadHeight;
    public PlayerActionRoot actionRoot;
    public bool inLadder;
    public bool inStraightEnd;
    public GameObject kaichangObj;
    Vector3 StraightPos = Vector3.zero;
    Vector3 changeLaneTarget = Vector3.zero;
    public float changeTime = 0.1f;
    public RoadType beforeChangeRoadType = RoadType.RoadType_Straight;
    /// <summary>
    /// Not read in this class.
    /// </summary>
    float jumpValue = 1.2f;
    /// <summary>
    /// Used only in ChangeLandTween to estimate how far an airborne runner drops during a lane
    /// change.
    /// </summary>
    public float gravity = 4;
    public float acceleration_y = 4;
    public float velocity_y = -1;
    public float startSpeedTime = 0;
    /// <summary>
    /// Seconds the start ramp takes; Update ends the ramp once startSpeedTime reaches it.
    /// </summary>
    public float startSpeedFullTime = 2f;
    public bool startSpeedCheck = false;
    /// <summary>
    /// Keeps OnEnable from re-initialising on the first enable, which Unity runs before Start;
    /// Start clears it afterwards.
    /// </summary>
    bool firstIn = true;
    Vector3 jumpDist = new Vector3(0, 0, 15);
    public Vector3 runDirection = Vector3.forward;
    /// <summary>
    /// This frame's displacement handed to CharacterController.Move. Its length also feeds distance
    /// and score.
    /// </summary>
    public Vector3 runDirectionByTime = Vector3.zero;
    public Vector3 preNodeDir = Vector3.zero;
    public Vector3 lastStraightJointPos = Vector3.zero;
    /// <summary>
    /// Overwritten by GetPlayerTargetSpeed before each ramp, so the initial 12 is not used by the
    /// ramp.
    /// </summary>
    float targetSpeed = 12;
    /// <summary>
    /// Cycles the footstep clip name; because it starts at 1, the first clip played is run2.
    /// </summary>
    int runIndex = 1;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Places the two turn camera points mirrored around the runner, at ±(camBoardOffSet − 2)
        // on the local x axis.
        turn_camPos_left.transform.localPosition = new Vector3(2 - CameraFollower.Instance.camBoardOffSet, 0, 0);
        turn_camPos_right.transform.localPosition = new Vector3(CameraFollower.Instance.camBoardOffSet - 2, 0, 0);

        // Init must run before RoadCreaterManager.Init, because Init grabs the components and
        // starts the intro tween that later calls StartRun.
        Init();
        RoadCreaterManager.Instance.Init();

        firstIn = false;
    }

    private void OnEnable()
    {
        // Re-runs the whole intro when the object is enabled again after the first time, for
        // example on returning to the game scene.
        if (!firstIn)
        {
            Init();
            kaichangObj.SetActive(true);
            RoadCreaterManager.Instance.Init();
        }
        AudioManger.Instance.PlayMusic("xibu_bkg", 0.5f, 0f);
    }

    /// <summary>
    /// Caches the CharacterController, input and animation components and initialises the animator
    /// and action root. Then it starts the opening move, so every path into a run goes through
    /// StartMoveCut.
    /// </summary>
    public void Init()
    {
        GameItemData.Instance.GetDataRow();
        characterController = GetComponent<CharacterController>();
        inputController = GetComponent<PlayerInputController>();
        animationController = GetComponentInChildren<PlayerAnimationController>();
        animationController.Init();
        actionRoot.Init();
        StartMoveCut();
    }

    //重来..........
    public void ReInit()
    {
        playLane = PlayerLane.PlayerLane_Middle;
        CameraFollower.Instance.startCamera.gameObject.SetActive(true);
        // Pulls the start camera back to local z −42, so StartMoveCut's tween has a distance to
        // cover again.
        CameraFollower.Instance.startCamera.transform.localPosition = new Vector3(CameraFollower.Instance.startCamera.transform.localPosition.x, CameraFollower.Instance.startCamera.transform.localPosition.y, -42);
        CameraFollower.Instance.kaiChangObj.SetActive(true);
        RoadCreaterManager.Instance.RemoveAllRoads();
        // PlayerRevive resets velocities, actions and roads on a 0.1 s delay. This method then
        // places the runner at z −55 for the intro.
        PlayerRevive();
        GameData.Instance.InitMissionData();
        transform.localPosition = new Vector3(0, 0, -55);
        GameMainUI.Instance.Init();
        PlayerResumeAnimation();
        // Resets difficulty to 1, so the next ramp targets the first entry of
        // GetPlayerTargetSpeed's table.
        GameData.Instance.roadDifficulty = 1;
        ItemsCreateManager.Instance.pastPartNum = 0;
        kaichangObj.SetActive(true);
    }

    public void StartMoveCut()
    {
        // Reads the number of revives the chosen character allows at the start of each run.
        GameData.Instance.reviveNum = CharacterData.Instance.GetResurrectionNum(NewPlayerData.Instance.GetChosenCharacter());
        kaichangObj.SetActive(true);
        // The runner slides to z 1 over 2.5 s while the start camera reaches z 0 in 2 s. Running
        // only begins in the camera tween's completion callback, so the first 2 s are a scripted
        // approach.
        transform.DOMoveZ(1, 2.5f);
        CameraFollower.Instance.startCamera.transform.DOMoveZ(0, 2f).OnComplete(() => {
            CameraFollower.Instance.startCamera.gameObject.SetActive(false);
            GameTransUI.Instance.Hide();
            StartRun();
        });
        // Restarts the 5 s timer that hides the opening object.
        StopCoroutine(DelayHideKai());
        StartCoroutine(DelayHideKai());
    }

    public IEnumerator DelayHideKai()
    {
        yield return new WaitForSeconds(5);
        kaichangObj.SetActive(false);
    }

    public IEnumerator DelayShowTrans()
    {
        yield return new WaitForSeconds(1);
        // Freezes movement one second in, before the transition UI appears; a later StartRun or
        // realStartRun clears pauseRun again.
        GameData.Instance.pauseRun = true;
        GameTransUI.Instance.Show();
        yield return new WaitForSeconds(5);
        CameraFollower.Instance.kaiChangObj.SetActive(false);
    }

    /// <summary>
    /// Begins the speed ramp from startSpeed; Update advances it each frame until
    /// startSpeedFullTime has passed.
    /// </summary>
    public void PlayerSpeedStartToNormal()
    {
        startSpeedTime = 0;
        runSpeed = startSpeed;
        startSpeedCheck = true;
        targetSpeed = GetPlayerTargetSpeed();
    }

    /// <summary>
    /// Maps roadDifficulty to a run speed. Difficulty 1 gives 10.5 and 7 gives 16.5; any value
    /// outside 1..7 makes the list index throw.
    /// </summary>
    public float GetPlayerTargetSpeed()
    {
        List<float> speeds = new List<float>();
        speeds.Add(10.5f);
        speeds.Add(11f);
        speeds.Add(12f);
        speeds.Add(13.5f);
        speeds.Add(14f);
        speeds.Add(15f);
        speeds.Add(16.5f);

        targetSpeed = speeds[GameData.Instance.roadDifficulty - 1];
        return targetSpeed;
    }

    public void Update()
    {
        // Input runs first, so lane, jump and roll requests from this frame affect the movement
        // below.
        inputController.InputDetect();
        //加速
        if (startSpeedCheck)
        {
            // Example with the defaults: startSpeed 4 and target 10.5 over 2 s gives runSpeed 7.25
            // at 1 s. The lerp clamps at 10.5 on the frame the ramp ends.
            startSpeedTime += Time.deltaTime;
            if (startSpeedFullTime <= startSpeedTime)
            {
                startSpeedCheck = false;
            }
            runSpeed = Mathf.Lerp(startSpeed, targetSpeed, startSpeedTime / startSpeedFullTime);
        }

        // Order matters: MoveForward applies forward and vertical motion, actions update, and
        // CheckPos then pulls the runner back onto its lane before the camera target is computed.
        MoveForward();
        actionRoot.ActionUpdate();
        CheckPos();

        #region Camera
        // The camera follows a virtual point that starts at the runner's position; each axis is
        // then smoothed or clamped separately.
        float camVirtualPosX = transform.position.x;
        float camVirtualPosY = transform.position.y;
        float camVirtualPosZ = transform.position.z;
        // A platform height change snaps the camera target to the new height once and turns on
        // vertical damping, so the camera eases up or down rather than jumping.
        if (preRoadHeight != curRoadHeight)
        {
            preRoadHeight = curRoadHeight;
            CameraFollower.Instance.dampingYFlag = true;
            camVirtualPosY = curRoadHeight;
        }
        else if (transform.position.y < curRoadHeight)
        {
            // Below the road, the camera target drops to ground level only when more than 2 under
            // a road that is itself above 2. Example: at y 0.5 under a road at 3, the target
            // becomes 0. A shallower dip keeps the road height.
            if (transform.position.y < (curRoadHeight - 2) && ((curRoadHeight - 2) > 0))
            {
                CameraFollower.Instance.dampingYFlag = true;
                camVirtualPosY = 0;
            }
            else
            {
                camVirtualPosY = curRoadHeight;
            }
        }
        else if (actionRoot.action_jump.isCurrent && !actionRoot.action_jump.bigJumpFlag)
        {
            // A normal jump keeps the camera at road height so it does not bob; a big jump lets
            // the camera follow the runner's y.
            camVirtualPosY = curRoadHeight;
        }
        // Lateral clamping applies only on axis-aligned roads, where one of runDirection's x or z
        // is zero.
        if (inRoadNode != null && (runDirection.x * runDirection.z == 0))
        {
            float damping = 0.5f;
            if (isFlying)
                damping = 0.3f;

            if (runDirection.x == 0)
            {
                // Keeps the camera target within camBoardOffSet of the road centre. A runner in an
                // outer lane beyond that band gets a target at the band's edge.
                if (transform.position.x < (inRoadNode.transform.localPosition.x - CameraFollower.Instance.camBoardOffSet))
                {
                    camVirtualPosX = inRoadNode.transform.localPosition.x - CameraFollower.Instance.camBoardOffSet;
                }
                else if (transform.position.x > (inRoadNode.transform.localPosition.x + CameraFollower.Instance.camBoardOffSet))
                {
                    camVirtualPosX = inRoadNode.transform.localPosition.x + CameraFollower.Instance.camBoardOffSet;
                }
                // During a big jump the virtual point is not moved here and damping is reset
                // without the axis flags; the unconditional assignment below still sets the point.
                if (actionRoot.action_jump.isCurrent && actionRoot.action_jump.bigJumpFlag)
                {
                    CameraFollower.Instance.SetDampingXZ(false, false, 0.5f, false, 0.1f);
                }
                else
                {
                    VirtualPlayer.Instance.transform.position = new Vector3(camVirtualPosX, camVirtualPosY, camVirtualPosZ);
                    CameraFollower.Instance.SetDampingXZ(true, false, damping, false, 0.1f);
                }
            }
            else if (runDirection.z == 0)
            {
                if (transform.position.z < (inRoadNode.transform.localPosition.z - CameraFollower.Instance.camBoardOffSet))
                {
                    camVirtualPosZ = inRoadNode.transform.localPosition.z - CameraFollower.Instance.camBoardOffSet;
                }
                else if (transform.position.z > (inRoadNode.transform.localPosition.z + CameraFollower.Instance.camBoardOffSet))
                {
                    camVirtualPosZ = inRoadNode.transform.localPosition.z + CameraFollower.Instance.camBoardOffSet;
                }
                if (actionRoot.action_jump.isCurrent && actionRoot.action_jump.bigJumpFlag)
                {
                    CameraFollower.Instance.SetDampingXZ(false, false, 0.5f, false, 0.1f);
                }
                else
                {
                    VirtualPlayer.Instance.transform.position = new Vector3(camVirtualPosX, camVirtualPosY, camVirtualPosZ);
                    CameraFollower.Instance.SetDampingXZ(false, true, damping, false, 0.1f);
                }
            }
        }
        // Written again for every case, so the virtual point always ends the frame at the computed
        // target with the runner's rotation.
        VirtualPlayer.Instance.transform.position = new Vector3(camVirtualPosX, camVirtualPosY, camVirtualPosZ);
        VirtualPlayer.Instance.transform.rotation = transform.rotation;
        #endregion

        // One footstep clip every 20 frames, cycling through run1 to run6, only while actually
        // running.
        if (Time.frameCount % 20 == 0 && !GameData.Instance.pauseRun && playerState == PlayerState.PlayerState_Run)
        {
            AudioManger.Instance.PlaySound("run" + (runIndex % 6 + 1), 1f, 0);
            runIndex++;
        }
        // Weather follows the camera target's z at a fixed height of 2.
        WeatherManager.Instance.transform.position = new Vector3(0, 2, camVirtualPosZ);

        //眩晕效果一闪
        if (inDizze)
        {
            // Flashing effect: dizzeInt counts 0 to 9, and each active skinned mesh under the
            // first child is hidden only on the frames where it is 0, so the model blinks once
            // every ten frames.
            for (int i = 0; i < transform.GetChild(0).childCount; i++)
            {
                if (transform.GetChild(0).GetChild(i).gameObject.activeInHierarchy && transform.GetChild(0).GetChild(i).GetComponent<SkinnedMeshRenderer>() != null)
                {
                    transform.GetChild(0).GetChild(i).GetComponent<SkinnedMeshRenderer>().enabled = dizzeInt % 10 > 0;
                }
            }
            dizzeInt = (dizzeInt + 1) % 10;
        }
    }

    public void ResetPlayerLane()
    {
        playLane = PlayerLane.PlayerLane_Middle;
    }

    /// <summary>
    /// Called when the runner reaches a road node. It records the node for lane centring and takes
    /// its direction as the new runDirection. Each entered node asks for one new road piece, which
    /// keeps road ahead of the runner.
    /// </summary>
    public void EnterRoad(RoadNode rd, bool needTurn = false)
    {
        inRoadNode = rd;
        if (rd.roadType == RoadType.RoadType_Straight)
        {
            // Remembered only for straight pieces, so it holds the last straight joint even while
            // on other road types.
            lastStraightJointPos = rd.GetJointPos(rd);
        }
        runDirection = rd.RoadNodeDirection;
        RoadCreaterManager.Instance.CreateRandomRoad();
    }

    public void LeaveRoad(RoadNode rn)
    {
        // Kept after leaving a node. Road removal is skipped while dead, so the road the runner
        // died on stays in place.
        preNodeDir = rn.RoadNodeDirection;
        if (playerState != PlayerState.PlayerState_Dead)
        {
            RoadCreaterManager.Instance.RemoveRoad();
        }
    }

    public void EnterHighRoad()
    {
        inHighStep = true;
    }

    #region PlayerRunStart
    /// <summary>
    /// Reached from the intro tween's completion in StartMoveCut. The day's mission shows once a
    /// run, 1 s in, outside the run tutorial.
    /// </summary>
    public void StartRun()
    {
        if (!NorneLioSceneManager.Instance.hasShowMission && DailyMissionManager.Instance != null && NewPlayerData.Instance.GetDailyMissoinInfo() != "" && !NoviceGuideManager.Instance.InRunGuide())
            StartCoroutine(StartShowMission());
        realStartRun();
    }

    IEnumerator StartShowMission()
    {
        yield return new WaitForSeconds(1);
        GameMissionUI.Instance.Show();
        NorneLioSceneManager.Instance.hasShowMission = true;
    }

    public void realStartRun()
    {
        // Unpausing here lets MoveForward and CheckPos start acting on the same frame the run
        // animation and speed ramp begin.
        GameData.Instance.pauseRun = false;
        animationController.SetRunBool();
        PlayerSpeedStartToNormal();
    }

    public void OnEnterRunAnimation()
    {
        runDustEffect.gameObject.SetActive(true);
    }

    public void OnExitRunAnimation()
    {
        runDustEffect.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Puts the runner back into a plain fall: a tiny downward speed with full gravity.
    /// </summary>
    public void ResetMove_Y()
    {
        velocity_y = VELOCITY_Y_DEFAULT;
        acceleration_y = ACCELERATION_Y_GRAVITY;
    }

    /// <summary>
    /// Splits the jump so that the top HEIGHT_SCALE_CHANGE_GRAVITY share is covered under the
    /// weaker gravity. Example for 1.8: the switch height is 0.27, velocityChangeGravity is
    /// √(2·0.27·15)≈2.85, and the launch speed is √(8.1 + 2·1.53·55)≈13.28. Rising at 55 from 13.28
    /// to 2.85 covers 1.53, and the last 0.27 at 15 reaches exactly 1.8.
    /// </summary>
    public void SetJumpMove_Y(float maxHeight)
    {
        float heightChangeGravity = maxHeight * HEIGHT_SCALE_CHANGE_GRAVITY;
        velocityChangeGravity = Mathf.Sqrt(2 * heightChangeGravity * ACCELERATION_Y_GRAVITY2);
        velocity_y = Mathf.Sqrt(velocityChangeGravity * velocityChangeGravity + 2 * (maxHeight - heightChangeGravity) * ACCELERATION_Y_GRAVITY);
        acceleration_y = ACCELERATION_Y_GRAVITY;
    }

    /// <summary>
    /// Converts a displacement into constant velocities so that MoveForward covers it in moveTime.
    /// Example: a 2-unit lane shift over 0.1 s gives 20 units per second. The callback is only
    /// stored here.
    /// </summary>
    void SetMove_XZ_Linear(Vector3 moveDist, float moveTime, CallBack callback = null)
    {
        velocity_z = moveDist.z / moveTime;
        velocity_x = moveDist.x / moveTime;
        moveXZ_callback = callback;
    }

    public void MoveForward()
    {
        // Nothing moves while paused, dead or between revive and the first EnterRoad, because
        // inRoadNode is null then.
        if (GameData.Instance.pauseRun || playerState == PlayerState.PlayerState_Dead || inRoadNode == null)
            return;
        // Gravity is integrated only while airborne. On the ground velocity_y keeps its last
        // value, which pushes the controller into the floor so isGrounded stays true.
        if (!characterController.isGrounded)
        {
            velocity_y -= acceleration_y * Time.smoothDeltaTime;
            if (actionRoot.action_jump.isCurrent)
            {
                // Switches to the weaker gravity once the rising speed drops to the threshold, and
                // back once falling speed passes it again. The same threshold gives a symmetric
                // arc around the apex.
                if (acceleration_y == ACCELERATION_Y_GRAVITY && Mathf.Abs(velocity_y) <= velocityChangeGravity)
                {
                    acceleration_y = ACCELERATION_Y_GRAVITY2;
                }
                else if (acceleration_y == ACCELERATION_Y_GRAVITY2 && Mathf.Abs(velocity_y) >= velocityChangeGravity)
                {
                    acceleration_y = ACCELERATION_Y_GRAVITY;
                }
            }
            if (!isFlying)
                if (inHighStep)
                {
                    inHighStep = false;
                    GameData.Instance.AddDownFormHigh();
                }
        }

        // Uses smoothDeltaTime so a single long frame does not produce a large jump in position.
        runDirectionByTime.y = velocity_y * Time.smoothDeltaTime;
        // On a diagonal runDirection the x and z parts keep last frame's values, since forward
        // motion is defined only for axis-aligned roads.
        if ((runDirection.x * runDirection.z == 0))
        {
            runDirectionByTime.x = (runDirection.x) * (runSpeed) * Time.smoothDeltaTime;
            runDirectionByTime.z = (runDirection.z) * (runSpeed) * Time.smoothDeltaTime;

            runDirectionByTime.x += velocity_x * Time.smoothDeltaTime;
            runDirectionByTime.z += velocity_z * Time.smoothDeltaTime;
        }
        characterController.Move(runDirectionByTime);

        #region 角色数据更改
        // The displacement length includes vertical motion, so jumps and falls also count toward
        // distance and score.
        GameData.Instance.SetRunDistance((GameData.Instance.m_RunDistance + Vector3.Distance(Vector3.zero, runDirectionByTime)));
        GameData.Instance.AddGameScore(Vector3.Distance(Vector3.zero, runDirectionByTime));

        if (isFlying)
        {
            GameData.Instance.AddFlyDistance(Vector3.Distance(Vector3.zero, runDirectionByTime));
        }
        if (m_broleState)
        {
            GameData.Instance.AddBroleRunDis(Vector3.Distance(Vector3.zero, runDirectionByTime));
        }
        #endregion
    }

    /// <summary>
    /// Eases the runner toward its lane position on the current node, except mid lane change, when
    /// the lateral velocities own the movement.
    /// </summary>
    public void CheckPos()
    {
        if (GameData.Instance.pauseRun || playerState == PlayerState.PlayerState_Dead || inRoadNode == null)
            return;
        if (m_bChangeLane)
            return;

        bool needCenter = false;
        if (runDirection.x * runDirection.z == 0)
        {
            float xPos = transform.position.x;
            float yPos = transform.position.y;
            float zPos = transform.position.z;

            if (runDirection.x == 0)
            {
                if (playLane == PlayerLane.PlayerLane_Middle)
                {
                    // Lane offsets follow runDirection. Running toward +z, the left lane is centre
                    // x − 2; running toward −z it is centre x + 2. Along the x axis, left is
                    // centre z + 2·runDirection.x.
                    xPos = inRoadNode.transform.localPosition.x;
                }
                else if (playLane == PlayerLane.PlayerLane_Left)
                {
                    xPos = inRoadNode.transform.localPosition.x - (PlayerController.LINE_DIST * Instance.runDirection.z);
                }
                else
                {
                    xPos = inRoadNode.transform.localPosition.x + (PlayerController.LINE_DIST * Instance.runDirection.z);
                }

                float curDist = Mathf.Abs(transform.position.x - xPos);
                if (curDist > 0.05f)
                {
                    // Moves 10% of the gap per frame while more than 0.05 away, then snaps exactly
                    // onto the lane. Example: a 1.0 gap closes by 0.1 on the first frame.
                    xPos = Mathf.Lerp(transform.position.x, xPos, 0.1f);
                }
                needCenter = xPos != transform.position.x;
            }
            else
            {
                if (playLane == PlayerLane.PlayerLane_Middle)
                {
                    zPos = inRoadNode.transform.localPosition.z;
                }
                else if (playLane == PlayerLane.PlayerLane_Left)
                {
                    zPos = inRoadNode.transform.localPosition.z + (PlayerController.LINE_DIST * Instance.runDirection.x);
                }
                else
                {
                    zPos = inRoadNode.transform.localPosition.z - (PlayerController.LINE_DIST * Instance.runDirection.x);
                }

                float curDist = Mathf.Abs(transform.position.z - zPos);
                if (curDist > 0.05f)
                {
                    zPos = Mathf.Lerp(transform.position.z, zPos, 0.1f);
                }
                needCenter = zPos != transform.position.z;
            }
            if (needCenter)
            {
                Vector3 moveDir = new Vector3(xPos, yPos, zPos) - transform.position;
                // The centring move has no vertical part by itself, so this frame's fall step is
                // added to keep the runner pressed to the ground.
                moveDir.y = moveDir.y == 0 ? velocity_y * Time.smoothDeltaTime : moveDir.y;
                characterController.Move(moveDir);
            }
        }
    }

    /// <summary>
    /// Moves straight to endValue plus a 0.01 downward margin from VELOCITY_Y_DEFAULT, then tweens
    /// y to the same value. It also turns off the camera's vertical damping so the camera does not
    /// lag the snap.
    /// </summary>
    public void QuickGround(float endValue = 0, float time = 0)
    {
        characterController.Move(new Vector3(0, (endValue - transform.position.y) + VELOCITY_Y_DEFAULT, 0));
        transform.DOLocalMoveY(endValue, time);
        CameraFollower.Instance.dampingYFlag = false;
    }

    #region 换道
    /// <summary>
    /// 1 means a move to the left and anything else a move to the right.
    /// </summary>
    public void ChangeLane(int type)
    {
        if (!GameData.Instance.m_doubleChangeCheck)
        {
            GameData.Instance.DoubleChangeCheck();
        }
        // A new request while a lane change is still running counts as a quick double change for
        // missions.
        if (m_bChangeLane && GameData.Instance.m_doubleChangeCheck)
        {
            GameData.Instance.AddDoubleChangeTimes();
        }
        // Saved so that a death of type 5 during the move can pull the runner partway back toward
        // where the move began.
        beforeChangePosX = transform.localPosition.x;
        if (type == 1)
        {
            actionRoot.ChangeLine_Left();
        }
        else
        {
            actionRoot.ChangeLine_Right();
        }

    }

    public void ChangeLineAnim(int type)
    {
        // Picks the animation for the move: a tilt when flying, a slide when grounded or within
        // 1.5 of a road surface below, and a sideways jump when higher in the air.
        if (runDirection.x * runDirection.z == 0)
        {
            if (!characterController.isGrounded)
            {
                if (isFlying)
                {
                    Instance.animationController.ZRotate(type == 2);
                }
                else
                {
                    bool needSlipAnim = false;
                    RaycastHit hitInfo;
                    // The ray starts 1 above the runner, so a hit within 1.5 means the road is at
                    // most 0.5 below the feet.
                    Vector3 rayPos = transform.position + Vector3.up;
                    if (Physics.Raycast(rayPos, Vector3.down, out hitInfo) && hitInfo.distance <= ROAD_HEIGHT_HALF_HIGH)
                    {
                        if (hitInfo.collider.CompareTag("HighRoad") || hitInfo.collider.CompareTag("HalfHighRoad") || hitInfo.collider.CompareTag("Road") || hitInfo.collider.CompareTag("LadderRoad"))
                        {
                            needSlipAnim = true;
                        }
                    }
                    if (needSlipAnim)
                    {
                        if (type == 1)
                        {
                            Instance.animationController.SetSlideLeft();
                        }
                        else
                        {
                            Instance.animationController.SetSlideRight();
                        }
                    }
                    else
                    {
                        if (type == 1)
                        {
                            Instance.animationController.SetJumpLBool();
                        }
                        else
                        {
                            Instance.animationController.SetJumpRBool();
                        }
                    }
                }
            }
            else
            {
                if (type == 1)
                {
                    animationController.SetSlideLeft();
                }
                else
                {
                    animationController.SetSlideRight();
                }
            }
        }
    }

    float beforeChangePosX;


    /// <summary>
    /// Sets up a lane move of changeTime seconds. From the middle lane the target is the centre ±
    /// LINE_DIST; from an outer lane it is always the node centre. The lane itself changes later in
    /// SetLandAfterChangeLine.
    /// </summary>
    public void ChangeLandTween(int type)
    {
        // A lane change cancels any pending double jump.
        ResetDoubleJump();
        m_changeLaneType = type;
        if (!characterController.isGrounded)
        {
            if (isFlying)
            {
                changeLaneTarget.y = transform.localPosition.y;
            }
            else
            {
                // Estimated landing height after the move. With gravity 4 and changeTime 0.1 the
                // drop is 0.04, and it never goes below ground at 0.
                changeLaneTarget.y = transform.localPosition.y - gravity * (changeTime * changeTime);
                if (changeLaneTarget.y <= 0)
                {
                    changeLaneTarget.y = 0;
                }
            }
        }
        else
        {
            changeLaneTarget.y = transform.localPosition.y;

            if (type == 1)
            {
                animationController.SetSlideLeft();
            }
            else
            {
                animationController.SetSlideRight();
            }
        }

        beforeChangeRoadType = inRoadNode.roadType;

        float moveValue = 1;
        if (type == 1)
        {
            moveValue = -1;
        }
        if (runDirection.x * runDirection.z == 0)
        {
            Vector3 moveDist = Vector3.zero;
            if (runDirection.x == 0)
            {
                // moveValue −1 for left matches CheckPos. Running toward +z, a left move from the
                // middle targets centre x − 2, giving a 2-unit shift at 20 units per second.
                float targetPosX = playLane == PlayerLane.PlayerLane_Middle ? inRoadNode.transform.localPosition.x + moveValue * PlayerController.LINE_DIST * runDirection.z : inRoadNode.transform.localPosition.x;
                moveDist.x = targetPosX - transform.localPosition.x;
            }
            else if (runDirection.z == 0)
            {
                float targetPosZ = playLane == PlayerLane.PlayerLane_Middle ? inRoadNode.transform.localPosition.z - moveValue * PlayerController.LINE_DIST * runDirection.x : inRoadNode.transform.localPosition.z;
                moveDist.z = targetPosZ - transform.localPosition.z;
            }
            SetMove_XZ_Linear(moveDist, changeTime, EndChangeLine);
        }
    }

    /// <summary>
    /// Finishes a move: updates playLane, clears the lane-change flag, then starts a queued second
    /// move if one was stored.
    /// </summary>
    public void EndChangeLine()
    {
        SetLandAfterChangeLine(m_changeLaneType);
        m_bChangeLane = false;
        if (doubleChangeLine)
        {
            ChangeLane(doubleChangeType);
            doubleChangeLine = false;
        }
    }

    /// <summary>
    /// Applies a finished move to playLane. A move that would leave the road, such as left from the
    /// left lane, leaves the lane unchanged.
    /// </summary>
    public void SetLandAfterChangeLine(int type)
    {
        if (playLane == PlayerLane.PlayerLane_Left)
        {
            if (type == 2)
            {
                playLane = PlayerLane.PlayerLane_Middle;
            }
        }
        else if (playLane == PlayerLane.PlayerLane_Middle)
        {
            if (type == 1)
            {
                playLane = PlayerLane.PlayerLane_Left;
            }
            else
            {
                playLane = PlayerLane.PlayerLane_Right;
            }
        }
        else
        {
            if (type == 1)
            {
                playLane = PlayerLane.PlayerLane_Middle;
            }
        }
    }

    #endregion
    /// <summary>
    /// Clears the double-jump flag and, if a jump is in progress, its chain count.
    /// </summary>
    public void ResetDoubleJump()
    {
        doubleJump = false;
        if (actionRoot.action_jump.isCurrent)
        {
            actionRoot.action_jump.ClearContinueCount();
        }
    }

    /// <summary>
    /// Flying ignores jumps. While the run action is finishing a drop from a high platform, the
    /// jump is deferred until landing through highDownLandCallBack.
    /// </summary>
    public void PlayerJump(bool bigJump = false)
    {
        m_bigJump = bigJump;
        if (actionRoot.action_fly.isCurrent)
        {
            return;
        }
        if (!m_broleState)
        {
            // Range with integer bounds excludes 4, so the blend is 0.25, 0.5 or 0.75, always
            // below the 1 that PlayerBroleChange treats as the active state.
            float broleValue = UnityEngine.Random.Range(1, 4) * 0.25f;
            animationController.SetBroleBlendFloat(broleValue);
        }
        if (actionRoot.action_run.isCurrent && actionRoot.action_run.highDownFlag)
        {
            actionRoot.action_run.highDownLandCallBack = () => { actionRoot.Jump(bigJump); };
        }
        else
        {
            actionRoot.Jump(bigJump);
        }
    }

    public void PlayerRoll()
    {
        ResetDoubleJump();
        actionRoot.Roll();
    }

    /// <summary>
    /// True only once the fly action has reached flyStatus 1 or more, so the launch frames before
    /// that are not counted as flying.
    /// </summary>
    public bool isFlying
    {
        get { return actionRoot.action_fly.isCurrent && actionRoot.action_fly.flyStatus >= 1; }
    }

    #region 特殊道具效果
    /// <summary>
    /// Starts flight, its timer and the coins laid out for it. An active brole state is ended
    /// because the two do not run together.
    /// </summary>
    public void PlayStartFly()
    {
        if (playerState == PlayerState.PlayerState_Dead) return;
        actionRoot.Fly();
        GameMainUI.Instance.StartUsePropTime((int)PropType.PropType_Fly);
        ItemsCreateManager.Instance.CreateStartFlyCoins();
        if (m_broleState)
        {
            GameMainUI.Instance.StopBroleProp();
            GameMainUI.Instance.ResetPropsImgPos();
            EndBroleState();
        }
    }
    /// <summary>
    /// Ignored while invincible, shielded, flying or already dead. Otherwise it pauses the run,
    /// knocks the runner 1 back along the opposite of runDirection in 0.05 s, snaps to the ground
    /// and schedules either a brole revive or the revive screen.
    /// </summary>
    public void PlayerDead(int type, bool broleState = false)
    {
        ResetDoubleJump();
        if (m_Invincible || isProtectShield || isFlying || playerState == PlayerState.PlayerState_Dead) return;
        animationController.ResetFeiTransform();
        playerState = PlayerState.PlayerState_Dead;
        GameData.Instance.pauseRun = true;
        if (runDirection.x != 0)
        {
            transform.DOLocalMoveX(transform.localPosition.x + (-1f * runDirection.x), 0.05f);
        }
        if (runDirection.z != 0)
        {
            transform.DOLocalMoveZ(transform.localPosition.z + (-1f * runDirection.z), 0.05f);
        }

        // Type 5 during a lane change pulls x back 30% of the way from the start of the move.
        // Example: started at 0 and now at 1.5 gives 0.45. It uses the dead animation of type 3.
        if (type == 5 && m_bChangeLane)
        {
            float tmp = Mathf.Lerp(beforeChangePosX, transform.localPosition.x, 0.3f);
            transform.DOLocalMoveX(tmp, 0.1f);
        }

        AudioManger.Instance.PlaySound("die", 1f, 0);
        QuickGround();
        StopDizze();
        if (type == 5)
        {
            animationController.SetNormalDead(3);
        }
        else
        {
            animationController.SetNormalDead(type);
        }
        animationController.ResetHighDownBool();
        // In the brole state death skips the revive screen and revives automatically after 0.25 s.
        if (broleState)
        {
            GameTransUI.Instance.Show();
            StopCoroutine(BroleRevive(0.25f));
            StartCoroutine(BroleRevive(0.25f));
        }
        else
        {
            StopCoroutine(DelayShowRevive());
            StartCoroutine(DelayShowRevive());
        }
        GameMainUI.Instance.RemoveAllPropEffect();
    }

    /// <summary>
    /// Waits 1.5 s, the value of ROAD_HEIGHT_HALF_HIGH, so the death animation plays before the
    /// revive UI appears.
    /// </summary>
    protected IEnumerator DelayShowRevive()
    {
        yield return new WaitForSeconds(ROAD_HEIGHT_HALF_HIGH);
        GameReviveUI.Instance.Show();
    }

    /// <summary>
    /// Invincibility lasts the given seconds; PlayerDead checks m_Invincible first.
    /// </summary>
    public void SetInvincible(float timer)
    {
        StopCoroutine("InvincibleTimer");
        StartCoroutine("InvincibleTimer", timer);
    }

    protected IEnumerator InvincibleTimer(float timer)
    {
        m_Invincible = true;
        yield return new WaitForSeconds(timer);
        m_Invincible = false;
    }

    #region 复活相关
    /// <summary>
    /// Hides the revive screen and shows the transition UI before the delayed reset, so the road
    /// rebuild happens behind it.
    /// </summary>
    public void PlayerRevive()
    {
        GameReviveUI.Instance.Hide();
        GameTransUI.Instance.Show();
        StopCoroutine(DelayRevive());
        StartCoroutine(DelayRevive());
    }

    IEnumerator BroleRevive(float time = 1)
    {
        yield return new WaitForSeconds(time);
        StopCoroutine(DelayRevive());
        StartCoroutine(DelayRevive());
    }

    /// <summary>
    /// Resets the speed ramp, action state and velocities at once. After the delay it restarts the
    /// animations, rebuilds the road from two fresh pieces, and puts the runner at (0,0,2) in the
    /// middle lane with 0.5 s of invincibility, uncovers the screen and runs on. inRoadNode is null
    /// until the first EnterRoad, so no movement happens before then.
    /// </summary>
    IEnumerator DelayRevive(float time = 0.1f)
    {
        PlayerSpeedStartToNormal();
        m_bChangeLane = false;
        SetPlayerRunDirAndSpeed();
        animationController.ResetAllAnim();
        yield return new WaitForSeconds(time);
        animationController.SetReviveBool();
        inRoadNode = null;
        playLane = PlayerLane.PlayerLane_Middle;
        SetInvincible(0.5f);
        inRoadId = 0;
        GameData.Instance.CheckBkgMaterial();
        RoadCreaterManager.Instance.RemoveAllRoads();//重新摆路
        RoadCreaterManager.Instance.CreateRandomRoad();
        RoadCreaterManager.Instance.CreateRandomRoad();
        GameMainUI.Instance.pause = false;
        transform.localEulerAngles = Vector3.zero;
        transform.localPosition = new Vector3(0, 0, 2);
        playerState = PlayerState.PlayerState_Run;
        GameTransUI.Instance.Hide();
        realStartRun();
    }
    #endregion
    #endregion


    //护盾道具
    public void UseProtectShield()
    {
        // Every pickup restarts the 2 s timer. The coroutine was started by name, so stopping it
        // by name cancels the earlier countdown.
        isProtectShield = true;
        protectShieldTime = 2;
        StopCoroutine("CancleProtectShield");
        StartCoroutine("CancleProtectShield");
    }

    IEnumerator CancleProtectShield()
    {
        yield return new WaitForSeconds(protectShieldTime);
        isProtectShield = false;
    }

    public bool CheckProtectShield()
    {
        return isProtectShield;
    }

    public void PlayerBroleChange(float brole)
    {
        // A value of 1 or more turns the brole state on and starts its prop timer; anything lower
        // ends it and stops the timer.
        m_broleState = brole >= 1 ? true : false;
        animationController.SetBroleBlendFloat(brole);
        if (m_broleState)
        {
            GameMainUI.Instance.StartUsePropTime((int)PropType.PropType_Brole);
        }
        else
        {
            GameMainUI.Instance.StopBroleProp();
        }
    }

    public void EndBroleState()
    {
        m_broleState = false;
        // 0.25 is below 1, so this also stops the brole prop in the UI and sets a low brole blend.
        PlayerBroleChange(0.25f);

    }

    /// <summary>
    /// Turns on the magnet collider, effect and animation together; EndCancle turns the same four
    /// parts off.
    /// </summary>
    public void StartMagnetCheck()
    {
        GameMainUI.Instance.StartUsePropTime((int)PropType.PropType_Magnet);
        m_magnetState = true;
        mangetEffect.gameObject.SetActive(true);
        magnetCheckCollider.SetActive(true);
        animationController.SetMangetShow(true);
    }

    public void EndCancle()
    {
        magnetCheckCollider.SetActive(false);
        m_magnetState = false;
        animationController.SetMangetShow(false);
        mangetEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// ItemsCreateManager is checked for null because it may not exist when this runs.
    /// </summary>
    public void StartDoubleCoin()
    {
        GameMainUI.Instance.StartUsePropTime((int)PropType.PropType_2X);
        doubleCoin = true;
        doubleEffect.gameObject.SetActive(true);
        if (ItemsCreateManager.Instance != null)
        {
            ItemsCreateManager.Instance.SetDoubleCoinModelShow(true);
        }
    }

    public void EndDoubleCoin()
    {
        doubleCoin = false;
        doubleEffect.gameObject.SetActive(false);
        if (ItemsCreateManager.Instance != null)
        {
            ItemsCreateManager.Instance.SetDoubleCoinModelShow(false);
        }
    }
    public void StartDoubleScore()
    {
        GameMainUI.Instance.StartUsePropTime((int)PropType.PropType_2X_Score);
        // Score is doubled through a shared factor in GameData. EndDoubleScore sets it back to 1,
        // so double score does not stack.
        GameData.Instance.doubleScoreFactor = 2;
        GameMainUI.Instance.SetScoreFactor();
        doubleEffect.gameObject.SetActive(true);
    }

    public void EndDoubleScore()
    {
        GameData.Instance.doubleScoreFactor = 1;
        GameMainUI.Instance.SetScoreFactor();
        doubleEffect.gameObject.SetActive(false);
    }


    /// <summary>
    /// Decides, from an obstacle's BoxCollider width and world x, whether the runner has hit the
    /// obstacle's edge. Colliders wider than 4 never count. Widths from 2 to 4 count only when the
    /// lane with integer value 0 is combined with a move away from the obstacle's side. Narrower
    /// ones count in most cases, with a move toward the obstacle from that lane as the exception.
    /// </summary>
    public bool PlayerColliderItemEdge(Transform itemT)
    {
        if (itemT.GetComponent<BoxCollider>() == null)
        {
            return false;
        }
        // The collider's size is in local space, so scaling on the object is not taken into
        // account.
        var boxSize = itemT.GetComponent<BoxCollider>().size;
        float boxX = boxSize.x;
        float itemPosX = itemT.position.x;
        int tmpPlayerLane = ((int)playLane);
        if (boxX > 4)
        {
            return false;
        }
        else if (boxX > 2)
        {
            if (itemPosX < 0)
            {
                if (tmpPlayerLane == 0 && m_changeLaneType == 2)
                {
                    return true;
                }
            }
            else
            {
                if (tmpPlayerLane == 0 && m_changeLaneType == 1)
                {
                    return true;
                }
            }
        }
        else
        {
            if (itemPosX < 0)
            {
                if (tmpPlayerLane == 0 && m_changeLaneType == 1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (itemPosX == 0)
            {
                if (tmpPlayerLane == 0)
                {
                    return true;
                }
            }
            else
            {
                if (tmpPlayerLane == 0 && m_changeLaneType == 2)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Dizziness lasts 2 s and is ignored while flying. Calling it again restarts the effect.
    /// </summary>
    public void PlayerDizze()
    {
        ResetDoubleJump();
        if (isFlying) return;
        StopCoroutine("DizzeCountTime");
        StartCoroutine("DizzeCountTime");
    }

    IEnumerator DizzeCountTime()
    {
        dizzTrans.gameObject.SetActive(true);
        inDizze = true;
        yield return new WaitForSeconds(2f);
        // The shared exit path, also called by PlayerDead, so the blinking model is always made
        // fully visible again.
        StopDizze();
    }

    bool inDizze;
    /// <summary>
    /// Frame counter for the blink in Update, running from 0 to 9.
    /// </summary>
    int dizzeInt;
    public void StopDizze()
    {
        inDizze = false;
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            if (transform.GetChild(0).GetChild(i).gameObject.activeInHierarchy && transform.GetChild(0).GetChild(i).GetComponent<SkinnedMeshRenderer>() != null)
            {
                transform.GetChild(0).GetChild(i).GetComponent<SkinnedMeshRenderer>().enabled = true;
            }
        }
        dizzTrans.gameObject.SetActive(false);
    }

    #region 其他特殊情况逻辑
    public void PlayerPauseAnimation()
    {
        animationController.PauseAnimation();
    }

    public void PlayerResumeAnimation()
    {
        animationController.ResumeAnimation();
    }

    /// <summary>
    /// Returns movement to its plain state: actions reset, a gentle fall, no lateral velocity, no
    /// pending callback, and road heights at 0, so the camera starts without a pending height
    /// change.
    /// </summary>
    public void SetPlayerRunDirAndSpeed()
    {
        actionRoot.Init();
        velocity_y = VELOCITY_Y_DEFAULT;
        velocity_x = 0; velocity_z = 0;
        moveXZ_callback = null;
        acceleration_y = ACCELERATION_Y_GRAVITY;
        curRoadHeight = 0;
        preRoadHeight = 0;
    }
    #endregion
}
