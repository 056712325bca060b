/*
 * A MonoBehaviour holding a line array, a cube reference and a current object; its Start, Update
 * and OnDrawGizmos bodies are empty.
 */
namespace MapEditor
{
    using UnityEngine;

    public class InspectTest : MonoBehaviour
    {
        private Vector3[] lines;
        public GameObject cube;
        private GameObject m_curObj;

        public InspectTest()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void OnDrawGizmos()
        {
        }
    }
}
