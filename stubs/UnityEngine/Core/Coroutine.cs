// Stand-in for Unity's coroutine handle and the yield instructions the engine loop understands.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, FixedUpdate, Other }

        internal readonly MonoBehaviour m_Owner;
        internal readonly string m_MethodName;
        internal readonly IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal object m_WaitObject;
        internal int m_WaitFrame;
        internal float m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal bool IsRunning(IEnumerator routine)
        {
            return m_Routine == routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    // Loads here finish at once, so every operation is done when handed out.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public int priority { get; set; }

        /// <summary>
        /// Setting it false holds nothing back here; Unity stops a scene load at 0.9 progress until
        /// it is set true again.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset
        {
            get { return m_Asset; }
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object[] m_Assets;

        public Object asset
        {
            get { return m_Assets != null && m_Assets.Length > 0 ? m_Assets[0] : null; }
        }

        public Object[] allAssets
        {
            get { return m_Assets; }
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;

        public AssetBundle assetBundle
        {
            get { return m_Bundle; }
        }
    }
}
