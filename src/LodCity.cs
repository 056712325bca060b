/*
 * Switches a player's city on the world map between LOD bands. Each LodUpdate checks the camera's
 * flod against thresholds from 176 to 315. It shows or hides the shipyard, the parking collider,
 * the island, the danger icon, the seasonal expression, the portal and foundations, the far icon,
 * the player info and the battle-entry state, then rescales the building tiles. SetIsland supplies
 * the island parts that several of these steps toggle. Above 280 the city asks MapDetailMgr once
 * per spawn for another player's layout, and the callback reloads the buildings and forces a full
 * refresh.
 */
using UnityEngine;
using System;


public class LodCity: LodControlBase
{
    public const float k_NameHideLod = 150;
    public const float k_AllHideInCity = 310;
    public const float k_ShowMoreBuilding = 280; //开启城区地图扫描建筑
    public const float k_HideLod = 176;
    public const float k_MapCityFarLod = 250.0f;
    public const float k_CityNameHideLod = 300;
    public const float k_CityNameScaleOneHeight = 30;
    public const float k_CityBuildingOneHeight = 24;
    public const float k_CityIslandHideHeight = 187.0f;
    public const float k_HidePortalHeight = 198; //隐藏地基上的传送门
    public const float k_CityInLodView = 200.0f;
    public const float k_BattleEnterCity = 315.0f;
    private ForDemoFakeHeadQuaters m_headQuater;
    private MapCityBuilding m_mapCityBuilding;
    private FVMapBattleField m_mapBattleField;
    private TileObjectControl m_tileObjectControl;
    private GameObject m_shipyardShips;
    private bool hasBuildingCreate = false;
	private GameObject port;
	private GameObject parking;
	private FoundationControl[] foundations;
	private GameObject portal;
	private GameObject portalShadow;
	private GameObject csBattleEntry;
	private int csWarIndex = -1;
    [HideInInspector]
    public LodPlayerInfo playinfo;

    private void Awake()
    {
        init();
        PoolObject po = GetComponent<PoolObject>();
        po.Spawned += OnSpawn;
        po.Despawned += OnDespawn;
        // Registers both heights used for scale lookups; ScaleUpdate reads the 24 entry.
        CameraUtils.Instance.AddDisToScaleDic(k_CityNameScaleOneHeight);
        CameraUtils.Instance.AddDisToScaleDic(k_CityBuildingOneHeight);
    }

    public ForDemoFakeHeadQuaters headQuater
    {
        get
        {
            if (m_headQuater == null)
            {
                m_headQuater = gameObject.GetComponent<ForDemoFakeHeadQuaters>();
            }
            return m_headQuater;
        }
    }

    public MapCityBuilding mapCityBuilding
    {
        get
        {
            if (m_mapCityBuilding == null)
            {
                m_mapCityBuilding = BaseObject.GetComponent<MapCityBuilding>();
            }
            return m_mapCityBuilding;
        }
    }

    public FVMapBattleField mapBattleField
    {
        get
        {
            if (m_mapBattleField == null)
            {
                m_mapBattleField = BaseObject.GetComponent<FVMapBattleField>();
            }
            return m_mapBattleField;
        }
    }

    public TileObjectControl tileObjectControl
    {
        get
        {
            if (m_tileObjectControl == null)
            {
                // Requires a child named CityBuildings that carries a TileObjectControl.
                m_tileObjectControl = base.transform.FindChild("CityBuildings").GetComponent<TileObjectControl>();
            }
            return m_tileObjectControl;
        }
    }
    
    public GameObject shipyardPoint
    {
        get
        {
            if (m_shipyardShips == null)
            {
                // When the child is missing nothing is cached, so the lookup repeats on every
                // access.
                Transform shipshipyardPoint = transform.FindChild("ShipyardPoint");
                if (shipshipyardPoint == null)
                    return null;
                else
                    m_shipyardShips = shipshipyardPoint.gameObject;
            }
            return m_shipyardShips;
        }
    }

	public void SetCsWarIndex( int index )
	{
		// Stored here and passed to Island_1P.ShowCSwarFX on each LodUpdate; OnDespawn sends -1
		// instead.
		csWarIndex = index;
	}

	private Island_1P island1P;
    public void SetIsland(GameObject island)
    {
		// The port child is optional; an island without SlotsPort leaves any earlier port
		// reference in place.
		Transform tmpPort = island.transform.FindChild("SlotsPort");
		if( tmpPort != null )
		{
			port = tmpPort.gameObject;	
		}
		
		island1P = island.GetComponent<Island_1P>();
		if (island1P != null) 
		{
			parking = island1P.park;
			portal = island1P.portal;
			portalShadow = island1P.portalShadow;
			csBattleEntry = island1P.csBattleEntry;
			// Rebuilt parallel to island1P.foundations, holding each object's FoundationControl at
			// the same index.
			foundations = new FoundationControl[island1P.foundations.Length];
			for( int i = 0;i < island1P.foundations.Length;  i ++ )
			{
				GameObject tmpFoundation = island1P.foundations[i];
				foundations[i] = tmpFoundation.GetComponent<FoundationControl>();
			}		
		}
    }

