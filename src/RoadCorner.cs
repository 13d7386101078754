/*
 * Holds a public isEnd flag for a road point; Awake and Start are empty.
 */
using UnityEngine;

public class RoadCorner : MonoBehaviour
{
    // 是否是终点
    public bool isEnd;
    private void Awake()
    {

    }
    void Start()
    {

    }
}
