// Test helper: a fresh stand-in for each test (no objects, empty PlayerPrefs in a temp folder, the
// game's singletons forgotten), and the start's own way of loading the first scene.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class GameTest : IDisposable
    {
        static GameTest()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        }

        protected GameTest()
        {
            Reset();
        }

        public void Dispose()
        {
            Engine.Reset();
        }

        public static void Reset()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            foreach (Type t in typeof(LoadSLGScene).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters)
                    continue;
                for (Type d = t; d != null && d.Assembly == t.Assembly; d = d.BaseType)
                {
                    foreach (FieldInfo f in d.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsLiteral && !f.IsInitOnly && f.FieldType.Assembly == t.Assembly && f.FieldType.IsClass && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                            f.SetValue(null, null);
                    }
                }
            }
        }

        /// <summary>As the start does: registers the scenes and loads the first one.</summary>
        protected static void Start()
        {
            Player.Program.Start();
        }

        /// <summary>Runs the frames of the given seconds.</summary>
        protected static void Wait(float seconds)
        {
            Engine.Run(seconds);
        }

        /// <summary>Runs frames until done holds, at most the given number.</summary>
        protected static void Until(Func<bool> done, int frames = 3000)
        {
            for (int i = 0; i < frames && !done(); i++)
                Engine.Step();
            Assert.True(done());
        }

        /// <summary>What the action writes to the log.</summary>
        protected static string Logged(Action action)
        {
            TextWriter was = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(was);
            }
            return log.ToString();
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }
    }
}
