// Part of the plain stand-in for the Unity engine, not the engine itself: the frame driver that the
// host calls (Engine), the lifecycle messages, coroutines, Invoke, the end-of-frame destroys, and
// Time, which only the frames advance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's one entry into the engine stand-in: it steps the frames, empties the scene, and
    /// gives what a scene or prefab would give (the assets behind Resources paths, the serialized
    /// references of a component).
    /// </summary>
    public static class Engine
    {
        private const double Epsilon = 1e-5;

        private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<Object> s_Destroys = new List<Object>();
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // ---- the host's calls ----

        /// <summary>
        /// Runs one frame of the given length: advances Time, runs the pending Starts, Update, the due
        /// Invoke calls, the coroutines, then the destroys.
        /// </summary>
        public static void Step(float seconds = 1f / 60f)
        {
            if (!(seconds > 0f))
            {
                seconds = 0f;
            }
            Time.s_FrameCount++;
            Time.s_DeltaTime = seconds;
            Time.s_Time += seconds;

            RunStarts();
            // Each frame sends only Update to the scripts, after the pending Starts. Unity also
            // sends FixedUpdate and LateUpdate in its frame loop; this stub never calls a script
            // method by either name.
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && mb.isActiveAndEnabled && Messages.Of(mb).Update != null)
                {
                    Send(mb, Messages.Of(mb).Update);
                }
            }
            RunInvokes();
            RunCoroutines();
            RunDestroys();
            Input.EndFrame();
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        /// <summary>Steps frames of the given length until seconds have passed (the last frame may be shorter).</summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            if (!(frame > 0f))
            {
                Step(seconds);
                return;
            }
            double left = seconds;
            while (left > Epsilon)
            {
                float dt = (float)Math.Min(frame, left);
                Step(dt);
                left -= dt;
            }
        }

        /// <summary>
        /// Empties the world: destroys every object now (OnDisable/OnDestroy are sent), forgets the
        /// registered resources and pending calls, and resets Time, Input and Screen. PlayerPrefs stay.
        /// </summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                GameObject[] roots = s_GameObjects.FindAll(g => !g.m_Destroyed && (object)g.m_Transform.m_Parent == null).ToArray();
                if (roots.Length == 0)
                {
                    break;
                }
                foreach (GameObject go in roots)
                {
                    DestroyGameObject(go);
                }
            }
            foreach (GameObject go in s_GameObjects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            foreach (Object o in s_Resources.Values)
            {
                if ((object)o != null)
                {
                    o.m_Destroyed = true;
                }
            }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            foreach (Coroutine c in s_Coroutines)
            {
                c.Stop();
            }
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Resources.Clear();
            s_Placeholders.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
        }

        /// <summary>Tells every active script the application got or lost the focus (OnApplicationFocus).</summary>
        public static void Focus(bool hasFocus)
        {
            object[] focusArg = { hasFocus };
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.isActiveAndEnabled && Messages.Of(mb).OnApplicationFocus != null)
                {
                    Send(mb, Messages.Of(mb).OnApplicationFocus, focusArg);
                }
            }
        }

        /// <summary>
        /// Registers the asset that Resources.Load gives for path. A GameObject (or a component's
        /// object) registered this way becomes a prefab: it leaves the scene, gets no more messages,
        /// is not found by GameObject.Find, and is only used as the original of Instantiate.
        /// </summary>
        public static void AddResource(string path, Object asset)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }
            s_Resources[path] = asset;
            GameObject go = asset as GameObject;
            if ((object)go == null && asset is Component c)
            {
                go = c.gameObject;
            }
            if ((object)go == null || go.m_Destroyed)
            {
                return;
            }
            bool was = go.activeInHierarchy;
            if ((object)go.m_Transform.m_Parent != null)
            {
                go.m_Transform.SetParentRaw(null, false);
            }
            go.m_IsAsset = true;
            if (was)
            {
                DeactivateTree(go);
            }
        }

        /// <summary>A key that Input.GetKeyDown and Input.GetKey report until the end of the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        /// <summary>
        /// Stands for the layout a scene or prefab gives: every null serialized field of the
        /// component (public, or non-public with [SerializeField]) of type GameObject, Transform or a
        /// component type gets a new child object named after the field (holding that component);
        /// arrays of them get arrayLength children named field0, field1... A null
        /// Material field gets a material of its own, named after the field. Not recursive.
        /// </summary>
        public static void FillSerializedFields(Component component, int arrayLength = 1)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }
            var fields = new List<FieldInfo>();
            for (Type t = component.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            foreach (FieldInfo f in fields)
            {
                if (f.IsInitOnly || !Cloner.IsSerialized(f))
                {
                    continue;
                }
                string name = f.Name;
                Type ft = f.FieldType;
                if (ft == typeof(Material))
                {
                    if ((Object)f.GetValue(component) == null)
                    {
                        f.SetValue(component, new Material { name = name });
                    }
                }
                else if (IsFillable(ft))
                {
                    if ((Object)f.GetValue(component) == null)
                    {
                        f.SetValue(component, MakeChild(component, name, ft));
                    }
                }
                else if (ft.IsArray && ft.GetArrayRank() == 1 && IsFillable(ft.GetElementType()))
                {
                    Array a = (Array)f.GetValue(component);
                    if (a == null || a.Length == 0)
                    {
                        a = Array.CreateInstance(ft.GetElementType(), Math.Max(0, arrayLength));
                        f.SetValue(component, a);
                    }
                    for (int i = 0; i < a.Length; i++)
                    {
                        if ((Object)a.GetValue(i) == null)
                        {
                            a.SetValue(MakeChild(component, name + i, ft.GetElementType()), i);
                        }
                    }
                }
            }
        }

        private static bool IsFillable(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        private static Object MakeChild(Component owner, string name, Type type)
        {
            bool rect = owner.transform is RectTransform || type == typeof(RectTransform) ||
                type.IsDefined(typeof(RequireComponent), true) &&
                Array.Exists((RequireComponent[])type.GetCustomAttributes(typeof(RequireComponent), true), r => r.m_Type0 == typeof(RectTransform));
            GameObject child = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            if (type == typeof(GameObject))
            {
                return child;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return child.transform;
            }
            return child.AddComponent(type);
        }

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            s_GameObjects.Add(go);
        }

        internal static void Register(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            for (int i = 0; i < s_GameObjects.Count; i++)
            {
                if (!s_GameObjects[i].m_Destroyed)
                {
                    yield return s_GameObjects[i];
                }
            }
        }

        // ---- messages ----

        internal static object Send(MonoBehaviour mb, MethodInfo method, object[] args = null)
        {
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (!c.m_Destroyed && ReferenceEquals(c.m_GameObject, go))
                {
                    ActivateComponent(c);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                GameObject cg = child.m_GameObject;
                if (!cg.m_Destroyed && ReferenceEquals(cg.m_Transform.m_Parent, go.m_Transform))
                {
                    ActivateTree(cg);
                }
            }
        }

        /// <summary>The component's object is active in the hierarchy: Awake the first time, then OnEnable if enabled.</summary>
        internal static void ActivateComponent(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour mb && Messages.Of(mb).Awake != null)
                {
                    Send(mb, Messages.Of(mb).Awake);
                }
            }
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (c is Behaviour b && b.enabled && !b.m_EnableCalled)
            {
                EnableBehaviour(b);
            }
        }

        internal static void EnableBehaviour(Behaviour b)
        {
            if (b.m_EnableCalled)
            {
                return;
            }
            b.m_EnableCalled = true;
            if (b is MonoBehaviour mb && Messages.Of(mb).OnEnable != null)
            {
                Send(mb, Messages.Of(mb).OnEnable);
            }
        }

        internal static void DisableBehaviour(Behaviour b)
        {
            if (!b.m_EnableCalled)
            {
                return;
            }
            b.m_EnableCalled = false;
            if (b is MonoBehaviour mb && Messages.Of(mb).OnDisable != null)
            {
                Send(mb, Messages.Of(mb).OnDisable);
            }
        }

        /// <summary>The object left the active hierarchy: OnDisable down the tree, and its coroutines stop.</summary>
        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b)
                {
                    DisableBehaviour(b);
                }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                DeactivateTree(child.m_GameObject);
            }
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || !mb.m_Awoken || !mb.isActiveAndEnabled)
                    {
                        continue;
                    }
                    mb.m_Started = true;
                    any = true;
                    MethodInfo start = Messages.Of(mb).Start;
                    if (start != null)
                    {
                        object r = Send(mb, start);
                        if (r is IEnumerator routine && mb.isActiveAndEnabled)
                        {
                            StartCoroutine(mb, routine);
                        }
                    }
                }
                if (!any)
                {
                    break;
                }
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            s_Destroys.Add(obj);
        }

        private static void RunDestroys()
        {
            for (int pass = 0; pass < 100 && s_Destroys.Count > 0; pass++)
            {
                Object[] due = s_Destroys.ToArray();
                s_Destroys.Clear();
                foreach (Object obj in due)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform t)
            {
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectTree(child.m_GameObject, into);
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroying || go.m_Destroyed)
            {
                return;
            }
            var all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject g in all)
            {
                g.m_Destroying = true;
            }
            DeactivateTree(go);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutines(mb, co => true);
                        CancelInvokes(mb, null);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && c.m_Awoken && c is MonoBehaviour mb && Messages.Of(mb).OnDestroy != null)
                    {
                        Send(mb, Messages.Of(mb).OnDestroy);
                    }
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if ((object)parent != null)
            {
                parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
            }
            all.Clear();
            CollectTree(go, all);
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutines(mb, co => true);
                        CancelInvokes(mb, null);
                    }
                }
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                DisableBehaviour(b);
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                CancelInvokes(mb, null);
                if (c.m_Awoken && Messages.Of(mb).OnDestroy != null)
                {
                    Send(mb, Messages.Of(mb).OnDestroy);
                }
            }
            c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.m_Destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && ReferenceEquals(co.m_Owner, owner) && which(co))
                {
                    co.Stop();
                }
            }
        }

        /// <summary>Runs the coroutine until its next yield and records what it waits for.</summary>
        private static void Advance(Coroutine co)
        {
            for (int guard = 0; guard < 100000 && !co.m_Done; guard++)
            {
                IEnumerator top = co.m_Stack[co.m_Stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.Stop();
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.RemoveAt(co.m_Stack.Count - 1);
                    if (co.m_Stack.Count == 0)
                    {
                        co.Stop();
                        ResumeWaiters(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                co.m_YieldFrame = Time.s_FrameCount;
                co.m_WaitFor = null;
                if (y is WaitForSeconds w)
                {
                    co.m_Wait = Coroutine.Wait.Seconds;
                    co.m_WakeTime = Time.s_Time + w.m_Seconds;
                    return;
                }
                if (y is Coroutine other)
                {
                    if (other.m_Done)
                    {
                        continue;
                    }
                    co.m_Wait = Coroutine.Wait.Coroutine;
                    co.m_WaitFor = other;
                    return;
                }
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Add(nested);
                    continue;
                }
                co.m_Wait = Coroutine.Wait.NextFrame;
                return;
            }
        }

        /// <summary>A coroutine ended: those that yielded it go on at once.</summary>
        private static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.m_Wait == Coroutine.Wait.Coroutine && ReferenceEquals(co.m_WaitFor, finished) &&
                    !co.m_Owner.m_Destroyed && co.m_Owner.gameObject.activeInHierarchy)
                {
                    Advance(co);
                }
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    co.Stop();
                    continue;
                }
                bool resume;
                switch (co.m_Wait)
                {
                    case Coroutine.Wait.NextFrame:
                        resume = Time.s_FrameCount > co.m_YieldFrame;
                        break;
                    case Coroutine.Wait.Seconds:
                        resume = Time.s_FrameCount > co.m_YieldFrame && Time.s_Time + Epsilon >= co.m_WakeTime;
                        break;
                    case Coroutine.Wait.Coroutine:
                        resume = co.m_WaitFor.m_Done;
                        break;
                    default:
                        resume = false;
                        break;
                }
                if (resume)
                {
                    Advance(co);
                }
            }
        }

        // ---- Invoke ----

        private sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string name;
            internal MethodInfo method;
            internal double due;
            internal bool cancelled;
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
        {
            MethodInfo m = methodName == null ? null : Messages.FindMethod(owner.GetType(), methodName, Type.EmptyTypes);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeEntry
            {
                owner = owner,
                name = methodName,
                method = m,
                due = Time.s_Time + Math.Max(0f, time),
            });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (ReferenceEquals(e.owner, owner) && (methodName == null || e.name == methodName))
                {
                    e.cancelled = true;
                }
            }
        }

        private static void RunInvokes()
        {
            List<InvokeEntry> due = s_Invokes.FindAll(e => !e.cancelled && e.due <= Time.s_Time + Epsilon);
            // Stable by due time: the earliest call first, equal times in the order they were asked.
            var ordered = new List<InvokeEntry>(due);
            ordered.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : due.IndexOf(a).CompareTo(due.IndexOf(b)));
            foreach (InvokeEntry e in ordered)
            {
                if (!e.cancelled && !e.owner.m_Destroyed)
                {
                    e.cancelled = true;
                    Send(e.owner, e.method);
                }
            }
            s_Invokes.RemoveAll(e => e.cancelled || e.owner.m_Destroyed);
        }
    }

    /// <summary>The messages a script type answers, found by name on its methods of any access.</summary>
    internal sealed class Messages
    {
        private static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();

        /// <summary>
        /// These seven are the only messages this stub ever sends by name. Unity also calls other
        /// methods that scripts define, such as LateUpdate, FixedUpdate, OnApplicationPause and
        /// OnApplicationQuit; here a script's methods with those names are never called.
        /// </summary>
        internal MethodInfo Awake, Start, Update, OnEnable, OnDisable, OnDestroy, OnApplicationFocus;

        internal static Messages Of(MonoBehaviour mb)
        {
            return mb.m_Messages ?? (mb.m_Messages = For(mb.GetType()));
        }

        internal static Messages For(Type t)
        {
            if (!s_Cache.TryGetValue(t, out Messages m))
            {
                Type[] none = Type.EmptyTypes;
                Type[] oneBool = { typeof(bool) };
                m = new Messages
                {
                    Awake = FindMethod(t, "Awake", none),
                    Start = FindMethod(t, "Start", none),
                    Update = FindMethod(t, "Update", none),
                    OnEnable = FindMethod(t, "OnEnable", none),
                    OnDisable = FindMethod(t, "OnDisable", none),
                    OnDestroy = FindMethod(t, "OnDestroy", none),
                    OnApplicationFocus = FindMethod(t, "OnApplicationFocus", oneBool),
                };
                s_Cache[t] = m;
            }
            return m;
        }

        /// <summary>The instance method of that name and parameter types on the type or its bases (private ones too).</summary>
        internal static MethodInfo FindMethod(Type t, string name, Type[] parameters)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != parameters.Length)
                    {
                        continue;
                    }
                    bool ok = true;
                    for (int i = 0; i < ps.Length; i++)
                    {
                        ok &= ps[i].ParameterType == parameters[i];
                    }
                    if (ok)
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>The game clock. Only Engine.Step moves it, so runs are repeatable.</summary>
    public static class Time
    {
        internal static double s_Time;
        internal static float s_DeltaTime;
        internal static int s_FrameCount;

        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float deltaTime
        {
            get { return s_DeltaTime; }
        }

        public static float realtimeSinceStartup
        {
            // Returns the same game clock as time, so it only moves when Engine.Step runs and
            // stays still between frames. Unity's realtimeSinceStartup is real elapsed time and
            // keeps advancing on its own.
            get { return (float)s_Time; }
        }

        internal static void Reset()
        {
            s_Time = 0;
            s_DeltaTime = 0f;
            s_FrameCount = 0;
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>A coroutine started by MonoBehaviour.StartCoroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            NextFrame,
            Seconds,
            Coroutine,
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_YieldFrame;
        internal double m_WakeTime;
        internal Coroutine m_WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Add(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
        }
    }

    /// <summary>Waits the given seconds of game time (Time.time).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
