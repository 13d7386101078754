/*
 * Drives the seven-step in-run tutorial overlay. Show activates the child panel for a step, pauses
 * the run and enables touch input for steps 1 to 5, and starts a looping hand-swipe tween that
 * demonstrates the gesture; steps 6 and 7 instead close themselves after three seconds.
 * GuideTouchMove and ClickScreenContinue accept the matching input, perform the move on
 * PlayerController and call Hide, which resumes the run. m_GuideId only grows, so each step is
 * shown at most once per component.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GameGuideUI : MonoBehaviour
{
	public static GameGuideUI Instance;
    /// <summary>
    /// Highest step shown so far; 0 means none yet.
    /// </summary>
    private int m_GuideId = 0;
    public Transform arrow;
    public Transform hand;
 
    //UI引导的初始化
    public void Init()
    {
        Instance = this;
    }

	#region 展示引导
    public void Show(int guideId)
    {
        // Steps at or below the current one are ignored, which lets a caller request the same step
        // every frame without restarting it.
        if (m_GuideId >= guideId)
        {
            return;
        }

		gameObject.SetActive (true);
        m_GuideId = guideId;
        // Children 0 to 6 are the panels for steps 1 to 7; step 3, for instance, activates child 2
        // only.
        for (int i = 0;i<7;i++)
        {
			transform.GetChild (i).gameObject.SetActive ((i + 1) == guideId);
        }

        // Steps 6 and 7 leave the run going and only show a message that hides itself.
        if (m_GuideId < 6)
        {
            //暂停游戏
            MonoSingletonBase<GameData>.Instance.pauseRun = true;
            PlayerController.Instance.PlayerPauseAnimation();
            PlayerController.Instance.GetComponent<PlayerInputController>().touchInput = true;
        }

        switch (m_GuideId)
        {
            case 1:
                hand.gameObject.SetActive(false);
                arrow.gameObject.SetActive(false);
                break;
            case 2:
                //控制换道
                hand.gameObject.SetActive(true);
                arrow.gameObject.SetActive(true);
                ShowRightAnimation();
                break;
            case 3:
                hand.gameObject.SetActive(true);
                arrow.gameObject.SetActive(true);
                ShowLeftAnimation();
                break;
            case 4:
                hand.gameObject.SetActive(true);
                arrow.gameObject.SetActive(true);
                ShowJumpAnimation();
                break;
            case 5:
                hand.gameObject.SetActive(true);
                arrow.gameObject.SetActive(true);
                ShowRollAnimation();
                break;
            case 6:
                hand.gameObject.SetActive(false);
                arrow.gameObject.SetActive(false);
                // Stopping by name first restarts the three-second timer rather than running two
                // timers at once.
                StopCoroutine("DelayHide");
                StartCoroutine("DelayHide");
                break;
            case 7:
                
                hand.gameObject.SetActive(false);
                arrow.gameObject.SetActive(false);
                NoviceGuideManager.Instance.mission1Finished = true;
                StopCoroutine("DelayHide");
                StartCoroutine("DelayHide");
                break;
        }
    }

    private IEnumerator DelayHide()
    {
        yield return new WaitForSeconds(3f);
        Hide();
    }


	#endregion 

    #region 教学关隐藏
    public void Hide()
    {
        //恢复游戏
        MonoSingletonBase<GameData>.Instance.pauseRun = false;
        PlayerController.Instance.PlayerResumeAnimation();
        // Touch input is left on only once step 5 or later has been shown; after steps 1 to 4 it
        // is switched off again.
        PlayerController.Instance.GetComponent<PlayerInputController>().touchInput = (m_GuideId >= 5);
        gameObject.SetActive(false);
    }
    #endregion 

    #region 动作操作

    #region 左滑
    private void ShowLeftAnimation()
    {
        // Killing earlier tweens on the hand first keeps the swipes from stacking when the step
        // changes.
        HOTween.Kill(hand);
        // Arrow rotation marks the direction: 180 degrees for left, 0 for right, 90 for up and 270
        // for down. Here the hand slides 155 units from x 110 to -45 every 0.8 seconds, then jumps
        // back and repeats.
        arrow.localRotation = Quaternion.Euler(new Vector3(0,0,180));
        hand.localPosition = new Vector3(110,-38f,0);
        HOTween.To(hand, 0.8f, new TweenParms()
          .Prop("localPosition", new Vector3(-45f, -38f, 0))
          .Loops(int.MaxValue, LoopType.Restart)
          .Ease(EaseType.Linear));
    }
    #endregion 

    #region 右滑
    private void ShowRightAnimation()
    {
        HOTween.Kill(hand);
        arrow.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        hand.localPosition = new Vector3(-45f, -38f, 0);
        HOTween.To(hand, 0.8f, new TweenParms()
          .Prop("localPosition", new Vector3(110,-38f,0))
          .Loops(int.MaxValue, LoopType.Restart)
          .Ease(EaseType.Linear));
    }
    #endregion 

    #region 下滑
    private void ShowRollAnimation()
    {
        HOTween.Kill(hand);
        arrow.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
        hand.localPosition = new Vector3(32f, 38f, 0);
        HOTween.To(hand, 0.8f, new TweenParms()
          .Prop("localPosition", new Vector3(32f,-110f,0))
          .Loops(int.MaxValue, LoopType.Restart)
          .Ease(EaseType.Linear));
    }
    #endregion 

    #region 上滑
    private void ShowJumpAnimation()
    {
        HOTween.Kill(hand);
        arrow.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        hand.localPosition = new Vector3(32f, -110f, 0);
        HOTween.To(hand, 0.8f, new TweenParms()
          .Prop("localPosition", new Vector3(32f, 38f, 0))
          .Loops(int.MaxValue, LoopType.Restart)
          .Ease(EaseType.Linear));
    }
    #endregion

    #region 手掌点击
    /// <summary>
    /// Loops a small 0.5-second nudge of the hand from its origin toward (10, -10).
    /// </summary>
    private void ShowHandClickAnimation()
    {
        HOTween.Kill(hand);
        hand.localPosition = new Vector3(0, 0, 0);
        HOTween.To(hand, 0.5f, new TweenParms()
          .Prop("localPosition", new Vector3(10, -10, 0))
          .Loops(int.MaxValue, LoopType.Restart)
          .Ease(EaseType.Linear));
    }
    #endregion
    #endregion

    #region 教学关操作响应

	public void ClickScreenContinue()
	{
		// Only step 1 is dismissed by a tap; later steps need their gesture.
		if(m_GuideId == 1)
		{
			Hide ();
		}
	}

	public void GuideTouchMove(int moveId)
	{
        // A gesture meant for any other step is ignored, so a wrong swipe leaves the guide open.
        if (moveId != m_GuideId)
        {
            return;
        }
		switch(m_GuideId)
		{
    	    case 2:
                //向右滑
    	        PlayerController.Instance.ChangeLane(2);
    	    	Hide ();
                break;
    	    case 3:
                //向左滑
    	        PlayerController.Instance.ChangeLane(1);
    	    	Hide ();
                break;
            case 4:
                //上滑起跳
                PlayerController.Instance.PlayerJump(false);
                Hide();
                break;
            case 5:
                //下滑翻滚
                PlayerController.Instance.PlayerRoll ();
                // Guide state 1 makes NoviceGuideManager.InRunGuide false, so no further in-run
                // steps are triggered after the roll.
                NewSingletonBase<NewPlayerData>.Instance.SetGuideState(1);
                GameMainUI.Instance.pauseObj.SetActive(true);
                Hide ();
                break;
		}
	}
	#endregion
}
