// Stand-in for the Unity engine (not Unity's code): the frame loop that the host drives. It runs the
// lifecycle messages found by name, coroutines, Invoke, fixed steps with 2D physics, delayed Destroy
// and scene loading, at a fixed frame length so runs repeat exactly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int suspended;
        static float fixedTime;

        /// <summary>While true, new game objects are prefabs: outside the scene, with no lifecycle.</summary>
        public static bool CreatingPrefabs;
        public static float FrameLength = 1 / 60f;
        public static int frameCount { get; private set; }
        public static bool QuitRequested;
        /// <summary>Exceptions thrown by game code, logged and kept as Unity would log them.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static Action<string> LogHandler = Console.WriteLine;

        /// <summary>Clears every object, queue and clock, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (Transform r in roots.ToList()) DestroyNow(r.gameObject);
            roots.Clear(); behaviours.Clear(); startQueue.Clear(); coroutines.Clear();
            destroyQueue.Clear(); invokes.Clear(); Errors.Clear();
            SceneManager.pending.Clear(); SceneManager.scenes.Clear(); Resources.assets.Clear();
            Physics2D.Reset();
            Time.time = Time.realtimeSinceStartup = 0; Time.timeScale = 1; fixedTime = 0; frameCount = 0;
            QuitRequested = false; CreatingPrefabs = false; suspended = 0;
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (Transform r in roots.ToList())
                foreach (GameObject g in Walk(r.gameObject)) yield return g;
        }
        internal static IEnumerable<GameObject> Walk(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                foreach (GameObject d in Walk(c.gameObject)) yield return d;
        }

        internal static object Create(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?? type.GetConstructors().First();
            object o = ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
            // As Unity's serializer does, a script's serialized strings and lists start empty, not null.
            for (Type t = type; t.Assembly != engine; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.GetValue(o) != null || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType)) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(o, "");
                    else if (f.FieldType.IsArray) f.SetValue(o, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType) f.SetValue(o, Activator.CreateInstance(f.FieldType));
                }
            return o;
        }

        // ---- lifecycle ----

        /// <summary>Brings the components of g (or only c) in line with their active and enabled state.</summary>
        internal static void Refresh(GameObject g, Component only = null)
        {
            if (g.prefab || suspended > 0 || g.destroyed) return;
            foreach (GameObject o in only == null ? Walk(g).ToList() : new List<GameObject> { g })
            {
                foreach (Component c in (only == null ? o.components.ToList() : new List<Component> { only }))
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    bool active = o.activeInHierarchy;
                    if (active && !mb.awoken)
                    {
                        mb.awoken = true;
                        behaviours.Add(mb);
                        Call(mb, "Awake");
                    }
                    bool on = active && mb.enabled && !mb.destroyed && !o.destroyed;
                    if (on && !mb.callbacksOn)
                    {
                        mb.callbacksOn = true;
                        if (!mb.started && !startQueue.Contains(mb)) startQueue.Add(mb);
                        Call(mb, "OnEnable");
                    }
                    else if (!on && mb.callbacksOn)
                    {
                        mb.callbacksOn = false;
                        Call(mb, "OnDisable");
                    }
                    if (!active) mb.StopAllCoroutines();
                }
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) break;
            }
            return methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e && name == "Start") StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
        }

        static void Report(Exception ex)
        {
            string line = ex.GetType().Name + ": " + ex.Message + " " + ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Errors.Add(line);
            LogHandler("Exception " + line);
        }

        // ---- instantiate and destroy ----

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspended++;
            try
            {
                GameObject copy = CloneTree(src, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
                copy.name = src.name + "(Clone)";
                copy.transform.SetParent(parent, false);
                if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
                suspended--;
                Refresh(copy);
                return (T)map[original];
            }
            catch { suspended--; throw; }
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false, src.transform is RectTransform) { tag = src.tag, layer = src.layer };
            g.activeSelf = src.activeSelf;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components.Skip(1))
                map[c] = g.AddComponentInternal((Component)Create(c.GetType()));
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = to.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    // Engine types copy their whole state; game scripts copy what Unity serializes.
                    if (t.Assembly != engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == engine);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object c) ? c : o;
                case Events.UnityEventBase e: return e.Copy(o => (Object)Remap(o, map));
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case IList l when value.GetType().IsGenericType:
                    IList nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in l) nl.Add(Remap(item, map));
                    return nl;
                default: return value;
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            destroyQueue.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                List<GameObject> all = Walk(g).ToList();
                // As in Unity, the objects stay whole while their scripts' OnDestroy run: transforms go last.
                foreach (Component c in all.SelectMany(o => o.components).OrderBy(c => c is Transform).ToList()) Dispose(c);
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                roots.Remove(g.transform);
                foreach (GameObject o in all) o.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                Dispose(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Dispose(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.callbacksOn) { mb.callbacksOn = false; Call(mb, "OnDisable"); }
                mb.StopAllCoroutines();
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>Destroys every scene object that DontDestroyOnLoad did not keep.</summary>
        internal static void UnloadScene()
        {
            foreach (Transform r in roots.ToList())
                if (!r.gameObject.keep) DestroyNow(r.gameObject);
        }

        /// <summary>Builds a scene with the lifecycle held back until every object exists, as a scene load does.</summary>
        public static void BuildScene(Action build)
        {
            suspended++;
            try { build(); }
            finally { suspended--; }
            foreach (Transform r in roots.ToList()) Refresh(r.gameObject);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(ex); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = y;
                c.startedFrame = frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                if (y is WaitForSecondsRealtime r) c.resumeAt = Time.realtimeSinceStartup + r.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitFor)
            {
                case Coroutine child: return child.done;
                case AsyncOperation op: return op.isDone;
                case WaitForSeconds _: return Time.time >= c.resumeAt - 1e-5f;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= c.resumeAt - 1e-5f;
                default: return frameCount > c.startedFrame;
            }
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time) => invokes.Add((mb, method, Time.time + time));

        // ---- the frame ----

        public static void Step()
        {
            frameCount++;
            Input.BeginFrame();
            // In this stub every frame lasts exactly FrameLength, so deltaTime, time and
            // realtimeSinceStartup all move by fixed amounts, where Unity measures real frame
            // time. For example, the default 1/60 advances realtimeSinceStartup by about 0.0167
            // per Step.
            Time.unscaledDeltaTime = FrameLength;
            Time.realtimeSinceStartup += FrameLength;
            float dt = FrameLength * Time.timeScale;
            Time.time += dt;

            RunStarts();
            fixedTime += dt;
            // This stub has no catch-up cap, whereas Unity limits a frame's time with
            // Time.maximumDeltaTime. For example, a FrameLength of 1 with fixedDeltaTime 0.02 runs
            // 50 FixedUpdate and physics steps in one Step here.
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                ForEach("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            ForEach("Update");

            foreach (var inv in invokes.Where(i => Time.time >= i.at - 1e-5f).ToList())
            {
                invokes.Remove(inv);
                if (inv.mb == null) continue;
                MethodInfo m = Find(inv.mb.GetType(), inv.method);
                try { m?.Invoke(inv.mb, null); }
                catch (TargetInvocationException ex) { Report(ex.InnerException); }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && (c.owner == null || !c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (!c.done && Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in behaviours) mb.coroutines.RemoveAll(c => c.done);

            ForEach("LateUpdate");
            SceneManager.Tick();

            foreach (var d in destroyQueue.Where(d => Time.time >= d.at - 1e-5f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            behaviours.RemoveAll(b => b.destroyed);
            Input.EndFrame();
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                List<MonoBehaviour> batch = startQueue.ToList();
                startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.destroyed || !mb.callbacksOn || mb.started) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static void ForEach(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.callbacksOn && mb.started) Call(mb, message);
        }

        /// <summary>Sends a physics message to every script on g.</summary>
        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (Component c in g.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && !g.destroyed && g.activeInHierarchy) Call(mb, message, arg);
        }

        /// <summary>Runs frames for the given scaled-independent number of seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameLength);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1 / 60f;
        public static float unscaledDeltaTime { get; internal set; } = 1 / 60f;
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        /// <summary>
        /// Passes message.ToString() straight to LogHandler, so a null message gives null here,
        /// where Unity prints "Null".
        /// </summary>
        public static void Log(object message) => Engine.LogHandler(message?.ToString());
    }
}
