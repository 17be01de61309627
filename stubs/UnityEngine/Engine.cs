// Part of a plain stand-in for the Unity engine (see README). Engine part: what the host program
// (example/) uses to register scenes, keep prefabs out of a scene, step frames and start afresh;
// the frame loop, coroutines, destruction and scene loading behind the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int pendingLoad = -1, loadedLevel;
        internal static float frameLength;
        static int frame;

        /// <summary>Engine part: the objects of the loaded scene, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        /// <summary>Engine part: the loaded scene's name.</summary>
        public static string SceneName => scenes[loadedLevel].name;
        /// <summary>Engine part: set once Application.Quit is called.</summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>Engine part: registers a scene, in build order, with the code that builds its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        /// <summary>Engine part: keeps an object and its children out of the scene, as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        /// <summary>Engine part: a new run, as a fresh start of the program: no scenes, objects or saved prefs.</summary>
        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            routines.Clear();
            doomed.Clear();
            PlayerPrefs.values.Clear();
            Input.Reset();
            Time.timeScale = 1f;
            pendingLoad = -1;
            loadedLevel = 0;
            HasQuit = false;
        }

        /// <summary>
        /// Engine part: one frame of the given length. Start for new enabled scripts, FixedUpdate
        /// (while time runs) then Update, coroutines, destruction, then a scene load asked for.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            frameLength = seconds;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in live)
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            if (Time.timeScale > 0f)
                foreach (var script in live)
                    if (Runs(script))
                        Call(script, "FixedUpdate");
            foreach (var script in live)
                if (Runs(script))
                    Call(script, "Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.owner is object && routine.owner.destroyed)
                    routines.Remove(routine);
                else if (routine.frame != frame && routines.Contains(routine) && (routine.wait -= Time.deltaTime) <= 1e-4f)
                    Advance(routine);
            }
            foreach (var obj in doomed.ToList())
                Remove(obj);
            doomed.Clear();
            Input.EndFrame();
            if (pendingLoad >= 0)
                Load();
        }

        static bool Runs(MonoBehaviour script) => script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;

        /// <summary>Every object not kept by DontDestroyOnLoad goes, then the scene is built and woken.</summary>
        static void Load()
        {
            loadedLevel = pendingLoad;
            pendingLoad = -1;
            foreach (var go in objects.ToList())
                if (!Kept(go))
                    Remove(go);
            scenes[loadedLevel].build();
            foreach (var script in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                Awake(script);
        }

        static bool Kept(GameObject go) => go.keep || (go.transform.parent is Transform p && Kept(p.gameObject));

        internal static void Awake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        /// <summary>Calls a script's method by name, private or not; false when it has none.</summary>
        internal static bool Call(MonoBehaviour script, string name, object arg = null)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
            return method is object;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutine(IEnumerator body) => routines.RemoveAll(r => r.body == body);

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0f;
            routine.frame = frame;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj)
                return;
            if (t > 0f)
                StartCoroutine(null, DestroyLater(obj, t));
            else
                doomed.Add(obj);
        }

        static IEnumerator DestroyLater(Object obj, float t)
        {
            yield return new WaitForSeconds(t);
            doomed.Add(obj);
        }

        static void Remove(Object obj)
        {
            if (!obj)
                return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            foreach (var child in go.transform.children.ToList())
                Remove(child.gameObject);
            foreach (var component in go.components)
                component.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }
    }
}
