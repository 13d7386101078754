// The run scene's item parts (issue 11): the runner's reach triggers that start moving obstacles and
// raise growing ones ahead of it, and the trigger before a collapsing obstacle that drops it.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>Kinematic triggers ahead of the runner over all lanes and below the road (pillars wait at -2): MovingCheck 40 ahead, GrowCheck 15.</summary>
        static void ItemChecks(Transform player)
        {
            Reach(player, "MovingCheck", 40).AddComponent<MovingCheck>();
            Reach(player, "GrowCheck", 15).AddComponent<GrowCheck>();
        }

        static GameObject Reach(Transform player, string name, float length)
        {
            GameObject go = Part(player, name);
            ColliderBox(go, go.tag, true, new Vector3(0, 0, length / 2), new Vector3(10, 8, length));
            go.AddComponent<Rigidbody>().isKinematic = true;
            return go;
        }

        /// <summary>The flight coin group "J1_99" (nothing lays it out): a line 1.5 apart at the runner's flight height.</summary>
        static void FlightCoins(Transform group)
        {
            for (int i = 0; i < group.childCount; i++)
                group.GetChild(i).localPosition = new Vector3(0, PlayerController.FLY_HEIGHT + 0.4f, 1.5f * i);
        }

        /// <summary>A collapsing obstacle falls as the runner enters the 12 before it (PlayerColliderHandle's AppearCollider).</summary>
        static void AppearTrigger(Transform item, float length)
        {
            ColliderBox(Part(item, "AppearCollider"), "AppearCollider", true, new Vector3(0, 1, -length / 2 - 6), new Vector3(10, 2, 12));
        }
    }
}
