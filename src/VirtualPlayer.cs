/*
 * Holds a static Instance pointing at the most recently awakened copy; Init does nothing.
 */
using UnityEngine;

public class VirtualPlayer : MonoBehaviour
{
    public static VirtualPlayer Instance;

    // Use this for initialization
    public void Awake()
    {
        Instance = this;
        Init();
    }

    public void Init()
    {
    }
}
