// Stands in for the town's 2D navmesh: GetPath gives the straight path from the start to the goal.
using System.Collections.Generic;
using UnityEngine;

public static class NavMesh2D
{
    public static List<Vector2> GetPath(Vector2 from, Vector2 to)
    {
        return new List<Vector2> { from, to };
    }
}
