// Stand-in for the Unity engine (not a rebuild): the components, assets and services that the game's
// scripts call: physics bodies, renderers, audio, particles, Application, PlayerPrefs, Resources,
// scenes, UI Text and Slider, pointer events and the AudioMixer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    /// <summary>A circle round its object's position.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called in this stub; Unity clears it by itself when
        /// the clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    /// <summary>Alive for its duration of scaled time after Play; Pause holds it there.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float startTime = float.NegativeInfinity, pausedAt;
        bool paused;

        public bool isPlaying { get { return !paused && IsAlive(); } }

        public bool IsAlive() { return (paused ? pausedAt : Engine.time) - startTime < duration; }

        public void Play()
        {
            if (paused) startTime += Engine.time - pausedAt;
            else if (!IsAlive()) startTime = Engine.time;
            paused = false;
        }

        public void Stop() { startTime = float.NegativeInfinity; paused = false; }

        public void Pause()
        {
            if (paused) return;
            paused = true;
            pausedAt = Engine.time;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// In this stub this is a settable field that starts at local network, whereas Unity's is a
        /// read-only property that reports the device's connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// This stub only prints the URL to the console; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    /// <summary>Kept in memory; Save writes them to PLAYERPREFS_PATH (else playerprefs.txt beside the program).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"); }
        }

        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                prefs[parts[1]] = parts[0] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                    : parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
            }
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, prefs.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string")
                + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

        public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetInt(string key, int value) { prefs[key] = value; }

        public static void SetFloat(string key, float value) { prefs[key] = value; }

        public static void SetString(string key, string value) { prefs[key] = value; }

        public static void DeleteKey(string key) { prefs.Remove(key); }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Prefabs that the host registered under the path; done at once.</summary>
        public static ResourceRequest LoadAsync(string path, Type systemTypeInstance)
        {
            // The type argument is ignored and the request is finished at once in this stub,
            // unlike Unity, which loads in the background and returns an asset only if it is of
            // that type.
            Engine.resources.TryGetValue(path, out Object asset);
            return new ResourceRequest { asset = asset, isDone = true, progress = 1 };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class Scene
    {
        internal readonly List<GameObject> roots = new List<GameObject>();
        internal bool live;

        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

        public string name { get; }
        public int buildIndex { get; }
    }

    /// <summary>Loads and unloads take effect at the next frame.</summary>
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return Engine.Load(sceneName, mode); }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { return Engine.Unload(sceneBuildIndex); }

        /// <summary>Loaded scenes in load order, without the one that holds the kept objects.</summary>
        public static int sceneCount { get { return Engine.loaded.Count - 1; } }

        public static Scene GetSceneAt(int index) { return Engine.loaded.Where(s => s != Engine.keptScene).ElementAt(index); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float current;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and true is returned in this stub, while Unity returns false for
            // a name the mixer has not exposed. Likewise, GetFloat here finds only names that were
            // set before.
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
