/*
 * Lets the shared show mode be changed from a component: Start copies MapDataShower's showType,
 * and each Update pushes an edited value back and calls ShowInScene to redraw.
 */
using UnityEngine;

namespace MapEditor
{
    public class MapDataComponent : MonoBehaviour
    {
        public MapDataShower.EShowType showType;

        // Use this for initialization
        void Start()
        {
            showType = MapDataShower.Instance.showType;
        }

        // Update is called once per frame
        void Update()
        {
            if (showType != MapDataShower.Instance.showType)
            {
                MapDataShower.Instance.showType = showType;
                MapDataShower.Instance.ShowInScene();
            }
        }
    }
}
