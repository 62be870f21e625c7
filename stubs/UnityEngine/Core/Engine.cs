// The stand-in's own host API (not Unity's): it keeps the scene, runs the frame loop the way Unity's player does
// (lifecycle messages, coroutines, Invoke, Destroy at the end of the frame) and holds the assets that a host registers.
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        public static event Action EarlyUpdate;
        public static event Action<float> FixedStep;
        public static event Action AfterUpdate;
        public static event Action AfterLateUpdate;
        public static event Action EndOfFrame;
        public static event Action Resetting;

        static readonly List<GameObject> _scene = new();
        static readonly HashSet<GameObject> _dontDestroy = new();
        static readonly List<MonoBehaviour> _live = new();
        static readonly List<MonoBehaviour> _pendingStart = new();
        static readonly List<Coroutine> _coroutines = new();
        static readonly List<(Object obj, float at)> _destroyQueue = new();
        static readonly List<InvokeEntry> _invokes = new();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new();
        static float _fixedAccumulator;

        public static int Frame { get; private set; }
        public static readonly List<Exception> Exceptions = new();
        public static IEnumerable<GameObject> SceneObjects => _scene.ToArray();

        class InvokeEntry
        {
            public MonoBehaviour Target; public string Method; public float At; public float Repeat;
        }

        // ---- the loop ----
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step(float dt = FrameTime)
        {
            Frame++;
            Time.frameCount = Frame;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = Mathf.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
            Time.smoothDeltaTime = Time.smoothDeltaTime == 0f ? Time.deltaTime : Mathf.Lerp(Time.smoothDeltaTime, Time.deltaTime, 0.2f);
            Time.time += Time.deltaTime;
            Guard(EarlyUpdate);
            RunStarts(); // as in Unity, an object made last frame starts before its first FixedUpdate

            _fixedAccumulator += Time.deltaTime;
            var frameDelta = Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && _fixedAccumulator >= Time.fixedDeltaTime)
            {
                _fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                try { FixedStep?.Invoke(Time.fixedDeltaTime); } catch (Exception e) { Report(e); }
                ResumeCoroutines(y => y is WaitForFixedUpdate);
            }
            Time.deltaTime = frameDelta;

            RunStarts();
            CallAll("Update");
            ResumeCoroutines(y => !(y is WaitForEndOfFrame || y is WaitForFixedUpdate));
            RunInvokes();
            Guard(AfterUpdate);
            CallAll("LateUpdate");
            Guard(AfterLateUpdate);
            ResumeCoroutines(y => y is WaitForEndOfFrame);
            Guard(EndOfFrame);
            RunDestroys();
        }

        static void Guard(Action hook)
        {
            if (hook == null) return;
            foreach (Action a in hook.GetInvocationList())
                try { a(); } catch (Exception e) { Report(e); }
        }

        static void RunStarts()
        {
            while (_pendingStart.Count > 0)
            {
                var batch = _pendingStart.ToArray();
                _pendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb._started || !mb.isActiveAndEnabled) continue;
                    mb._started = true;
                    if (Call(mb, "Start", null) is IEnumerator routine) StartCoroutine(mb, routine, "Start");
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (var mb in _live.ToArray())
                if (mb._started && mb.isActiveAndEnabled && Find(mb.GetType(), message) != null) Call(mb, message, null);
        }

        // ---- messages ----
        static readonly HashSet<string> _lifecycle = new() { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "FixedUpdate", "OnDisable", "OnDestroy" };

        internal static MethodInfo Find(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var m)) return m;
            int most = _lifecycle.Contains(name) ? 0 : 1;
            for (var t = type; t != null && m == null; t = t.BaseType)
                foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length <= most && !candidate.IsGenericMethodDefinition)
                    {
                        if (m == null || candidate.GetParameters().Length == 0) m = candidate;
                    }
            return _methods[(type, name)] = m;
        }

        internal static object Call(object target, string name, object arg)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Send(MonoBehaviour mb, string name, object arg) => Call(mb, name, arg);

        /// <summary>The app goes to the background (true) or comes back: OnApplicationPause to every active behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (var mb in _live.ToArray())
                if (mb.isActiveAndEnabled) Call(mb, "OnApplicationPause", paused);
        }

        public static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        // ---- scene membership and activation ----
        internal static void AddToScene(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all)
                if (!g._inScene) { g._inScene = true; _scene.Add(g); }
            if (go.activeInHierarchy) Activate(go);
        }

        /// <summary>Takes an object and its children out of the scene: a prefab, never updated and never found.</summary>
        public static void MakeAsset(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all)
            {
                g._inScene = false;
                _scene.Remove(g);
                foreach (var c in g._components)
                    if (c is MonoBehaviour mb) { mb._live = false; _live.Remove(mb); }
            }
        }

        public static bool IsDontDestroyOnLoad(GameObject go) => _dontDestroy.Contains(go.transform.root.gameObject);
        internal static void MarkDontDestroy(GameObject go) => _dontDestroy.Add(go);

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var c in go._transform._children) Collect(c._gameObject, into);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (nowActive) Activate(go);
            else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            if (!go._activeSelf || !go._inScene) return;
            foreach (var c in go._components.ToArray())
                if (!c._destroyed) Awaken(c);
            foreach (var child in go._transform._children.ToArray()) Activate(child._gameObject);
        }

        // The object that was switched off may already read inactive itself; its inactive children were off before.
        static void Deactivate(GameObject go, bool root = true)
        {
            if (!root && !go._activeSelf) return;
            foreach (var c in go._components.ToArray())
                if (c is MonoBehaviour mb && mb._enableSent)
                {
                    mb._enableSent = false;
                    StopCoroutines(mb, _ => true);
                    Call(mb, "OnDisable", null);
                }
            foreach (var child in go._transform._children.ToArray()) Deactivate(child._gameObject, false);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c._gameObject._inScene) return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                if (!mb._live) { mb._live = true; _live.Add(mb); }
                Call(mb, "Awake", null);
                if (mb._destroyed || !mb._gameObject.activeInHierarchy) return;
            }
            if (mb._enabled && !mb._enableSent)
            {
                mb._enableSent = true;
                Call(mb, "OnEnable", null);
                if (!mb._started) _pendingStart.Add(mb);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb._awoken || mb._destroyed || !mb._gameObject.activeInHierarchy) return;
            if (mb._enabled) Awaken(mb);
            else if (mb._enableSent)
            {
                mb._enableSent = false;
                Call(mb, "OnDisable", null);
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float delay) => _destroyQueue.Add((obj, Time.time + delay));

        static void RunDestroys()
        {
            var due = new List<Object>();
            for (int i = _destroyQueue.Count - 1; i >= 0; i--)
                if (_destroyQueue[i].at <= Time.time) { due.Add(_destroyQueue[i].obj); _destroyQueue.RemoveAt(i); }
            due.Reverse();
            foreach (var o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            // A Transform passed in is skipped silently, where Unity logs an error refusing to
            // destroy a Transform. Any other non-component object, such as a ScriptableObject, is
            // only flagged as destroyed, without the OnDisable and OnDestroy calls Unity sends it.
            if (obj is GameObject go)
            {
                go._transform.SetParentRaw(null);
                DestroyHierarchy(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c._gameObject._components.Remove(c);
            }
            else if (!(obj is Transform)) obj._destroyed = true;
        }

        static void DestroyHierarchy(GameObject go)
        {
            foreach (var child in go._transform._children.ToArray()) DestroyHierarchy(child._gameObject);
            // The transform goes last: OnDestroy still reads where the object and its children are, as in Unity.
            foreach (var c in go._components.OrderBy(c => c is Transform).ToArray()) DestroyComponent(c);
            go._destroyed = true;
            if (go._inScene) { go._inScene = false; _scene.Remove(go); }
            _dontDestroy.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb._enableSent) { mb._enableSent = false; Call(mb, "OnDisable", null); }
                StopCoroutines(mb, _ => true);
                CancelInvoke(mb, null);
                if (mb._awoken) Call(mb, "OnDestroy", null);
                _live.Remove(mb);
            }
            c._destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            var co = new Coroutine(owner, routine, methodName);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var co in _coroutines.ToArray())
                if (co.Owner == owner && which(co)) { co.Done = true; _coroutines.Remove(co); }
        }

        static bool Ready(Coroutine co)
        {
            if (co.WaitFrame == Frame && !(co.Waiting is WaitForEndOfFrame)) return false;
            switch (co.Waiting)
            {
                case WaitForSeconds _: return Time.time >= co.ResumeAt;
                case Coroutine other: return other.Done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void ResumeCoroutines(Func<object, bool> phase)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (co.Done || !phase(co.Waiting) || !Ready(co)) continue;
                if (co.Owner._destroyed) { co.Done = true; _coroutines.Remove(co); continue; }
                Advance(co);
            }
        }

        // Runs the coroutine until it yields something to wait for.
        static void Advance(Coroutine co)
        {
            while (co.Stack.Count > 0)
            {
                var top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; co.Stack.Clear(); break; }
                if (co.Done) return;
                if (!more) { co.Stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is Coroutine)) { co.Stack.Push(nested); continue; }
                co.Waiting = y;
                co.WaitFrame = Frame;
                if (y is WaitForSeconds w) co.ResumeAt = Time.time + w.Seconds;
                return;
            }
            co.Done = true;
            _coroutines.Remove(co);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) =>
            _invokes.Add(new InvokeEntry { Target = target, Method = method, At = Time.time + delay, Repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            _invokes.RemoveAll(i => i.Target == target && (method == null || i.Method == method));

        internal static bool IsInvoking(MonoBehaviour target, string method) =>
            _invokes.Exists(i => i.Target == target && (method == null || i.Method == method));

        static void RunInvokes()
        {
            foreach (var inv in _invokes.ToArray())
            {
                if (inv.At > Time.time || !_invokes.Contains(inv)) continue;
                if (inv.Target._destroyed) { _invokes.Remove(inv); continue; }
                if (inv.Repeat > 0f) inv.At += inv.Repeat;
                else _invokes.Remove(inv);
                if (inv.Target.isActiveAndEnabled || inv.Repeat <= 0f) Call(inv.Target, inv.Method, null);
            }
        }

        // ---- reset ----
        /// <summary>Empties the scene, the clock and the assets, and lets every stand-in clear its own state.</summary>
        public static void Reset()
        {
            // The previous run quits first: its objects get OnDisable/OnDestroy and so drop their static handlers.
            foreach (var go in _scene.ToArray()) if (!go._destroyed && go.transform.parent == null) DestroyNow(go);
            _scene.Clear(); _dontDestroy.Clear(); _live.Clear(); _pendingStart.Clear();
            _coroutines.Clear(); _destroyQueue.Clear(); _invokes.Clear(); Exceptions.Clear();
            _fixedAccumulator = 0f;
            Frame = 0;
            Time.time = Time.unscaledTime = Time.fixedTime = Time.deltaTime = Time.unscaledDeltaTime = Time.smoothDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Assets.Clear();
            Guard(Resetting);
        }
    }

    /// <summary>The assets a host registers by path: what Resources.Load and the game's own loaders read.</summary>
    public static class Assets
    {
        static readonly Dictionary<string, Object> _byPath = new(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> _order = new();

        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) Engine.MakeAsset(go);
            if (!_byPath.ContainsKey(path)) _order.Add(path);
            _byPath[path] = asset;
        }

        public static T Get<T>(string path) where T : class
        {
            if (path == null || !_byPath.TryGetValue(path, out var o)) return null;
            return As<T>(o);
        }

        public static IEnumerable<T> Under<T>(string folder) where T : class
        {
            var prefix = string.IsNullOrEmpty(folder) ? "" : folder.TrimEnd('/') + "/";
            foreach (var path in _order.ToArray())
                if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && As<T>(_byPath[path]) is T t) yield return t;
        }

        static T As<T>(Object o) where T : class
        {
            if (o is T t) return t;
            if (o is GameObject go) return go.GetComponent(typeof(T)) as T;
            return null;
        }

        internal static void Clear() { _byPath.Clear(); _order.Clear(); }
    }
}