    public void UnsetIsland()
    {
        port = null;
    }


    public void OnSpawn(object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
        if (playinfo != null)
        {
            playinfo.AddLodUpdateCallback();
        }
        // Turned back on because OnDespawn turns it off and LodUpdate returns early while it is
        // false.
        enabled = true;
        // Resetting m_isHaveSendReq lets each spawn request the city building data once.
        m_isHaveSendReq = false;
        hasBuildingCreate = false;

    }

    public void OnDespawn(object sender, System.EventArgs e)
    {

        RemoveLodUpdateCallback();
        if (playinfo != null)
        {
            playinfo.RemoveLodUpdateCallback();
        }
        enabled = false;
        m_isHaveSendReq = false;
        hasBuildingCreate = false;
			// Turns off the island's teleport and city-war effects before the reference is
			// dropped.
			if(island1P)
				island1P.ShowTeleportFX(false);
			if(island1P)
				island1P.ShowCSwarFX(-1);
			island1P = null;
    }

    private void CheckShowMapBuilding()
    {
        // Sends no request for an unset playerID (0), for the current player's own city, or when
        // one was already sent this spawn.
        if (headQuater.playerID == 0 || m_isHaveSendReq || headQuater.playerID == RoleMgr.CurrentRole.playerID)
            return;
        
        MapDetailMgr.Instance.AddPlayerCityCall(headQuater.playerID, headQuater.c_pos, RefreshMapBuilding);
        m_isHaveSendReq = true;
    }

    
    private void RefreshMapBuilding(string args)
    {
        CacheCity cache = CityData.Instance.SetBuildingData(args);

        mapCityBuilding.OnBuildingChanged(cache);
        // Forces the next LodUpdate to rerun every threshold branch, including EnterView, so the
        // new buildings get their LOD state.
        isNeedUpdateOnce = true;
        hasBuildingCreate = true;
    }

    
    public override Vector4 lodCircle
    {
        get
        {
            return CalculateLODInDir();
        }
    }
 public override bool skipLODIntersect
    {
        get
        {
            if (m_headQuater && m_headQuater.battleID != 0)
            {
                return true;
            }

            return false;
        }
    }
    public Vector4 CalculateLODInDir()
    {
        // Rotates the x and z of the LOD circle by the slot direction and keeps w; e.g. (2, y, 3,
        // r) under D180 becomes (-3, 0, 2, r). Default and D90 return the circle unchanged, y
        // included.
        Vector4 _lodcircle = m_lodCircle;
        if (m_headQuater)
        {
            switch ((MapEditor.IslandSlotDir)m_headQuater.Dir)
            {
                default:
                    //不旋转
                    break;
                case MapEditor.IslandSlotDir.D90:
                    break;
                case MapEditor.IslandSlotDir.D180:
                    _lodcircle = new Vector4(-_lodcircle.z, 0.0f, _lodcircle.x, _lodcircle.w);
                    break;
                case MapEditor.IslandSlotDir.D270:
                    _lodcircle = new Vector4( _lodcircle.x, 0.0f,-_lodcircle.z, _lodcircle.w);
                    break;
                case MapEditor.IslandSlotDir.D360:
                    _lodcircle = new Vector4(_lodcircle.z, 0.0f, -_lodcircle.x, _lodcircle.w);
                    break;
            }
        }



        return _lodcircle;
    }

	protected override void OnCameraViewChanged()
	{
        if (island1P)
            island1P.isFXVisible = m_isInCameraView && m_isInLodView;
	}

    void ScaleUpdate(LodInfo newLod)
    {
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        // Clamped to 1..8 with no further mapping, unlike the tower and flag scales.
        scale = Mathf.Clamp(scale, 1.0f, 8f);
        tileObjectControl.SetScale(scale, false);
    }
	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
	{
        if (!enabled)
            return;

        // At 250 and above the shipyard is shown and the parking collider is enabled; below 250
        // both are off.
        bool isLodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_MapCityFarLod);
        if (isLodChanged)
        {
            if (shipyardPoint != null)
            {
                if (newLod.flod >= k_MapCityFarLod)
                {
                    shipyardPoint.SetActive(true);
                }
                else
                {
                    shipyardPoint.SetActive(false);
                }
            }

            if (parking != null)
            {
                BoxCollider parkBox = parking.GetComponent<BoxCollider>();
                if (parkBox != null)
                {
                    parkBox.enabled = newLod.flod >= k_MapCityFarLod;
                }
            }
        }

