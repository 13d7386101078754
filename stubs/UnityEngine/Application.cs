// Stands in for Unity's Application: the data folders.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder that holds Resources/.</summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>GAME_DATA_DIR, else a folder beside the running program.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(dataPath, "SaveData");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
