/*
 * Holds a building group's road node inNode and a canFly flag, true by default.
 */
using UnityEngine;

public class BuildGroup : MonoBehaviour {

    public RoadNode inNode;

    public bool canFly = true;
}
