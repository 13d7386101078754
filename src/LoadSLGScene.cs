using UnityEngine;

public class LoadSLGScene : MonoBehaviour
{
    public LoadingUI loadingUI;

    void Awake()
    {
        loadingUI.Init();
    }

    // Use this for initialization
    void Start()
    {
        loadingUI.StartLoading("UIScene");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
