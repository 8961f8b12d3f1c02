// Stand-in for the Unity engine (not the real product): behaviours, their lifecycle, coroutines, Time and the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [NonSerialized] bool _enabled = true;
        [NonSerialized] internal bool awoken, onEnabled, started;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject == null || !gameObject.activeInHierarchy || destroyed) return;
                if (value) Lifecycle.Enabled(this); else Lifecycle.Disabled(this);
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = (value != null ? Lifecycle.Find(GetType(), methodName, 1) : null) ?? Lifecycle.Find(GetType(), methodName);
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(e);
            if (c != null) c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.root == routine) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }
        /// <summary>
        /// Unity's Invoke is not a coroutine, and StopAllCoroutines does not cancel it; here it
        /// runs as a coroutine, so StopAllCoroutines cancels it.
        /// </summary>
        public void Invoke(string methodName, float time) { StartCoroutine(InvokeAfter(methodName, time)); }
        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Lifecycle.Find(GetType(), methodName).Invoke(this, null);
        }

    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Lifecycle.Call(so, "Awake", null);
            Lifecycle.Call(so, "OnEnable", null);
            return so;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator root;
        internal string methodName;
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldFrame;
        public bool done { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        internal bool Ready(bool endOfFrame)
        {
            switch (waitingFor)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return Time.time >= resumeAt;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                default: return !endOfFrame && Time.frameCount > yieldFrame;
            }
        }

        internal void Step()
        {
            waitingFor = null;
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = e.Current;
                switch (y)
                {
                    case CustomYieldInstruction c when !c.keepWaiting: continue;
                    case CustomYieldInstruction _: break;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: resumeAt = Time.time + w.seconds; break;
                    case Coroutine c when c.done: continue;
                    case AsyncOperation a when a.isDone: continue;
                }
                waitingFor = y;
                yieldFrame = Time.frameCount;
                return;
            }
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < until;
                if (!wait) until = -1f;
                return wait;
            }
        }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool done;
        public virtual bool isDone { get { return done; } }
        /// <summary>
        /// Unity reports progress between 0 and 1 as the work goes on; the base class here gives
        /// only 0 until the operation is done, then 1.
        /// </summary>
        public virtual float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        Action<AsyncOperation> onCompleted;
        /// <summary>Raised when the operation completes; a handler added after that is called at once.</summary>
        public event Action<AsyncOperation> completed
        {
            add { if (done) value(this); else onCompleted += value; }
            remove { onCompleted -= value; }
        }
        internal void Complete() { done = true; var handlers = onCompleted; onCompleted = null; if (handlers != null) handlers(this); }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    /// <summary>Finds and calls the engine messages (Awake, Start, Update, ...) on behaviours, as the engine does.</summary>
    static class Lifecycle
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The instance method of that name taking that many parameters, private ones of base classes included.</summary>
        internal static MethodInfo Find(Type type, string name, int parameters = 0)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters && !x.IsGenericMethod);
                return cache[(type, name, parameters)] = m;
            }
        }

        internal static bool Has(Object o, string name) { return Find(o.GetType(), name) != null; }

        /// <summary>Calls the message as the engine does: exceptions are logged, a returned IEnumerator runs as a coroutine.</summary>
        internal static void Call(Object o, string name, object arg, bool hasArg = false)
        {
            MethodInfo m = hasArg ? Find(o.GetType(), name, 1) ?? Find(o.GetType(), name) : Find(o.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(o, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Unity lets Start and some event messages be coroutines, but not Awake or Update;
                // here any message that returns an IEnumerator starts one, as long as the object
                // is active.
                if (r is IEnumerator e && o is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        internal static void Added(Behaviour b, bool activate = true)
        {
            PlayerLoop.behaviours.Add(b);
            if (activate && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, "Awake", null);
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Enabled(b);
            }
        }

        internal static void Enabled(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (b.onEnabled || b.destroyed || !b.enabled) return;
            b.onEnabled = true;
            Call(b, "OnEnable", null);
        }

        internal static void Disabled(Behaviour b)
        {
            if (!b.onEnabled) return;
            b.onEnabled = false;
            Call(b, "OnDisable", null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && !b.destroyed && go.activeInHierarchy)
                {
                    if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                    if (b.enabled) Enabled(b);
                }
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeSelf && go.activeInHierarchy) Activate(ch.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b)
                {
                    Disabled(b);
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
        }

        internal static void Destroyed(Component c)
        {
            if (c is Behaviour b)
            {
                Disabled(b);
                if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                if (b.awoken) Call(b, "OnDestroy", null);
                PlayerLoop.behaviours.Remove(b);
            }
        }
    }

    /// <summary>
    /// The player loop: the host program calls <see cref="RunFrame"/> (or <see cref="RunFrames"/>) to run frames over
    /// all live, active behaviours: Start (once), Update, coroutines, LateUpdate, end-of-frame coroutines,
    /// then the objects destroyed during the frame go.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(Object obj, float at)> delayed = new List<(Object, float)>();
        static readonly Queue<Action> posted = new Queue<Action>();
        internal static float levelLoadTime;
        static float fixedTime;
        static readonly FrameContext context = new FrameContext();

        /// <summary>Runs one frame of the given length in seconds (scaled by Time.timeScale).</summary>
        public static void RunFrame(float deltaTime)
        {
            if (SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(context);
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            RunPosted();
            for (bool any = true; any;)
            {
                any = false;
                foreach (Behaviour b in behaviours.ToArray())
                    if (!b.started && b.onEnabled && !b.destroyed)
                    {
                        b.started = true; any = true;
                        Lifecycle.Call(b, "Start", null);
                    }
            }
            // The fixed steps the frame's time covers, before the frame's Update (as the engine does).
            for (; fixedTime + Time.fixedDeltaTime <= Time.time; fixedTime += Time.fixedDeltaTime) ForEachStarted("FixedUpdate");
            ForEachStarted("Update");
            StepCoroutines(false);
            ForEachStarted("LateUpdate");
            RunPosted();
            StepCoroutines(true);
            foreach (var d in delayed.ToArray()) if (d.at <= Time.time) { delayed.Remove(d); QueueDestroy(d.obj); }
            FlushDestroyed();
        }

        /// <summary>Runs <paramref name="count"/> frames of <paramref name="deltaTime"/> seconds each.</summary>
        public static void RunFrames(int count, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < count; i++) RunFrame(deltaTime);
        }

        /// <summary>Runs frames of <paramref name="deltaTime"/> seconds, pacing them in real time, until <paramref name="until"/> is true.</summary>
        public static void Run(Func<bool> until, float deltaTime = 1f / 30f)
        {
            var sw = Stopwatch.StartNew();
            while (!until() && !Application.hasQuit)
            {
                RunFrame(deltaTime);
                int wait = (int)(deltaTime * 1000 - sw.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
                sw.Restart();
            }
        }

        static void ForEachStarted(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.onEnabled && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && Lifecycle.Has(b, message))
                    Lifecycle.Call(b, message, null);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b is MonoBehaviour mb && mb.coroutines.Count > 0)
                    foreach (Coroutine c in mb.coroutines.ToArray())
                        if (!c.done && c.Ready(endOfFrame)) c.Step();
        }

        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
        internal static void DestroyLater(Object o, float at) { delayed.Add((o, at)); }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) if (o) o.DestroyNow();
            }
        }

        /// <summary>Queues an action to run on the main loop (how async completions and events come back to the game's thread).</summary>
        internal static void Post(Action action) { lock (posted) posted.Enqueue(action); }

        static void RunPosted()
        {
            while (true)
            {
                Action a;
                lock (posted) { if (posted.Count == 0) return; a = posted.Dequeue(); }
                try { a(); } catch (Exception ex) { Debug.LogException(ex); }
            }
        }

        /// <summary>Destroys the root objects of a scene (all scenes but DontDestroyOnLoad when null): a scene change.</summary>
        internal static void UnloadScene(string sceneName)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (go && go.transform.parent == null && (sceneName == null ? go.sceneName != SceneManagement.SceneManager.DontDestroyOnLoadScene : go.sceneName == sceneName)) go.DestroyNow();
            if (sceneName == null) levelLoadTime = Time.time;
        }

        /// <summary>
        /// Unity's context runs posted continuations on the main thread during the frame; this one
        /// keeps the base Post and Send, so a continuation posted to it runs on a thread-pool
        /// thread rather than through RunPosted.
        /// </summary>
        sealed class FrameContext : SynchronizationContext
        {
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}
