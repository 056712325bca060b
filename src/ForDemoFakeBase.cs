using UnityEngine;

/// <summary>
/// Base component for a map point; subclasses override the virtual hooks and properties to change
/// effects, level number placement and world boss data.
/// </summary>
public class ForDemoFakeBase : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every instance; it starts as opaque white with all four
	/// RGBA components at 1.
	/// </summary>
	public static Color m_enemyColor = new Color(1, 1, 1, 1);

    /// <summary>
    /// Pool key that TryToSetFarIcon spawns from; an empty string stops the far icon from ever
    /// being spawned.
    /// </summary>
    public string m_far_icon_name = "FarIcon";
	
	public Vector3 cityPos;
	/// <summary>
	/// Map coordinate derived from the world position in init(); OnMapFlagClicked truncates both
	/// components to int to build the map key.
	/// </summary>
	public Vector2 c_pos;
	public long playerID;
	public long battleID;
	public long unionID;
	/// <summary>
	/// islandType and slotId together select the terrain slot that OffY and Dir look up in
	/// TerrainManager.
	/// </summary>
	public int islandType;
	public int slotId;
	public float flagOriginPos = 0.3f;
	public MapElementLevelNumber m_levelNumber;
	public MapCityBuilding m_mapCityBuild;
	public int owner;
	public GameObject mesh;
	public bool CanFlagBeClicked = false;	    // 是否能点击标记,只对好友以上的点有效
	
	/// <summary>
	/// Set to true by any ShowIconWar* call; HideIconWar and HideAllIconWar return at once while it
	/// is false.
	/// </summary>
	public bool IsFlagShow {get; protected set;}
	/// <summary>
	/// Tracks the last ShowMapFlag/HideMapFlag request, even when no flag object exists to show or
	/// hide.
	/// </summary>
	public bool Is3DFlashShow {get; private set;}
	public bool IsBaseActive {get; private set;}
	
	/// <summary>
	/// True between OnSpawn and OnDespawn; SetBaseActive ignores calls while it is false.
	/// </summary>
	public bool IsSpawned {get; private set;}

	/// <summary>
	/// Level last passed to SetLevelNumber; -1 means none, so the first call after init or despawn
	/// always rebuilds the number.
	/// </summary>
	private int showLevel = -1;
	
	protected bool needResume = false;			// 读档恢复标识
    private int type;       // 点的类型
    /// <summary>
    /// The setter pushes each new value to m_BattleField when one exists, so assign through this
    /// property rather than the backing field to keep the two in step.
    /// </summary>
    protected int m_type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
            if(m_BattleField != null)
            {
                m_BattleField.SetPointType(m_type);
            }
        }
    }

    public bool m_canBattle;
    public bool m_needZoom;
    /// <summary>
    /// Camera value below which ZoomPointByCameraTrans starts shrinking the mesh; init sets it to
    /// 0.7.
    /// </summary>
    public float m_zoomCameraLimit;
    // 战场缩放比列
    public float m_zoomMin;
    /// <summary>
    /// Last scale written to the mesh; OnSpawn sets it to -1 so the next zoom call always differs
    /// and applies a scale.
    /// </summary>
    public float m_zoomScale;

    /// <summary>
    /// k_HQfactor_LevelNumber divides, and k_CityBuildingOneHeight feeds, the camera scale used in
    /// SetLevelNumberScale.
    /// </summary>
    public const float k_HQfactor_LevelNumber = 4;
    public const float k_CityBuildingOneHeight = 24;
    public BattleObjCreatorMap m_BattleCreator;
    public FVMapBattleField m_BattleField;
    /// <summary>
    /// Pooled far battle icon, non-null only while TryToSetFarIcon is showing it.
    /// </summary>
    private GameObject m_far_icon_gameobject;

    public bool m_hasScout = false;
    private GameObject scoutPlane;

    public Transform baseTrans;

    /// <summary>
    /// Null by default, so ShowBuildEffectBase creates nothing unless a subclass supplies a prefab.
    /// </summary>
    public virtual GameObject buildEffect_prefab { get { return null; } }
    protected virtual Vector3 TileInfoPosOff { get { return Vector3.zero; } }

    /// <summary>
    /// Must run before the methods that use m_BattleCreator, m_BattleField or c_pos, because it is
    /// where they are filled in; it also resets the zoom state to a minimum of 0.35, a limit of 0.7
    /// and a scale of 1.
    /// </summary>
    public void init()
    {       
        c_pos = WorldMapConfig.PosToCoordinate(transform.position.x, transform.position.z);
        IsFlagShow = false;
        IsSpawned = false;
        IsBaseActive = true;
        flagOriginPos = 0.3f;
        showLevel = -1;
        m_needZoom = true;
        m_zoomMin = 0.35f;
        m_zoomCameraLimit = 0.7f;
        m_zoomScale = 1f;

        // GetComponentInChildren also searches this GameObject itself, so a component on the root
        // is found before any on its children.
        m_BattleCreator = GetComponentInChildren<BattleObjCreatorMap>();
        m_BattleField = GetComponentInChildren<FVMapBattleField>();

        Transform farIconTras = transform.FindChild("FarIcon");
    }

    protected AllianceBuildInfo m_buildInfoBar;
    protected GameObject m_building_am;
    protected GameObject m_burning_am_big;
    protected GameObject m_burning_am_small;
    public GameObject m_flagUnionIconPoint;
    protected MapHpInfo m_mapHpInfo;
    protected GameObject m_shield;
    private bool m_curEffectShow = false;
    private bool needUpdate = false;
    private GameObject m_buildEffectObj = null;

    private string _cacheName;
    public string cacheName
    {
        get
        {
            // The name is read once and kept; renaming the GameObject later does not change the
            // value returned.
            if (_cacheName == null) _cacheName = name;
            return _cacheName;
        }
    }
    private Transform _cacheTrans;
    public Transform cacheTrans
    {
        get
        {
            if (_cacheTrans == null)
            {
                _cacheTrans = transform;
            }
            return _cacheTrans;
        }
    }

    public float OffY
    {
        get
        {
            // Queried from TerrainManager on every access rather than cached, so changes to
            // islandType or slotId take effect at once.
            return TerrainManager.getInstance().GetMapObjectOffY(islandType, slotId);
        }
    }

    public int Dir
    {
        get
        {
            return TerrainManager.getInstance().GetSlotDir(islandType, slotId);
        }
    }

    /// <summary>
    /// Scales the mesh linearly from m_zoomMin up to 1 as t rises from 0 to m_zoomCameraLimit, and
    /// keeps it at 1 above that. With the init values (min 0.35, limit 0.7), t = 0.35 gives 0.35 +
    /// 0.65 × 0.5 = 0.675. A negative t is clamped back to 0.35, and localScale is written only
    /// when the value changes.
    /// </summary>
    public void ZoomPointByCameraTrans(float t)
    {
        if (mesh == null || !m_needZoom)
        {
            return;
        }

        float scale = 1f;
        if (t < m_zoomCameraLimit)
        {
            scale = m_zoomMin + (1 - m_zoomMin) * (t / m_zoomCameraLimit);
        }

        scale = Mathf.Clamp(scale, m_zoomMin, 1f);
        if ( scale!= m_zoomScale)
        {
            m_zoomScale = scale;
            mesh.transform.localScale = Vector3.one * m_zoomScale;
        }
    }

    public virtual void SendMessageToFlash() { }

    public virtual void HideText() { }

    public virtual void ShowText() { }

    /// <summary>
    /// Walks the hierarchy depth-first, adding each renderer's world bounds. A node that has both a
    /// renderer and a ParticleSystem returns early, so its whole subtree is left out. Nodes without
    /// a renderer are still descended into.
    /// </summary>
    private Bounds TraverseGetMeshBounds(Transform trans, Bounds bounds)
    {
        if (trans.renderer != null)
        {
            // 判断是不是粒子
            if (trans.gameObject.GetComponent<ParticleSystem>() != null)
                return bounds;

            bounds.Encapsulate(trans.renderer.bounds);
        }
        foreach (Transform t in trans)
            bounds = TraverseGetMeshBounds(t, bounds);

        return bounds;
    }

    // 获取包围盒
    private Bounds GetMeshBounds(Transform trans)
    {
        // Moves the root to the origin while measuring so the bounds come out relative to it, then
        // restores the position. The starting Bounds is centred at zero with zero size, so the
        // origin is always inside the result: a renderer spanning (1,0,1)–(2,1,2) yields
        // (0,0,0)–(2,1,2).
        Vector3 pos = trans.position;
        trans.position = new Vector3(0, 0, 0);

        Bounds bounds = new Bounds();
        bounds = TraverseGetMeshBounds(trans, bounds);
        trans.position = pos;

        return bounds;
    }
    #region WarIcon

    /// <summary>
    /// Moves this point into WorldMapMgr's friendly list, first removing it from the enemy and
    /// third-party lists so it sits in at most one of the three. When there is no main camera, it
    /// returns after those removals, leaving IsFlagShow true but the point in none of the lists.
    /// </summary>
    public void ShowIconWarFriendly()
    {
        IsFlagShow = true;

        if (WorldMapMgr.getInstance().m_allIconWarPointEnemy.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarPointEnemy.Remove(this);
        }
        if (WorldMapMgr.getInstance().m_allIconWarThird.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarThird.Remove(this);
        }

        if (!WorldMapMgr.getInstance().m_allIconWarPointFriendly.Contains(this))
        {
            int key = WorldMapConfig.GetMapKey((int)c_pos.x, (int)c_pos.y);
            Vector2 vec = WorldMapConfig.CoordinateToPos(c_pos);
            // 没有主相机就不执行
            if (Camera.main == null)
                return;
			
			// Positions the flag point for the current camera height before registration; this
			// needs mapFlagPoint to be assigned.
			UpdateMapFlagPos();
            WorldMapMgr.getInstance().m_allIconWarPointFriendly.Add(this);
        }
    }

    /// <summary>
    /// Same flow as ShowIconWarFriendly, but the target is the enemy list and friendly and
    /// third-party entries are removed.
    /// </summary>
    public void ShowIconWarEnemy(string type)
    {
        IsFlagShow = true;

        if (WorldMapMgr.getInstance().m_allIconWarPointFriendly.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarPointFriendly.Remove(this);
        }
        if (WorldMapMgr.getInstance().m_allIconWarThird.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarThird.Remove(this);
        }

        if (!WorldMapMgr.getInstance().m_allIconWarPointEnemy.Contains(this))
        {
            int key = WorldMapConfig.GetMapKey((int)c_pos.x, (int)c_pos.y);
            Vector2 vec = WorldMapConfig.CoordinateToPos(c_pos);
            // 没有主相机就不执行
            if (Camera.main == null)
                return;
			
			UpdateMapFlagPos();
			
            WorldMapMgr.getInstance().m_allIconWarPointEnemy.Add(this);
        }
    }
    
    /// <summary>
    /// Same flow as the other ShowIconWar* methods, with the third-party list as the target.
    /// </summary>
    public void ShowIconWarThird()
    {
        IsFlagShow = true;

        if (WorldMapMgr.getInstance().m_allIconWarPointFriendly.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarPointFriendly.Remove(this);
        }
        if (WorldMapMgr.getInstance().m_allIconWarPointEnemy.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarPointEnemy.Remove(this);
        }

        if (!WorldMapMgr.getInstance().m_allIconWarThird.Contains(this))
        {
            int key = WorldMapConfig.GetMapKey((int)c_pos.x, (int)c_pos.y);
            Vector2 vec = WorldMapConfig.CoordinateToPos(c_pos);
            // 没有主相机就不执行
            if (Camera.main == null)
                return;
			
			UpdateMapFlagPos();
			
            WorldMapMgr.getInstance().m_allIconWarThird.Add(this);
        }
    }
    
    /// <summary>
    /// Uses an else-if chain and removes the point from the first list that holds it, which is
    /// enough because the Show methods never leave it in two lists.
    /// </summary>
    public void HideIconWar()
    {
        if (!IsFlagShow)
            return;

        IsFlagShow = false;
        int key = WorldMapConfig.GetMapKey((int)c_pos.x, (int)c_pos.y);

        if (WorldMapMgr.getInstance().m_allIconWarPointFriendly.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarPointFriendly.Remove(this);
        }
        else if (WorldMapMgr.getInstance().m_allIconWarPointEnemy.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarPointEnemy.Remove(this);
        }
        else if (WorldMapMgr.getInstance().m_allIconWarThird.Contains(this))
        {
            WorldMapMgr.getInstance().m_allIconWarThird.Remove(this);
        }
    }

    /// <summary>
    /// This point's IsFlagShow gates a manager call that clears the war icons in all of
    /// WorldMapMgr's lists, not just this point's entry.
    /// </summary>
    public void HideAllIconWar()
    {
        if (!IsFlagShow)
            return;

        IsFlagShow = false;
        WorldMapMgr.getInstance().RemoveAllIconWar();
    }
    #endregion

    /// <summary>
    /// Ignored until OnSpawn has run; OnDespawn puts the value back to true.
    /// </summary>
    public void SetBaseActive(bool active)
    {
        if (IsSpawned == false)
        {
            return;
        }

        IsBaseActive = active;
    }

    /// <summary>
    /// Prefers the anchor a subclass exposes through ObjlevelNumber. Otherwise it searches mesh for
    /// a child named pointName, which requires mesh to be non-null (SetLevelNumber checks this
    /// before calling).
    /// </summary>
    public Transform GetObjlevelNumber(string pointName)
    {
        if (null != ObjlevelNumber)
        {
            return ObjlevelNumber.transform;
        }
        return GameUtils.TraverseFindChildObj(mesh.transform, pointName);
    }

    public virtual GameObject ObjlevelNumber
    {
        get { return null; }
    }

    public void SetLevelNumberScale()
    {
        if (null != ObjlevelNumber)
        {
            // The camera scale is clamped to 1..8 and divided by 4, giving 0.25..2, then
            // multiplied by 2/3 × 0.85. For example, 4 → 1 → about 0.567. The result is applied to
            // the anchor's parent, not to the anchor itself.
            float cameraSize = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
            cameraSize = Mathf.Clamp(cameraSize, 1, 8);
            cameraSize = cameraSize / k_HQfactor_LevelNumber;
            ObjlevelNumber.transform.parent.localScale = Vector3.one * cameraSize * 2 / 3 * 0.85f;
        }
       
    }

    public void SetLevelNumber(int level, string pointName)
    {
        // A repeated level returns early. showLevel is updated even when no anchor is found, so a
        // later call with the same level also does nothing.
        if (showLevel == level || mesh == null) return;
        showLevel = level;

        Transform clocktrans = GetObjlevelNumber(pointName);
		
        if (clocktrans != null)
        {
            // Only the anchor's first child is destroyed, through Destroy rather than the pool,
            // before a new pooled "MapElementLv2" is attached with identity local transform.
            if (clocktrans.childCount != 0)
            {
                Transform levelTrans = clocktrans.GetChild(0);
                if (levelTrans != null)
                {
                    GameObject.Destroy(levelTrans.gameObject);
                }
            }

            int newLevel = level - 1;
            GameObject obj = PoolManager.Spawn("MapElementLv2");
            m_levelNumber = obj.GetComponent<MapElementLevelNumber>();
            m_levelNumber.SetLevelNum(level);
            Transform objTrans = obj.transform;
            objTrans.parent = clocktrans;
            objTrans.localScale = Vector3.one;
            objTrans.localEulerAngles = Vector3.zero;
            objTrans.localPosition = Vector3.zero;

        }
    }

    /// <summary>
    /// Registers the point in WorldMapMgr.fordemo, marks it spawned and forwards OnSpawn to any
    /// city building, battle field or battle creator present.
    /// </summary>
    public virtual void OnSpawn()
    {
		WorldMapMgr.getInstance().fordemo.Add(this);

        IsSpawned = true;

        if (m_mapCityBuild != null)
        {
            m_mapCityBuild.OnSpawn();
        }

        if (m_BattleField != null)
        {
            m_BattleField.OnSpawn();
        }

        if (m_BattleCreator != null)
        {
            m_BattleCreator.OnSpawn();
        }

        // Clears any rotation left from an earlier pooled use; the -1 scale that follows makes the
        // next ZoomPointByCameraTrans call reapply its scale.
        transform.rotation = Quaternion.Euler(Vector3.zero);
        m_zoomScale = -1;

        if (mapFlagBase != null)
        {
            // Asks the flag's billboard to refresh once so it faces the camera straight after the
            // spawn.
            CameraFacingBillboard cameraBoard = mapFlagBase.GetComponent<CameraFacingBillboard>();
            if (cameraBoard != null)
            {
                cameraBoard.m_needUpdateOnce = true;
            }
        }
    }

    /// <summary>
    /// Undoes OnSpawn and releases the attachments created during use: it destroys the flag,
    /// removes the far icon, clears the ids and level, hides war icons, unregisters the point and
    /// forwards OnDespawn to the child components.
    /// </summary>
    public virtual void OnDespawn()
    {
        if (m_mapFlag != null)
        {
            GameObject.Destroy(m_mapFlag.gameObject);
            // Dropping the reference makes GetFlagMaterial take the material from the next flag
            // that is created.
            flagMaterial = null;
        }

        TryToSetFarIcon(false, true);

        IsSpawned = false;
        IsBaseActive = true;
        battleID = 0;
        playerID = 0;
        unionID = 0;
        showLevel = -1;

        HideIconWar();

		WorldMapMgr.getInstance().fordemo.Remove(this);

        if (m_BattleField != null)
        {
            m_BattleField.OnDespawn();
        }

        if (m_BattleCreator != null)
        {
            m_BattleCreator.OnDespawn();
        }

        if (m_mapCityBuild != null)
        {
            m_mapCityBuild.OnDespawn();
            // If the manager still points at this building as the player's own city, that link is
            // cleared so it does not refer to a despawned point.
            if (m_mapCityBuild == WorldMapMgr.getInstance().myMapCity)
            {
                WorldMapMgr.getInstance().myMapCity = null;
            }
        }
        if (m_levelNumber != null)
        {
            // The level number goes back to the pool and the reference is cleared, so a reused
            // instance starts without one.
            PoolManager.Despawn(m_levelNumber.gameObject);
            m_levelNumber = null;
        }

        // Puts back the visibility of the tower's text and icon on an attached ForDemoFakeMTower,
        // ready for the next spawn.
        ForDemoFakeMTower mTower = gameObject.GetComponent<ForDemoFakeMTower>();
        if (mTower != null)
        {
            GameUtils.TrySetAcitve(mTower.txt, true);
            GameUtils.TrySetAcitve(mTower.icon.gameObject, true);
        }

        PoolManager.Despawn(m_far_icon_gameobject);

        SetScoutState(false);
    }

    /// <summary>
    /// Returns the integer map point type held in m_type.
    /// </summary>
    public int GetType()
    {
        return m_type;
    }

    /// <summary>
    /// Also removes the point from the war icon lists and destroys the material instance obtained
    /// through GetFlagMaterial.
    /// </summary>
    public void OnDestroy()
    {
        HideIconWar();
        if (flagMaterial != null)
        {
            DestroyImmediate(flagMaterial);
            flagMaterial = null;
        }
    }

    public void SetPlayerInfoVisible(bool visible)
    {
    }

    /// <summary>
    /// With visible true it acts only when a battle creator exists that has no
    /// FVChapterBattleField: a nonzero battle id spawns the icon once and starts it shaking, and a
    /// zero id removes it. In any other case an existing icon is left as it is. With visible false
    /// the icon is always stopped and despawned.
    /// </summary>
    public void TryToSetFarIcon(bool visible, bool isimmediate = false)
    {
        if (visible)
        {
            if (m_BattleCreator && m_BattleCreator.GetComponent<FVChapterBattleField>() == null)
            {
                if (m_BattleCreator.GetBattleID() != 0)
                {
                    if (m_far_icon_gameobject == null && m_far_icon_name != string.Empty)
                    {
                        m_far_icon_gameobject = PoolManager.Spawn(m_far_icon_name);

                        if (m_far_icon_gameobject != null)
                        {
                            Vector3 pos = transform.position;

                            // Per-type offsets from the point's world position. Types other than
                            // ruins, airport and base get an offset only when the offline tutorial
                            // is active.
                            if (m_type == (int)E_MAP_POINT_TYPE.E_MP_MRUINS || m_type == (int)E_MAP_POINT_TYPE.E_MP_MAIRPORT)
                            {
                                pos += new Vector3(0.4f, 0, 0.1f);
                            }
                            else if (m_type == (int)E_MAP_POINT_TYPE.E_MP_MBASE)
                            {
                                pos += new Vector3(0.246f, 0, 0.421f);
                            }
                            else
                            {
                                if (TutorialMgr.getInstance().IsTutorialOffLine())
                                {
                                    pos += new Vector3(0.35f, 0f, 1.7f);
                                }
                            }

                            m_far_icon_gameobject.transform.position = pos;
                            // The world position is set before parenting; Unity's parent setter
                            // keeps world position, so the icon stays where it was placed.
                            m_far_icon_gameobject.transform.parent = transform;
                            m_far_icon_gameobject.GetComponent<BattleIconShake>().StartShake();
                        }
                    }
                }
                else
                {
                    if (m_far_icon_gameobject != null)
                    {
                        m_far_icon_gameobject.GetComponent<BattleIconShake>().StopShake();
                        PoolManager.Despawn(m_far_icon_gameobject);
                        m_far_icon_gameobject = null;
                    }
                }
            }
        }
        else
        {
            if (m_far_icon_gameobject != null)
            {
                m_far_icon_gameobject.GetComponent<BattleIconShake>().StopShake();
                PoolManager.Despawn(m_far_icon_gameobject);
                m_far_icon_gameobject = null;
            }
        }
    }

    public void SetFarIconInitPos(Vector3 initPos)
    {
    }

    /// <summary>
    /// Spawns the pooled "CityScout" at most once while it is on and despawns it when switched off;
    /// m_hasScout always ends up equal to the argument.
    /// </summary>
    public void SetScoutState(bool b)
    {
        if (b)
        {
            if (scoutPlane == null)
            {
                scoutPlane = PoolManager.Spawn("CityScout");
                scoutPlane.transform.parent = transform;
                scoutPlane.transform.position = transform.position;
            }
        }
        else
        {
            if (scoutPlane != null)
            {
                PoolManager.Despawn(scoutPlane);
                scoutPlane = null;
            }
        }
        m_hasScout = b;
    }

    /// <summary>
    /// Does nothing until InitBuildAnimation has created m_building_am.
    /// </summary>
    public void SetBuildAnimPlay(bool isPlay)
    {
        if (m_building_am != null)
        {
            BuildingEffectAnim spriteAnim = m_building_am.GetComponent<BuildingEffectAnim>();
            spriteAnim.SetAnimPlay(isPlay);
        }
    }

    public void SetAllianceBuildScale(float scale)
    {
        if (m_building_am != null)
        {
            BuildingEffectAnim spriteAnim = m_building_am.GetComponent<BuildingEffectAnim>();
            spriteAnim.SetChildScale(scale);
        }
    }

    /// <summary>
    /// Loads and instantiates the effect from the "WorldMapRes" bundle only on the first call, then
    /// reapplies the scale and local position on every call. Types not listed keep scale 1 and
    /// local position (1,1,1).
    /// </summary>
    public virtual void InitBuildAnimation(string effect = "repair_alliance_building_01")
    {
        if (m_building_am == null)
        {
            GameObject obj = Instantiate(BundleManager.Instance.GetObject("WorldMapRes", effect, true)) as GameObject;
            obj.name = "allianceBuilding_effect";
            obj.transform.parent = baseTrans;
            m_building_am = obj;
        }

        float scale = 1;
        Vector3 pos = Vector3.one;

        if (m_type == (int)E_MAP_POINT_TYPE.E_MP_ASTORE_LV2 || m_type == (int)E_MAP_POINT_TYPE.E_MP_ASTORE_LV5)
        {
            scale = 1.25f;
            pos = new Vector3(0.04f, 0f, 0.129f);
        }
        else if (m_type == (int)E_MAP_POINT_TYPE.E_MP_MUNLOCK)
        {
            scale = 0.915f;
            pos = new Vector3(-0.63f, 0.03f, 0.62f);
        }
        else if (m_type == (int)E_MAP_POINT_TYPE.E_MP_MREASOURCE)
        {
            scale = 1.366f;
            pos = new Vector3(-0.34f, 0f, 0f);
        }
        else if (m_type == (int)E_MAP_POINT_TYPE.E_MP_A_SOURCE_HELP)
        {
            scale = 1.4f;
            pos = new Vector3(0f, 0f, 0.13f);
        }
        SetAllianceBuildScale(scale);
        m_building_am.transform.localPosition = pos;
    }

    /// <summary>
    /// Spawns the pooled "CityFireBig" once under baseTrans, then sets its scale and position from
    /// the type. Only the two alliance store types are listed; any other type gets scale 1 at local
    /// (1,1,1).
    /// </summary>
    public virtual void InitBigBurnAnimation()
    {
        if (m_burning_am_big == null)
        {
            m_burning_am_big = PoolManager.Spawn("CityFireBig");
            m_burning_am_big.transform.parent = baseTrans;
            m_burning_am_big.transform.position = baseTrans.position;
        }
        float scale = 1;
        Vector3 pos = Vector3.one;
        if (m_type == (int)E_MAP_POINT_TYPE.E_MP_ASTORE_LV2)
        {
            scale = 3;
            pos = new Vector3(0.468f, -0.232f, 0.129f);
        }
        else if (m_type == (int)E_MAP_POINT_TYPE.E_MP_ASTORE_LV5)
        {
            scale = 2.5f;
            pos = new Vector3(0.04f, 0f, 0.129f);
        }
        m_burning_am_big.transform.localScale = new Vector3(scale, scale, scale);
        m_burning_am_big.transform.localPosition = pos;
    }

    /// <summary>
    /// Same pattern as InitBigBurnAnimation, using the pooled "CityFireSmall" and its own offsets
    /// for the two store types.
    /// </summary>
    public virtual void InitSmallBurnAnimation()
    {
        if (m_burning_am_small == null)
        {
            m_burning_am_small = PoolManager.Spawn("CityFireSmall");
            m_burning_am_small.transform.parent = baseTrans;
            m_burning_am_small.transform.position = baseTrans.position;
        }
        float scale = 1;
        Vector3 pos = Vector3.one;
        if (m_type == (int)E_MAP_POINT_TYPE.E_MP_ASTORE_LV2)
        {
            scale = 3;
            pos = new Vector3(0.04f, 0.016f, 0.129f);
        }
        else if (m_type == (int)E_MAP_POINT_TYPE.E_MP_ASTORE_LV5)
        {
            scale = 2.5f;
            pos = new Vector3(0.04f, 0.72f, 0.129f);
        }
        m_burning_am_small.transform.localScale = new Vector3(scale, scale, scale);
        m_burning_am_small.transform.localPosition = pos;
    }

    /// <summary>
    /// The argument is applied as the HP info's local scale despite its name.
    /// </summary>
    public void SetMapHPInfoScale(Vector3 pos)
    {
        if (m_mapHpInfo != null)
        {
            m_mapHpInfo.transform.localScale = pos;
        }
    }

    public void StopMapHPInfoScale(bool stopScale)
    {
        if (m_mapHpInfo != null)
        {
            m_mapHpInfo.stopScale = stopScale;
        }
    }

    public void SetMapHPInfoPos(Vector3 pos)
    {
        if (m_mapHpInfo != null)
        {
            m_mapHpInfo.transform.localPosition = pos;
        }
    }

    public void SetMapHPInfoShow(bool show)
    {
        if (m_mapHpInfo != null)
        {
            m_mapHpInfo.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// The HP bar is enabled only when isAttacker is true, and the values are still set on it while
    /// it is disabled.
    /// </summary>
    public void SetMapHPInfo(long curHP, long maxHp, bool isAttacker = false)
    {
        if (m_mapHpInfo != null)
        {
            HpBarComponent hp = m_mapHpInfo.HPBar.GetComponent<HpBarComponent>();
            hp.setHP(curHP, maxHp, true);
            hp.m_isAttacker = isAttacker;
            hp.SetHpBarEnable(isAttacker);
        }
    }

    public void SetMapHPInfoData(string text)
    {
        if (m_mapHpInfo != null)
        {
            // The player text starts hidden after InitMapHPInfo and is first shown here, at a
            // fixed local offset.
            m_mapHpInfo.playerTxt.SetActive(true);
			
            TxtBtn playerName = m_mapHpInfo.playerTxt.GetComponent<TxtBtn>();

            playerName.m_name = text;
            playerName.SetText(null, playerName.m_name);
            playerName.ReSetColor();

            playerName.transform.localPosition = new Vector3(0.32f, 0.06f, 0);
        }
    }
    public void HideHpBar()
    {
        if (m_mapHpInfo != null)
        {
            m_mapHpInfo.HPBar.gameObject.SetActive(false);
        }
    }
    public void ShowHpBar()
    {
        if (m_mapHpInfo != null)
        {
            m_mapHpInfo.HPBar.gameObject.SetActive(true);
        }
    }

    public void SetLevelPosition(Vector3 vec3)
    {
        if (m_levelNumber != null)
        {
            m_levelNumber.SetLevelPosition(vec3);
        }
    }

    /// <summary>
    /// Creates the HP info once from the bundle, placed at baseTrans's origin, with the player text
    /// hidden until SetMapHPInfoData runs.
    /// </summary>
    public virtual void InitMapHPInfo()
    {
        if (m_mapHpInfo == null)
        {
            GameObject obj = Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "MapHpInfo", true)) as GameObject;
            obj.name = "mapHpInfo";
            obj.transform.parent = baseTrans;
            obj.transform.localPosition = Vector3.zero;
            m_mapHpInfo = obj.GetComponent<MapHpInfo>();
            m_mapHpInfo.playerTxt.SetActive(false);
        }
    }

    /// <summary>
    /// Creates the bar when show is true and none exists, and destroys it when show is false;
    /// calling this repeatedly with the same flag changes nothing.
    /// </summary>
    public virtual void InitBuildInfoBar(bool show)
    {
        if (m_buildInfoBar == null)
        {
            if (show)
            {
                GameObject obj = Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "AllianceBuildInfo", true)) as GameObject;
                obj.name = "buildInfo";
                obj.transform.parent = baseTrans;
                m_buildInfoBar = obj.GetComponent<AllianceBuildInfo>();
            }
        }
        if (m_buildInfoBar != null && show == false)
        {
            Destroy(m_buildInfoBar.gameObject);
            m_buildInfoBar = null;
        }
    }

    /// <summary>
    /// Unlike the overload above, this always makes sure the bar exists and never removes it.
    /// </summary>
    public virtual void InitBuildInfoBar()
    {
        if (m_buildInfoBar == null)
        {
            GameObject obj = Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "AllianceBuildInfo", true)) as GameObject;
            obj.name = "buildInfo";
            obj.transform.parent = baseTrans;
            m_buildInfoBar = obj.GetComponent<AllianceBuildInfo>();
        }
    }

    /// <summary>
    /// Marks the bar's LOD control to refresh once so the new name and colour take effect.
    /// </summary>
    public virtual void SetBuildName(Color color, string buildName, bool showNameBg = true)
    {
        if (m_buildInfoBar != null)
        {
            m_buildInfoBar.nameBg.gameObject.SetActive(showNameBg);
            TxtBtn playerName = m_buildInfoBar.playerTxt.GetComponent<TxtBtn>();
            playerName.SetColor(color);
            playerName.ChangeName("", buildName);
            LodControlBase lod = m_buildInfoBar.GetComponent<LodControlBase>();
            lod.isNeedUpdateOnce = true;
        }
    }

    public virtual void SetBuildStateColor(Color color)
    {
        if (m_buildInfoBar != null)
        {
            TxtBtn stateName = m_buildInfoBar.StateTxt.GetComponent<TxtBtn>();
            stateName.SetColor(color);
        }
    }

    public virtual void SetBuildStateName(string name)
    {
        if (m_buildInfoBar != null)
        {
            // Wraps a non-empty state in parentheses, so "Def" becomes "(Def)" while an empty
            // string stays empty; name must not be null, because Equals is called on it.
            name = !name.Equals(string.Empty) ? "(" + name + ")" : string.Empty;
            m_buildInfoBar.StateTxtBg.gameObject.SetActive(false);
            TxtBtn stateName = m_buildInfoBar.StateTxt.GetComponent<TxtBtn>();
            stateName.ChangeName("", name);
            LodControlBase lod = m_buildInfoBar.GetComponent<LodControlBase>();
            lod.isNeedUpdateOnce = true;
        }
    }

    public virtual void SetBuildUnionIcon(string unionIcon)
    {
        if (m_buildInfoBar != null)
        {
            UnionIcon icon = m_buildInfoBar.unionIconBase.GetComponent<UnionIcon>();
            // The icon id arrives as a string: values above 0 show that icon and "0" or negatives
            // hide it, while a non-numeric string makes int.Parse throw FormatException.
            if (int.Parse(unionIcon) > 0)
            {
                icon.SetShowIcon(true);
                WorldMapMgr.SetUnionIcon(icon, int.Parse(unionIcon));
            }
            else
            {
                icon.SetShowIcon(false);
            }
        }
    }

    public virtual void SetFlagUnionIcon(string unionIcon)
    {
        // Returns when the mesh has no AllianceFlagAnimaton. Past this point m_buildInfoBar must
        // exist, because its icon is hidden so the union icon shows only on the flag.
        if (mesh == null || mesh.GetComponentInChildren<AllianceFlagAnimaton>() == null) return;
        if (m_flagUnionIconPoint == null)
        {
            // The flag's anchor point is cached the first time and kept after that.
            m_flagUnionIconPoint = mesh.GetComponentInChildren<AllianceFlagAnimaton>().flagPoint;
        }

        UnionIcon icon = mesh.GetComponentInChildren<AllianceFlagAnimaton>().icon;
        UnionIcon iconInPoint = m_buildInfoBar.unionIconBase.GetComponent<UnionIcon>();
        iconInPoint.SetShowIcon(false);
        icon.SetShowIcon(true);
        WorldMapMgr.SetUnionIcon(icon, int.Parse(unionIcon));
    }

    /// <summary>
    /// Silently does nothing when there is no mesh or it has no AllianceFlagAnimaton.
    /// </summary>
    public void SetCircleAnim(bool isPlay)
    {
        if (mesh == null) return;
        AllianceFlagAnimaton anim = mesh.GetComponentInChildren<AllianceFlagAnimaton>();
        if (anim == null) return;
        if (isPlay)
        {
            anim.PlayAnim();
        }
        else
        {
            anim.StopAnim();
        }
    }

    public void SetShieldPos(Vector3 pos)
    {
        if (m_shield != null)
        {
            m_shield.transform.localPosition = pos;
        }
        
    }

    /// <summary>
    /// The shield is pooled and created once while it is on. Each call sets the transform scale and
    /// the particle start size together from scale, for example scale 2 → size 6.6.
    /// </summary>
    public void SetShield(bool isOn, float scale = 1)
    {
        if (isOn)
        {
            if (m_shield == null)
            {
                m_shield = PoolManager.Spawn("MTowerShield");
                m_shield.transform.parent = transform.transform;
                m_shield.transform.position = transform.position;
            }

            m_shield.transform.localScale = Vector3.one * scale;

            MTowerShieldControl control = m_shield.GetComponent<MTowerShieldControl>();
            control.particle.startSize = 3.3f * scale;
            control.particle.Simulate(0);
        }
        else if (m_shield != null)
        {
            PoolManager.Despawn(m_shield);
            m_shield = null;
        }
    }
    
    /// <summary>
    /// Exposes the protected per-type offset, which is zero unless a subclass overrides it.
    /// </summary>
    public Vector3 GetTileInfoPosOff()
    {
        return TileInfoPosOff;
    }

    #region flag相关

    /// <summary>
    /// Null until CreateMapFlag has built the flag, and again after OnDespawn destroys it.
    /// </summary>
    public GameObject mapFlagBase
    {
        get
        {
            if (m_mapFlag != null)
            {
                return m_mapFlag.m_base;
            }
            return null;
        }
    }

    public GameObject mapFlagBaseResource
    {
        get
        {
            if (m_mapFlag != null)
            {
                return m_mapFlag.resourceParent;
            }
            return null;
        }
    }

    /// <summary>
    /// Builds the flag only if none exists, so repeated calls are harmless; subclasses can change
    /// how it is built by overriding InitMapFlag.
    /// </summary>
    public void CreateMapFlag()
    {

        if (m_mapFlag == null)
        {
            m_mapFlag = InitMapFlag();
        }
    }

    public virtual MapFlag InitMapFlag()
    {
        GameObject obj = Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "MapFlag", true)) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // The LOD refresh is requested on this point's own LodControlBase, not on the new flag
        // object.
        LodControlBase lod = GetComponent<LodControlBase>();
        if (lod != null)
        {
            lod.isNeedUpdateOnce = true;
        }
        MapFlag mf = obj.GetComponent<MapFlag>();
        return mf;
    }

    protected MapFlag m_mapFlag;

    public Transform mapFlagPoint;

    private Material flagMaterial;

    /// <summary>
    /// Unity's renderer.material returns a per-renderer copy, so it is fetched once and cached, and
    /// OnDestroy destroys it.
    /// </summary>
    public Material GetFlagMaterial()
    {
        if (flagMaterial == null && mapFlagBase)
        {
            flagMaterial = mapFlagBase.renderer.material;
        }
        return flagMaterial;
    }

    /// <summary>
    /// isSelf takes priority over owner; otherwise owner is matched against the blue and red camp
    /// constants read from Lua, and any other value, or a missing flag, gives null.
    /// </summary>
    public Texture2D GetMapFlagTextureBySide(int owner, bool isSelf)
    {
        if (m_mapFlag != null)
        {
            if (isSelf)
            {
                return m_mapFlag.myFlag;
            }
            else if (owner == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarCamp.Blue"))
            {
                return m_mapFlag.blueFlag;
            }
            else if (owner == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarCamp.Red"))
            {
                return m_mapFlag.redFlag;
            }
        }
        return null;
    }

    /// <summary>
    /// owner is matched against the Lua world point owner constants; any other value, or no flag,
    /// gives null.
    /// </summary>
    public Texture2D GetMapFlagTextureByOwner(int owner)
    {
        if (m_mapFlag != null)
        {
            if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))          // self
            {
                return m_mapFlag.myFlag;
            }
            else if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))     // friend
            {
                return m_mapFlag.friendFlag;
            }
            else if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Enemy"))       // enemy
            {
                return m_mapFlag.enemyFlag;
            }
        }
        return null;
    }

    public void ShowMapFlag(Texture2D texture, Texture2D highlightTexture)
    {
        Is3DFlashShow = true;
        // Is3DFlashShow is set even when this check fails. The texture is assigned only when it
        // differs, and the point is added to m_allFlagPoint at most once, with the manager's
        // camera position reset only on that first add.
        if (m_mapFlag != null && GetFlagMaterial() != null)
        {
            if (flagMaterial.mainTexture != texture)
            {
                flagMaterial.mainTexture = texture;
            }
            if (!mapFlagBase.activeSelf)
            {
                mapFlagBase.SetActive(true);
            }

            if (WorldMapMgr.getInstance().m_allFlagPoint.IndexOf(this) == -1)
            {
                WorldMapMgr.getInstance().m_allFlagPoint.Add(this);
                WorldMapMgr.getInstance().updateFlagPointCamPos.Set(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Same as ShowMapFlag, but it activates the resource parent instead of the flag base while
    /// setting the texture on the same flag base material.
    /// </summary>
    public void ShowMapFlagResource(Texture2D texture, Texture2D highlightTexture)
    {
        Is3DFlashShow = true;
        if (m_mapFlag != null && GetFlagMaterial() != null)
        {
            if (flagMaterial.mainTexture != texture)
            {
                flagMaterial.mainTexture = texture;
            }
            if (!mapFlagBaseResource.activeSelf)
            {
                mapFlagBaseResource.SetActive(true);
            }

            if (WorldMapMgr.getInstance().m_allFlagPoint.IndexOf(this) == -1)
            {
                WorldMapMgr.getInstance().m_allFlagPoint.Add(this);
                WorldMapMgr.getInstance().updateFlagPointCamPos.Set(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Deactivates only the flag base; a resource parent shown by ShowMapFlagResource keeps its
    /// active state.
    /// </summary>
    public void HideMapFlag()
    {
        Is3DFlashShow = false;
        if (m_mapFlag != null)
        {
            mapFlagBase.SetActive(false);
            WorldMapMgr.getInstance().m_allFlagPoint.Remove(this);
        }
    }

    public virtual void OnMapFlagClicked()
    {
        int mapKey = WorldMapConfig.GetMapKey((int)c_pos.x, (int)c_pos.y);
        // Sends the map key to Lua as a string, built from the truncated c_pos.
        LuaMessageMgr.SendMessage("OnMapFlagClicked", mapKey + string.Empty);
    }

    public void UpdateMapFlagPos()
    {
        // 没有主相机就不执行
        if (Camera.main == null)
            return;

        float power;

        var pos = CameraUtils.Instance.CameraCtr.gameObject.transform.localPosition;
        // The flag point's height falls as the camera controller rises: local y 0 gives 0.32 and y
        // 10 gives −1.88. Only the y component is changed, and mapFlagPoint must be assigned.
        power = pos.y * -0.22f + 0.32f;

        mapFlagPoint.localPosition = new Vector3(
            mapFlagPoint.localPosition.x,
            power,
            mapFlagPoint.localPosition.z
        );

    }

    public void SetOwnerHeadIcon(string HeadStr)
    {
        if (m_mapFlag != null)
        {
            m_mapFlag.SetOwnerHeadIcon(HeadStr);
        }
    }

    public void SetResourceIcon(int index)
    {
        if (m_mapFlag != null)
        {
            m_mapFlag.SetResourceIcon(index);
        }
    }

    public void SetResourceIconVisible(bool visible)
    {
        if (m_mapFlag != null)
        {
            m_mapFlag.SetResourceIconVisible(visible);
        }
    }

    public void SetFlagRootScale(float scale)
    {
        if (m_mapFlag != null)
        {
            m_mapFlag.SetFlagRootScale(scale);
        }
    }

    /// <summary>
    /// Maps the owner constant to a garrison icon, or to a capture icon when isFromPvpCap is set;
    /// an unknown owner gives null. m_mapFlag must exist, which SetGarrisonIconShow checks before
    /// calling.
    /// </summary>
    public Texture2D GetGarrisonIconDis(int owner, bool isShow, bool isFromPvpCap = false)
    {
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            if (!isFromPvpCap)
            {
                return m_mapFlag.myGarrison;
            }
            else
            {
                return m_mapFlag.myCapture;
            }
        }
        else if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))
        {
            if (!isFromPvpCap)
            {
                return m_mapFlag.friendGarrison;
            }
            else
            {
                return m_mapFlag.friendCapture;
            }
        }
        else if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Enemy"))
        {
            if (!isFromPvpCap)
            {
                return m_mapFlag.enemyGarrison;
            }
            else
            {
                return m_mapFlag.enemyCapture;
            }
        }

        return null;
    }

    public void SetGarrisonIconShow(int owner, bool isShow, bool isFromPvpCap = false)
    {
        if (m_mapFlag == null)
        {
            return;
        }
        else
        {
            // The icon shows when either flag is set; otherwise it is hidden and no texture is
            // looked up.
            if (isShow || isFromPvpCap)
            {
                m_mapFlag.SetGarrisonIconShow(true);
            }
            else
            {
                m_mapFlag.SetGarrisonIconShow(false);
                return;
            }

        }
        Texture2D iconDis = GetGarrisonIconDis(owner, isShow, isFromPvpCap);
        // An owner with no matching icon leaves the previously set texture in place.
        if (iconDis != null)
        {
            m_mapFlag.SetGarrisonDis(iconDis);
        }
    }

    public void SetMapFlagPos(Vector3 pos)
    {
        if (m_mapFlag != null)
        {
            mapFlagBase.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Forces the next ShowBuildEffectBase call to run even if its show value has not changed.
    /// </summary>
    public void ShowNeedUpdate(bool need)
    {
        needUpdate = need;
    }

    public void ShowBuildEffectBase(bool show, Vector3 pos)
    {
        // Acts only when the requested state changes or ShowNeedUpdate asked for it. The effect is
        // created once under mesh's parent, so mesh must exist, and pos is used only at that
        // creation; later calls do not move it.
        if (m_curEffectShow != show || needUpdate)
        {
            if (!show)
            {
                if (m_buildEffectObj != null)
                {
                    m_buildEffectObj.SetActive(false);
                }
            }
            else
            {
                if (m_buildEffectObj == null && buildEffect_prefab != null)
                {
                    m_buildEffectObj = Instantiate(buildEffect_prefab) as GameObject;
                    m_buildEffectObj.transform.parent = mesh.transform.parent;
                    m_buildEffectObj.transform.localScale = new Vector3(1, 1, 1);
                    m_buildEffectObj.transform.localPosition = pos;
                }
                if (m_buildEffectObj != null)
                {
                    m_buildEffectObj.SetActive(true);
                    m_buildEffectObj.particleSystem.Play();
                }
            }
        }
        // Both flags are reset after every call, so a forced update applies only once.
        needUpdate = false;
        m_curEffectShow = show;
    }

    #endregion flag相关


    // virtuals

    #region World Boss

    public virtual WorldBossBase GetWorldBossBase()
    {
        // Default for points without a world boss; subclasses that have one override this.
        return null;
    }

    public virtual int GetBossType()
    {
        // Default boss type reported when a subclass does not override it.
        return (int)E_MAP_POINT_TYPE.E_MP_ALIEN_BOSS;
    }

    public virtual void CheckDestroyPoint()
    {
    }
    #endregion
}
