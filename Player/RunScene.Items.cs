// The run scene's item parts (issue 11): the runner's reach triggers that start moving obstacles and
// raise growing ones ahead of it, the trigger before a collapsing obstacle that drops it, and the
// parts of ladder obstacles and high walls that are climbed or jumped onto.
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

        /// <summary>A ladder obstacle (type 21) or a high wall (22), placed at y 0.8: a solid top tagged
        /// HighRoad at height 3 with the body's deadly Item trigger under it, up to 2.5. The ladder's
        /// near 4 is a solid 3-4-5 ramp tagged LadderRoad inside a Ladder trigger; the wall is
        /// jumped onto.</summary>
        static void HighObstacle(GameObject item, bool ladder, float width, float length)
        {
            float near = ladder ? 4 : 0, bodyZ = near / 2, bodyLength = length - near;
            ColliderBox(item, "Item", true, new Vector3(0, 0.5f, bodyZ), new Vector3(width, 2.4f, bodyLength));
            ColliderBox(Part(item.transform, "Top"), "HighRoad", false, new Vector3(0, 1.7f, bodyZ), new Vector3(width, 1, bodyLength));
            if (!ladder)
                return;
            float rampZ = (near - length) / 2;
            ColliderBox(Part(item.transform, "Ladder"), "Ladder", true, new Vector3(0, 0.7f, rampZ), new Vector3(width, 3, near));
            GameObject ramp = Part(item.transform, "Ramp");
            ramp.transform.localPosition = new Vector3(0, 0.7f, rampZ);
            ramp.transform.localEulerAngles = new Vector3(-36.87f, 0, 0);
            ColliderBox(ramp, "LadderRoad", false, new Vector3(0, -0.1f, 0), new Vector3(width, 0.2f, 5));
        }

        /// <summary>A collapsing obstacle falls as the runner enters the 12 before it (PlayerColliderHandle's AppearCollider).</summary>
        static void AppearTrigger(Transform item, float length)
        {
            ColliderBox(Part(item, "AppearCollider"), "AppearCollider", true, new Vector3(0, 1, -length / 2 - 6), new Vector3(10, 2, 12));
        }
    }
}
