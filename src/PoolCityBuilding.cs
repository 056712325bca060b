using UnityEngine;

/// <summary>
/// A city building spawned from the pool; PrefabName is the prefab it was spawned from.
/// </summary>
public class PoolCityBuilding : MonoBehaviour
{
    public string PrefabName
    {
        get
        {
            PoolObject po = GetComponent<PoolObject>();
            return po != null && !string.IsNullOrEmpty(po.poolName) ? po.poolName : name;
        }
    }
}
