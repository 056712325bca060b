using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pools by prefab name. A pool is made on the first Spawn of a name, from the prefab the
/// bundles give (or Resources); despawned objects wait inactive under the pool root and are
/// handed out again before new ones are made. Lua's pool config (SPrefabConfig) sets how many
/// are made ahead and per refill.
/// </summary>
public class PoolManager
{
    private class Pool
    {
        public string name;
        public GameObject prefab;
        public Stack<GameObject> inactive = new Stack<GameObject>();
        public List<GameObject> spawned = new List<GameObject>();
        public int allocBlock = 1;
    }

    private const string k_rootName = "PoolRoot";

    private static PoolManager m_instance;

    public bool hasSetConfig = false;

    private Dictionary<string, SPrefabConfig> m_configs = new Dictionary<string, SPrefabConfig>();
    private Dictionary<string, Pool> m_pools = new Dictionary<string, Pool>();
    private GameObject m_root;

    public static PoolManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PoolManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Takes Lua's pool config; pools marked PreloadObject are filled at once.
    /// </summary>
    public void SetConfig(SPrefabConfig[] configs)
    {
        for (int i = 0; i < configs.Length; i++)
        {
            m_configs[configs[i].name] = configs[i];
        }
        hasSetConfig = true;

        for (int i = 0; i < configs.Length; i++)
        {
            if (configs[i].PreloadObject)
            {
                GetPool(configs[i].name);
            }
        }
    }

    Transform Root
    {
        get
        {
            if (m_root == null)
            {
                m_root = new GameObject(k_rootName);
                Object.DontDestroyOnLoad(m_root);
            }
            return m_root.transform;
        }
    }

    Pool GetPool(string name)
    {
        Pool pool;
        if (m_pools.TryGetValue(name, out pool))
        {
            if (pool.prefab)
            {
                return pool;
            }
            // The prefab's bundle was unloaded with its objects: the pool starts over.
            m_pools.Remove(name);
        }

        GameObject prefab = LoadPrefab(name);
        if (prefab == null)
        {
            Debug.LogError("PoolManager: no prefab for " + name);
            return null;
        }

        // The pool's components hook PoolObject in Awake, so the prefab must carry it already.
        if (prefab.GetComponent<PoolObject>() == null)
        {
            prefab.AddComponent<PoolObject>();
        }

        pool = new Pool();
        pool.name = name;
        pool.prefab = prefab;

        int preAlloc = 0;
        SPrefabConfig config;
        if (m_configs.TryGetValue(name, out config))
        {
            preAlloc = config.PreAlloc;
            pool.allocBlock = Mathf.Max(1, config.AllocBlock);
        }
        m_pools.Add(name, pool);

        for (int i = 0; i < preAlloc; i++)
        {
            pool.inactive.Push(CreateInstance(pool));
        }
        return pool;
    }

    static GameObject LoadPrefab(string name)
    {
        if (BundleConfigManager.Instance.IsPrefabInBundle(name))
        {
            return BundleManager.Instance.GetObject(name) as GameObject;
        }
        return Resources.Load(name) as GameObject;
    }

    GameObject CreateInstance(Pool pool)
    {
        GameObject obj = Object.Instantiate(pool.prefab) as GameObject;
        obj.name = pool.name;
        obj.GetComponent<PoolObject>().poolName = pool.name;
        obj.SetActive(false);
        obj.transform.parent = Root;
        return obj;
    }

    /// <summary>
    /// An object of the named prefab, active, with its Spawned event raised. With underRoot it is
    /// placed under the pool root, otherwise at the scene's top for the caller to parent.
    /// </summary>
    public static GameObject Spawn(string name, bool underRoot = true)
    {
        Pool pool = Instance.GetPool(name);
        if (pool == null)
        {
            return null;
        }

        // Objects destroyed while waiting (with their scene) are dropped.
        while (pool.inactive.Count > 0 && !pool.inactive.Peek())
        {
            pool.inactive.Pop();
        }

        if (pool.inactive.Count == 0)
        {
            for (int i = 0; i < pool.allocBlock; i++)
            {
                pool.inactive.Push(Instance.CreateInstance(pool));
            }
        }

        GameObject obj = pool.inactive.Pop();
        obj.transform.parent = underRoot ? Instance.Root : null;
        obj.SetActive(true);
        LodControlBase[] lods = obj.GetComponents<LodControlBase>();
        for (int i = 0; i < lods.Length; i++)
        {
            lods[i].AddLodUpdateCallback();
        }
        pool.spawned.Add(obj);
        obj.GetComponent<PoolObject>().OnSpawned();
        return obj;
    }

    /// <summary>
    /// Returns an object to its pool; an object that came from no pool is destroyed.
    /// </summary>
    public static void Despawn(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PoolObject po = obj.GetComponent<PoolObject>();
        Pool pool = null;
        if (po == null || !Instance.m_pools.TryGetValue(po.poolName ?? string.Empty, out pool) || !pool.spawned.Contains(obj))
        {
            Object.Destroy(obj);
            return;
        }

        pool.spawned.Remove(obj);
        po.OnDespawned();
        // Out of the LOD pass while waiting (as LodMonster leaves it on despawn), or the pass would
        // show it again under the active pool root.
        LodControlBase[] lods = obj.GetComponents<LodControlBase>();
        for (int i = 0; i < lods.Length; i++)
        {
            lods[i].RemoveLodUpdateCallback();
        }
        obj.SetActive(false);
        obj.transform.parent = Instance.Root;
        pool.inactive.Push(obj);
    }

    /// <summary>
    /// Returns the object to its pool after delay seconds (at once for no delay), as long as it is
    /// still out then.
    /// </summary>
    public static void Despawn(GameObject obj, float delay)
    {
        if (obj == null)
        {
            return;
        }
        PoolObject po = obj.GetComponent<PoolObject>();
        if (delay <= 0 || po == null || !obj.activeInHierarchy)
        {
            Despawn(obj);
            return;
        }
        po.StartCoroutine(DespawnAfter(obj, delay));
    }

    static System.Collections.IEnumerator DespawnAfter(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);
        Despawn(obj);
    }

    public static bool PoolExists(string name)
    {
        return Instance.m_pools.ContainsKey(name);
    }

    /// <summary>
    /// Destroys every object of the named pool, spawned or waiting, and forgets the pool, so the
    /// prefab's bundle can be unloaded.
    /// </summary>
    public static void ReleasePoolObject(string name)
    {
        Pool pool;
        if (!Instance.m_pools.TryGetValue(name, out pool))
        {
            return;
        }

        foreach (GameObject obj in pool.spawned)
        {
            Object.Destroy(obj);
        }
        foreach (GameObject obj in pool.inactive)
        {
            Object.Destroy(obj);
        }
        Instance.m_pools.Remove(name);
    }

    /// <summary>
    /// All objects out of the pools right now.
    /// </summary>
    public static List<GameObject> GetObjects()
    {
        List<GameObject> objects = new List<GameObject>();
        foreach (Pool pool in Instance.m_pools.Values)
        {
            objects.AddRange(pool.spawned);
        }
        return objects;
    }
}
