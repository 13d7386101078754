// The town scene ("UIScene").
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static void Town()
        {
            Make("SLGScene").SetActive(true);
        }
    }
}
