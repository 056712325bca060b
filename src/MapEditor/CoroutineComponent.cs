/*
 * Runs coroutines for CoroutineManager: the container routine given to Init starts in Start, and
 * StartChild starts more routines on the same host, each receiving this GameObject. Init must run
 * before Start. ExecuteInEditMode lets this also run in the editor.
 */
using UnityEngine;

namespace MapEditor
{
    [ExecuteInEditMode]
    public class CoroutineComponent : MonoBehaviour
    {
        private CoroutineManager.ContainerCall ContainerUpdate;
        public CoroutineComponent()
        {
        }

        public void Init(CoroutineManager.ContainerCall update)
        {
            ContainerUpdate = update;
        }

        // Use this for initialization
        void Start()
        {
            this.StartCoroutine(this.ContainerUpdate(this.gameObject));
        }

        // Update is called once per frame
        void Update()
        {

        }

        public object StartChild(CoroutineManager.ContainerCall c)
        {
            return this.StartCoroutine(c(this.gameObject));
        }
    }
}
