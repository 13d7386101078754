/*
 * Triggers the in-run tutorial steps from the player's forward position while the saved guide
 * state is below 1. On each frame that the guide overlay is hidden, Update compares the player's
 * local z with the ascending thresholds Guide1Pos to Guide6Pos. It then asks GameGuideUI to show
 * the step for the band the player is in; GameGuideUI ignores steps it has already shown.
 */
using UnityEngine;

public class NoviceGuideManager : MonoBehaviour {

    public static NoviceGuideManager Instance;
    public float Guide1Pos = 0;
    public float Guide2Pos = 0;
    public float Guide3Pos = 0;
    public float Guide4Pos = 0;
    public float Guide5Pos = 0;
    public float Guide6Pos = 0;

    /// <summary>
    /// Set by GameGuideUI when tutorial step 7 appears.
    /// </summary>
    [HideInInspector]
    public bool mission1Finished = false;

    void Awake()
    {
        Instance = this;
        Init();
    }

    public void Init()
    {
    }

    public bool InRunGuide()//教学关
    {
        return NewSingletonBase<NewPlayerData>.Instance.GetGuideState() < 1;
    }

    public bool GuideInShow()
    {
        if (GameGuideUI.Instance && GameGuideUI.Instance.transform.gameObject.activeInHierarchy)
        {
            return true;
        }
        return false;
    }

    public void Update()
    {
        if (InRunGuide())
        {
            //判断教学关回合
            if (GameGuideUI.Instance && !GameGuideUI.Instance.gameObject.activeInHierarchy)
            {
                float playerPos = PlayerController.Instance.transform.localPosition.z;
                // The thresholds must ascend. With thresholds 10, 20, 30, 40, 50 and 60, a z of 25
                // shows step 2, and a z of 60 or more shows nothing here.
                if (playerPos < Guide1Pos)
                {
                    return;
                }
                if (playerPos < Guide2Pos)
                {
                    GameGuideUI.Instance.Show(1);
                }
                else if(playerPos < Guide3Pos)
                {
                    GameGuideUI.Instance.Show(2);
                }
                else if (playerPos < Guide4Pos)
                {
                    GameGuideUI.Instance.Show(3);
                }
                else if (playerPos < Guide5Pos)
                {
                    GameGuideUI.Instance.Show(4);
                }
                else if (playerPos < Guide6Pos)
                {
                    GameGuideUI.Instance.Show(5);
                    if (InRunGuide())
                    {
                        GameMainUI.Instance.pauseObj.SetActive(true);
                    }
                }
            }
        }
    }
}
