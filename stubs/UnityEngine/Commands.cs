// A stand-in for the Unity engine's scene loading, and for the keyboard, mouse, screen and
// speakers: typed commands in, text out.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builds = new Dictionary<string, Action>();
        private static Scene active;

        /// <summary>
        /// Stands in for the engine's scene files: the code that builds the scene of that name.
        /// </summary>
        public static void AddScene(string name, Action build) => builds[name] = build;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Asked for during a frame, the load happens at that frame's end.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            World.Load(sceneName, () =>
            {
                active.name = sceneName;
                builds[sceneName]();
            });
        }
    }
}

namespace UnityEngine
{
    public static class Commands
    {
        private const float FrameStep = 1f / 60f;

        /// <summary>
        /// Runs one frame and prints the screen, then a command a line until quit, Application.Quit
        /// or the end of input.
        /// </summary>
        public static void Run(TextReader input, bool paced)
        {
            World.quit = false;
            World.Frame(FrameStep);
            PrintScreen();
            string line;
            while (!World.quit && (line = input.ReadLine()) != null && Handle(line, paced))
            {
            }
        }

        /// <summary>
        /// Carries out one command, runs its frames and prints the screen; false when the loop ends.
        /// </summary>
        public static bool Handle(string line, bool paced = false)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var frames = 1;
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "quit":
                        return false;
                    case "move":
                        Perform("Move", new Vector2(Number(words[1]), Number(words[2])));
                        break;
                    case "jump":
                    case "fire":
                    case "pause":
                        Perform(char.ToUpper(words[0][0]) + words[0].Substring(1), null);
                        break;
                    case "click":
                        var name = string.Join(" ", words.Skip(1));
                        var button = World.Active<Button>().FirstOrDefault(b => string.Equals(b.name, name, StringComparison.OrdinalIgnoreCase));
                        if (button)
                        {
                            button.onClick.Invoke();
                        }
                        else
                        {
                            Console.WriteLine($"No button {name}");
                        }
                        break;
                    case "wait":
                        frames = Math.Max(1, (int)Math.Round(Number(words[1]) / FrameStep));
                        break;
                    default:
                        Console.WriteLine("Commands: move X Y, jump, fire, pause, click NAME, wait S, quit");
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Commands: move X Y, jump, fire, pause, click NAME, wait S, quit");
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            var clock = Stopwatch.StartNew();
            for (var frame = 1; frame <= frames && !World.quit; frame++)
            {
                World.Frame(FrameStep);
                if (paced)
                {
                    var ahead = frame * FrameStep - clock.Elapsed.TotalSeconds;
                    if (ahead > 0)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(ahead));
                    }
                }
            }
            if (World.quit)
            {
                return false;
            }
            PrintScreen();
            return true;
        }

        private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        private static void Perform(string action, object value)
        {
            foreach (var inputAction in InputAction.all.Where(a => a.name == action).ToList())
            {
                inputAction.Perform(value);
            }
        }

        /// <summary>
        /// The player's place, then each active text in hierarchy order with its colour where it is
        /// not white.
        /// </summary>
        private static void PrintScreen()
        {
            var player = World.objects.FirstOrDefault(o => o.tag == "Player" && o.activeInHierarchy);
            if (player)
            {
                Console.WriteLine($"Player at {player.transform.position}");
            }
            foreach (var root in World.objects.Where(o => o.transform.parent == null).ToList())
            {
                PrintTexts(root);
            }
        }

        private static void PrintTexts(GameObject gameObject)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            foreach (var graphic in gameObject.components.OfType<Graphic>())
            {
                var colour = graphic.color.Equals(Color.red) ? " (red)" : graphic.color.Equals(Color.green) ? " (green)" : "";
                Console.WriteLine($"[{gameObject.name}] {graphic.text}{colour}");
            }
            gameObject.transform.children.ForEach(child => PrintTexts(child.gameObject));
        }
    }
}
