/*
 * Data holder pairing a task id with a GameObject to animate.
 */
using UnityEngine;

public class Zhalan
{
    public int taskId;

    public GameObject showAni;
}
