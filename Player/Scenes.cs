// The scene builders: each builds its scene's root objects holding the game's components, as the
// scene would; blank placeholders give the rest.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static partial class Scenes
    {
        public const string First = "LoadingScene";

        public static void Register()
        {
            SceneManager.Register(First, Loading);
            SceneManager.Register("UIScene", Town);
            SceneManager.Register("GameScene", Run);
        }

        /// <summary>Adds the components to an inactive object, so a builder can set fields first.</summary>
        public static GameObject Make(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        static void Loading()
        {
            GameObject root = Make("LoadSLGScene");
            root.AddComponent<LoadSLGScene>();
            // Billing: the Java side answers to the object named "PayManager"; it keeps itself.
            GameObject pay = Make("PayManager");
            pay.AddComponent<PayManager>();
            pay.SetActive(true);
            // Daily missions: kept across scenes, so the run's counters reach it.
            Make("DailyMissionManager").AddComponent<DailyMissionManager>().gameObject.SetActive(true);
            root.SetActive(true);
        }
    }
}
