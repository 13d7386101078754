/*
 * Drives the town-building main screen: it restores each building's look from saved levels, keeps
 * the coin and token labels in step with player data, and routes taps on buildings and menu
 * buttons to the right panels. Finishing a build task runs two timed coroutines side by side. One
 * swaps building objects to show the new level. The other ends the camera move, refreshes the task
 * slots and grants characters at fixed scores. Token-for-coin exchange happens at 20 coins per
 * token. Panels opened from here record a return tag on the shop controller, so the shop can go
 * back to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class SLGController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last enabled instance wins; other scripts reach this screen through it.
    /// </summary>
    public static SLGController Instance;
    private void Awake()
    {
        Instance = this;
        // Cached once here because the shop buttons reapply the chosen character's suit through
        // it.
        catSuitChange = cat.GetComponent<SuitChange>();
    }
    public Camera taskCamera;//建造
    public Camera characterCamera;//角色
    public Camera MainCamere;
    public GameObject cat;
    public Text commonDaibiText;
    public Text commonCoinText;
    public string showUI = "Main";
    public GameObject levelupEffect;
    public GameObject CommonUp;
    public GameObject GemUp;
    public GameObject ScoreUp;
    public GameObject PlayerButton;
    public GameObject Downs;
    public GameObject Cats;
    /// <summary>
    /// One entry per building, indexed by building id minus one; Start and ChangeLook both rely on
    /// that order.
    /// </summary>
    public List<AnimObjectShow> shows;
    /// <summary>
    /// Only set back to false by OpenMainMenu; while true, long presses are ignored.
    /// </summary>
    private bool changeLookMenuIsIn = false;
    [HideInInspector]
    public SuitChange catSuitChange;
    public GameObject cats;
    public SuitChange ChooseRoleJiafeiSuitChange;





    void Start()
    {
        Debug.Log(Screen.width + "/" + Screen.height);
        // Replays every saved building level onto its matching show entry, so shows must hold at
        // least as many entries as the build list.
        var buildList = NewSingletonBase<NewPlayerData>.Instance.GetBuildLeve();
        for (int i = 0; i < buildList.Count; i++)
        {
            shows[i].ExecuteIndex(buildList[i]);
        }

        // Days are 1-based, so day 1 centres the camera on shows[0]; only x and y change, keeping
        // the camera's own z.
        var currentChioose = shows[NewSingletonBase<NewPlayerData>.Instance.GetCurrentDay() - 1];
        MainCamere.transform.position = new Vector3(currentChioose.tempNavPoint.position.x, currentChioose.tempNavPoint.position.y, MainCamere.transform.position.z);

        SetCoinText(NewSingletonBase<NewPlayerData>.Instance.GetCoinNum());
        SetDaiText(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum());

        SettingWindow.Instance.Init();
        AudioManger.Instance.PlayMusic("slg_bkg", 0.5f, 0);
    }

    /// <summary>
    /// Waits half a second, then opens any panel another scene asked for through PersistentData.
    /// Each flag is cleared after use, so a request opens its panel only once. Both can fire on the
    /// same visit.
    /// </summary>
    private IEnumerator DelayAutoOpenBox()
    {
        yield return new WaitForSeconds(0.5f);
        if (PersistentData.Instance != null && PersistentData.Instance.openBox)
        {
            Button_OpenTBWindow();
            PersistentData.Instance.openBox = false;
        }
        if (PersistentData.Instance != null && PersistentData.Instance.openBuild)
        {
            Button_OpenTaskWindow();
            PersistentData.Instance.openBuild = false;
        }
    }

    private void SetCoinText(int num)
    {
        commonCoinText.text = num.ToString();
    }
    private void SetDaiText(int num)
    {
        commonDaibiText.text = num.ToString();
    }
    private void OnEnable()
    {
        SetCoinText(NewSingletonBase<NewPlayerData>.Instance.GetCoinNum());
        SetDaiText(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum());
        // Subscribed here and removed in OnDisable, so taps and amount changes reach this screen
        // only while it is enabled.
        NewSingletonBase<NewPlayerData>.Instance.CoinChangeEvent += SetCoinText;
        NewSingletonBase<NewPlayerData>.Instance.DaibiChangeEvent += SetDaiText;
        LeanTouch.OnFingerTap += FingerTap;
        Debug.Log("StartCoroutine(DelayAutoOpenBox())");
        StartCoroutine(DelayAutoOpenBox());
    }

    private void OnDisable()
    {
        LeanTouch.OnFingerTap -= FingerTap;
        // Removes only this screen's two handlers, so other subscribers keep theirs.
        NewSingletonBase<NewPlayerData>.Instance.CoinChangeEvent -= SetCoinText;
        NewSingletonBase<NewPlayerData>.Instance.DaibiChangeEvent -= SetDaiText;
    }

    private void FingerTap(LeanFinger finger)
    {
        // Taps that began on UI, or that happen while the role is walking, never reach buildings.
        if (finger.StartedOverGui || SLGRoleController.instance.isMoving)
        {
            return;
        }
        // A zero-length ray returns every collider under the touch point, so each overlapping
        // building tagged SLGBuilding gets its own OnClick.
        var hits = Physics2D.RaycastAll((Vector2)MainCamere.ScreenToWorldPoint((Vector3)finger.ScreenPosition), Vector2.zero);
        foreach (var hit in hits)
        {
            if (hit && hit.transform.CompareTag("SLGBuilding"))
            {
                GetClosestBase(hit.transform).OnClick();
            }
        }
    }


    private void FingerSet(LeanFinger finger)
    {
        // Counts as a long press only after one second with a single finger that moved less than 2
        // pixels, and only outside the change-look menu.
        if (finger.Age > 1f && !changeLookMenuIsIn)
        {
            if (finger.ScreenDelta.magnitude < 2 && Input.touchCount == 1)
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(finger.ScreenPosition), Vector2.zero);
                if (hit)
                {
                    if (hit.transform.CompareTag("SLGBuilding"))
                    {

                        var building = GetClosestBase(hit.transform);
                        building.OnLongPress();
                        // Centres the camera on the pressed building at z = -10 over half a
                        // second.
                        SLGSceneCameraController.instance.MoveToTarget(new Vector3(building.transform.position.x, building.transform.position.y, -10f), 0.5f, null);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 找到离target最近的BaseSLGBuilding
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    private BaseSLGBuilding GetClosestBase(Transform target)
    {
        var t = target;
        BaseSLGBuilding baseSLGBuilding = null;
        // Walks up from the hit transform through its parents until a BaseSLGBuilding is found; if
        // none is found by the root, the result is null.
        while (baseSLGBuilding == null && t != null)
        {
            baseSLGBuilding = t.gameObject.GetComponent<BaseSLGBuilding>();
            if (!baseSLGBuilding)
                t = t.parent;
        }
        return baseSLGBuilding;
    }

    public void OpenMainMenu()
    {
        changeLookMenuIsIn = false;
    }

    /// <summary>
    /// Immediate variant of the build ending: hides the level-up effect, shows the cats again and
    /// ends with zero delay.
    /// </summary>
    public void PlayAndChangeLook(Task task)
    {
        levelupEffect.SetActive(false);
        Cats.SetActive(true);
        StartCoroutine(EndBuildTask(task.finishConversationId, 0f));
    }
    private IEnumerator EndBuildTask(int endConversation, float animTime)
    {
        SLGCameraZoom.intance.BuildZoomOut();
        yield return new WaitForSeconds(animTime);
        Action endFunc = () =>
        {
            SLGSceneCameraController.instance.EndMoveToTarget(false, 0f);
            TaskController.Instance.RefreshThreeSlots();
        };
        // A conversation id of -1 reopens the task panel first; both branches then end the camera
        // move and refresh the three task slots.
        if (endConversation == -1)
        {
            levelupEffect.SetActive(false);
            TaskController.Instance.Show();
            endFunc.Invoke();
        }
        else
        {
            endFunc.Invoke();
        }
    }
    /// <summary>
    /// Timed sequence: the look changes at 2.5 s, and EndBuild, given 5.5, waits 0.5 + 5.5 = 6.0 s
    /// before finishing.
    /// </summary>
    public void playEffectAndChangeLook(Task task)
    {
        Debug.Log(" levelupEffect.SetActive(true); 2");
        Cats.SetActive(false);
        ChooseRoleJiafeiSuitChange.gameObject.SetActive(false);
        StartCoroutine(ChangeLook(task.buildingId, task.taskId, 2.5f));
        StartCoroutine(EndBuild(task.finishConversationId, 5.5f));
    }
    private IEnumerator ChangeLook(int buildingId, int taskIndex, float animTime)
    {
        // A non-positive animTime falls back to a 1.5 s wait.
        if (animTime > 0)
        {
            yield return new WaitForSeconds(animTime);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
        }
        // The level is read after the wait and used directly as the index into levelUpEvents for
        // this building.
        int level = NewSingletonBase<NewPlayerData>.Instance.GetBuildLevelById(buildingId);

        ShowHideObjects levelupevents = shows[buildingId - 1].levelUpEvents[level];
        foreach (var hideObject in levelupevents.hideObjects)
        {
            hideObject.SetActive(false);
        }
        foreach (var showObject in levelupevents.showObjects)
        {
            showObject.SetActive(true);
            // Starts one score animation per shown object, so a level that shows three objects
            // plays it three times.
            StartCoroutine(LeveUp());
        }
    }

    /// <summary>
    /// 升级之后的集获
    /// </summary>
    /// <returns></returns>
    public IEnumerator BulidUp()
    {
        yield return new WaitForSeconds(0.5f);
        TaskController.Instance.ShowEnd();
    }


    /// <summary>
    /// 积分 动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator LeveUp()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("jifen").GetComponent<Animator>().Play("jifen_1");
        // Refreshes the score label from the current score factor just after triggering the
        // animation.
        JiaFeiSceneManager.Instance.ScoreText.text = NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor().ToString();
    }


    private IEnumerator EndBuild(int endConversation, float animTime)
    {
        SLGCameraZoom.intance.BuildZoomOut();
        // Long animations wait half a second beyond their length, e.g. 3.0 gives 3.5 s. Anything 2
        // or shorter, including 0, uses a fixed 2.7 s.
        if (animTime > 2)
        {
            yield return new WaitForSeconds(0.5f + animTime);
        }
        else
        {
            yield return new WaitForSeconds(2.7f);
        }
        Action endFunc = () =>
        {
            SLGSceneCameraController.instance.EndMoveToTarget(false, 0.5f);
            TaskController.Instance.RefreshThreeSlots();
        };
        if (endConversation == -1)
        {
            // The level-up effect is hidden in both branches; only a real finishing conversation
            // goes on to the end panel through BulidUp.
            levelupEffect.SetActive(false);
            TaskController.Instance.Show();
            endFunc.Invoke();
        }
        else
        {
            levelupEffect.SetActive(false);
            StartCoroutine(BulidUp());

            // Milestones use exact equality, so a score of 25, 37 or 49 each grants one character
            // and a message once. A score that jumps past one of them grants nothing.
            if (NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor() == 25)
            {
                Character character = CharacterData.Instance.GetCharacter(1002);
                NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(character);
                SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "恭喜获得西部警长", null);


            }

            if (NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor() == 37)
            {
                Character character = CharacterData.Instance.GetCharacter(1003);
                NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(character);
                SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "恭喜获得丛林探险家", null);


            }
            if (NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor() == 49)
            {
                Character character = CharacterData.Instance.GetCharacter(1005);
                NewSingletonBase<NewPlayerData>.Instance.SetHadCharacters(character);
                SLGWarningController.instance.OpenWarningPanel(WarningType.Words, "恭喜获得木乃伊", null);


            }

            endFunc.Invoke();

        }
    }


    public void EndConstruction(Task task)
    {
        // Both ids are 1-based, so building 2, task 3 reads shows[1].levelUpEvents[2]; its
        // animTime picks the timing path.
        ShowHideObjects needArgument = shows[task.buildingId - 1].levelUpEvents[task.taskId - 1];
        if (needArgument.animTime > 0)
        {
            // With a custom animation, that animation's own effect object is shown, and both
            // coroutines use its length.
            needArgument.upgrateEffect.SetActive(true);
            StartCoroutine(ChangeLook(task.buildingId, task.taskId, needArgument.animTime));
            StartCoroutine(EndBuild(task.finishConversationId, needArgument.animTime));
        }
        else
        {
            Debug.Log(" levelupEffect.SetActive(true); 3");

            AudioManger.Instance.PlaySound("buildHouse", 1.0f, 0);
            Cats.SetActive(false);
            // Without one, the build sound plays and both coroutines fall back to their default
            // waits: 1.5 s for the look and 2.7 s for the ending.
            StartCoroutine(ChangeLook(task.buildingId, task.taskId, 0));
            StartCoroutine(EndBuild(task.finishConversationId, 0f));
        }



    }


    /// <summary>
    /// 加飞Button
    /// </summary>
    public void Button_Go()
    {
        // Sends an analytics event before leaving for the run scene.
        AdHelper.Instance.SendUmengEvent(UmengEventId.main_btn1, string.Empty, string.Empty, string.Empty);
        AudioManger.Instance.PlaySound("se_104");
        JiaFeiSceneManager.Instance.GotoRunScene();
    }

    /// <summary>
    /// 打开任务栏的界面
    /// </summary>
    public void Button_OpenTaskWindow()
    {
        AdHelper.Instance.SendUmengEvent(UmengEventId.main_btn2, string.Empty, string.Empty, string.Empty);
        AudioManger.Instance.PlaySound("se_101");
        int currentSubject = TaskController.Instance.GetUnlockSubject();
        int targetTask = currentSubject * 4 + 1;
        int currentTask = NewSingletonBase<NewPlayerData>.Instance.GetBuildLevelById(currentSubject + 1);
        // At a score of 49 or more, a pop-up replaces the task panel and the function returns
        // before the task camera is enabled.
        if (NewSingletonBase<NewPlayerData>.Instance.GetScoreFactor() >= 49)
        {
            //弹出窗口提示：“敬请期待”
            SLGWarningController.instance.OpenWarningPanel(WarningType.PopUp, "敬请期待");
            return;
        }
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        TaskController.Instance.Show();
        // The task camera is turned on only when the panel actually opens.
        taskCamera.enabled = true;
    }
    public void Button_OpenChangeCharacterWindow()  //角色
    {
        AdHelper.Instance.SendUmengEvent(UmengEventId.main_btn6, string.Empty, string.Empty, string.Empty);
        cats.SetActive(true);
        AudioManger.Instance.PlaySound("se_101");
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        characterCamera.enabled = true;
        ChooseCharcterController.Instance.Show();
        SLGRoleController.instance.SetToIdle();
        RolePreAndNext.instance.Init();
        if (GiftPopUpManager.Instance)
            GiftPopUpManager.Instance.GiftPopUpRandomGift((int)PopUpType.CharacterPage);
        AudioManger.Instance.PlayMusic("rolebkg");
        // Records the character page as the place the shop returns to.
        ShopController.Instance.SetLastUITag("HeroBuy");
        ShopController.Instance.SetLastUI("HeroBuy");

    }
    /// <summary>
    /// 打开炸弹袋的界面
    /// </summary>
    public void Button_OpenTBWindow()  //礼盒
    {
        AdHelper.Instance.SendUmengEvent(UmengEventId.main_btn3, string.Empty, string.Empty, string.Empty);
        // The shown amount is the sum of GetMiaoBiNum and SetBI, despite the setter-like name.
        TBWindowController.Instance.needNumText.text = (NewSingletonBase<NewPlayerData>.Instance.GetMiaoBiNum() + NewSingletonBase<NewPlayerData>.Instance.SetBI()).ToString();
        AudioManger.Instance.PlaySound("se_101");
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        TBWindowController.Instance.Show();
        ShopController.Instance.SetLastUITag("BoxOpen");
        ShopController.Instance.SetLastUI("BoxOpen");
    }
    /// <summary>
    /// Covers a coin shortfall with tokens at 20 coins each, rounding up. Example: needing 130 with
    /// 75 coins leaves 55 short. With at least 3 tokens, 55 % 20 = 15 takes the round-up branch: 3
    /// tokens are spent and 60 coins added, giving 135. With 2 tokens, 2.75 &gt; 2 opens the shop
    /// instead.
    /// </summary>
    public void NoTimeConstructButtonOnClick(int coin)
    {
        AudioManger.Instance.PlaySound("se_101");
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        // Float division so a partial token counts: a shortfall of 41 needs 2.05, which more than
        // 2 tokens covers.
        if ((coin - NewSingletonBase<NewPlayerData>.Instance.GetCoinNum()) / 20f > NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum())//代币不够
        {
            //跳转至代币购买界面
            ShopController.Instance.Show();
            SLGWarningController.instance.DaiBiWarningPanel.SetActive(false);
        }
        else if ((coin - NewSingletonBase<NewPlayerData>.Instance.GetCoinNum()) % 20 == 0)
        {
            int dai1 = (coin - NewSingletonBase<NewPlayerData>.Instance.GetCoinNum()) / 20;
            NewSingletonBase<NewPlayerData>.Instance.SetDaiBiNum(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() - dai1);
            NewSingletonBase<NewPlayerData>.Instance.SetCoinNum(NewSingletonBase<NewPlayerData>.Instance.GetCoinNum() + dai1 * 20);
            SLGWarningController.instance.DaiBiWarningPanel.SetActive(false);
        }
        else if ((coin - NewSingletonBase<NewPlayerData>.Instance.GetCoinNum()) % 20 >= 1)
        {
            int dai2 = (coin - NewSingletonBase<NewPlayerData>.Instance.GetCoinNum()) / 20 + 1;
            NewSingletonBase<NewPlayerData>.Instance.SetDaiBiNum(NewSingletonBase<NewPlayerData>.Instance.GetDaiBiNum() - dai2);
            NewSingletonBase<NewPlayerData>.Instance.SetCoinNum(NewSingletonBase<NewPlayerData>.Instance.GetCoinNum() + dai2 * 20);
            SLGWarningController.instance.DaiBiWarningPanel.SetActive(false);
        }
    }
    /// <summary>
    /// 打开商店的界面
    /// </summary>
    public void Button_OpenShopWindowInMain()  //商店
    {
        TBWindowController.Instance.needNumText.text = (NewSingletonBase<NewPlayerData>.Instance.GetMiaoBiNum() + NewSingletonBase<NewPlayerData>.Instance.SetBI()).ToString();
        AudioManger.Instance.PlaySound("se_101");
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        
        characterCamera.enabled = false;
        catSuitChange.SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter());
        // MainMenu is the default return tag. Each later check for an open panel overwrites it, so
        // the last matching panel decides.
        ShopController.Instance.SetLastUITag("MainMenu");
        if (TaskController.Instance.showObj.activeInHierarchy)
        {

            // After hiding the task panel, the gift box window is shown, so the next check also
            // matches and shows it again; the tag stays Build.
            TaskController.Instance.Hide();
            ShopController.Instance.SetLastUITag("Build");
            TBWindowController.Instance.Show();
        }
        if (TBWindowController.Instance.showObj.activeInHierarchy)
        {
            TBWindowController.Instance.Show();
            ShopController.Instance.SetLastUITag("Build");
        }
        // The daily task panel counts as open when the first child of DailyMissionUI is active.
        if (DailyMissionUI.Instance.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            DailyMissionUI.Instance.Hide();
            ShopController.Instance.SetLastUITag("Task");
        }
        if (ChooseCharcterController.Instance.showObj.activeInHierarchy)
        {
            ChooseCharcterController.Instance.Hide();
            ShopController.Instance.SetLastUITag("HeroBuy");
            TBWindowController.Instance.Show();
        }
    }

    public void Button_Shop()  //商店
    {
        AdHelper.Instance.SendUmengEvent(UmengEventId.main_btn5, string.Empty, string.Empty, string.Empty);
        AudioManger.Instance.PlaySound("se_101");
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        ShopController.Instance.Show();
        ShopController.Instance.SetLastUITag("MainMenu");
        ShopController.Instance.SetLastUI("Shop");
    }
    public void Button_TBShop()  //商店
    {
        AdHelper.Instance.SendUmengEvent(UmengEventId.main_btn15, string.Empty, string.Empty, string.Empty);
        TBWindowController.Instance.needNumText.text = (NewSingletonBase<NewPlayerData>.Instance.GetMiaoBiNum() + NewSingletonBase<NewPlayerData>.Instance.SetBI()).ToString();
        AudioManger.Instance.PlaySound("se_101");
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        
        characterCamera.enabled = false;
        catSuitChange.SetSuit(NewSingletonBase<NewPlayerData>.Instance.GetChosenCharacter());

        // Same panel detection as the main-menu shop button, but every open panel is swapped for
        // the shop and tagged so the shop can return to it.
        ShopController.Instance.SetLastUITag("MainMenu");
        if (TaskController.Instance.showObj.activeInHierarchy)
        {
            TaskController.Instance.Hide();
            ShopController.Instance.SetLastUITag("Build");
            ShopController.Instance.Show();
        }
        if (TBWindowController.Instance.showObj.activeInHierarchy)
        {
            ShopController.Instance.Show();
            // The gift box closes after the shop opens and records BoxOpen as the return point.
            ShopController.Instance.SetLastUITag("BoxOpen");
            TBWindowController.Instance.Hide();
           
        }
        if (DailyMissionUI.Instance.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            DailyMissionUI.Instance.Hide();
            ShopController.Instance.SetLastUITag("Task");
            ShopController.Instance.Show();
        }
        if (ChooseCharcterController.Instance.showObj.activeInHierarchy)
        {
            ChooseCharcterController.Instance.Hide();
            ShopController.Instance.SetLastUITag("HeroBuy");
            ShopController.Instance.Show();

        }
    }



    /// <summary>
    /// 打开设置的界面
    /// </summary>
    public void Button_OpenSettingWindow()
    {
        AdHelper.Instance.SendUmengEvent(UmengEventId.main_btn7, string.Empty, string.Empty, string.Empty);
        AudioManger.Instance.PlaySound("se_101");
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        SettingWindow.Instance.Show();
    }
    public void Button_OpenDailyTask()
    {
        AdHelper.Instance.SendUmengEvent(UmengEventId.main_btn4, string.Empty, string.Empty, string.Empty);
        AudioManger.Instance.PlaySound("se_101");
        AudioManger.Instance.PlaySound("se_102", 1f, 0.5f);
        DailyMissionUI.Instance.Show();
        // Sets both the return tag and the last UI name for the shop.
        ShopController.Instance.SetLastUITag("Task");
        ShopController.Instance.SetLastUI("RenWu");
    }

    private void OnApplicationQuit()
    {
        // Saves player data when the application quits.
        NewSingletonBase<NewPlayerData>.Instance.SaveData();
    }

    public void ClickAdBtn()
    {
        // Shows a rewarded video under the SLGMain ad key.
        AdHelper.Instance.ShowVideoAd((int)AdKey.SLGMain);
    }
}
