/*
 * Lays out a chapter map from data supplied through Lua and moves the main ship along its numbered
 * stops. SetMapData rebuilds the islands, clouds, reefs, dots and stop items through ClearAllEnv
 * and CreateAllEnv only when the ship model changes, and spawns the ship. It then feeds each item
 * its data and sets the camera limits. MoveToTarget gives the camera its timing, and Update then
 * glides the ship one stop at a time, with CheckSrcAndTarget choosing each next leg until the ship
 * arrives and a Lua move-end event fires. Stop indices are 1-based throughout, so stop n lives in
 * items[n - 1].
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleChapterMap : MonoBehaviour
{
    private GameObject m_mainShip;
    private Transform m_mainShipTran;
    public float sizeScale = 1.0f;
    public Transform reefRoot;
    public Transform itemRoot;
    public Transform cloudRoot;
    public Transform envRoot;
    public Transform dotRoot;
    public BattleChapterItem[] items;
    public Transform mainShipPos;
    //前次时间
    float movingTime = 0.0f;
    /// <summary>
    /// Seconds per single leg between neighbouring stops; a trip across several stops takes this
    /// times the number of stops.
    /// </summary>
    public float moveTime = 1.0f;

    public Transform target;
    public Transform src;

    /// <summary>
    /// 1-based index of the stop the ship last reached, while targetIndex is the stop it is heading
    /// for; the two are equal when the ship is idle.
    /// </summary>
    public int currentIndex;
    public int targetIndex;


    public float cloudSpeed;
    public float cloudLimitRight;

    public float waterDepthThreshold = 21;
    public Vector4 m_world_light_direction = new Vector4(108.7f, 126, -674.9f, 0);
    public Vector4 m_light_direction = new Vector4(0.5f, 0.5f, -0.5f, 1);

    public MeshRenderer water;
    private Material cloneWaterMat;

    /// <summary>
    /// Works on a copy of the water's shared material, so the light directions and depth threshold
    /// set here leave the shared asset untouched; OnDestroy destroys the copy.
    /// </summary>
    void Awake()
    {
        cloneWaterMat = new Material(water.sharedMaterial);
        cloneWaterMat.SetVector(PropertyToId.Property_ID_WORLD_LIGHT_DIR, m_world_light_direction);
        cloneWaterMat.SetVector(PropertyToId.Property_ID_LIGHT_DIR, m_light_direction);
        cloneWaterMat.SetFloat(PropertyToId.Property_ID_DEPTH_THRESHOLD, waterDepthThreshold);
        water.sharedMaterial = cloneWaterMat;
    }
    void OnEnable()
    {
        if (null != m_mainShip)
            GameUtils.TrySetAcitve(m_mainShip, true);
    }

    /// <summary>
    /// Encoded ship model last spawned; RemoveMainShip sets it back to 0 so that a later SetMapData
    /// with a nonzero model spawns a fresh ship.
    /// </summary>
    private int curMainShipModel = 0;

    public void SetMapData(LuaBattleChapterUtils.ChapterData data)
    {
        // The environment and ship are rebuilt only when the model differs; otherwise the existing
        // ship and items are kept and only their data and positions are refreshed.
        if (curMainShipModel != data.mainShipModel)
        {
            RemoveMainShip();
            ClearAllEnv();
            CreateAllEnv(data);
            // Must come after ClearAllEnv, which calls RemoveMainShip and resets curMainShipModel
            // to 0.
            curMainShipModel = data.mainShipModel;
            // The model value packs a shape and a star count: with a factor of 100, 305 gives
            // shape 3 and star 5, and at the maximum star the prefab name gets a P suffix.
            int curModel = curMainShipModel / InvokeLua.Instance.GetLuaConst("SA_MainShipShape.Factor");
            int star = curMainShipModel % InvokeLua.Instance.GetLuaConst("SA_MainShipShape.Factor");
            if (star == InvokeLua.Instance.GetLuaConst("SA_MainShipShape.MaxStar"))
                m_mainShip = PoolManager.Spawn(data.shipPrefix + curModel + "P", false);
            else
                m_mainShip = PoolManager.Spawn(data.shipPrefix + curModel, false);
            // RemoveMainShip puts the layer back to Default before returning the ship to the pool.
            GameUtils.ChangeLayersRecursively(m_mainShip.transform, "HeroStage");
        }
        // Both indices start equal, so the MoveToTarget call at the end finds no leg to travel: it
        // stops the camera and fires the move-end event straight away.
        currentIndex = data.current;
        targetIndex = data.current;
        m_mainShipTran = m_mainShip.transform;
        m_mainShipTran.parent = mainShipPos;
        // Places the ship on the anchor of its current stop; data.current 3 reads items[2].
        src = items[currentIndex - 1].GetMainShipPos();
        m_mainShipTran.position = src.position;
        m_mainShipTran.localScale = Vector3.one * sizeScale;
        MainShipLookAt(items[currentIndex - 1].transform);

        // items was sized from data.items in CreateAllEnv, so entry i of each array lines up when
        // the environment was built from this data.
        for (int i = 0; i < items.Length; i++)
            items[i].SetItemData(data.items[i]);
        // Camera travel is bounded by the first and last stops.
        BattleChapterMgr.SetCameraLimit(items[0].transform.position, items[items.Length - 1].transform.position);
        MoveToTarget(currentIndex);
    }

    /// <summary>
    /// The camera gets the time for the whole trip. With moveTime 1 and a move from stop 2 to stop
    /// 5, the camera has 3 seconds to pan from stop 2 to stop 5 while the ship makes three 1-second
    /// legs.
    /// </summary>
    public void MoveToTarget(int index)
    {
        BattleChapterMgr.StartMoveCamera();
        m_mainShipTran.GetComponent<FVMotherShipIdle>().SetMove(true);
        targetIndex = index;
        BattleChapterMgr.SetCameraMoveParam(moveTime * System.Math.Abs(targetIndex - currentIndex), items[currentIndex - 1].transform.position, items[targetIndex - 1].transform.position);
        CheckSrcAndTarget();
    }
    /// <summary>
    /// Sets up the next single-stop leg towards targetIndex, or ends the trip. Clearing target
    /// first is what makes UpdateAutoMove idle once the ship has arrived.
    /// </summary>
    void CheckSrcAndTarget()
    {
        target = null;
        src = null;
        if (currentIndex == targetIndex)
        {
            BattleChapterMgr.StopMoveCamera();
            m_mainShipTran.GetComponent<FVMotherShipIdle>().SetMove(false);
            var event_move_end = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnChapterMainShipMoveEnd>(LuaMessageID.OnChapterMainShipMoveEnd);
            if (null != event_move_end)
                event_move_end();
            return;
        }
        // Neighbouring stop in the direction of travel; from stop 4 towards stop 2 the next leg
        // goes to 3.
        int targetInface = 0;
        if (currentIndex < targetIndex)
            targetInface = currentIndex + 1;
        else
            targetInface = currentIndex - 1;
        target = items[targetInface - 1].GetMainShipPos();
        src = items[currentIndex - 1].GetMainShipPos();
        // Restarts the leg timer so the interpolation begins at src.
        movingTime = 0;
        MainShipLookAt(target);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateAutoMove();
    }
    /// <summary>
    /// Vector3.Lerp clamps its factor to 0..1. On the frame where movingTime reaches moveTime, the
    /// ship therefore lands exactly on target before the index advances and the next leg is set up.
    /// Time is added only after that check; with moveTime 1 at 60 fps a leg takes about 60 frames.
    /// </summary>
    void UpdateAutoMove()
    {
        if (null == target)
            return;
        m_mainShipTran.position = Vector3.Lerp(src.position, target.position, movingTime / moveTime);

        if (moveTime <= movingTime)
        {
            //auto change index
            if (currentIndex < targetIndex)
                currentIndex++;
            else
                currentIndex--;
            CheckSrcAndTarget();
            return;
        }
        movingTime += Time.deltaTime;
    }

    void UpdateCloudMove()
    {
    }
    /// <summary>
    /// Restores the layer and scale changed in SetMapData before handing the ship back to the pool.
    /// </summary>
    void RemoveMainShip()
    {
        curMainShipModel = 0;
        if (m_mainShip)
        {
            GameUtils.ChangeLayersRecursively(m_mainShip.transform, "Default");
            m_mainShipTran.localScale = Vector3.one;
            PoolManager.Despawn(m_mainShip);
            m_mainShip = null;
            m_mainShipTran = null;
        }
    }

    void OnDestroy()
    {
        RemoveMainShip();
        Object.Destroy(cloneWaterMat);
    }

    /// <summary>
    /// True during a trip; CheckSrcAndTarget only ends the trip once the two indices are equal.
    /// </summary>
    public bool IsMainShipMoving()
    {
        return targetIndex != currentIndex;
    }

    /// <summary>
    /// Keeps the target's x and z but uses the ship's own y, so the ship turns only about the
    /// vertical axis.
    /// </summary>
    public void MainShipLookAt(Transform t)
    {
        Vector3 target = t.position;
        target = new Vector3(target.x, m_mainShipTran.position.y, t.position.z);
        m_mainShipTran.LookAt(target);
    }

    /// <summary>
    /// Undoes what CreateAllEnv set up before the objects are returned: reefs and env go back to
    /// TerrainManager, clouds get CloudMove re-enabled, env colliders are switched back on, yan
    /// children are shown and layers reset. Children are visited from last to first so the indices
    /// stay valid if a child leaves its parent during the loop.
    /// </summary>
    public void ClearAllEnv()
    {
        RemoveMainShip();
        for (int i = reefRoot.childCount - 1; i >= 0; --i)
        {
            var ii = reefRoot.GetChild(i);
            TerrainManager.getInstance().ReturnIslandMesh(ii.gameObject);
        }
        for (int i = cloudRoot.childCount - 1; i >= 0; --i)
        {
            var ii = cloudRoot.GetChild(i);
            ii.GetComponent<CloudMove>().enabled = true;
            PoolManager.Despawn(ii.gameObject);
        }

        foreach (var box_collider in envRoot.GetComponentsInChildren<BoxCollider>())
        {
            box_collider.enabled = true;
        }
        for (int i = envRoot.childCount - 1; i >= 0; --i)
        {
            var ii = envRoot.GetChild(i);
            List<Transform> obj = new List<Transform>();
            GameUtils.TraverseFindAllChildObj(ii, "yan", ref obj);
            foreach (var j in obj)
            {
                GameUtils.TrySetAcitve(j.gameObject, true);
            }
            GameUtils.ChangeLayersRecursively(ii, "Default", LayerMask.NameToLayer("PRODUCEDEPTH"));
            TerrainManager.getInstance().ReturnIslandMesh(ii.gameObject);
        }
        // Leaves items as an array of nulls of the old length; CreateAllEnv allocates a new one.
        System.Array.Clear(items, 0, items.Length);
        for (int i = itemRoot.childCount - 1; i >= 0; --i)
        {
            var ii = itemRoot.GetChild(i);
            PoolManager.Despawn(ii.gameObject);
        }
        for (int i = dotRoot.childCount - 1; i >= 0; --i)
        {
            var ii = dotRoot.GetChild(i);
            PoolManager.Despawn(ii.gameObject);
        }
    }
    /// <summary>
    /// Each entry's position, rotation and scale are arrays of three floats, applied as local
    /// values under the matching root; rotation is given as Euler angles in degrees.
    /// </summary>
    public void CreateAllEnv(LuaBattleChapterUtils.ChapterData data)
    {
        //add env
        for (int i = 0; i < data.env.Length; ++i)
        {
            var ii = data.env[i];
            GameObject go = TerrainManager.getInstance().CreateOrRetriveIslandMesh(ii.name);
            go.name = ii.name;
            List<Transform> obj = new List<Transform>();
            // Children found under the name yan are hidden while on the map; ClearAllEnv shows
            // them again.
            GameUtils.TraverseFindAllChildObj(go.transform, "yan", ref obj);
            foreach (var child in obj)
            {
                GameUtils.TrySetAcitve(child.gameObject, false);
            }
            GameUtils.ChangeLayersRecursively(go.transform, "HeroStage", LayerMask.NameToLayer("PRODUCEDEPTH"));
            go.transform.parent = envRoot;
            go.transform.localPosition = new Vector3(ii.position[0], ii.position[1], ii.position[2]);
            go.transform.localRotation = Quaternion.Euler(ii.rotation[0], ii.rotation[1], ii.rotation[2]);
            go.transform.localScale = new Vector3(ii.scale[0], ii.scale[1], ii.scale[2]);
        }
        // Colliders are turned off only after every env object is placed; ClearAllEnv turns them
        // back on.
        foreach (var box_collider in envRoot.GetComponentsInChildren<BoxCollider>())
        {
            box_collider.enabled = false;
        }
        for (int i = 0; i < data.clouds.Length; ++i)
        {
            var ii = data.clouds[i];
            GameObject go = PoolManager.Spawn(ii.name, false);
            go.name = ii.name;
            //关闭云自身的移动
            go.GetComponent<CloudMove>().enabled = false;
            go.transform.parent = cloudRoot;
            go.transform.localPosition = new Vector3(ii.position[0], ii.position[1], ii.position[2]);
            go.transform.localRotation = Quaternion.Euler(ii.rotation[0], ii.rotation[1], ii.rotation[2]);
            go.transform.localScale = new Vector3(ii.scale[0], ii.scale[1], ii.scale[2]);
        }
        // Renderer.material gives each renderer its own material instance, so the 0.6 alpha set
        // here changes only the renderers under cloudRoot.
        foreach (var meshRender in cloudRoot.GetComponentsInChildren<Renderer>())
        {
            meshRender.material.SetFloat(PropertyToId.Property_ID_ALPHA, 0.6f);
        }
        //add reef
        for (int i = 0; i < data.reefs.Length; ++i)
        {
            var ii = data.reefs[i];
            GameObject go = TerrainManager.getInstance().CreateOrRetriveIslandMesh(ii.name);
            go.name = ii.name;
            go.transform.parent = reefRoot;
            go.transform.localPosition = new Vector3(ii.position[0], ii.position[1], ii.position[2]);
            go.transform.localRotation = Quaternion.Euler(ii.rotation[0], ii.rotation[1], ii.rotation[2]);
            go.transform.localScale = new Vector3(ii.scale[0], ii.scale[1], ii.scale[2]);
        }
        //add dots
        for (int i = 0; i < data.dots.Length; ++i)
        {
            var ii = data.dots[i];
            GameObject go = PoolManager.Spawn(ii.name, false);
            go.name = ii.name;
            go.transform.parent = dotRoot;
            go.transform.localPosition = new Vector3(ii.position[0], ii.position[1], ii.position[2]);
            go.transform.localRotation = Quaternion.Euler(ii.rotation[0], ii.rotation[1], ii.rotation[2]);
            go.transform.localScale = new Vector3(ii.scale[0], ii.scale[1], ii.scale[2]);
        }
        //add items
        items = new BattleChapterItem[data.items.Length];
        // Item order follows data order: items[i] is the BattleChapterItem on the object spawned
        // from entry i's env.
        for (int i = 0; i < data.items.Length; ++i)
        {
            var ii = data.items[i].env;
            GameObject go = PoolManager.Spawn(ii.name, false);
            go.name = ii.name;
            go.transform.parent = itemRoot;
            go.transform.localPosition = new Vector3(ii.position[0], ii.position[1], ii.position[2]);
            go.transform.localRotation = Quaternion.Euler(ii.rotation[0], ii.rotation[1], ii.rotation[2]);
            go.transform.localScale = new Vector3(ii.scale[0], ii.scale[1], ii.scale[2]);
            items[i] = go.GetComponent<BattleChapterItem>();
        }
    }

    /// <summary>
    /// index is 1-based, like currentIndex.
    /// </summary>
    public Vector3 GetChapterItemPos(int index)
    {
        return items[index-1].transform.position;
    }

    public GameObject GetChapterItem(int index)
    {
        return items[index-1].gameObject;
    }
}
