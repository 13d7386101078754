/*
 * Kept across scenes. The run's result screen sets openBox or openBuild on the way back, and the
 * town's SLGController opens that window once it has loaded, then clears the flag.
 */
using UnityEngine;

public class PersistentData : MonoBehaviour
{
    public static PersistentData Instance;
    public bool openBox;
    public bool openBuild;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
