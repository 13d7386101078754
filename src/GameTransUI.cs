/*
 * The run's transition curtain: Show covers the screen, Hide uncovers it.
 */
using UnityEngine;

public class GameTransUI : MonoBehaviour
{
    public static GameTransUI Instance;
    public GameObject curtain;

    void Awake()
    {
        Instance = this;
    }

    public void Show()
    {
        curtain.SetActive(true);
    }

    public void Hide()
    {
        curtain.SetActive(false);
    }
}
