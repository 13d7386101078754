/*
 * The town scene's manager: holds the score factor label (shown from the start) and the camera
 * adjustor, and leaves for the run scene through the loading screen, as the loading scene does for
 * the town.
 */
using UnityEngine;
using UnityEngine.UI;

public class JiaFeiSceneManager : MonoBehaviour
{
    public static JiaFeiSceneManager Instance;
    public Text ScoreText;
    public int adjustor;
    public LoadingUI loadingUI;

    void Awake()
    {
        Instance = this;
        loadingUI.Init();
    }

    void Start()
    {
        ScoreText.text = NewPlayerData.Instance.GetScoreFactor().ToString();
    }

    public void GotoRunScene()
    {
        loadingUI.StartLoading("GameScene");
    }
}
