// Stand-in for the Unity engine: the player loop. Engine holds the scene and calls the messages; Host is the API for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
    public static class Host
    {
        /// <summary>Builds the named scene after SceneManager.LoadScene (at the end of that frame).</summary>
        public static Action<string> SceneLoader { get; set; }
        public static bool QuitRequested { get; internal set; }
        public static System.IO.TextWriter Log { get; set; } = Console.Out;

        /// <summary>Destroys everything (kept objects too), forgets prefabs and loader, clears input and time, reloads PlayerPrefs, Random seed 0.</summary>
        public static void Reset()
        {
            foreach (var g in Engine.objects.Concat(Engine.prefabs.Values).SelectMany(Engine.Subtree).ToArray())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            Engine.objects.Clear(); Engine.prefabs.Clear(); Engine.assets.Clear(); Engine.pendingDestroy.Clear();
            foreach (var co in Coroutines.running) co.done = true;
            Coroutines.running.Clear();
            lock (Engine.requests) Engine.requests.Clear();
            Engine.pendingScene = null; Engine.activeScene = "";
            SceneLoader = null; QuitRequested = false;
            Input.Clear(); Time.Clear(); Application.targetFrameRate = -1;
            PlayerPrefs.Reload();
            // Seeding with 0 makes UnityEngine.Random repeat the same sequence after every reset;
            // Unity seeds it differently at each start.
            Random.InitState(0);
        }

        /// <summary>Takes the prefab tree out of the scene: no messages, not found; Resources.Load(path) returns it.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            var tree = Engine.Subtree(prefab).ToList();
            prefab.transform.parentT?.children.Remove(prefab.transform);
            prefab.transform.parentT = null;
            foreach (var g in tree) { g.isPrefab = true; Engine.objects.Remove(g); }
            Coroutines.Stop(co => tree.Contains(co.owner.gameObject));
            Engine.prefabs[path] = prefab;
        }

        public static void Frame() => Engine.Frame();
        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Engine.Frame(); }
            return condition();
        }

        public static void SetMouse(Vector3 position, bool held) { Input.mousePosition = position; Input.held = held; Input.releaseNext = false; }
        /// <summary>Held for the next frame, released on the one after.</summary>
        public static void Tap(Vector3 position) { Input.mousePosition = position; Input.held = true; Input.releaseNext = true; }
        /// <summary>Input.touches from now until the next call.</summary>
        public static void SetTouches(params Touch[] touches) => Input.touchList = touches ?? new Touch[0];

        /// <summary>For WWW/UnityWebRequest: the next Frame() waits for the task first.</summary>
        internal static void TrackRequest(Task t) { lock (Engine.requests) Engine.requests.Add(t); }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
        internal static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        internal static readonly List<Task> requests = new List<Task>();
        internal static string pendingScene, activeScene = "";
        internal static int frame;

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed);
        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var t in g.transform.children.ToArray()) foreach (var x in Subtree(t.gameObject)) yield return x;
        }

        // Frame order: requests, Start, FixedUpdate, Update, coroutines, LateUpdate, Destroy, LoadScene, time, input.
        internal static void Frame()
        {
            frame++;
            Task[] waiting;
            lock (requests) { waiting = requests.ToArray(); requests.Clear(); }
            // Each frame blocks until every tracked web request has finished, up to 60 seconds
            // each, and swallows failures; in Unity requests complete in the background while
            // frames keep running.
            foreach (var t in waiting) try { t.Wait(TimeSpan.FromSeconds(60)); } catch (Exception) { }
            for (bool any = true; any;)
            {
                any = false;
                foreach (var c in Running(false)) { c.started = true; any = true; Call(c, "Start"); }
            }
            // FixedUpdate runs exactly once per frame here, where Unity runs it zero or more times
            // per frame to keep a fixed timestep.
            Each("FixedUpdate"); Each("Update");
            Coroutines.Run();
            Each("LateUpdate");
            for (int guard = 0; guard < 100; guard++)
            {
                var due = pendingDestroy.Where(d => d.at <= Time.now + 1e-9).ToList();
                if (due.Count == 0) break;
                pendingDestroy.RemoveAll(due.Contains);
                foreach (var d in due) DestroyNow(d.obj);
            }
            if (pendingScene != null) LoadScene();
            Time.Advance();
            Input.EndFrame();
        }

        static IEnumerable<Component> Running(bool started) =>
            objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.ToArray())
                .Where(c => c.started == started && c.enableCalled && !c.destroyed).ToArray();
        static void Each(string message)
        {
            foreach (var c in Running(true)) if (c.enableCalled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, message);
        }

        static void LoadScene()
        {
            var name = pendingScene; pendingScene = null;
            foreach (var root in objects.Where(g => g.transform.parentT == null && !g.kept).ToArray()) DestroyNow(root);
            activeScene = name;
            try { Host.SceneLoader?.Invoke(name); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- lifecycle ----
        internal static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabled;
        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && !c.enableCalled && IsEnabled(c) && c.gameObject.activeInHierarchy) { c.enableCalled = true; Call(c, "OnEnable"); }
        }
        static void Sleep(Component c)
        {
            if (c.enableCalled) { c.enableCalled = false; Call(c, "OnDisable"); }
        }
        static void WakeObject(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (g.activeInHierarchy && !c.destroyed) Wake(c);
        }
        static void SleepObject(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Sleep(c);
            Coroutines.Stop(co => co.owner.gameObject == g);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            var g = b.gameObject;
            if (ReferenceEquals(g, null) || g.isPrefab || !b.awoken || !g.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }
        /// <summary>Applies change, then sends OnEnable/OnDisable (Awake first time) where activeInHierarchy changed.</summary>
        internal static void ChangeActivation(GameObject g, Action change)
        {
            var tree = Subtree(g).ToList();
            var before = tree.Select(x => x.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                var x = tree[i];
                if (x.isPrefab || x.destroyed || x.activeInHierarchy == before[i]) continue;
                if (before[i]) SleepObject(x); else WakeObject(x);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            switch (o)
            {
                case GameObject g:
                    var tree = Subtree(g).ToList();
                    foreach (var x in tree) SleepObject(x);
                    foreach (var x in tree)
                        foreach (var c in x.components.ToArray()) { if (c.awoken && !x.isPrefab) Call(c, "OnDestroy"); c.destroyed = true; }
                    foreach (var x in tree) { x.destroyed = true; objects.Remove(x); }
                    g.transform.parentT?.children.Remove(g.transform);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component c:
                    Sleep(c);
                    if (c.awoken) Call(c, "OnDestroy");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    Coroutines.Stop(co => co.owner == c);
                    break;
                default:
                    o.destroyed = true;
                    break;
            }
        }

        // ---- messages by reflection ----
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Methods named name with at most one parameter, most derived declaration first.</summary>
        static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
            return methods[(type, name)] = list.ToArray();
        }

        /// <summary>A lifecycle message without arguments; an IEnumerator result (IEnumerator Start) runs as a coroutine.</summary>
        internal static void Call(Component c, string name)
        {
            var m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m != null) Invoke(c, m, null);
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour mb) Coroutines.Start(mb, e, null);
            }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
        }

        /// <summary>SendMessage: every component of each active object, any access level.</summary>
        internal static void Send(GameObject[] targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var g in targets)
            {
                if (Object.IsNull(g) || g.isPrefab || !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (c.destroyed) continue;
                    var ms = Methods(c.GetType(), name);
                    if (ms.Length == 0) continue;
                    received = true;
                    var m = (value != null ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value)) : null)
                        ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
                        ?? ms.FirstOrDefault(x => value == null && !x.GetParameters()[0].ParameterType.IsValueType);
                    if (m == null) { Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name); continue; }
                    Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, (Vector3 position, Quaternion rotation)? pose)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var root = original as GameObject ?? (original as Component)?.gameObject;
            if (ReferenceEquals(root, null))
            {
                var asset = original.ShallowCopy();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(root, map);
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            copy.name = root.name + "(Clone)";
            var t = copy.transform;
            if (!Object.IsNull(parent)) { t.parentT = parent; parent.children.Add(t); }
            if (pose.HasValue) { t.position = pose.Value.position; t.rotation = pose.Value.rotation; }
            var tree = Subtree(copy).ToList();
            bool prefab = !Object.IsNull(parent) && parent.gameObject.isPrefab;
            foreach (var g in tree) { if (prefab) g.isPrefab = true; else objects.Add(g); }
            if (!prefab) foreach (var g in tree) if (g.activeInHierarchy) WakeObject(g);
            return original is Component oc ? map[oc] : copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src);
            map[src] = g;
            foreach (var c in src.components) { var n = CopyComponent(c); g.Attach(n); map[c] = n; }
            foreach (var child in src.transform.children)
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        /// <summary>Engine components: every field; game scripts: a fresh instance with the serialized fields (public or [SerializeField]) copied.</summary>
        static Component CopyComponent(Component c)
        {
            var type = c.GetType();
            Component n;
            if (IsEngineType(type)) n = (Component)c.ShallowCopy();
            else
            {
                try { n = (Component)Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { n = (Component)RuntimeHelpers.GetUninitializedObject(type); }
                // Unity serializes fields of plain [Serializable] classes into fresh copies and
                // skips types it cannot serialize, such as Dictionary. Here a public field of such
                // a type is set to the same reference, so the clone and the original share that
                // object.
                foreach (var f in GameFields(type))
                    if ((f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(n, f.GetValue(c));
            }
            n.gameObject = null; n.destroyed = false; n.awoken = n.started = n.enableCalled = false;
            if (n is Transform t) { t.parentT = null; t.children = new List<Transform>(); }
            if (n is Behaviour b) b.enabled = ((Behaviour)c).enabled;
            return n;
        }

        static IEnumerable<FieldInfo> GameFields(Type type)
        {
            for (var t = type; t != null && !IsEngineType(t); t = t.BaseType)
                foreach (var f in t.GetFields(All)) yield return f;
        }

        static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };

        /// <summary>References into the copied tree point at the copies; arrays and lists are copied; engine helper objects that are ICloneable (e.g. UnityEvent) are cloned.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            object Map(object v) => v is Object o && map.TryGetValue(o, out var m) ? m : v;
            for (var t = c.GetType(); t != null && !coreTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    var v = f.GetValue(c);
                    if (v == null || v is string) continue;
                    if (v is Object) f.SetValue(c, Map(v));
                    else if (v is Array a)
                    {
                        var na = (Array)a.Clone();
                        if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType) for (int i = 0; i < na.Length; i++) na.SetValue(Map(na.GetValue(i)), i);
                        f.SetValue(c, na);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var item in list) nl.Add(Map(item));
                        f.SetValue(c, nl);
                    }
                    else if (v is ICloneable cl && IsEngineType(v.GetType())) f.SetValue(c, cl.Clone());
                }
        }
    }
}
