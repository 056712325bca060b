using UnityEngine;

/// <summary>
/// Carried by a pooled building of the home city: the name of the prefab (and pool) it came from.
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
