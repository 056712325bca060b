using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends collected resources flying from a building to the resource counter: flyNum icons
/// (spawned from the pool m_flyPrefabName) leave m_interval apart and move in m_flyTime from
/// the building to the target, where they are despawned. subBuildingType says which resource
/// building of a group the building counts as.
/// </summary>
public class CityResEmitComponent : MonoBehaviour
{
    public string m_flyPrefabName = "CityResFly";
    public float m_flyTime = 0.8f;
    public float m_interval = 0.1f;
    public int subBuildingType;

    private class FlyItem
    {
        public GameObject obj;
        public Transform target;
        public Vector3 from;
        public float time;
    }

    private readonly List<FlyItem> m_items = new List<FlyItem>();

    /// <summary>
    /// Number of icons still flying.
    /// </summary>
    public int FlyingCount
    {
        get { return m_items.Count; }
    }

    public void StartEmit(Transform target, int flyNum)
    {
        for (int i = 0; i < flyNum; ++i)
        {
            FlyItem item = new FlyItem();
            item.target = target;
            item.from = transform.position;
            item.time = -i * m_interval;
            m_items.Add(item);
        }
    }

    void Update()
    {
        for (int i = m_items.Count - 1; i >= 0; --i)
        {
            FlyItem item = m_items[i];
            item.time += Time.deltaTime;
            if (item.time < 0)
            {
                continue;
            }
            if (item.obj == null)
            {
                item.obj = PoolManager.Spawn(m_flyPrefabName);
                if (item.obj == null)
                {
                    m_items.RemoveAt(i);
                    continue;
                }
            }
            float t = Mathf.Clamp01(item.time / m_flyTime);
            Vector3 to = item.target ? item.target.position : item.from;
            item.obj.transform.position = Vector3.Lerp(item.from, to, t);
            if (t >= 1)
            {
                PoolManager.Despawn(item.obj);
                m_items.RemoveAt(i);
            }
        }
    }
}
