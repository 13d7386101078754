/*
 * Builds the upgrade panel for the highest unlocked town area and records finished upgrade tasks.
 * Awake registers the singleton and groups task rows by building. Show zooms the camera, rebuilds
 * the slots through RefreshThreeSlots and then points the camera at a building through ButtonTask.
 * GetUnlockSubject reads building levels to choose which three buildings the panel covers, and
 * both GenerateTaskSlot and ButtonTask call it, so they agree on the area. SaveCallBack adds a
 * finished task to the player's list, advances the day counter when progress reaches 100 and
 * saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;


/// <summary>
/// Other controllers reach this panel through the static Instance assigned in Awake.
/// </summary>
public class TaskController : MonoBehaviour
{
    /// <summary>
    /// Groups task rows by building: each row number from 1 to GetDataRow inclusive is appended to
    /// its building id's list, so every list holds its rows in ascending order.
    /// </summary>
    private void InitBuildData()
    {
        BuildDic.Clear();

        for (int i = 1; i <= TaskData.Instance.GetDataRow(); i++)
        {
            int buildId = TaskData.Instance.GetBuildId(i);

            if (BuildDic.ContainsKey(buildId))
            {
                BuildDic[buildId].Add(i);
            }
            else
            {
                List<int> rows = new List<int>();
                rows.Add(i);
                BuildDic.Add(buildId, rows);
            }
        }
    }
    void Awake()
    {
        // Both steps run in Awake, so Instance and BuildDic exist before any Start or button
        // handler runs.
        Instance = this;
        InitBuildData();
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// 获取已解锁的城镇
    /// </summary>
    /// <returns>显示任务面板的第一个建筑ID</returns>
    public int GetUnlockSubject()
    {
        // Checks areas from the top down and returns the zero-based index of the first building of
        // the highest area whose earlier buildings are all at level 4 or more, also setting the
        // area title. Example: buildings 1–3 at level 4 and building 5 at level 2 fail the nine-
        // and six-building checks, so it returns 3 and the panel covers buildings 4, 5 and 6.
        bool isMystery = true;
        // Buildings 1 to 9 must all be at level 4 or more for the last area, and any one below
        // that clears the flag.
        for (int i = 0; i < 9; i++)
        {
            if (i != 8)
            {
                if (NewPlayerData.Instance.GetBuildLevelById(i + 1) < 4)
                {
                    isMystery = false;
                }
            }
            else
            {
                if (NewPlayerData.Instance.GetBuildLevelById(i + 1) < 4) isMystery = false;
            }
        }
        if (isMystery)
        {
            progressTitle.text = "神秘古迹";
            return 9;
        }

        bool isJQyulin = true;
        for (int i = 0; i < 6; i++)
        {
            if (NewPlayerData.Instance.GetBuildLevelById(i + 1) < 4) isJQyulin = false;
        }
        if (isJQyulin)
        {
            progressTitle.text = "激情雨林";
            return 6;
        }

        bool isCowboyPk = true;
        for (int i = 0; i < 3; i++)
        {
            if (NewPlayerData.Instance.GetBuildLevelById(i + 1) < 4) isCowboyPk = false;
        }
        if (isCowboyPk)
        {
            progressTitle.text = "牛仔乐园";
            return 3;
        }
        // Reached when any of buildings 1 to 3 is below level 4, so the first area is shown with
        // index 0.
        progressTitle.text = "西部小镇";
        return 0;
    }

    /// <summary>
    /// 生成任务栏
    /// </summary>
    /// <param name="id">任务ID</param>
    void GenerateTaskSlot(int id)
    {
        // Instantiates three slots under upSlot, one for each building from unlockSubject to
        // unlockSubject + 2.
        Transform parent;
        //已解锁的城镇
        int unlockSubject = GetUnlockSubject();
        for (int i = unlockSubject + 3, j = unlockSubject; j < i; j++)
        {
            parent = upSlot;
            GameObject obj = Instantiate(taskSlotPrefab, parent);
            TaskSlotController ts = obj.GetComponent<TaskSlotController>();
            // The first building's slot is kept in the public firstSlotController field.
            if (j == unlockSubject)
            {
                firstSlotController = ts;
            }
            // Each building owns four consecutive task rows, so building j+1 starts at row j*4+1,
            // and adding level minus one gives the row of its last completed upgrade. Example: j=3
            // with level 2 gives 13+2-1=14, so the call is InitTask(4, 14).
            int taskId = j * 4 + 1;
            int level = NewPlayerData.Instance.GetBuildLevelById(j + 1);

            ts.InitTask(j + 1, taskId + level - 1);
        }


    }

    List<int> GetTargetTasks()
    {
        // Scans task rows in ascending order and returns at most the first three available ones,
        // meaning rows not yet finished whose prerequisite rows are all finished.
        List<int> taskIds = new List<int>();
        List<int> finishiedIds = NewPlayerData.Instance.GetFinishedTasks();
        // With no finished list yet, only rows without prerequisites qualify, and this branch
        // returns an empty list rather than null when none do.
        if (finishiedIds == null)
        {
            for (int i = 1; i <= TaskData.Instance.GetDataRow(); i++)
            {
                List<int> preTaskIds = TaskData.Instance.GetTaskPrepose(i);
                if (preTaskIds == null)
                {
                    taskIds.Add(i);
                    if (taskIds.Count == 3)
                    {
                        return taskIds;
                    }
                }
            }
            return taskIds;
        }
        else
        {
            for (int i = 1; i <= TaskData.Instance.GetDataRow(); i++)
            {
                if (finishiedIds.Contains(i))
                {
                    continue;
                }
                else
                {
                    List<int> preTaskIds = TaskData.Instance.GetTaskPrepose(i);
                    if (preTaskIds == null)
                    {
                        taskIds.Add(i);
                        if (taskIds.Count == 3)
                        {
                            return taskIds;
                        }
                    }
                    else
                    {
                        bool isMeetPrecodition = true;
                        // A single unfinished prerequisite rules the row out.
                        foreach (var item in preTaskIds)
                        {
                            if (finishiedIds.Contains(item))
                            {
                                continue;
                            }
                            else
                            {
                                isMeetPrecodition = false;
                                break;
                            }
                        }
                        if (isMeetPrecodition)
                        {
                            taskIds.Add(i);
                            if (taskIds.Count == 3)
                            {
                                return taskIds;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            // Here an empty result is returned as null, which RefreshThreeSlots skips.
            if (taskIds.Count == 0)
            {
                return null;
            }
            else
            {
                return taskIds;
            }
        }


    }


    /// <summary>
    /// 刷新显示的三个任务
    /// </summary>
    public void RefreshThreeSlots()
    {
        // Children are collected, detached, then destroyed. Destroy only takes effect at the end
        // of the frame, so detaching removes the old slots from upSlot at once and keeps them
        // apart from the new ones.
        List<Transform> oldSlots = new List<Transform>();
        for (int i = 0; i < upSlot.childCount; i++)
        {
            oldSlots.Add(upSlot.GetChild(i));
        }
        upSlot.DetachChildren();

        for (int i = 0; i < oldSlots.Count; i++)
        {
            Destroy(oldSlots[i].gameObject);
        }
        // Each GenerateTaskSlot call adds the three slots of the whole area, so it runs once, for
        // the first available task id.
        var targetTasks = GetTargetTasks();
        if (targetTasks != null)
        {
            foreach (var item in targetTasks)
            {
                GenerateTaskSlot(item);
                break;
            }
        }
    }

    public void Show()
    {
        // Zoom depends on the scene adjustor: 6 when it is 0, otherwise 4.5.
        if (JiaFeiSceneManager.Instance.adjustor == 0)
        {
            SLGController.Instance.MainCamere.orthographicSize = 6f;
        }
        else
            SLGController.Instance.MainCamere.orthographicSize = 4.5f;
        SLGController.Instance.showUI = "Build";
        showObj.SetActive(true);
        RefreshThreeSlots();
        ShopController.Instance.SetLastUI("Task");
        SLGController.Instance.Cats.SetActive(true);
        SLGController.Instance.GemUp.SetActive(false);
        SLGController.Instance.ScoreUp.SetActive(false);
        SLGController.Instance.CommonUp.SetActive(true);
        // Runs last so the camera moves after the slots are rebuilt, and ButtonTask may hide the
        // panel again.
        ButtonTask(0);
    }

    public void ShowEnd()
    {
        // Reopens the panel like Show but leaves the zoom, showUI and camera target unchanged.
        showObj.SetActive(true);
        RefreshThreeSlots();
        ShopController.Instance.SetLastUI("Task");
        SLGController.Instance.Cats.SetActive(true);
        SLGController.Instance.GemUp.SetActive(false);
        SLGController.Instance.ScoreUp.SetActive(false);
        SLGController.Instance.CommonUp.SetActive(true);
    }

    public void BulidShow()
    {
        // Hides the panel and bottom bar and shows the score bar. The upgrade handler calls this
        // when payment succeeds.
        SLGController.Instance.Downs.SetActive(false);
        SLGController.Instance.ScoreUp.SetActive(true);
        SLGController.Instance.CommonUp.SetActive(false);
        showObj.SetActive(false);
    }

    public void Hide()
    {
        // Returns to the main UI but still records Task as the shop's last UI.
        SLGController.Instance.showUI = "Main";
        ShopController.Instance.SetLastUI("Task");
        SLGController.Instance.GemUp.SetActive(true);
        SLGController.Instance.ScoreUp.SetActive(true);
        SLGController.Instance.CommonUp.SetActive(false);
        SLGController.Instance.Downs.SetActive(true);
        showObj.SetActive(false);
        SLGController.Instance.ChooseRoleJiafeiSuitChange.gameObject.SetActive(true);
    }

    public void ButtonTask(int taskId)
    {
        // The area is recomputed as in GenerateTaskSlot, but the target building comes from
        // TaskData's mapping of the score factor rather than from j.
        int unlockSubject = GetUnlockSubject();
        for (int i = unlockSubject + 3, j = unlockSubject; j < i; j++)
        {
            int taskid = j * 4 + 1;//最小任务Id
            int level = NewPlayerData.Instance.GetBuildLevelById(j + 1);
            // A score factor of 49 or more shows a warning and hides the panel, then returns
            // before any camera move.
            if (NewPlayerData.Instance.GetScoreFactor() >= 49)
            {
                SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "敬请期待", null);
                Hide();
                return;
            }
            ShopController.Instance.SetLastUITag("Build");
            Task task = new Task();

            int buildingId = TaskData.Instance.GetTaskBuildingId(NewPlayerData.Instance.GetScoreFactor());
            task.buildingId = buildingId;

            // Building ids are 1-based while shows is indexed from 0.
            Vector3 buildPosition = SLGController.Instance.shows[task.buildingId - 1].transform.position;

            Vector2 widthClamp = SLGSceneCameraController.instance.transform.GetComponent<SLGCameraMove>().widthClamp;
            Vector2 heightClamp = SLGSceneCameraController.instance.transform.GetComponent<SLGCameraMove>().heightClamp;
            // Clamps the target into the camera's allowed area, so x 8 with widthClamp (-5, 5)
            // becomes 5. The camera depth is then set to -10 in place of the building's z.
            buildPosition = new Vector3(Mathf.Clamp(buildPosition.x, widthClamp.x, widthClamp.y), Mathf.Clamp(buildPosition.y, heightClamp.x, heightClamp.y), buildPosition.z);

            SLGSceneCameraController.instance.MoveTo(new Vector3(buildPosition.x, buildPosition.y, -10), 0f, task);
        }
    }

    public void SaveCallBack(int taskId)
    {
        // Appends the id without checking for duplicates and writes the list back.
        List<int> finishIds = NewPlayerData.Instance.GetFinishedTasks();
        if (finishIds != null)
        {
            finishIds.Add(taskId);
            NewPlayerData.Instance.SetFinishedTasks(finishIds);
        }
        else
        {
            List<int> tasks = new List<int>() { taskId };
            NewPlayerData.Instance.SetFinishedTasks(tasks);
        }
        int currentProgress = NewPlayerData.Instance.GetCurrentProgress();
        // Progress reaching 100 advances the day and resets progress to 0, dropping any excess.
        // Example: 90 plus a task worth 15 gives 105, so the day goes up by one and progress
        // becomes 0.
        int tempProgress = currentProgress + TaskData.Instance.GetTaskProgress(taskId);
        if (tempProgress >= 100)
        {
            NewPlayerData.Instance.SetCurrentDay(NewPlayerData.Instance.GetCurrentDay() + 1);
            NewPlayerData.Instance.SetCurrentProgress(0);
        }
        else
        {
            NewPlayerData.Instance.SetCurrentProgress(tempProgress);
        }

        // Persists the finished list, day and progress together.
        NewPlayerData.Instance.SaveData();
    }

    public void CloseTaskWindow()
    {
        // Like Hide, but it clears the shop's last UI instead of recording Task, leaves showUI as
        // it is and then requests an interstitial ad.
        ShopController.Instance.SetLastUI(string.Empty);
        SLGController.Instance.GemUp.SetActive(true);
        SLGController.Instance.ScoreUp.SetActive(true);
        SLGController.Instance.CommonUp.SetActive(false);
        SLGController.Instance.Downs.SetActive(true);
        showObj.SetActive(false);
        SLGController.Instance.ChooseRoleJiafeiSuitChange.gameObject.SetActive(true);

        AdHelper.Instance.ShowInterstitialAd(3);
    }

    public void TaskW()
    {
        // Deactivates this controller's own GameObject, not just showObj.
        gameObject.SetActive(false);
    }

    public static TaskController Instance;

    [LabelText("TaskShowObj")]
    public GameObject showObj;

    [LabelText("任务项预制")]
    public GameObject taskSlotPrefab;

    [LabelText("上部任务面板")]
    public Transform upSlot;

    [LabelText("解锁城镇")]
    public Text progressTitle;

    [LabelText("任务摄像机")]
    public GameObject taskCamera;

    [LabelText("摄像机动画")]
    public Animator anim;

    public GameObject XianShi;
    [LabelText("查看按钮--金币数量")]
    public GameObject coins;
    [LabelText("查看按钮--钻石数量")]
    public GameObject Jewels;

    /// <summary>
    /// Maps each building id to its task rows and is filled in Awake by InitBuildData.
    /// </summary>
    public Dictionary<int, List<int>> BuildDic = new Dictionary<int, List<int>>();


    /// <summary>
    /// Holds the slot of the first building in the current area and is replaced every time
    /// GenerateTaskSlot runs.
    /// </summary>
    public TaskSlotController firstSlotController;
}
