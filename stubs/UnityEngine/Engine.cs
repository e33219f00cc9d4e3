// Stand-in for the Unity engine's player loop: scenes, life cycle, messages by reflection, frames,
// coroutines, Time, Screen, Application and Debug. Engine is the host-facing side: the console host
// builds scenes through SceneBuilder and drives frames with Frame(seconds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static GuiItem[] lastGui = new GuiItem[0];
        static string pendingLoad;
        internal static bool live, building;
        internal static int loadedLevel = -1;
        internal static string loadedLevelName = "";

        internal static readonly string[] BuildOrder = MakeBuildOrder();
        static string[] MakeBuildOrder()
        {
            var names = new List<string> { "START", "LEVEL" };
            for (int m = 1; m <= 5; m++)
                for (int l = 1; l <= 5; l++) names.Add("M" + m + "L" + l);
            return names.ToArray();
        }

        // ---- host-facing ----
        public static string DataPath { get; private set; } = Path.GetFullPath("data");
        public static Action<string> SceneBuilder { get; set; }
        public static event Action<string> Logged;
        public static event Action<string, string> PrefChanged;
        public static event Action<string> SceneLoaded;
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GuiItem> Gui => lastGui;
        public static IReadOnlyList<GameObject> Objects => objects.ToArray();
        public static IEnumerable<KeyValuePair<string, string>> Prefs => PlayerPrefs.Entries();

        public static void Press(float x, float y) => Input.Queue(Input.Kind.Press, x, y);
        public static void MoveTo(float x, float y) => Input.Queue(Input.Kind.Move, x, y);
        public static void Release() => Input.Queue(Input.Kind.Release, 0f, 0f);
        public static void PressKey(string key) => Input.QueueKey(key);

        public static void Reset(string dataPath)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            routines.Clear();
            lastGui = new GuiItem[0];
            pendingLoad = null;
            live = building = false;
            loadedLevel = -1;
            loadedLevelName = "";
            QuitRequested = false;
            Logged = null;
            PrefChanged = null;
            SceneLoaded = null;
            Time.ResetClock();
            Input.ResetState();
            GUI.ResetState();
            Physics.ResetState();
            Resources.ResetState();
            // A fixed seed makes Random repeat the same numbers after every reset, unlike Unity,
            // which seeds it differently on each run.
            Random.rng = new System.Random(1);
            Advertisements.Advertisement.ResetState();
            global::ScreenshotManager.ClearSubscribers();
            DataPath = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(DataPath);
            PlayerPrefs.Load();
        }

        public static void LoadFirst(string name)
        {
            pendingLoad = null;
            LoadScene(name, false);
        }

        public static void Frame(float seconds)
        {
            if (!live) { live = true; RunLifecycle(false); }
            Time.Advance(seconds);
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate and physics run exactly once a frame with the frame's own delta time,
            // and not at all while time is scaled to zero. Unity instead runs them zero or more
            // times a frame at a fixed time step.
            if (Time.deltaTime > 0f)
            {
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
                RunStarts();
            }
            // No LateUpdate is ever sent, unlike Unity, which sends it after Update each frame.
            Broadcast("Update");
            Animation.StepAll(Time.deltaTime);
            GUI.BeginPass();
            Broadcast("OnGUI");
            // OnGUI runs once a frame, unlike Unity, which calls it once for each layout and input
            // event as well as the repaint.
            lastGui = GUI.EndPass();
            ResumeRoutines();
            FlushDestroy();
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadScene(name, true);
            }
            Input.EndFrame();
        }

        // ---- logging ----
        internal static void Log(string text) => Logged?.Invoke(text);
        internal static void RaisePrefChanged(string key, string value) => PrefChanged?.Invoke(key, value);

        static void LogException(Exception ex, string where)
        {
            while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            Log("Exception: " + ex.Message + " (" + ex.GetType().Name + " in " + where + ")");
        }

        // ---- scenes ----
        internal static void RequestLoad(string name) => pendingLoad = name;

        static void LoadScene(string name, bool sendLevelWasLoaded)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && !IsPersistent(g)) DestroyNow(g);
            loadedLevel = Array.IndexOf(BuildOrder, name);
            loadedLevelName = name;
            building = true;
            try { SceneBuilder?.Invoke(name); }
            finally { building = false; }
            live = true;
            RunLifecycle(sendLevelWasLoaded);
            SceneLoaded?.Invoke(name);
        }

        static bool IsPersistent(GameObject g)
        {
            for (Transform t = g.tr; (object)t != null; t = t.parentTr)
                if (t.go.persistent) return true;
            return false;
        }

        // Awake, then OnEnable if enabled, for every behaviour on an active object that has not had
        // them; then OnLevelWasLoaded for every enabled behaviour on an active object.
        static void RunLifecycle(bool sendLevelWasLoaded)
        {
            foreach (MonoBehaviour mb in AllBehaviours()) Sync(mb);
            if (!sendLevelWasLoaded) return;
            foreach (MonoBehaviour mb in AllBehaviours())
                if (mb.liveEnabled && !mb.destroyed) Send(mb, "OnLevelWasLoaded", loadedLevel);
        }

        internal static void Register(GameObject g) => objects.Add(g);

        internal static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in objects)
                if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }

        internal static Camera MainCamera()
        {
            foreach (GameObject g in objects)
                if (g.tag == "MainCamera" && g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Camera cam && cam.enabled) return cam;
            return null;
        }

        static List<MonoBehaviour> AllBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        // ---- life cycle ----
        // Brings a behaviour's Awake/OnEnable/OnDisable up to date with its enabled flag and its
        // object's activity. Nothing is sent while the host is building a scene.
        internal static void Sync(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !live || building || mb.destroyed || (object)mb.go == null) return;
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                active = mb.go.activeInHierarchy && !mb.destroyed;
            }
            bool want = active && mb.enabled && mb.awoken;
            if (want == mb.liveEnabled) return;
            mb.liveEnabled = want;
            Send(mb, want ? "OnEnable" : "OnDisable");
        }

        internal static void SyncTree(GameObject g)
        {
            if (!live || building || (object)g == null) return;
            foreach (GameObject o in g.Tree())
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour mb) Sync(mb);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is ParticleSystem ps) ps.bornAt = Time.fixedTime;
            if (c is MonoBehaviour mb) Sync(mb);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in AllBehaviours())
                if (mb.liveEnabled && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        static void Broadcast(string message)
        {
            // Behaviours enabled during this pass get the message from the next pass on.
            foreach (MonoBehaviour mb in AllBehaviours().FindAll(b => b.liveEnabled && b.started))
                if (mb.liveEnabled && !mb.destroyed) Send(mb, message);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        // Finds a message method by name, public or not, declared on the script's type or a base
        // type. One parameter is preferred when the engine has an argument to give.
        static MethodInfo FindMessage(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && none == null) none = m;
                    else if (n == 1 && one == null) one = m;
                }
                if (none != null || one != null) break;
            }
            found = one ?? none;
            methodCache[(type, name)] = found;
            return found;
        }

        internal static bool Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = FindMessage(mb.GetType(), message);
            if (m == null) return false;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                args = new[] { arg != null && p.IsInstanceOfType(arg) ? arg : (p.IsValueType ? Activator.CreateInstance(p) : null) };
            }
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (Exception ex)
            {
                LogException(ex, mb.GetType().Name + "." + message);
            }
            return true;
        }

        // ---- coroutines ----
        sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitFor;
            public bool done;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            var r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
        }

        // Runs the routine to its next yield; a yielded IEnumerator runs nested first.
        static void Step(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    LogException(ex, r.owner.GetType().Name + " coroutine");
                    r.done = true;
                    return;
                }
                if (!more) { r.stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { r.stack.Push(inner); continue; }
                r.waitFor = top.Current;
                return;
            }
            r.done = true;
        }

        // End of frame: routines waiting on null or WaitForEndOfFrame go on; a WWW once finished.
        // Routines started during this pass wait for the next frame.
        static void ResumeRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done) continue;
                if (!r.owner || !r.owner.go.activeInHierarchy) { r.done = true; continue; }
                // Any yielded value other than a nested IEnumerator or an unfinished WWW, such as
                // a WaitForSeconds, resumes after just one frame. Unity would wait out the time
                // instead.
                if (r.waitFor is WWW www && !www.isDone) continue;
                r.waitFor = null;
                Step(r);
            }
            routines.RemoveAll(r => r.done);
        }

        // ---- destroy / instantiate ----
        internal static void DestroyLater(Object obj)
        {
            if (!obj || pendingDestroy.Contains(obj)) return;
            pendingDestroy.Add(obj);
        }

        static void FlushDestroy()
        {
            Object[] list = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in list)
            {
                if (o.destroyed) continue;
                if (o is GameObject g) DestroyNow(g);
                else if (o is Transform) Log("Can't destroy Transform component of '" + o.name + "'.");
                else if (o is Component c)
                {
                    if (c is MonoBehaviour mb) Retire(mb);
                    c.destroyed = true;
                    c.go?.components.Remove(c);
                }
                else o.destroyed = true;
            }
        }

        // OnDisable goes to an enabled behaviour, then OnDestroy to one that has had Awake.
        static void Retire(MonoBehaviour mb)
        {
            if (mb.liveEnabled) { mb.liveEnabled = false; Send(mb, "OnDisable"); }
            if (mb.awoken) Send(mb, "OnDestroy");
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            List<GameObject> tree = g.Tree();
            foreach (GameObject o in tree)
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour mb) Retire(mb);
            foreach (GameObject o in tree)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
                objects.Remove(o);
            }
            g.tr.parentTr?.children.Remove(g.tr);
        }

        // A shallow copy of the object and its components, active, at the given place (children
        // are not copied).
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if ((object)src == null) return original.ShallowCopy();
            var copy = new GameObject(src.name + "(Clone)") { tag = src.tag };
            copy.tr.pos = position;
            copy.tr.rot = rotation;
            copy.tr.scale = src.tr.scale;
            Object result = copy;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component cc = c.CopyTo(copy);
                copy.components.Add(cc);
                if (ReferenceEquals(c, original)) result = cc;
            }
            if (original is Transform) result = copy.tr;
            foreach (Component c in copy.components.ToArray()) ComponentAdded(c);
            return result;
        }
    }

    public class GuiItem
    {
        public string Kind;
        public Rect Rect;
        public string Text;
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }

        internal static void ResetClock()
        {
            scale = 1f;
            deltaTime = realtimeSinceStartup = fixedTime = 0f;
            frameCount = 0;
        }

        internal static void Advance(float seconds)
        {
            if (seconds < 0f) seconds = 0f;
            realtimeSinceStartup += seconds;
            deltaTime = seconds * scale;
            // Here fixedTime moves with every frame's scaled delta, unlike Unity, where it
            // advances in fixed steps.
            fixedTime += deltaTime;
            frameCount++;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 720 by 1280, unlike Unity, which reports the real display size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Application
    {
        public static string loadedLevelName => Engine.loadedLevelName;
        public static int loadedLevel => Engine.loadedLevel;
        /// <summary>
        /// The platform always reads as Android, whatever the host runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.BuildOrder.Length)
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
            else Engine.RequestLoad(Engine.BuildOrder[index]);
        }

        public static void LoadLevel(string name)
        {
            if (Array.IndexOf(Engine.BuildOrder, name) < 0)
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else Engine.RequestLoad(name);
        }

        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(Text(message));
        /// <summary>
        /// Warnings and errors reach the host exactly as plain logs, with no severity, unlike
        /// Unity, which tags each log type.
        /// </summary>
        public static void LogWarning(object message) => Engine.Log(Text(message));
        public static void LogError(object message) => Engine.Log(Text(message));
        static string Text(object message) => message == null ? "Null" : Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture);
    }
}
