/*
 * Drives one upgrade slot for a single building. InitTask fills four task icons, marks the
 * completed ones and prices the next upgrade, while Start marks buildings at level 4 or more as
 * complete. The upgrade button charges coins and gems; a successful payment moves the camera and
 * player to the building, raises its level and plays the level-up effect through SLGController.
 * When currency is short, it reopens the task panel and sets up a warning whose button either pays
 * with a substitute or opens the shop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;

public class TaskSlotController : MonoBehaviour
{



    /// <summary>
    /// index is the 1-based building id and taskId is the row of its last completed upgrade, both
    /// as computed by TaskController. Example: index 4 with taskId 14 gives min 13, so rows 13 and
    /// 14 show the flag and check mark while rows 15 and 16 show the plain icon.
    /// </summary>
    public void InitTask(int index, int taskId)
    {
        myBuildId = index;
        myTaskID = taskId;

        int min = (index - 1) * 4 + 1;

        for (int i = min; i < min + 4; i++)
        {
            // Both image sets load the same sprite from Resources, and only their visibility
            // differs.
            icon[i - min].sprite = Resources.Load(TaskData.Instance.GetIconPath(i), typeof(Sprite)) as Sprite;
            icon1[i - min].sprite = Resources.Load(TaskData.Instance.GetIconPath(i), typeof(Sprite)) as Sprite;

            // When taskId is below min, as at level 0, visibility stays as the prefab set it.
            if (taskId >= min)
            {
                if (i <= taskId)
                {
                    ok[i - min].SetActive(true);
                    icon1[i - min].gameObject.SetActive(true);
                    icon[i - min].gameObject.SetActive(false);
                }
                else
                {
                    ok[i - min].SetActive(false);
                    icon1[i - min].gameObject.SetActive(false);
                    icon[i - min].gameObject.SetActive(true);
                }
            }
        }

        // Below 48 the shown price is that of the next row, the upgrade still to buy; from 48 on,
        // the slot's own row is used.
        if (myTaskID >= 48)
        {
            NeedCoin.text = TaskData.Instance.GetCoinNum(taskId).ToString();
            NeedJewel.text = TaskData.Instance.GetJewelNum(taskId).ToString();
        }
        else
        {
            NeedCoin.text = TaskData.Instance.GetCoinNum(taskId + 1).ToString();
            NeedJewel.text = TaskData.Instance.GetJewelNum(taskId + 1).ToString();
        }

        // A zero coin price shows the gem icon and any other price shows the coin icon; the text
        // is parsed back from the value just written.
        if (int.Parse(NeedCoin.text) == 0)
        {
            needCoin.SetActive(false);
            needJewel.SetActive(true);
        }
        else
        {
            needCoin.SetActive(true);
            needJewel.SetActive(false);
        }
    }

    [LabelText("任务图标")]
    public Image[] icon;
    [LabelText("任务旗子")]
    public Image[] icon1;
    [LabelText("完成图标")]
    public GameObject[] ok;

    [LabelText("所需金币数")]
    public Text NeedCoin;

    [LabelText("所需钻石数")]
    public Text NeedJewel;

    [LabelText("库存钻石量")]
    public Text StockJewel;

    [LabelText("金币图片")]
    public GameObject needCoin;

    [LabelText("钻石图片")]
    public GameObject needJewel;

    public GameObject Ok;

    public GameObject Need;

    public static TaskSlotController intance;

    [LabelText("任务ID")]
    public int taskID;
    [LabelText("建筑ID")]
    public int Bulidid;

    public List<ShowHideObjects> levelUpEvents;

    public GameObject BG;

    private  int myBuildId ;

    public void Start()
    {
        // Runs after InitTask when the slot is instantiated and initialised in the same frame, so
        // myBuildId is already set. A building at level 4 or more is shown as completed.
        StockJewel.text = "库存量 " + NewPlayerData.Instance.GetJewelNum().ToString();
        int myBuildLevel = NewPlayerData.Instance.GetBuildLevelById(myBuildId);
        int maxBuildLevel = (myBuildLevel == 9) ? 4 : 4;
        if (myBuildLevel >= maxBuildLevel)
        {
            BG.SetActive(true);
            Ok.SetActive(true);
            Need.SetActive(false);
            return;
        }
    }

    public int myTaskID;

    public int Coin;

    /// <summary>
    /// 马上升级
    /// </summary>
    public void NoTimeConstructButtonOnClick(int Coin)
    {
        // Reports analytics event 8 before any checks.
        AdHelper.Instance.SendUmengEvent(8, "", "", "");
        int myBuildLevel = NewPlayerData.Instance.GetBuildLevelById(myBuildId);
        int maxBuildLevel =  (myBuildLevel == 9 )? 4 : 4;
        // A building already at level 4 or more only gets a warning.
        if (myBuildLevel >= maxBuildLevel)
        {
            BG.SetActive(true);
            SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "该建筑已升到顶级", null);
            return;
        }


      // The Coin argument is replaced by the price of the next row, myTaskID + 1, read from
      // TaskData.
      Coin = TaskData.Instance.GetCoinNum(myTaskID + 1);
        int Jewel = TaskData.Instance.GetJewelNum(myTaskID + 1);

        Task task = new Task();

        int taskId = TaskData.Instance.GetTaskTaskId(myTaskID + 1);
        int buildingId = TaskData.Instance.GetTaskBuildingId(myTaskID + 1);

        // Both currencies must cover the price. When both are short, the coin branch below is
        // taken because it is checked first.
        if (NewPlayerData.Instance.GetCoinNum() >= Coin && NewPlayerData.Instance.GetJewelNum() >= Jewel)
        {
            NewPlayerData.Instance.SetCoinNum(NewPlayerData.Instance.GetCoinNum() - Coin);
            NewPlayerData.Instance.SetJewelNum(NewPlayerData.Instance.GetJewelNum() - Jewel);
            task.taskId = taskId;
            task.buildingId = buildingId;
            task.id = taskId;

            TaskController.Instance.BulidShow();
            // The camera target is the pivot of this task's level-up event, indexed by the 1-based
            // building and task ids.
            Vector3 buildPosition = SLGController.Instance.shows[task.buildingId - 1].levelUpEvents[task.taskId-1].pivot.position;

            Vector2 widthClamp = SLGSceneCameraController.instance.transform.GetComponent<SLGCameraMove>().widthClamp;
            Vector2 heightClamp = SLGSceneCameraController.instance.transform.GetComponent<SLGCameraMove>().heightClamp;
            buildPosition = new Vector3(Mathf.Clamp(buildPosition.x, widthClamp.x, widthClamp.y), Mathf.Clamp(buildPosition.y, heightClamp.x, heightClamp.y), buildPosition.z);
            SLGSceneCameraController.instance.MoveToTarget(new Vector3(buildPosition.x, buildPosition.y, -10), 0f, task);//走向对应的建筑
            SLGRoleController.instance.SetTo(SLGController.Instance.shows[task.buildingId - 1].tempNavPoint.position);

            // Raises by one the level of the building that the next row belongs to.
            int myLevel = NewPlayerData.Instance.GetBuildLevelById(TaskData.Instance.GetBuildId(myTaskID + 1)) +1;
            NewPlayerData.Instance.SetBuildLevel(TaskData.Instance.GetBuildId(myTaskID + 1), myLevel);
            TaskController.Instance.SaveCallBack(myTaskID + 1);
            // buildingId is switched to this slot's building before the effect plays.
            task.buildingId = myBuildId;
            SLGController.Instance.playEffectAndChangeLook(task);

        }
        else if (NewPlayerData.Instance.GetCoinNum() < Coin)
        {
            // The listener clears all of the button's listeners after it runs, so it acts on a
            // single click.
            SLGWarningController.instance.DaiBiButton.onClick.AddListener(
               () =>
               {
                   SLGController.Instance.NoTimeConstructButtonOnClick(Coin);
                   SLGWarningController.instance.DaiBiButton.onClick.RemoveAllListeners();
               });
            TaskController.Instance.Show();
            SLGWarningController.instance.OpenWarningPanel(WarningType.DaiBiPop, "缺少 " + (Coin - NewPlayerData.Instance.GetCoinNum()), null);

            TaskController.Instance.Jewels.SetActive(false);
            TaskController.Instance.coins.SetActive(true);
            SLGWarningController.instance.CoinTishi.SetActive(true);
            // The substitute count is the coin shortfall divided by 20 and rounded up, so a
            // shortfall of 40 gives 2 and a shortfall of 45 gives 3.
            if ((Coin - NewPlayerData.Instance.GetCoinNum()) % 20 == 0)
            {
                int NumDai = (Coin - NewPlayerData.Instance.GetCoinNum()) / 20;
                SLGWarningController.instance.NumDai.text = NumDai.ToString();
            }
            else
            {
                int NumDai = (((Coin - NewPlayerData.Instance.GetCoinNum()) / 20) + 1);
                SLGWarningController.instance.NumDai.text = NumDai.ToString();
            }
            
        }
        else
        {
            // Reached when coins suffice but gems are short: the warning's button opens the shop
            // window and then clears its listeners.
            SLGWarningController.instance.monyeLessType = 2;
            SLGWarningController.instance.ObtainButton.onClick.AddListener(
                () =>
                {
                    AdHelper.Instance.SendUmengEvent(73, "", "", "");
                    SLGController.Instance.Button_OpenShopWindowInMain();
                    SLGWarningController.instance.ObtainButton.onClick.RemoveAllListeners();
                });
            TaskController.Instance.Show();
            SLGWarningController.instance.OpenWarningPanel(WarningType.obtain, "缺少 " + (Jewel - NewPlayerData.Instance.GetJewelNum()), null);

            SLGWarningController.instance.TiShi.SetActive(true);
            TaskController.Instance.Jewels.SetActive(true);
            TaskController.Instance.coins.SetActive(false);
        }
    }
}
