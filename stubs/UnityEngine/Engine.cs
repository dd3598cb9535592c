// Stand-in for the Unity engine: scenes, the frame loop, messages, coroutines and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part: scenes registered by name and loaded between frames, the frame loop that
    /// sends the scripts' messages, and coroutines. The start program and the tests drive it.
    /// </summary>
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(Component owner, IEnumerator routine, float until, int frame)> coroutines = new List<(Component, IEnumerator, float, int)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static string pending;
        static bool loading;
        static float time;
        static int frame;

        /// <summary>The name of the loaded scene.</summary>
        public static string scene { get; private set; }

        /// <summary>The objects of the loaded scene, in the order built.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Forgets scenes, objects, time and input, as a new start of the program.</summary>
        public static void Reset()
        {
            scenes.Clear();
            objects.Clear();
            coroutines.Clear();
            pending = scene = null;
            Time.timeScale = 1;
            time = 0;
            Input.touch = null;
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        internal static void Load(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("No scene named " + name);
            pending = name;
        }

        /// <summary>Takes an object and its children out of the scene: a prefab, which never runs.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParent(null);
            foreach (var o in Tree(go))
            {
                objects.Remove(o);
                o.inScene = false;
            }
            return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static void Add(GameObject go)
        {
            foreach (var o in Tree(go))
            {
                objects.Add(o);
                o.inScene = true;
            }
            Wake(go);
        }

        /// <summary>Wakes the active part of the tree: Awake once per component, then OnActive.</summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) Wake(c);
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (loading || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) return;
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake");
            }
            c.OnActive();
        }

        /// <summary>The components of the active objects, in the order built.</summary>
        internal static List<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        /// <summary>
        /// One frame: a pending scene load, Start, FixedUpdate and a physics step unless time is
        /// stopped, Update, then the coroutines that are due.
        /// </summary>
        public static void Frame()
        {
            if (pending != null) LoadPending();
            frame++;
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            foreach (var c in Live())
                if (!c.started && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            if (Time.timeScale > 0)
            {
                foreach (var c in Live())
                    if (c.started && c.gameObject.activeInHierarchy) Send(c, "FixedUpdate");
                Physics2D.Step();
            }
            foreach (var c in Live())
                if (c.started && c.gameObject.activeInHierarchy) Send(c, "Update");
            foreach (var co in coroutines.ToList())
                if (co.frame < frame && time >= co.until)
                {
                    coroutines.Remove(co);
                    if (co.owner.gameObject.activeInHierarchy) Run(co.owner, co.routine);
                }
            Input.Next();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++) Frame();
        }

        static void LoadPending()
        {
            scene = pending;
            pending = null;
            objects.Clear();
            coroutines.Clear();
            Physics2D.Reset();
            loading = true;
            scenes[scene]();
            loading = false;
            foreach (var c in Live()) Wake(c);
        }

        /// <summary>Calls the message by name, public or private; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var method)) methods[key] = method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            object result = null;
            try
            {
                result = method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            if (result is IEnumerator routine) Run(c, routine);
        }

        /// <summary>Runs the coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.</summary>
        static void Run(Component owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene between this frame and the next; an unknown name throws.</summary>
        public static void LoadScene(string name) => Engine.Load(name);

        public static AsyncOperation LoadSceneAsync(string name)
        {
            Engine.Load(name);
            return new AsyncOperation();
        }
    }
}
