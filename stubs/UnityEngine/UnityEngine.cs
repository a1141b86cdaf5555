// The engine stand-in's API: not Unity, only the members that the game's scripts, its stand-ins and the
// host call, with plain behaviour and no rendering, physics or sound output (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is Component c) target = c.gameObject;
            ((GameObject)target).kept = true;
        }

        public static void DestroyImmediate(Object target)
        {
            if (target is GameObject o)
            {
                foreach (var c in o.components) c.destroyed = true;
                Engine.objects.Remove(o);
            }
            else if (target is Component c) c.gameObject.components.Remove(c);
            target.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;                 // kept through scene loads by DontDestroyOnLoad
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>Activating an object for the first time after its scene is built wakes its scripts.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.building) awaken();
        }

        internal void awaken()
        {
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                b.awoken = true;
                b.call("Awake");
            }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (activeInHierarchy && !Engine.building) awaken();
            return c;
        }

        public static GameObject Find(string name) => Engine.active_objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>Calls the method on every script of this object; the scenes here have no children.</summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            foreach (var b in gameObject.GetComponents<MonoBehaviour>()) b.call(methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls a method of the script by name, private ones too; a missing one is skipped.</summary>
        internal void call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void Invoke(string methodName, float time) => Engine.invoke(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invoke(this, methodName, time, repeatRate);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.start_routine(this, routine);
            return new Coroutine();
        }

        public void StopAllCoroutines() => Engine.stop_routines(this);

        public static void print(object message) => Engine.log("print: " + message);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public class Camera : Behaviour { }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public float length;                // the clips here are blank placeholders of length 0
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;                     // the clip last played
        float played_at;                    // Time.time when it was played

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var state)) states[name] = state = new AnimationState();
                return state;
            }
        }

        /// <summary>
        /// Always returns true and ignores mode, unlike Unity, which returns false when no clip has
        /// that name.
        /// </summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            playing = animation;
            played_at = Time.time;
            return true;
        }

        /// <summary>
        /// Every state's length starts at 0, so this stays false even right after Play, unlike
        /// Unity, which reports a clip as playing until it ends.
        /// </summary>
        public bool IsPlaying(string name) => playing == name && Time.time - played_at < this[name].length;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        bool muted;

        string label => clip ? clip.name : name;

        public bool mute
        {
            get => muted;
            set
            {
                if (muted != value) Engine.log("loop: " + label + (value ? " muted" : " unmuted"));
                muted = value;
            }
        }

        public void Play()
        {
            if (!playing) Engine.log("loop: " + label + " started");
            playing = true;
        }

        public void Pause()
        {
            if (playing) Engine.log("loop: " + label + " paused");
            playing = false;
        }

        /// <summary>
        /// Logged even when the source is muted or disabled, unlike Unity, where a muted source is
        /// silent.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => played(clip, volumeScale);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) => played(clip, volume);

        static void played(AudioClip clip, float volume) =>
            Engine.log("sound: " + clip.name + " " + volume.ToString("0.##", CultureInfo.InvariantCulture));
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Kept in memory for the run; Engine.reset clears them.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) => Engine.request_load(Engine.scene_index(name));
        public static void LoadLevel(int index) => Engine.request_load(index);
        public static AsyncOperation LoadLevelAsync(string levelName) => Engine.request_load(Engine.scene_index(levelName));
        public static AsyncOperation LoadLevelAsync(int index) => Engine.request_load(index);
        public static void OpenURL(string url) => Engine.log("url: " + url);

        public static void Quit()
        {
            Engine.has_quit = true;
            Engine.log("quit: the game closes");
        }
    }

    /// <summary>
    /// Progress stays 0 until the load finishes within one frame, then jumps to 1, unlike Unity,
    /// which raises it step by step.
    /// </summary>
    public class AsyncOperation
    {
        internal int level;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine { }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;            // scaled game time since the engine started
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Engine.pressed == key;
    }

    public enum KeyCode { None, Escape }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum PlayMode { StopSameLayer, StopAll }

    public static class Random
    {
        static readonly System.Random numbers = new System.Random();
        /// <summary>
        /// NextDouble is below 1, so max is never returned, unlike Unity's float Range, which
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)numbers.NextDouble() * (max - min);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Slider : Behaviour
    {
        public float value;
    }
}
