// Stand-in for the Unity engine (UnityEngine): the player's frame loop, coroutines, scenes, time,
// preferences and logging. Engine is the host's surface: the player registers scene builders, marks
// prefabs, runs frames and quits through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame is this much game time; the fixed step is the same.</summary>
        public const float Step = 0.02f;
        internal static long seq;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static object pendingLevel;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        /// <summary>Exceptions thrown by scripts: logged and counted, the frame goes on as in Unity.</summary>
        public static int Exceptions;

        public static void AddScene(int index, string name, Action build) => scenes[index] = (name, build);

        /// <summary>A clean start: no objects, time 0, input cleared, preferences read from their file.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) Kill(go, true);
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear();
            pendingLevel = null; Exceptions = 0;
            Time.Reset(); Input.Clear(); PlayerPrefs.Load();
            Application.loadedLevel = 0; Application.loadedLevelName = "";
        }

        /// <summary>Loads a scene at once, as the player does with scene 0.</summary>
        public static void Boot(int index = 0) { pendingLevel = index; LoadPending(); }

        /// <summary>Builds objects outside the running scene loop: nothing wakes until the build ends.</summary>
        public static void Build(Action build)
        {
            int from = objects.Count;
            bool was = building;
            building = true;
            try { build(); } finally { building = was; }
            if (!was) foreach (var go in objects.Skip(from).ToList()) if (go.transform.parent == null && go.running) Wake(go);
        }

        /// <summary>Marks an object (and its children) as a prefab: made for cloning, not in the running scene.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform c in go.transform) Prefab(c.gameObject);
            return go;
        }

        /// <summary>The components of a type on running scene objects, in creation order.</summary>
        public static List<T> Active<T>() where T : Component =>
            objects.Where(g => g.running).SelectMany(g => g.components).OfType<T>().OrderBy(c => c.order).ToList();

        public static void Run(float seconds) { for (int i = 0, n = (int)Math.Round(seconds / Step); i < n; i++) Frame(); }

        public static void Frame()
        {
            Time.frameCount++;
            // Real time advances by the fixed step each frame in this stub, unlike Unity, where
            // realtimeSinceStartup follows the wall clock.
            Time.realtimeSinceStartup += Step;
            // Every frame here lasts exactly Step, scaled by timeScale, unlike Unity, where a
            // frame lasts as long as the real clock says.
            float dt = Step * Time.timeScale;
            Time.time += dt;
            Starts();
            // Because the frame step and the fixed step are equal, timeScale 1 gives exactly one
            // FixedUpdate per frame and timeScale 0.5 gives one every second frame; in Unity the
            // count follows each frame's real length.
            while (Time.fixedTime + Step <= Time.time + 1e-5f)
            {
                Time.fixedTime += Step;
                Time.deltaTime = Step;
                Each("FixedUpdate");
                Physics.Step();
                Resume(c => c.wait is WaitForFixedUpdate);
                Starts();
            }
            Time.deltaTime = dt;
            Each("Update");
            Animation.StepAll();
            Resume(c => c.wait is WaitForSeconds w ? Time.time + 1e-4f >= c.resumeAt : !(c.wait is WaitForFixedUpdate || c.wait is WaitForEndOfFrame || c.wait is Coroutine));
            Each("LateUpdate");
            Each("OnGUI");
            Renderer.CheckVisibility();
            Resume(c => c.wait is WaitForEndOfFrame);
            Input.EndFrame();
            EndOfFrame();
        }

        public static void Quit()
        {
            Each("OnApplicationQuit", true);
            PlayerPrefs.Save();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour mb && c.gameObject.running) WakeOne(mb);
        }

        static void Each(string method, bool all = false)
        {
            foreach (var mb in Active<MonoBehaviour>())
                if (!mb.destroyed && mb.gameObject.running && (all || mb.enabled) && (all || mb.started)) Call(mb, method, null, false);
        }

        static void Starts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var todo = Active<MonoBehaviour>().Where(m => !m.started && m.enabled).ToList();
                if (todo.Count == 0) return;
                foreach (var mb in todo)
                    if (!mb.started && !mb.destroyed && mb.enabled && mb.gameObject.running) { mb.started = true; Call(mb, "Start", null, true); }
            }
        }

        internal static void Wake(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) if (go.running) WakeOne(mb);
            foreach (Transform c in go.transform) if (c.gameObject.running) Wake(c.gameObject);
        }

        static void WakeOne(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
            if (mb.enabled && !mb.enableSent && mb.gameObject.running) { mb.enableSent = true; Call(mb, "OnEnable", null, false); }
        }

        internal static void SetEnabled(MonoBehaviour mb, bool on)
        {
            if (on == mb.enableSent) return;
            mb.enableSent = on;
            Call(mb, on ? "OnEnable" : "OnDisable", null, false);
        }

        /// <summary>Deactivation: OnDisable on every script below, and their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.enableSent) SetEnabled(mb, false);
                mb.StopAllCoroutines();
            }
            foreach (var r in go.components.OfType<Renderer>()) r.seen = false;
            foreach (Transform c in go.transform) if (c.gameObject.activeSelf) Deactivate(c.gameObject);
        }

        static void Kill(GameObject go, bool messages)
        {
            if (go.destroyed) return;
            if (messages && go.running) Deactivate(go);
            foreach (Transform c in go.transform) Kill(c.gameObject, messages);
            foreach (var c in go.components.ToList()) KillComponent(c, messages);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void KillComponent(Component c, bool messages)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (messages && mb.enableSent && c.gameObject.running) SetEnabled(mb, false);
                mb.StopAllCoroutines();
                if (messages && mb.awoken) Call(mb, "OnDestroy", null, false);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in list)
                    if (o is GameObject go) { go.transform.parent?.children.Remove(go.transform); Kill(go, true); }
                    else if (o is Component c && !(c is Transform)) KillComponent(c, true);
            }
            coroutines.RemoveAll(c => c.done);
            if (pendingLevel != null) LoadPending();
        }

        internal static void LoadLevel(object level) => pendingLevel = level;

        static void LoadPending()
        {
            object level = pendingLevel;
            pendingLevel = null;
            var entry = level is string s ? scenes.FirstOrDefault(e => e.Value.name == s) : scenes.FirstOrDefault(e => e.Key == (int)level);
            if (entry.Value.build == null) { Debug.Log("Level '" + level + "' couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(go, true);
            coroutines.RemoveAll(c => c.done);
            Application.loadedLevel = entry.Key;
            Application.loadedLevelName = entry.Value.name;
            Build(entry.Value.build);
        }

        // ---- messages ----
        /// <summary>Calls a script method by name: with the value when it takes one parameter, with none
        /// when it takes none. A method returning IEnumerator runs as a coroutine when startRoutine.</summary>
        internal static void Call(MonoBehaviour mb, string name, object value, bool startRoutine)
        {
            MethodInfo m = Find(mb.GetType(), name, value == null ? 0 : 1) ?? Find(mb.GetType(), name, value == null ? 1 : 0);
            if (m == null) return;
            object[] args = new object[m.GetParameters().Length];
            if (args.Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args[0] = value == null || pt.IsInstanceOfType(value) ? value : pt.IsEnum ? Enum.ToObject(pt, value) : Convert.ChangeType(value, pt);
            }
            try
            {
                object r = m.Invoke(mb, args);
                if (startRoutine && r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Fail(ex.InnerException); }
        }

        static MethodInfo Find(Type t, string name, int arity)
        {
            var key = (t, name, arity);
            if (!methods.TryGetValue(key, out var m))
            {
                for (Type b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType)
                    m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arity);
                methods[key] = m;
            }
            return m;
        }

        internal static void Fail(Exception ex)
        {
            Exceptions++;
            Console.WriteLine(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.running)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (c.done || !c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception ex) { c.done = true; Fail(ex); return; }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            if (c.wait is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.running) { c.done = true; continue; }
                bool due = c.wait is Coroutine inner ? inner.done : c.frame < Time.frameCount || c.wait is WaitForFixedUpdate || c.wait is WaitForEndOfFrame;
                if (due && (c.wait is Coroutine || ready(c))) Advance(c);
            }
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
        internal static void Reset() { deltaTime = time = fixedTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.LoadLevel(index);
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OPEN URL: " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 1280 by 720 in this stub; Unity reports the size of the actual
        /// window or display.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Kept in a plain text file: PLAYERPREFS_FILE names it, default playerprefs.txt in the
    /// working folder. Read at start, written on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string File => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (!System.IO.File.Exists(File)) return;
            foreach (var line in System.IO.File.ReadAllLines(File))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string v = Uri.UnescapeDataString(p[2]);
                prefs[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
        }

        /// <summary>
        /// Writing happens only through Quit here; unlike Unity, this class offers no public Save.
        /// </summary>
        internal static void Save() =>
            System.IO.File.WriteAllLines(File, prefs.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
                + Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));

        static T Get<T>(string key, T def) => prefs.TryGetValue(key, out var v) && v is T t ? t : def;
        public static int GetInt(string key, int def = 0) => Get(key, def);
        public static float GetFloat(string key, float def = 0) => Get(key, def);
        public static string GetString(string key, string def = "") => Get(key, def);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The debug drawing calls do nothing in this stub; in Unity they draw lines in the Scene
        /// view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn here.</summary>
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    /// <summary>Editor gizmos: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
