// The start: does Unity's part headless. Registers the scene builders, loads the first scene, runs
// frames and feeds the input commands read from standard input or the file named as the argument.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>
    /// Runs the game headless from a command script, turning each command into faked input and
    /// frame steps through `Engine` and `Input`.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Reads from the file in `args[0]` if one is given, otherwise from standard input. `Start`
        /// runs before any command is read. The loop ends at the end of input or at the first quit,
        /// and it returns 0 either way.
        /// </summary>
        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            Start();
            string line;
            bool going = true;
            // `All` stops at the first `Run` that returns false, so in "wait 3\nquit\nscreen" the
            // screen command never runs. Because `going` is tested before `ReadLine`, no further
            // line is read after a quit.
            while (going && (line = input.ReadLine()) != null)
            {
                // a literal "\n" also ends a command, as in echo "wait 3\nscreen\nquit"
                going = line.Split("\\n").All(Run);
            }
            // This runs after the loop whether it ended with quit or with the end of input.
            Quit();
            return 0;
        }

        /// <summary>Registers the scenes and loads the first one, as the player does at launch.</summary>
        public static void Start()
        {
            // Registration must come before `LoadScene`, so that `First` has a builder to load.
            Scenes.Register();
            SceneManager.LoadScene(Scenes.First);
            // Advances one frame, so the first scene has stepped before the first command arrives.
            Engine.Step();
        }

        public static void Quit()
        {
            // `DontRequireReceiver` lets behaviours without an `OnApplicationQuit` method pass
            // silently. `PlayerPrefs.Save` comes after these calls, so values the quit handlers
            // write are saved.
            foreach (MonoBehaviour m in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                m.SendMessage("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
            PlayerPrefs.Save();
        }

        /// <summary>Runs one command; false for quit.</summary>
        public static bool Run(string line)
        {
            // Runs of spaces collapse, so "wait   3" gives two words. Blank lines and words
            // starting with # are treated as comments and keep the run going.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                return true;
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Parse(words[1]));
                    break;
                case "key":
                    // The key name is matched without case, so "key space" presses
                    // `KeyCode.Space`; then one frame is stepped.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Engine.Step();
                    break;
                case "swipe":
                    Swipe(words[1]);
                    break;
                case "tap":
                    // The x and y are screen pixels, read with the invariant culture.
                    Tap(Parse(words[1]), Parse(words[2]));
                    break;
                case "click":
                case "press":
                    // `click` and `press` share the error handling: an `ArgumentException` from a
                    // failed lookup is printed instead of ending the run, and a frame is stepped
                    // either way.
                    try
                    {
                        if (words[0] == "press")
                            Press(words[1]);
                        else
                            Click(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
                    }
                    catch (ArgumentException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    Engine.Step();
                    break;
                case "screen":
                    Console.Write(Screen());
                    break;
                case "quit":
                    // Returning false stops `All` in `Main` and ends the command loop.
                    return false;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
            return true;
        }

        static float Parse(string s)
        {
            // The invariant culture makes "0.5" parse the same whatever the machine's locale is.
            return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The press and the release each get their own frame, so a press is seen in one frame and
        /// the release in the next.
        /// </summary>
        public static void Tap(float x, float y)
        {
            Input.SetMouse(true, new Vector3(x, y, 0));
            Engine.Step();
            Input.SetMouse(false, new Vector3(x, y, 0));
            Engine.Step();
        }

        /// <summary>A finger drawn a third of the screen over a few frames.</summary>
        public static void Swipe(string direction)
        {
            // The swipe starts at the screen centre; any word other than left, right or up swipes
            // down. For example, on a 1080×1920 screen, "left" holds at (540,960), moves to x 420,
            // 300 and 180, then releases at 180 (3 × 120 = 360), using five frames in all.
            Vector3 from = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
            Vector3 dir = direction == "left" ? Vector3.left : direction == "right" ? Vector3.right : direction == "up" ? Vector3.up : Vector3.down;
            Input.SetMouse(true, from);
            Engine.Step();
            for (int i = 1; i <= 3; i++)
            {
                Input.SetMouse(true, from + dir * (120f * i));
                Engine.Step();
            }
            Input.SetMouse(false, from + dir * 360f);
            Engine.Step();
        }

        /// <summary>A finger on the Button of the first active object of that name.</summary>
        public static void Press(string name)
        {
            // Matches the exact object name; if several buttons share it, the first one found
            // wins. `onClick.Invoke` calls the listeners directly, whatever the button's
            // interactable state.
            UnityEngine.UI.Button button = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().FirstOrDefault(b => b.name == name)
                ?? throw new ArgumentException("no active button " + name);
            button.onClick.Invoke();
        }

        /// <summary>What a Button's OnClick does: calls the public method on the active instance,
        /// or on the one on the object named before a slash ("NAME/Type.Method").</summary>
        public static void Click(string target, string arg)
        {
            // For "Shop/ShopUI.Open", slash is 4 and dot is 11, giving name "Shop", type "ShopUI"
            // and method "Open". Without a slash, slash is -1, so "A.B" passes while "Open" (dot
            // -1) is rejected. A dot before the slash is rejected too.
            int slash = target.IndexOf('/'), dot = target.LastIndexOf('.');
            if (dot < slash + 2)
                throw new ArgumentException("no Type.Method in " + target);
            string name = slash < 0 ? null : target.Substring(0, slash);
            string typeName = target.Substring(slash + 1, dot - slash - 1), method = target.Substring(dot + 1);
            // `LastIndexOf` keeps namespace dots in the type name, so "NS.Type.Method" looks up
            // "NS.Type" by its full name.
            Type type = typeof(LoadSLGScene).Assembly.GetType(typeName) ?? throw new ArgumentException("no type " + typeName);
            // With no name, the first instance found is used; otherwise the first whose object
            // name matches.
            UnityEngine.Object instance = UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault(c => name == null || ((Component)c).name == name)
                ?? throw new ArgumentException("no active " + target.Substring(0, dot));
            // Inherited public methods count too. Only the parameter count is checked, so the
            // first overload with 0 or 1 parameter wins.
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))
                ?? throw new ArgumentException("no method " + target);
            // Converts the text to the parameter's type, for example "2.5" to a float. The values
            // are null for a method with no parameters.
            object[] values = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            m.Invoke(instance, values);
        }

        /// <summary>Every active Text with its object's name, then the active panels.</summary>
        public static string Screen()
        {
            var sb = new System.Text.StringBuilder();
            // The output is "scene: NAME", then "Object: text" for each non-empty Text, then a
            // single "panels: a, b" line.
            sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
            foreach (UnityEngine.UI.Text t in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
            {
                if (!string.IsNullOrEmpty(t.text))
                    sb.AppendLine(t.gameObject.name + ": " + t.text);
            }
            // A name containing Panel or Window, or ending in UI, counts as a panel. Only objects
            // `FindObjectsOfType` returns are listed.
            string[] panels = UnityEngine.Object.FindObjectsOfType<GameObject>()
                .Where(g => g.name.Contains("Panel") || g.name.Contains("Window") || g.name.EndsWith("UI"))
                .Select(g => g.name).ToArray();
            sb.AppendLine("panels: " + string.Join(", ", panels));
            return sb.ToString();
        }
    }
}
