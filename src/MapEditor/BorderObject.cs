using UnityEngine;

namespace MapEditor
{
    public class BorderObject : MonoBehaviour
    {
        /// <summary>
        /// Defaults to true, so a new border is shown until it is switched off.
        /// </summary>
        public bool m_showBorder = true;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
