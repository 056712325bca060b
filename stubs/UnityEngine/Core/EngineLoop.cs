// Stand-in for Unity's player loop: lifecycle messages, frames (the cameras' OnPreCull before the frame is drawn), coroutines, invokes and end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Seconds one frame lasts (scaled by Time.timeScale); fixed so runs repeat exactly.
        public static float FrameStep = 1f / 30f;

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Type, Messages> s_MessageCache = new Dictionary<Type, Messages>();
        private const BindingFlags kAnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool InFixedUpdate;

        internal sealed class Messages
        {
            public MethodInfo Awake, Start, Update, LateUpdate, FixedUpdate, OnEnable, OnDisable, OnDestroy, OnApplicationQuit;
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Rate;
        }

        internal static List<GameObject> SceneObjects
        {
            get { return s_Objects; }
        }

        // ---- the frame ----

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
                Step();
        }

        public static void Step()
        {
            Time.BeginFrame(FrameStep);

            InFixedUpdate = true;
            while (Time.fixedDeltaTime > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                RunStarts();
                foreach (MonoBehaviour b in s_Behaviours.ToArray())
                {
                    if (b.m_Messages.FixedUpdate != null && Runs(b))
                        Call(b, b.m_Messages.FixedUpdate);
                }
                ResumeCoroutines(Coroutine.Wait.FixedUpdate);
            }
            InFixedUpdate = false;

            RunStarts();
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Messages.Update != null && Runs(b))
                    Call(b, b.m_Messages.Update);
            }
            RunInvokes();
            ResumeCoroutines(Coroutine.Wait.Frame);
            FrameComponents.Advance(Time.deltaTime);
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Messages.LateUpdate != null && Runs(b))
                    Call(b, b.m_Messages.LateUpdate);
            }
            foreach (Camera cam in Camera.allCameras)
                SendCameraMessage(cam.gameObject, "OnPreCull");
            FrameComponents.Render();
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            // Due destroys run here, after FrameComponents.Render and the end-of-frame coroutines,
            // while Unity finishes destroying objects before rendering.
            RunDestroys();
            Input.EndFrame();
        }

        // Destroys every object (as unloading the scene does), drops pending work and restarts time and the random sequence.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null)
                    DestroyNow(go);
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroys.Clear();
            FrameComponents.Reset();
            InFixedUpdate = false;
            Time.Reset();
            Random.InitState(0);
            Input.Reset();
        }

        private static bool Runs(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.m_Started && b.enabled && b.m_GameObject.activeInHierarchy;
        }

        private static void RunStarts()
        {
            for (int i = 0; i < s_Behaviours.Count; i++)
            {
                MonoBehaviour b = s_Behaviours[i];
                if (b.m_Started || b.m_Destroyed || !b.enabled || !b.m_GameObject.activeInHierarchy)
                    continue;
                b.m_Started = true;
                if (b.m_Messages.Start != null)
                    Call(b, b.m_Messages.Start);
            }
        }

        // ---- messages ----

        private static Messages GetMessages(Type type)
        {
            Messages m;
            if (s_MessageCache.TryGetValue(type, out m))
                return m;
            m = new Messages
            {
                Awake = FindMethod(type, "Awake", 0),
                Start = FindMethod(type, "Start", 0),
                Update = FindMethod(type, "Update", 0),
                LateUpdate = FindMethod(type, "LateUpdate", 0),
                FixedUpdate = FindMethod(type, "FixedUpdate", 0),
                OnEnable = FindMethod(type, "OnEnable", 0),
                OnDisable = FindMethod(type, "OnDisable", 0),
                OnDestroy = FindMethod(type, "OnDestroy", 0),
                OnApplicationQuit = FindMethod(type, "OnApplicationQuit", 0),
            };
            s_MessageCache[type] = m;
            return m;
        }

        // The most derived method of that name (any visibility) taking at most maxParams parameters.
        private static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(kAnyInstance))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxParams)
                        return m;
                }
            }
            return null;
        }

        private static object Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            object result = null;
            try
            {
                result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && m.Name == "Start")
                StartCoroutine(b, routine, null);
            return result;
        }

        // A camera's message before it draws (OnPreCull) reaches the enabled scripts on the camera's object.
        private static void SendCameraMessage(GameObject go, string methodName)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || !Runs(b))
                    continue;
                MethodInfo m = FindMethod(b.GetType(), methodName, 0);
                if (m != null)
                    Call(b, m);
            }
        }

        // Messages reach every MonoBehaviour (enabled or not) of an object active in the hierarchy.
        internal static bool SendMessageTo(GameObject go, string methodName, object value)
        {
            bool received = false;
            if (!go.activeInHierarchy)
                return false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_Destroyed)
                    continue;
                MethodInfo m = FindMessageTarget(b.GetType(), methodName, value);
                if (m == null)
                    continue;
                received = true;
                Call(b, m, value);
            }
            return received;
        }

        /// <summary>
        /// An animation event reaches the function of that name on each script of the object, with the event's
        /// parameter the function takes (string, float, int, object or the event itself), or none.
        /// </summary>
        internal static void SendAnimationEvent(GameObject go, AnimationEvent e)
        {
            // An event whose function no script has is dropped silently here, while Unity logs an
            // error that the event has no receiver.
            if (go == null || !go.activeInHierarchy || string.IsNullOrEmpty(e.functionName))
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_Destroyed)
                    continue;
                for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = Array.Find(t.GetMethods(kAnyInstance), x => x.Name == e.functionName && x.GetParameters().Length <= 1);
                    if (m == null)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                        Call(b, m);
                    else if (ps.Length == 1)
                        Call(b, m, AnimationEventArgument(e, ps[0].ParameterType));
                    break;
                }
            }
        }

        private static object AnimationEventArgument(AnimationEvent e, Type type)
        {
            if (type == typeof(string))
                return e.stringParameter;
            if (type == typeof(float))
                return e.floatParameter;
            if (type == typeof(int))
                return e.intParameter;
            if (type == typeof(AnimationEvent))
                return e;
            if (type.IsEnum)
                return Enum.ToObject(type, e.intParameter);
            return e.objectReferenceParameter;
        }

        private static MethodInfo FindMessageTarget(Type type, string name, object value)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(kAnyInstance))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                        return m;
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                        return m;
                }
            }
            return null;
        }

        internal static IEnumerator CallEnumeratorMethod(MonoBehaviour b, string methodName, object value)
        {
            MethodInfo m = FindMessageTarget(b.GetType(), methodName, value);
            IEnumerator routine = m != null ? Call(b, m, value) as IEnumerator : null;
            if (m == null)
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return routine;
        }

        // ---- lifecycle ----

        internal static void RegisterGameObject(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.m_GameObject.m_IsAsset)
                return;
            b.m_Messages = GetMessages(b.GetType());
            s_Behaviours.Add(b);
            if (c.m_GameObject.activeInHierarchy)
                AwakeAndEnable(b);
        }

        private static void AwakeAndEnable(MonoBehaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                if (b.m_Messages.Awake != null)
                    Call(b, b.m_Messages.Awake);
            }
            if (b.enabled && !b.m_Destroyed && !b.m_OnEnableCalled && b.m_GameObject.activeInHierarchy)
            {
                b.m_OnEnableCalled = true;
                if (b.m_Messages.OnEnable != null)
                    Call(b, b.m_Messages.OnEnable);
            }
        }

        private static void Disable(MonoBehaviour b)
        {
            if (!b.m_OnEnableCalled)
                return;
            b.m_OnEnableCalled = false;
            if (b.m_Messages.OnDisable != null)
                Call(b, b.m_Messages.OnDisable);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || b.m_Messages == null || b.m_Destroyed || !b.m_GameObject.activeInHierarchy)
                return;
            if (b.enabled)
                AwakeAndEnable(b);
            else
                Disable(b);
        }

        // Called after go's active state (or its parent) changed; wasActive is its activeInHierarchy before.
        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive == wasActive || go.m_IsAsset)
                return;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            CollectBehaviours(go, behaviours, isActive);
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_Destroyed)
                    continue;
                if (isActive)
                {
                    if (b.m_GameObject.activeInHierarchy)
                        AwakeAndEnable(b);
                }
                else
                {
                    Disable(b);
                    StopCoroutines(b, c => true);
                }
            }
        }

        // The behaviours of go and of its descendants whose own active flag lets them follow go.
        private static void CollectBehaviours(GameObject go, List<MonoBehaviour> list, bool includeInactive)
        {
            foreach (Component c in go.m_Components)
            {
                if (c is MonoBehaviour b && b.m_Messages != null)
                    list.Add(b);
            }
            foreach (Transform child in go.transform.m_Children)
            {
                if (child.m_GameObject.m_ActiveSelf || includeInactive)
                    CollectBehaviours(child.m_GameObject, list, includeInactive);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = s_PendingDestroys.FindAll(p => p.Value <= Time.time);
            s_PendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due)
            {
                if (!p.Key.m_Destroyed)
                    DestroyNow(p.Key);
            }
            // Destroyed objects leave the lists here, once a frame, rather than one by one.
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
                CollectBehaviours(go, behaviours, true);
                foreach (MonoBehaviour b in behaviours)
                    Disable(b);
                foreach (MonoBehaviour b in behaviours)
                    Forget(b);
                if (go.transform.m_Parent != null)
                    go.transform.m_Parent.m_Children.Remove(go.transform);
                MarkDestroyed(go);
                // What stood in the hierarchy goes with it, even if its OnDisable moved it out (a pool taking it back).
                foreach (MonoBehaviour b in behaviours)
                    MarkDestroyed(b.m_GameObject);
            }
            else if (comp is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (comp != null)
            {
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null)
                {
                    Disable(b);
                    Forget(b);
                }
                if (comp.m_GameObject != null)
                    comp.m_GameObject.m_Components.Remove(comp);
                comp.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void Forget(MonoBehaviour b)
        {
            StopCoroutines(b, c => true);
            CancelInvokes(b, null);
            if (b.m_Awoken && b.m_Messages != null && b.m_Messages.OnDestroy != null && !b.m_Destroyed)
                Call(b, b.m_Messages.OnDestroy);
            b.m_Destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
                c.m_Destroyed = true;
            foreach (Transform child in go.transform.m_Children)
                MarkDestroyed(child.m_GameObject);
        }

        internal static void SendApplicationQuit()
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Messages.OnApplicationQuit != null && !b.m_Destroyed)
                    Call(b, b.m_Messages.OnApplicationQuit);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            for (int i = s_Coroutines.Count - 1; i >= 0; i--)
            {
                if (i < s_Coroutines.Count && (object)s_Coroutines[i].m_Owner == owner && match(s_Coroutines[i]))
                    Finish(s_Coroutines[i]);
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
        }

        // Runs the coroutine until its next wait (nested enumerators run in place).
        private static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done)
                    return;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                c.m_WaitObject = y;
                c.m_WaitFrame = Time.frameCount;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other)
                {
                    if (other.m_Done)
                        continue;
                    c.m_Wait = Coroutine.Wait.Other;
                }
                else if (y is WaitForSeconds w)
                {
                    c.m_Wait = Coroutine.Wait.Seconds;
                    c.m_WaitUntil = Time.time + w.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                    c.m_Wait = Coroutine.Wait.EndOfFrame;
                else if (y is WaitForFixedUpdate)
                    c.m_Wait = Coroutine.Wait.FixedUpdate;
                else if (y is CustomYieldInstruction || y is AsyncOperation || y is WWW)
                    c.m_Wait = Coroutine.Wait.Other;
                else
                    c.m_Wait = Coroutine.Wait.Frame;
                return;
            }
        }

        private static bool Ready(Coroutine c, Coroutine.Wait phase)
        {
            switch (c.m_Wait)
            {
                case Coroutine.Wait.Frame:
                    return phase == Coroutine.Wait.Frame && Time.frameCount > c.m_WaitFrame;
                case Coroutine.Wait.Seconds:
                    return phase == Coroutine.Wait.Frame && Time.time >= c.m_WaitUntil;
                case Coroutine.Wait.EndOfFrame:
                    return phase == Coroutine.Wait.EndOfFrame;
                case Coroutine.Wait.FixedUpdate:
                    return phase == Coroutine.Wait.FixedUpdate;
                default:
                    if (phase != Coroutine.Wait.Frame)
                        return false;
                    object w = c.m_WaitObject;
                    if (w is Coroutine other)
                        return other.m_Done;
                    if (w is CustomYieldInstruction custom)
                        return !custom.keepWaiting;
                    if (w is AsyncOperation op)
                        return op.isDone;
                    return ((WWW)w).isDone;
            }
        }

        private static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_Owner.m_Destroyed)
                    continue;
                bool ready;
                try
                {
                    ready = Ready(c, phase);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    continue;
                }
                if (ready)
                    Advance(c);
            }
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour b, string methodName, float time, float repeatRate)
        {
            s_Invokes.Add(new InvokeEntry { Target = b, Method = methodName, Time = Time.time + time, Rate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour b, string methodName)
        {
            s_Invokes.RemoveAll(e => e.Target == (object)b && (methodName == null || e.Method == methodName));
        }

        internal static bool IsInvoking(MonoBehaviour b, string methodName)
        {
            return s_Invokes.Exists(e => e.Target == (object)b && (methodName == null || e.Method == methodName));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Target.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (Time.time < e.Time || !s_Invokes.Contains(e))
                    continue;
                if (e.Rate > 0f)
                    e.Time += e.Rate;
                else
                    s_Invokes.Remove(e);
                MethodInfo m = FindMethod(e.Target.GetType(), e.Method, 0);
                if (m != null)
                    Call(e.Target, m);
                else
                    Debug.LogError("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Method + " couldn't be called.");
            }
        }
    }
}
