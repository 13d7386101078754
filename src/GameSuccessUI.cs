/*
 * The run's result screen: Show adds the coins got to the player's coins (GameData saves next),
 * fills the score, the coins got and the best score, and marks a new best. Its buttons lead back
 * to the town; the box and build buttons ask the town, through PersistentData, to open that
 * window once it has loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSuccessUI : MonoBehaviour
{
    public static GameSuccessUI Instance;
    public GameObject panel;
    public Text scoreText;
    public Text coinText;
    public Text bestText;
    public GameObject newBest;
    public LoadingUI loadingUI;

    void Awake()
    {
        Instance = this;
    }

    public void Show(bool isNewBest)
    {
        panel.SetActive(true);
        NewPlayerData.Instance.AddCoin((int)GameData.Instance.m_GetCoin);
        scoreText.text = ((int)GameData.Instance.m_GameScore).ToString();
        coinText.text = ((int)GameData.Instance.m_GetCoin).ToString();
        bestText.text = NewPlayerData.Instance.GetScore().ToString();
        newBest.SetActive(isNewBest);
    }

    public void Button_BackHome()
    {
        BackToTown(false, false);
    }

    public void Button_OpenBox()
    {
        BackToTown(true, false);
    }

    public void Button_Build()
    {
        BackToTown(false, true);
    }

    void BackToTown(bool openBox, bool openBuild)
    {
        if (PersistentData.Instance == null)
        {
            new GameObject("PersistentData").AddComponent<PersistentData>();
        }
        PersistentData.Instance.openBox = openBox;
        PersistentData.Instance.openBuild = openBuild;
        loadingUI.Init();
        loadingUI.StartLoading("UIScene");
    }
}
