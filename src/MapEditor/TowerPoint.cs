/*
 * SetPoint loads the "towerbattle" prefab through PrefabManager, instantiates it, and parents the
 * copy to the given transform at local origin.
 */
using UnityEngine;

namespace MapEditor
{
    public class TowerPoint : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SetPoint(Transform t, TowerAtt towerAtt)
        {
            var towerbattle = PrefabManager.Instance.GetPefab("TowerBattle", "towerbattle") as GameObject;
            towerbattle = Instantiate(towerbattle) as GameObject;
            towerbattle.transform.parent = t;
            towerbattle.transform.localPosition = Vector3.zero;
        }
    }
}
