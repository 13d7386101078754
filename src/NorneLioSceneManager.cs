/*
 * The run scene's manager. Nothing else starts the run screens, so it calls their Init here,
 * before any other object's Start reads their Instance. hasShowMission is set once the day's
 * mission has been shown in this run.
 */
using UnityEngine;

public class NorneLioSceneManager : MonoBehaviour
{
    public static NorneLioSceneManager Instance;
    public bool hasShowMission;
    public GameMainUI gameMainUI;
    public GamePauseUI gamePauseUI;
    public GameReviveUI gameReviveUI;
    public GameGuideUI gameGuideUI;
    public GameBuyDBUI gameBuyDBUI;

    void Awake()
    {
        Instance = this;
        gameMainUI.Init();
        gamePauseUI.Init();
        gameReviveUI.Init();
        gameGuideUI.Init();
        gameBuyDBUI.Init();
    }
}
