// Stand-in for the Unity engine's player loop, scene loading and services: Time, PlayerPrefs
// (in memory), Debug (to the console), Application, LayerMask, SceneManager, AsyncOperation.
// Engine holds the host's part: RegisterScene, Play and Find.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        const float frameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour owner, double at, long frame, Action run)> timers = new List<(MonoBehaviour, double, long, Action)>();
        static string nextScene;
        static AsyncOperation loading;
        static double time;
        static long frame;
        static float fixedTime;

        /// <summary>The builder creates the scene's objects when it loads.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>A live object by name, active or not; the newest where names repeat.</summary>
        public static GameObject Find(string name) => objects.LastOrDefault(g => g.name == name);

        /// <summary>Plays frames of 0.02 s, at least one, for the given unscaled seconds.</summary>
        public static void Play(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / frameTime)); i > 0; i--)
                step();
        }

        internal static void schedule(MonoBehaviour owner, float delay, Action run) => timers.Add((owner, time + delay, frame + 1, run));

        internal static bool exists(string scene)
        {
            bool found = scenes.ContainsKey(scene);
            if (!found)
                Debug.LogError("Scene '" + scene + "' couldn't be loaded");
            return found;
        }

        internal static void load(string scene)
        {
            if (exists(scene))
                nextScene = scene;
        }

        internal static AsyncOperation loadAsync(string scene) => loading = exists(scene) ? new AsyncOperation { scene = scene } : null;

        static void switchTo(string scene)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.transform.root.gameObject.kept)
                    g.destroy();
            scenes[scene]();
        }

        static IEnumerable<MonoBehaviour> scripts(bool started) => objects.ToArray()
            .SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Where(s => s && s.gameObject.activeInHierarchy && s.started == started);

        static void step()
        {
            frame++;
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                switchTo(scene);
            }
            if (loading != null && loading.progress < 0.9f)
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            else if (loading != null)
            {
                AsyncOperation done = loading;
                loading = null;
                switchTo(done.scene);
                done.isDone = true;
            }
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour script in scripts(false))
            {
                script.started = true;
                script.call("Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                foreach (MonoBehaviour script in scripts(true))
                    script.call("FixedUpdate");
            foreach (MonoBehaviour script in scripts(true))
                script.call("Update");
            foreach (var timer in timers.ToArray())
                if (timer.frame <= frame && timer.at <= time)
                {
                    timers.Remove(timer);
                    if ((object)timer.owner == null || timer.owner)
                        timer.run();
                }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// The frame loop sets this to a fixed 0.02 s times timeScale, while Unity measures the
        /// real frame time.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost at exit, while Unity saves them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>The app's identifier from the player settings.</summary>
        public static string identifier = "com.example.carstunt";

        /// <summary>
        /// Only logs the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class LayerMask
    {
        // The engine's built-in layers, and the game's own Particles layer.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Particles" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public class AsyncOperation
    {
        public bool isDone;
        /// <summary>
        /// Stays at 0.9 after the load completes, while Unity reports 1 once isDone is set.
        /// </summary>
        public float progress;
        internal string scene;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load switches scenes at the next frame; an asynchronous one after its progress reaches 0.9.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.load(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loadAsync(sceneName);
    }
}
