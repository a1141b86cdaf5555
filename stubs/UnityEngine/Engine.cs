// The engine stand-in: not Unity, only a plain player loop, a list of scenes built in code and PlayerPrefs
// kept in memory, for the host and the tests to drive. Nothing is drawn or heard: each thing that would be
// seen or heard outside the game's objects is written as one line to Engine.output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frame_step = 0.02f;                  // game time of one frame at time scale 1
        public static TextWriter output = Console.Out;          // every event line goes here
        public static bool has_quit;                            // set by Application.Quit

        static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static bool building;                          // a scene's builder is running
        internal static KeyCode pressed;                        // the key down in this frame
        static AsyncOperation pending;                          // the load asked for in this frame
        static int frame;

        class Invocation { public MonoBehaviour owner; public string method; public float left, rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; public int frame; }

        #region Host and tests
        /// <summary>Starts afresh: no objects, no scenes, prefs cleared, time at 0.</summary>
        public static void reset()
        {
            foreach (var o in objects.ToArray()) Object.DestroyImmediate(o);
            scenes.Clear();
            invocations.Clear();
            routines.Clear();
            PlayerPrefs.DeleteAll();
            pending = null;
            pressed = KeyCode.None;
            has_quit = false;
            Time.timeScale = 1;
            Time.time = 0;
            output = Console.Out;
        }

        public static void add_scene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Loads the named scene at once, as the player does with the first one.</summary>
        public static void load(string name)
        {
            request_load(scene_index(name));
            load_pending();
        }

        public static void press(KeyCode key) => pressed = key;

        public static IEnumerable<GameObject> active_objects => objects.Where(o => o.activeInHierarchy).ToArray();

        /// <summary>Runs frames for that many seconds at time scale 1, paused or not.</summary>
        public static void run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frame_step); i > 0 && !has_quit; i--) run_frame();
        }

        public static void run_frame()
        {
            frame++;
            Time.deltaTime = frame_step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.call("Start");
            }
            foreach (var b in behaviours().Where(b => b.started)) b.call("Update");
            foreach (var i in invocations.ToArray())
            {
                i.left -= Time.deltaTime;
                if (i.left > 0.0001f) continue;
                if (i.rate > 0) i.left += i.rate; else invocations.Remove(i);
                if (i.owner) i.owner.call(i.method);
            }
            foreach (var r in routines.ToArray())
            {
                if (r.frame == frame || !routines.Contains(r)) continue;
                r.wait -= Time.deltaTime;
                if (r.wait <= 0.0001f) step(r);
            }
            pressed = KeyCode.None;
            if (pending != null) load_pending();
        }
        #endregion

        internal static void log(string line) => output.WriteLine(line);

        static IEnumerable<MonoBehaviour> behaviours() =>
            objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b && b.enabled && b.gameObject.activeInHierarchy);

        internal static int scene_index(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) throw new ArgumentException("no scene " + name + " in the build");
            return index;
        }

        internal static AsyncOperation request_load(int index)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("no scene " + index + " in the build");
            return pending = new AsyncOperation { level = index };
        }

        /// <summary>Destroys what DontDestroyOnLoad does not keep, builds the scene, then wakes it.</summary>
        static void load_pending()
        {
            var load = pending;
            pending = null;
            foreach (var o in objects.ToArray()) if (!o.kept) Object.DestroyImmediate(o);
            invocations.RemoveAll(i => !i.owner);
            routines.RemoveAll(r => !r.owner);
            building = true;
            try { scenes[load.level].build(); }
            finally { building = false; }
            Application.loadedLevel = load.level;
            Application.loadedLevelName = scenes[load.level].name;
            log("scene: " + Application.loadedLevelName);
            foreach (var o in objects.ToArray()) if (o.activeInHierarchy) o.awaken();
            load.progress = 1;
            load.isDone = true;
        }

        internal static void invoke(MonoBehaviour owner, string method, float time, float rate) =>
            invocations.Add(new Invocation { owner = owner, method = method, left = time, rate = rate });

        /// <summary>Runs a coroutine to its first yield at once, as Unity does; later steps follow Update.</summary>
        internal static void start_routine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body, frame = frame };
            routines.Add(r);
            step(r);
        }

        internal static void stop_routines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static void step(Routine r)
        {
            if (!r.owner || !r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
        }
    }
}
