// The start: plays the engine's part and no more. Sets persistentDataPath, creates the scene's
// GameManager object, runs frames, and turns each line of standard input into one player action.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    private const string Help = "commands: click <object name> [n] | enter <trigger name> | exit <trigger name> | wait <seconds> | frames <count> | link <url> | pause | resume | list | quit; start options: --data <dir> | --link <url> | --marketing <level>";

    public static int Main(string[] args)
    {
        string Option(string name) => Array.IndexOf(args, name) is int i && i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        Run(Console.In, Option("--data") ?? Path.Combine(Environment.CurrentDirectory, "save"), Option("--link"), Option("--marketing"));
        return 0;
    }

    public static void Run(TextReader input, string dataPath, string link = null, string marketingLevel = null)
    {
        Application.persistentDataPath = dataPath;
        Directory.CreateDirectory(dataPath);
        // A link that starts the game: the engine holds it in absoluteURL before the scene is built.
        if (link != null) Application.OpenDeepLink(link);
        // A scene load builds the game's scene again: in this port, the GameManager's object.
        Action<Scene, LoadSceneMode> build = (scene, mode) => new GameObject("GameManager").AddComponent<GameManager>();
        SceneManager.sceneLoaded += build;
        new GameObject("GameManager").AddComponent<GameManager>();
        if (marketingLevel != null)
        {
            // The marketing scene: its builder beside GameManager enters the level, then loads the game's scene.
            var builder = new GameObject("LocalMarketingBuilder");
            builder.SetActive(false);
            JsonUtility.FromJsonOverwrite($"{{\"SceneName\": \"Main\", \"LEVEL\": \"{marketingLevel}\"}}", builder.AddComponent<LocalMarketingBuilder>());
            builder.SetActive(true);
        }
        EngineLoop.RunFrames(2);
        Console.WriteLine(Help);

        string line;
        while ((line = input.ReadLine()) != null && !Application.IsQuitting)
        {
            string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) continue;
            string argument = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "click":
                    // The player taps what can be reached: a hidden screen's object of that name is passed over.
                    // "<name> <n>" is the n-th button of that name, as `list` numbers buttons that share a name.
                    string[] named = argument.Split(' ');
                    GameObject target = named.Length > 1 && int.TryParse(named[^1], out int n)
                        ? Buttons().Where(b => b.name == string.Join(' ', named[..^1])).Skip(n - 1).FirstOrDefault()?.gameObject
                        : UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == argument && EventSystem.Reaches(g)) ?? GameObject.Find(argument);
                    if (target == null || !EventSystem.Click(target)) Console.WriteLine($"nothing to click: {argument}");
                    break;
                case "enter":
                case "exit":
                    // The player (tagged "Player") walks into or out of the named trigger zone.
                    Collider trigger = GameObject.Find(argument)?.GetComponentInChildren<Collider>();
                    Collider player = GameObject.FindWithTag("Player")?.GetComponentInChildren<Collider>();
                    if (trigger == null || player == null) Console.WriteLine($"nothing to {parts[0]}: {argument}");
                    else if (parts[0] == "enter") PhysicsEvents.Enter(trigger, player);
                    else PhysicsEvents.Exit(trigger, player);
                    break;
                case "wait":
                    EngineLoop.RunSeconds(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "frames":
                    EngineLoop.RunFrames(int.Parse(argument));
                    break;
                case "link":
                    // The OS hands a link to the running game.
                    Application.OpenDeepLink(argument);
                    break;
                case "pause":
                    EngineLoop.SendApplicationPause(true);
                    break;
                case "resume":
                    EngineLoop.SendApplicationPause(false);
                    break;
                case "list":
                    var listed = new List<string>();
                    foreach (var button in Buttons())
                    {
                        listed.Add(button.name);
                        int count = listed.Count(x => x == button.name);
                        Console.WriteLine(count == 1 ? $"button: {button.name}" : $"button: {button.name} {count}");
                    }
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine(Help);
                    break;
            }
            EngineLoop.RunFrame();
        }
        SceneManager.sceneLoaded -= build;
        EngineLoop.Quit();
    }

    private static IEnumerable<UnityEngine.UI.Button> Buttons() =>
        UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().Where(b => b.Usable && EventSystem.Reaches(b.gameObject));
}
