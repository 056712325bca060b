// Stand-in for Unity's UnityEvent and UnityAction: listener lists whose Invoke really calls every listener in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        // Listeners added at run time; a copy of the object (Instantiate) starts without them, as in the engine.
        [System.NonSerialized] List<UnityAction> m_listeners;

        List<UnityAction> Listeners()
        {
            if (m_listeners == null)
            {
                m_listeners = new List<UnityAction>();
            }
            return m_listeners;
        }

        public void AddListener(UnityAction call)
        {
            Listeners().Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Listeners().Remove(call);
        }

        public void RemoveAllListeners()
        {
            Listeners().Clear();
        }

        /// <summary>Calls the listeners as they were at the call, in the order added.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in Listeners().ToArray())
            {
                call();
            }
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        // Listeners added at run time; a copy of the object (Instantiate) starts without them, as in the engine.
        [System.NonSerialized] List<UnityAction<T0>> m_listeners;

        List<UnityAction<T0>> Listeners()
        {
            if (m_listeners == null)
            {
                m_listeners = new List<UnityAction<T0>>();
            }
            return m_listeners;
        }

        public void AddListener(UnityAction<T0> call)
        {
            Listeners().Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Listeners().Remove(call);
        }

        public void RemoveAllListeners()
        {
            Listeners().Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Listeners().ToArray())
            {
                call(arg0);
            }
        }
    }

    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        // Listeners added at run time; a copy of the object (Instantiate) starts without them, as in the engine.
        [System.NonSerialized] List<UnityAction<T0, T1>> m_listeners;

        List<UnityAction<T0, T1>> Listeners()
        {
            if (m_listeners == null)
            {
                m_listeners = new List<UnityAction<T0, T1>>();
            }
            return m_listeners;
        }

        public void AddListener(UnityAction<T0, T1> call)
        {
            Listeners().Add(call);
        }

        public void RemoveListener(UnityAction<T0, T1> call)
        {
            Listeners().Remove(call);
        }

        public void RemoveAllListeners()
        {
            Listeners().Clear();
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> call in Listeners().ToArray())
            {
                call(arg0, arg1);
            }
        }
    }
}
