// Stand-in for Unity's UnityEvent and UnityAction: listener lists whose Invoke really calls every listener in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        public abstract int GetPersistentEventCount();
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            m_listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            m_listeners.Clear();
        }

        public override int GetPersistentEventCount()
        {
            return 0;
        }

        /// <summary>Calls the listeners as they were at the call, in the order added.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in m_listeners.ToArray())
            {
                call();
            }
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            m_listeners.Clear();
        }

        public override int GetPersistentEventCount()
        {
            return 0;
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_listeners.ToArray())
            {
                call(arg0);
            }
        }
    }

    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1>> m_listeners = new List<UnityAction<T0, T1>>();

        public void AddListener(UnityAction<T0, T1> call)
        {
            m_listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0, T1> call)
        {
            m_listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            m_listeners.Clear();
        }

        public override int GetPersistentEventCount()
        {
            return 0;
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> call in m_listeners.ToArray())
            {
                call(arg0, arg1);
            }
        }
    }
}
