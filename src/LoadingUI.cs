/*
 * The loading screen: StartLoading loads a scene asynchronously and shows its progress on its own
 * Text until the new scene is active. Init hides nothing and resets the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingUI : MonoBehaviour
{
    public Text progressText;

    public void Init()
    {
        progressText.text = "0%";
    }

    public void StartLoading(string sceneName)
    {
        gameObject.SetActive(true);
        StartCoroutine(Loading(sceneName));
    }

    IEnumerator Loading(string sceneName)
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        while (!op.isDone)
        {
            string shown = (int)(op.progress * 100) + "%";
            if (progressText.text != shown)
                Debug.Log("Loading " + sceneName + " " + shown);
            progressText.text = shown;
            yield return null;
        }
        progressText.text = "100%";
    }
}
