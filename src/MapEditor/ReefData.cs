/*
 * A MonoBehaviour with empty Start and Update methods and no fields.
 */
namespace MapEditor
{
    using UnityEngine;

    public class ReefData : MonoBehaviour
    {
        public ReefData()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
