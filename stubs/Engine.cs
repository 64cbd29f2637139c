// Stand-in for the Unity player loop: the host side that the player program drives. Not part of
// Unity's API. It keeps the scene, builds scenes by name, runs the frames and hands in the input and
// the ad viewer's outcome.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<string> labels = new List<string>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static string sceneToLoad;

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static bool QuitRequested;
        public static int Errors { get; private set; }
        public static string SceneName { get; private set; }
        public static IReadOnlyList<GameObject> Objects { get { return scene; } }
        public static IReadOnlyList<string> Labels { get { return labels; } }

        // Scenes in build order: the first added is scene 0.
        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            builders[name] = build;
        }

        public static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out Action build)) {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in scene) {
                foreach (Component c in go.components.ToList()) Destroyed(c);
                go.destroyed = true;
            }
            scene.Clear();
            invokes.Clear();
            toDestroy.Clear();
            labels.Clear();
            SceneName = name;
            build();
        }

        // Takes a template out of the scene: its scripts never run, and Instantiate copies it.
        public static GameObject Prefab(GameObject go)
        {
            scene.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        // One frame of Step seconds, with the key that went down in it, the key held and the touches.
        public static void Frame(string keyDown = null, string keyHeld = null, params Touch[] touches)
        {
            Input.down = keyDown;
            Input.held = keyHeld;
            Input.current = touches;
            // Delta time is always exactly Step, 0.02 s, unlike Unity, where it follows the real
            // frame time.
            Time.deltaTime = Time.unscaledDeltaTime = Step;
            Time.time += Step;
            StartNew();
            // FixedUpdate runs exactly once per frame here. Unity runs it zero or more times per
            // frame on its own fixed timestep. Unity also calls LateUpdate after Update, which
            // this loop never does.
            Phase("FixedUpdate");
            Phase("Update");
            float now = Time.time;
            var due = invokes.Where(i => i.at <= now).OrderBy(i => i.at).ToList();
            invokes.RemoveAll(i => i.at <= now);
            foreach (var i in due) if (!i.target.Dead) Call(i.target, i.method);
            // Scripts enabled during this frame start before it is drawn.
            StartNew();
            labels.Clear();
            Phase("OnGUI");
            while (toDestroy.Count > 0) {
                List<Object> list = toDestroy.ToList();
                toDestroy.Clear();
                foreach (Object o in list) Kill(o);
            }
            Input.down = Input.held = null;
            Input.current = new Touch[0];
            if (sceneToLoad == null) return;
            string next = sceneToLoad;
            sceneToLoad = null;
            LoadScene(next);
        }

        // Hands the ad now showing the viewer's outcome; false when no ad is showing.
        public static bool FinishAd(ShowResult result)
        {
            ShowOptions ad = Advertisement.showing;
            if (ad == null) return false;
            Advertisement.showing = null;
            ad.resultCallback(result);
            return true;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, Time.time + delay));
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        static void StartNew()
        {
            foreach (MonoBehaviour b in Running(false)) {
                if (b.started || !Runs(b)) continue;
                b.started = true;
                Call(b, "Start");
            }
        }

        static bool Runs(MonoBehaviour b) { return b.enabled && !b.Dead && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Running(bool started)
        {
            return scene.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.started == started && Runs(b)).ToList();
        }

        static void Phase(string method)
        {
            foreach (MonoBehaviour b in Running(true)) if (Runs(b)) Call(b, method);
        }

        static void Call(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m)) {
                m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(b.GetType(), name)] = m;
            }
            try {
                m?.Invoke(b, null);
            } catch (TargetInvocationException e) {
                Errors++;
                Debug.LogError(e.InnerException);
            }
        }

        static void Kill(Object o)
        {
            if (o is GameObject go) {
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in go.components.ToList()) Destroyed(c);
                go.transform.SetParent(null, false);
                scene.Remove(go);
            } else if (o is Component c) {
                Destroyed(c);
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        // A script that has started hears OnDestroy as it goes.
        static void Destroyed(Component c)
        {
            if (c is MonoBehaviour b && b.started) Call(b, "OnDestroy");
        }
    }
}
