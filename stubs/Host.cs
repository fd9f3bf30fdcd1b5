// Stand-in for the Unity engine's player loop: the host that runs frames, timers, input and scene loads,
// plus the engine's static services (Time, Input, Screen, Application, Debug, PlayerPrefs, SceneManager).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Pending
        {
            public readonly MonoBehaviour target; public readonly string method; public readonly double due;
            public Pending(MonoBehaviour target, string method, double due) { this.target = target; this.method = method; this.due = due; }
        }

        internal sealed class Finger { public int id; public Vector2 pos, last; public bool fresh = true, lifting; public TouchPhase phase; }

        public const float FixedStep = 0.02f;
        /// <summary>
        /// Every frame lasts exactly this long, so Time.deltaTime outside FixedUpdate is constant,
        /// unlike Unity, where it follows the real frame duration.
        /// </summary>
        public static float FrameTime = 1f / 60f;
        /// <summary>File that PlayerPrefs are read from at NewWorld and written to on Quit and SavePrefs; none when null.</summary>
        public static string PrefsFile = System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Finger> fingers = new List<Finger>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 mousePos;
        internal static bool mouseHeld, mouseWas, mouseNow;
        internal static double time, fixedTime;
        internal static bool inFixed;
        internal static int nextOrder;
        internal static Scene activeScene;
        static string pendingScene;
        static readonly HashSet<string> reported = new HashSet<string>();

        public static readonly List<string> LoadedScenes = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<System.Exception> Errors = new List<System.Exception>();
        public static bool QuitCalled;
        public static string LoadedScene => LoadedScenes.Count == 0 ? null : LoadedScenes[LoadedScenes.Count - 1];

        /// <summary>An empty world in the named scene: no objects, time 0, no input, fresh PlayerPrefs (read from PrefsFile if set).</summary>
        public static void NewWorld(string scene = "Menu")
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); scripts.Clear(); destroyQueue.Clear(); invokes.Clear(); fingers.Clear();
            keys.Clear(); lastKeys.Clear(); axes.Clear(); Physics.Reset(); Renderer.visible.Clear(); UI.Graphic.fading.Clear();
            mouseHeld = mouseWas = mouseNow = false; mousePos = Vector3.zero;
            time = fixedTime = 0; pendingScene = null;
            LoadedScenes.Clear(); OpenedUrls.Clear(); Errors.Clear(); reported.Clear(); QuitCalled = false;
            Screen.width = 1920; Screen.height = 1080;
            Random.Seed(0);
            PlayerPrefs.Load();
            activeScene = SceneManager.Make(scene);
        }

        /// <summary>Takes a built object out of the scene, as a prefab asset: never updated or found, only instantiated.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            foreach (var c in go.transform.children) MakePrefab(c.gameObject);
            return go;
        }

        public static void SavePrefs() => PlayerPrefs.Store();

        // ---- input fed from outside ----
        public static void Touch(int finger, Vector2 position)
        {
            var f = fingers.FirstOrDefault(x => x.id == finger);
            if (f == null) fingers.Add(new Finger { id = finger, pos = position, last = position });
            else { f.pos = position; f.lifting = false; }
        }

        public static void Release(int finger)
        {
            var f = fingers.FirstOrDefault(x => x.id == finger);
            if (f != null) f.lifting = true;
        }

        public static void Mouse(Vector3 position, bool held) { mousePos = position; mouseHeld = held; }
        public static void Key(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
        public static void Axis(string name, float value) => axes[name] = value;
        public static void ScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

        // ---- the player loop ----
        public static void Run(float seconds)
        {
            int frames = (int)System.Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            foreach (var f in fingers)
            {
                f.phase = f.fresh ? TouchPhase.Began : f.lifting ? TouchPhase.Ended : f.pos.x != f.last.x || f.pos.y != f.last.y ? TouchPhase.Moved : TouchPhase.Stationary;
            }
            var touch0 = fingers.FirstOrDefault();
            mouseWas = mouseNow;
            mouseNow = mouseHeld || (touch0 != null && touch0.phase != TouchPhase.Ended);
            if (mouseNow && !mouseWas && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                Broadcast(hit.collider.gameObject, "OnMouseDown");

            for (int round = 0; round < 10; round++)
            {
                var due = scripts.Where(s => !s.started && Live(s)).ToList();
                if (due.Count == 0) break;
                foreach (var s in due) if (!s.started && Live(s)) { s.started = true; Call(s, "Start"); }
            }

            while (fixedTime <= time + 1e-9)
            {
                inFixed = true;
                foreach (var s in scripts.ToArray()) if (s.started && Live(s)) Call(s, "FixedUpdate");
                Physics.Step(FixedStep);
                inFixed = false;
                fixedTime += FixedStep;
            }

            foreach (var s in scripts.ToArray()) if (s.started && Live(s)) Call(s, "Update");

            foreach (var p in invokes.Where(p => p.due <= time + 1e-6).OrderBy(p => p.due).ToList())
            {
                invokes.Remove(p);
                if (p.target) Call(p.target, p.method);
            }

            UI.Graphic.Tick(FrameTime);
            GUI.BeginFrame();
            foreach (var s in scripts.ToArray()) if (s.started && Live(s)) Call(s, "OnGUI");
            Renderer.CheckVisibility();

            foreach (var o in destroyQueue.ToArray()) Kill(o);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                foreach (var go in objects.ToArray()) if (!go.asset && !Root(go).keepOnLoad) Kill(go);
                activeScene = SceneManager.Make(pendingScene);
                LoadedScenes.Add(pendingScene);
                pendingScene = null;
            }

            fingers.RemoveAll(f => f.phase == TouchPhase.Ended && f.lifting);
            foreach (var f in fingers) { f.last = f.pos; f.fresh = false; }
            lastKeys = new HashSet<KeyCode>(keys);
            time += FrameTime;
        }

        static GameObject Root(GameObject go) { var t = go.transform; while (t.parent != null) t = t.parent; return t.gameObject; }
        static bool Live(MonoBehaviour s) => s.enabled && !s.destroyed && s.gameObject.InScene;

        internal static void LoadScene(string name) => pendingScene = name;

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var c in go.transform.children.ToArray()) Kill(c.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (var c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) scripts.Remove(mb); }
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) scripts.Remove(mb);
            }
        }

        // ---- messages ----
        static readonly Dictionary<(System.Type, string), MethodInfo[]> cache = new Dictionary<(System.Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(System.Type type, string name)
        {
            if (!cache.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                cache[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls a message on one script, as the engine does: an exception is logged and the loop goes on.</summary>
        internal static bool Call(MonoBehaviour target, string name, object value = null)
        {
            bool called = false;
            foreach (var m in Methods(target.GetType(), name))
            {
                int n = m.GetParameters().Length;
                called = true;
                try { m.Invoke(target, n == 0 ? null : new[] { value }); }
                catch (System.Exception e)
                {
                    var inner = (e as TargetInvocationException)?.InnerException ?? e;
                    Errors.Add(inner);
                    string where = inner.GetType().Name + " " + inner.StackTrace?.Split('\n')[0];
                    if (reported.Add(where)) System.Console.Error.WriteLine($"[{target.GetType().Name}.{name}] {inner.GetType().Name}: {inner.Message}\n{inner.StackTrace?.Split('\n')[0]}");
                }
            }
            return called;
        }

        internal static void Broadcast(GameObject go, string name, object value = null)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && (mb.enabled || value != null)) Call(mb, name, value);
        }

        internal static void Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return;
            bool any = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= Call(mb, name, value);
            if (!any) Debug.Log($"SendMessage {name} has no receiver!");
        }
    }

    public static class Time
    {
        public static float deltaTime => Host.inFixed ? Host.FixedStep : Host.FrameTime;
        public static float time => (float)(Host.inFixed ? Host.fixedTime : Host.time);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Space = 32, A = 97, D = 100, E = 101, Q = 113, S = 115, W = 119, Escape = 27 }

    public struct Touch
    {
        internal Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase) { this.position = position; this.deltaPosition = deltaPosition; this.phase = phase; }
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
        public TouchPhase phase { get; }
    }

    public static class Input
    {
        public static int touchCount => Host.fingers.Count;

        public static Touch GetTouch(int index)
        {
            var f = Host.fingers[index];
            return new Touch(f.pos, f.phase == TouchPhase.Began ? new Vector2(0, 0) : f.pos - f.last, f.phase);
        }

        public static Vector3 mousePosition => Host.fingers.Count > 0 ? (Vector3)Host.fingers[0].pos : Host.mousePos;
        /// <summary>
        /// Only button 0 is tracked. Buttons 1 and 2 always read false here, unlike Unity, which
        /// reports them.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Host.mouseNow;
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseNow && !Host.mouseWas;
        public static bool GetMouseButtonUp(int button) => button == 0 && !Host.mouseNow && Host.mouseWas;
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key) && !Host.lastKeys.Contains(key);
        /// <summary>
        /// An axis that was never fed gives 0 here, while Unity throws ArgumentException for an
        /// axis not set up in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
        /// <summary>
        /// Only raises a flag and stores prefs; the host keeps running frames afterwards, unlike a
        /// Unity player, which closes.
        /// </summary>
        public static void Quit() { Host.QuitCalled = true; PlayerPrefs.Store(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output rather than to Unity's log.
        /// </summary>
        public static void Log(object message) => System.Console.WriteLine(message);
        /// <summary>
        /// Draws nothing here, while Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void DeleteAll() => values.Clear();
        public static void DeleteKey(string key) => values.Remove(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        // One line a key: kind (i, f or s), tab, key, tab, value (strings with \, tab and newline escaped).
        internal static void Load()
        {
            values.Clear();
            if (Host.PrefsFile == null || !File.Exists(Host.PrefsFile)) return;
            foreach (var line in File.ReadAllLines(Host.PrefsFile))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                var c = System.Globalization.CultureInfo.InvariantCulture;
                values[p[1]] = p[0] == "i" ? int.Parse(p[2], c) : p[0] == "f" ? float.Parse(p[2], c)
                    : (object)p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
            }
        }

        internal static void Store()
        {
            if (Host.PrefsFile == null) return;
            var c = System.Globalization.CultureInfo.InvariantCulture;
            File.WriteAllLines(Host.PrefsFile, values.Select(kv => kv.Value is int i ? $"i\t{kv.Key}\t{i.ToString(c)}"
                : kv.Value is float f ? $"f\t{kv.Key}\t{f.ToString("R", c)}"
                : $"s\t{kv.Key}\t{((string)kv.Value).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n")}"));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        static List<string> build;

        /// <summary>The build's scene list: scenes.txt beside the program, one scene name a line.</summary>
        static List<string> Build
        {
            get
            {
                if (build == null)
                {
                    string path = Path.Combine(System.AppContext.BaseDirectory, "scenes.txt");
                    build = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).ToList() : new List<string>();
                }
                return build;
            }
        }

        internal static Scene Make(string name) => new Scene(name, Build.IndexOf(name));

        public static Scene GetActiveScene() => Host.activeScene;
        /// <summary>
        /// Any name is accepted and loaded at the end of the frame, while Unity logs an error and
        /// loads nothing for a scene not in the build.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(Build[sceneBuildIndex]);
    }
}
