// Stands in for Unity's QualitySettings, SystemInfo and Gizmos: plain holders; gizmos are
// editor drawings and draw nothing here.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level = 1;

        /// <summary>Unity's default quality levels.</summary>
        public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

        public static int GetQualityLevel()
        {
            return level;
        }

        /// <summary>Kept within the levels in names.</summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = Mathf.Clamp(index, 0, names.Length - 1);
        }
    }

    public static class SystemInfo
    {
        /// <summary>The machine's own operating system.</summary>
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