		// This 187 block runs before the 176 block, so when both run below 176 the danger icon
		// ends hidden.
		isLodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_CityIslandHideHeight);
		if (isLodChanged)
		{
			if (newLod.flod >= k_CityIslandHideHeight)
			{
				headQuater.HideCityDangerIcon();
				headQuater.ShowIsland();
            }
            else
            {
				headQuater.ShowCityDangerIcon();
				headQuater.HideIsland();
            }
		}
        isLodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod);
        if (isLodChanged)
        {
            // At or below 176 the danger icon hides, and from 176 to 187 it shows; at exactly 176
            // both comparisons match and the first branch wins.
            if (newLod.flod <= k_HideLod)
            {
                headQuater.HideCityDangerIcon();
            }
            else if (newLod.flod >= k_HideLod && newLod.flod <= k_CityIslandHideHeight)
            {
                headQuater.ShowCityDangerIcon();
            }

            // The seasonal expression shows from 176 up, but when the 198 block also runs it hides
            // the expression again at 198 and above, leaving it visible only between 176 and 198.
            if (headQuater != null)
            {
                if (newLod.flod >= k_HideLod)
                {
                    headQuater.ShowHallowmasExpression();
                }
                else
                {
                    headQuater.HideHallowmasExpression();
                }
            }
        }
		isLodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HidePortalHeight);
        if (isLodChanged)
        {
            if (newLod.flod >= k_HidePortalHeight)
            {
				GameUtils.TrySetAcitve(parking,true);
				GameUtils.TrySetAcitve(portal,true);
				GameUtils.TrySetAcitve(portalShadow,true);
				GameUtils.TrySetAcitve(csBattleEntry, true);
				headQuater.HideHallowmasExpression();
				// Above 198 the foundations get their city tower enabled, and below 198 it is
				// disabled; a null foundations array, when no island has been set, skips the loop.
				for(int i = 0 ; foundations != null && i < foundations.Length ; i ++ )
				{
					FoundationControl tmpFound = foundations[i];
					tmpFound.EnableCityTower();
				}
				PortalControl pc = portal != null ? portal.GetComponent<PortalControl>() : null;
				if(pc != null && pc.particleObj != null){
                    // Simulating one second before Play makes the portal particles appear already
                    // running.
                    pc.particleObj.particleSystem.Simulate(1);
		                pc.particleObj.particleSystem.Play();
					}
            }
            else
            {
				GameUtils.TrySetAcitve(parking,false);
				GameUtils.TrySetAcitve(portal,false);
				GameUtils.TrySetAcitve(portalShadow,false);
				GameUtils.TrySetAcitve(csBattleEntry, false);
                // Below 198 the expression is shown again only above 176, matching the band set in
                // the previous block.
                if(newLod.flod > k_HideLod)
				{
					headQuater.ShowHallowmasExpression();
                }
				for(int i = 0 ; foundations != null && i < foundations.Length ; i ++ )
				{
					FoundationControl tmpFound = foundations[i];
					tmpFound.DisableCityTower();
				}
			}
		}

        // mapCityBuilding is used here without a null check, so BaseObject must carry a
        // MapCityBuilding.
        bool inLodView = newLod.flod >= k_CityInLodView;
        
        if (inLodView)
        {
            if (!mapCityBuilding.isInLodView || isNeedUpdateOnce)
            {
                mapCityBuilding.EnterView();
            }
        }
        mapCityBuilding.isInLodView = inLodView;

		isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
		if (isLodChanged)
		{
			if (newLod.flod >= 220f)
			{
				headQuater.TryToSetFarIcon(false, isNeedUpdateOnce);
				headQuater.SetPlayerInfoVisible(true);
			}
			else
			{
				headQuater.TryToSetFarIcon(true, isNeedUpdateOnce);
				headQuater.SetPlayerInfoVisible(false);
			}
		}
		
        // Checked on every update above 280; CheckShowMapBuilding itself limits this to one
        // request per spawn.
        if (newLod.flod >= k_ShowMoreBuilding)
        {
			CheckShowMapBuilding();
        }

        isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_BattleEnterCity) || isNeedUpdateOnce;
        if (isLodChanged)
        {
			// From 315 up the battlefield is told the city has been entered; below 315 it is told
			// the city has not.
			if( newLod.flod >= k_BattleEnterCity )
			{
				mapBattleField.SetIsEnterCity(true);
			}
			else
			{
				mapBattleField.SetIsEnterCity(false);
			}
		}
		
		if( island1P != null )
		{
			// Applied on every update, so an index set through SetCsWarIndex shows on the next
			// LodUpdate.
			island1P.ShowCSwarFX( csWarIndex );	
		}

        ScaleUpdate(newLod);
        isNeedUpdateOnce = false;
	}
}
