// Stand-in for the Unity player's runtime services (Time, Debug, Input, PlayerPrefs, Resources,
// WaitForSeconds) and, in Engine, for the part of the player that runs the scripts: frames, messages
// and coroutines. Not the engine: only what the game's scripts, the start and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Writes to standard error, as a player log.</summary>
    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }

    public enum KeyCode
    {
        Escape,
    }

    public static class Input
    {
        internal static KeyCode[] keysDown = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        /// <summary>An asset named after the file where Resources/PATH.png lies beside the program, else null.</summary>
        public static T Load<T>(string path) where T : Object, new() =>
            File.Exists(Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png"))
                ? new T { name = Path.GetFileName(path) }
                : null;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// What the Unity player does around the scripts. Frame runs one frame: a scene load asked for
    /// since the last frame takes effect first (the old scene's started behaviours get OnDestroy, its
    /// objects go, the new name is active and sceneLoaded builds it), then Start once on each new
    /// active behaviour, FixedUpdate, Update, and the coroutines whose wait has run out. Send
    /// delivers a message to the behaviours on an object.
    /// </summary>
    public static class Engine
    {
        /// <summary>The build list: scene names by build index.</summary>
        public static string[] scenes;
        public static System.Action<string> sceneLoaded;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string activeScene, pendingScene;
        static List<(IEnumerator routine, float wait)> coroutines = new List<(IEnumerator, float)>();

        public static void Frame(float deltaTime, params KeyCode[] keysDown)
        {
            if (pendingScene != null)
            {
                objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.started).ToList().ForEach(b => Call(b, "OnDestroy"));
                objects.Clear();
                coroutines.Clear();
                activeScene = pendingScene;
                pendingScene = null;
                sceneLoaded(activeScene);
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.keysDown = keysDown;
            var behaviours = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            behaviours.ForEach(b => Call(b, "FixedUpdate"));
            behaviours.ForEach(b => Call(b, "Update"));
            var waiting = coroutines;
            coroutines = new List<(IEnumerator, float)>();
            foreach (var (routine, wait) in waiting)
            {
                if (wait - deltaTime <= 0) Run(routine);
                else coroutines.Add((routine, wait - deltaTime));
            }
            Input.keysDown = new KeyCode[0];
        }

        /// <summary>Calls the method of that name, private or not, on each behaviour of the object.</summary>
        public static void Send(GameObject target, string message, object argument = null)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList()) Call(behaviour, message, argument);
        }

        internal static void Call(MonoBehaviour behaviour, string message, object argument = null)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            var arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            if (method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null) is IEnumerator routine) Run(routine);
        }

        static void Run(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
        }
    }
}
