// Stand-in for the Unity player loop: it owns the objects of the loaded scene and runs the frames the way Unity does
// (Awake on activation, Start before the first Update, Update, Invoke, coroutines, LateUpdate, end of frame,
// Destroy, then a requested scene load). Time steps a fixed 1/45 s, so runs repeat exactly.
// The host (example/) and the tests drive it; the game itself only sees Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public const float FrameTime = 1f / 45f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static List<Action> nextFrame = new List<Action>();
        static readonly List<Component> deferred = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int deferDepth;
        static int? pendingScene;

        /// <summary>Builds scene n: creates its objects and scripts and fills their fields. Set by the host.</summary>
        public static Action<int> SceneBuilder;
        public static int LoadedScene { get; private set; } = -1;
        public static bool QuitRequested { get; private set; }

        class Invocation { public MonoBehaviour target; public string method; public float at; }

        public static void NextFrame(Action action) { nextFrame.Add(action); }

        /// <summary>Forgets every object and all engine state: a fresh process, as a test needs.</summary>
        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); nextFrame.Clear(); deferred.Clear();
            deferDepth = 0; pendingScene = null; LoadedScene = -1; QuitRequested = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Random.InitState(0);
        }

        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            LoadedScene = index;
            BeginDefer();
            try { SceneBuilder?.Invoke(index); }
            finally { EndDefer(); }
        }

        internal static void RequestScene(int index) { pendingScene = index; }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed) Call(mb, "OnApplicationQuit");
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            List<Action> actions = nextFrame; nextFrame = new List<Action>();
            foreach (Action a in actions) Guard(a);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && mb.started) Call(mb, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.at > Time.time || !invokes.Contains(inv)) continue;
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method);
            }
            RunCoroutines(false);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && mb.started) Call(mb, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in toDestroy.ToArray())
                if (d.at <= Time.time) { toDestroy.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            if (pendingScene.HasValue) { int n = pendingScene.Value; pendingScene = null; LoadScene(n); }
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabledField && mb.go != null && mb.go.activeInHierarchy; }

        /// <summary>An object by name, active or not (the host's "show").</summary>
        public static GameObject FindAny(string name) { return Objects().FirstOrDefault(o => o.name == name); }

        internal static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed).ToArray(); }
        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void BeginDefer() { deferDepth++; }
        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            Component[] list = deferred.ToArray(); deferred.Clear();
            foreach (Component c in list) Awaken(c);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (deferDepth > 0) deferred.Add(c); else Awaken(c);
        }

        static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed || !c.go.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabledField && !mb.destroyed) Call(mb, "OnEnable");
        }

        /// <summary>Scripts of a newly active part of the hierarchy wake or are enabled; a newly inactive part is disabled
        /// and its coroutines end, as in Unity.</summary>
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (deferDepth > 0 && nowActive) { foreach (Component c in go.components) if (c is MonoBehaviour) deferred.Add(c); }
            else
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (nowActive) { if (!mb.awoken) Awaken(mb); else if (mb.enabledField) Call(mb, "OnEnable"); }
                    else if (mb.awoken) { if (mb.enabledField) Call(mb, "OnDisable"); mb.StopAllCoroutines(); }
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
        }

        internal static void Destroy(Object o, float delay)
        {
            if (ReferenceEquals(o, null)) return;
            toDestroy.Add((o, Time.time + delay));
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            // A Transform passed here falls through to the last branch and is only marked
            // destroyed, so it compares equal to null afterwards while its object stays. Unity
            // refuses to destroy a Transform and logs an error.
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                DestroyComponent(c, c.go != null && c.go.activeInHierarchy);
                c.go?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && active && mb.enabledField) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.target == mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- reflection ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = m;
            return m;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) Call(mb, m, null);
        }

        /// <summary>An exception thrown by a script is logged and the frame goes on, as in Unity.</summary>
        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (args != null && args.Length == 1 && args[0] != null)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    if (!p.IsInstanceOfType(args[0])) args[0] = Convert.ChangeType(args[0], p);
                }
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- coroutines and invokes ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add(new Invocation { target = mb, method = method, at = Time.time + delay });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.target == mb && i.method == method); }

        internal static Coroutine Start(MonoBehaviour owner, System.Collections.IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(which).ToArray()) { co.done = true; coroutines.Remove(co); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                object w = co.waiting;
                if ((w is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready = w == null || w is WaitForEndOfFrame
                    || (w is WaitForSeconds && Time.time >= co.resumeAt)
                    || (w is Coroutine c && c.done)
                    || !(w is YieldInstruction);
                if (ready) Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                System.Collections.IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is System.Collections.IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                if (y is WaitForSeconds s) co.resumeAt = Time.time + s.seconds;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }
    }
}
