/*
 * Keeps one host GameObject, created on first use, whose CoroutineComponent runs IEnumerator
 * routines without any scene script. The first routine passed to Start or CreateChild becomes the
 * container the component starts. Later CreateChild calls start their routine immediately and
 * return its handle.
 */
using UnityEngine;
using System.Collections;
namespace MapEditor
{
    public class CoroutineManager
    {
        private static CoroutineManager m_intance;
        private GameObject gameObject;
        public CoroutineManager() : base()
        {
        }
        /// <summary>
        /// 静态实例名, 用于别的类调用相关方法
        /// </summary>
        public static CoroutineManager Instance
        {
            get
            {
                if (m_intance == null)
                {
                    m_intance = new CoroutineManager();
                }
                return m_intance;
            }
        }

        /// <summary>
        /// Works only once: with a host already present, it asserts and returns without changing
        /// the container.
        /// </summary>
        public void Start(ContainerCall call)
        {
            if (this.gameObject == null)
            {
                this.gameObject = new GameObject();
                this.gameObject.name = "CoroutineObject";
            }
            else
            {
                MapUtils.Assert(false);
                return;
            }
            CoroutineComponent scriptComponent = this.gameObject.GetComponent<CoroutineComponent>();
            if (null == scriptComponent)
            {
                scriptComponent = this.gameObject.AddComponent<CoroutineComponent>();
            }
            scriptComponent.Init(call);
        }

        /// <summary>
        /// Returns null on the first call, because that routine starts later in the component's
        /// Start rather than now.
        /// </summary>
        public object CreateChild(ContainerCall call)
        {
            if (this.gameObject == null)
            {
                Start(call);
                return null;
            }
            CoroutineComponent scriptComponent = this.gameObject.GetComponent<CoroutineComponent>();
            return scriptComponent.StartChild(call);
        }

        public delegate IEnumerator ContainerCall(GameObject obj);
    }
}
