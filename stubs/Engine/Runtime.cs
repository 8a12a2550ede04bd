// Stand-in of the Unity engine's player loop: the live objects, messages sent by reflection
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, ...), coroutines, Invoke,
// deferred Destroy, and the frame with its simulated time. The host (player/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// GameObjects register here when they are built. While a scene is being built they wait in
    /// building and are woken only by FinishBuild. Otherwise a new MonoBehaviour gets Awake and
    /// OnEnable at once, and wantsStart marks it for Start on the next Frame. Frame then walks
    /// through Update, Invoke entries, coroutine steps, LateUpdate, due destroys and scene loads in
    /// that order, against the simulated Time. Coroutine, the yield classes, Time and
    /// SerializedFields live alongside, because Frame and the object code read their internal
    /// state.
    /// </summary>
    public static class Runtime
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<Action> pendingWeb = new List<Action>();
        internal static List<GameObject> building;
        internal static Scene buildScene;
        internal static Scene DontDestroyScene = new Scene("DontDestroyOnLoad", -1);

        /// <summary>Where Debug messages are written (null: nowhere).</summary>
        public static TextWriter LogWriter = Console.Error;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Called once a frame after LateUpdate (the 2D physics stand-in hooks in here).</summary>
        public static event Action AfterLateUpdate;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, repeat; }

        /// <summary>Forgets every object, coroutine, scene and event: a fresh engine (tests).</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); pendingWeb.Clear();
            QuitRequested = false;
            AfterLateUpdate = null;
            Time.Reset();
            Input.Reset();
            Application.ResetEvents();
            SceneManager.Reset();
        }

        // ---- objects ----
        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building != null) { building.Add(go); go.sceneValue = buildScene; }
            else go.sceneValue = SceneManager.GetActiveScene();
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            var live = Live().Where(g => g.activeInHierarchy);
            if (type == typeof(GameObject)) return live;
            return live.SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>();
        }

        /// <summary>Every live object, for the host's screen.</summary>
        public static IEnumerable<GameObject> AllObjects() { return Live(); }

        /// <summary>Takes an object out of the scene: a prefab, only copied by Instantiate.</summary>
        public static T MakeAsset<T>(T go) where T : Object
        {
            var g = go as GameObject ?? (go as Component).gameObject;
            foreach (var t in g.GetComponentsInChildren<Transform>(true)) t.gameObject.isAsset = true;
            return go;
        }

        internal static void ComponentAdded(Component c)
        {
            SerializedFields.FillDefaults(c, 0);
            if (building != null || c.gameObject.isAsset || !(c is MonoBehaviour mb)) return;
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Instantiated(List<GameObject> created)
        {
            if (building != null) { building.AddRange(created.Where(g => !building.Contains(g))); return; }
            WakeAll(created);
        }

        /// <summary>Scene objects get their blank references, then Awake and OnEnable, once the scene is built.</summary>
        internal static void FinishBuild()
        {
            var built = building;
            for (int i = 0; i < built.Count; i++)
                foreach (var mb in built[i].components.OfType<MonoBehaviour>().ToList())
                    SerializedFields.FillReferences(mb);
            building = null;
            WakeAll(built);
        }

        static void WakeAll(List<GameObject> list)
        {
            foreach (var go in list)
                if (go.activeInHierarchy && !go.isAsset)
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                        if (!mb.awoken && !mb.destroyed) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabledValue && mb.gameObject.activeInHierarchy && !mb.destroyed)
            {
                Call(mb, "OnEnable");
                mb.wantsStart = true;
            }
        }

        internal static HashSet<MonoBehaviour> ActiveBehaviours(GameObject go)
        {
            return new HashSet<MonoBehaviour>(go.GetComponentsInChildren<MonoBehaviour>(true).Where(m => m.awoken && m.isActiveAndEnabled));
        }

        internal static void ActiveChanged(GameObject go, HashSet<MonoBehaviour> before)
        {
            if (building != null || go.isAsset) return;
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true).ToList())
            {
                if (mb.destroyed) continue;
                bool now = mb.gameObject.activeInHierarchy;
                if (now && !mb.awoken) { Wake(mb); continue; }
                if (now && mb.enabledValue && !before.Contains(mb)) { Call(mb, "OnEnable"); mb.wantsStart = true; }
                else if (!now && before.Contains(mb)) { Call(mb, "OnDisable"); StopAllCoroutines(mb); }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || building != null || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledValue) { Call(mb, "OnEnable"); mb.wantsStart = true; }
            else Call(mb, "OnDisable");
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.parentValue?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && !mb.gameObject.isAsset)
            {
                if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
            }
            c.destroyed = true;
        }

        // ---- messages ----
        public static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[key] = m;
        }

        internal static bool Send(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object result = Invoke(mb, m, arg);
            if (result is IEnumerator e && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
            return true;
        }

        /// <summary>Sends a message to every component of the object, as Unity does for OnMouseDown and the like.</summary>
        public static void Message(GameObject go, string name, object arg = null)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().Where(m => m.isActiveAndEnabled).ToList()) Send(mb, name, arg);
        }

        static void Call(MonoBehaviour mb, string name) { Send(mb, name, null); }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg ?? DefaultOf(m.GetParameters()[0].ParameterType) });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner && (c == routine as Coroutine || c.root == routine || (c.methodName != null && c.methodName == routine as string))).ToList())
                co.done = true;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner) { foreach (var co in coroutines.Where(c => c.owner == owner)) co.done = true; }

        static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { co.done = true; Debug.LogException(e); return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime wr) co.resumeAt = Time.time + wr.waitTime;
                else if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = y;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _:
                // WaitForSecondsRealtime waits on scaled Time.time here, so timeScale stretches
                // it, unlike Unity, which waits in unscaled time.
                case WaitForSecondsRealtime _: return Time.time >= co.resumeAt - 1e-4f;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                // A null yield, WaitForEndOfFrame and WaitForFixedUpdate all resume on the next
                // frame's coroutine pass, before LateUpdate. Unity differs: it resumes
                // WaitForEndOfFrame at the end of the same frame, and WaitForFixedUpdate after
                // physics.
                default: return true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => i.owner == owner && (method == null || i.method == method)); }

        // ---- the frame ----
        /// <summary>Runs one frame: answers in, time, Start, Update, Invoke, coroutines, LateUpdate, Destroy, scene loads.</summary>
        public static void Frame()
        {
            Networking.Web.CompletePending();
            Time.Advance();
            Input.BeginFrame();

            for (int round = 0; round < 10; round++)
            {
                var starting = Behaviours().Where(m => m.wantsStart && !m.started && m.isActiveAndEnabled).ToList();
                if (starting.Count == 0) break;
                foreach (var mb in starting) { if (mb.started || mb.destroyed) continue; mb.started = true; Call(mb, "Start"); }
            }
            foreach (var mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update");

            foreach (var inv in invokes.Where(i => Time.time >= i.at - 1e-4f).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
                if (!inv.owner.destroyed) Send(inv.owner, inv.method, null);
            }

            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || co.lastFrame == Time.frameCount || !Ready(co)) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);

            foreach (var mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "LateUpdate");
            AfterLateUpdate?.Invoke();

            foreach (var d in pendingDestroy.Where(p => Time.time >= p.Value - 1e-4f).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.Key);
            }
            SceneManager.ProcessLoads();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of simulated time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>Quits as Unity does: OnApplicationQuit, then PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            foreach (var mb in Behaviours()) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal bool done;
        internal int lastFrame;
        internal string methodName;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        readonly float until;
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.time + time; }
        public override bool keepWaiting { get { return Time.time < until; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public static class Time
    {
        /// <summary>Simulated seconds one frame lasts (before timeScale).</summary>
        public const float FrameStep = 1f / 30f;
        static double scaled, unscaled;
        public static float time { get { return (float)scaled; } }
        public static float unscaledTime { get { return (float)unscaled; } }
        /// <summary>
        /// realtimeSinceStartup is the simulated unscaled time, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaled; } }
        public static float timeSinceLevelLoad { get { return (float)(scaled - SceneManager.loadedAt); } }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// unscaledDeltaTime is always the fixed frame step, and smoothDeltaTime is just deltaTime,
        /// with no real timing behind either.
        /// </summary>
        public static float unscaledDeltaTime { get { return FrameStep; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        internal static void Advance()
        {
            frameCount++;
            deltaTime = FrameStep * timeScale;
            scaled += deltaTime;
            unscaled += FrameStep;
        }
        internal static void Reset() { scaled = unscaled = 0; frameCount = 0; timeScale = 1; deltaTime = 0; }
    }

    /// <summary>Initial values of serialized fields, as Unity's serializer leaves them.</summary>
    static class SerializedFields
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized)
                        yield return f;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        internal static void FillDefaults(object obj, int depth)
        {
            if (depth > 6) return;
            foreach (var f in Fields(obj.GetType()))
            {
                var ft = f.FieldType;
                if (f.GetValue(obj) != null) continue;
                if (ft == typeof(string)) f.SetValue(obj, "");
                else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(ft));
                else if (IsSerializableClass(ft))
                {
                    var value = Activator.CreateInstance(ft, true);
                    f.SetValue(obj, value);
                    FillDefaults(value, depth + 1);
                }
            }
        }

        /// <summary>
        /// A scene file holds the objects a script is wired to: an unset GameObject, engine component or
        /// asset field gets a new blank one named after the field (components on a child object).
        /// </summary>
        internal static void FillReferences(MonoBehaviour mb)
        {
            foreach (var f in Fields(mb.GetType()))
            {
                var ft = f.FieldType;
                if (f.GetValue(mb) is Object o && !(o is null)) continue;
                if (ft.Assembly != typeof(Object).Assembly || !typeof(Object).IsAssignableFrom(ft)) continue;
                f.SetValue(mb, Blank(ft, f.Name, mb.transform));
            }
        }

        internal static Object Blank(Type ft, string name, Transform parent)
        {
            var concrete = ft.IsAbstract ? typeof(Object).Assembly.GetTypes().FirstOrDefault(t => ft.IsAssignableFrom(t) && !t.IsAbstract) : ft;
            if (concrete == null) return null;
            if (concrete == typeof(GameObject) || typeof(Component).IsAssignableFrom(concrete))
            {
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                if (concrete == typeof(GameObject)) return go;
                return go.GetComponent(concrete) ?? go.AddComponent(concrete);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(concrete) || concrete.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var asset = (Object)Activator.CreateInstance(concrete, true);
            asset.name = name;
            return asset;
        }
    }
}
