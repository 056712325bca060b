/*
 * Shows a city tile's building base only above m_hide_base_flod. For buildings whose names lack
 * both the npc and the tower postfix, it also sets lod view only above 176. While isInTransfer is
 * set, it scales the whole object by the height-24 distance scale, clamped to [1, 8].
 */
using UnityEngine;

public class LodHeadQuarter : LodControlBase 
{
	public float m_hide_base_flod = 196f;

	public const float k_HideLod = 176f;
	public const float k_CityBuildingOneHeight = 24f;
	
	public bool isInTransfer = false;  //判断是否进入传送状态
	
    Transform _cachedTrans;

    public Transform cachedTrans
    {
        get
        {
            if (_cachedTrans == null)
            {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }

    CityTileComponent _tile = null;

    public CityTileComponent tile
    {
        get
        {
            if (_tile == null)
            {
                _tile = GetComponent<CityTileComponent>();
            }
            return _tile;
        }
    }

    void Awake()
    {
        PoolObject poolObj = GetComponent<PoolObject>();
        poolObj.Spawned += OnSpawn;
        poolObj.Despawned += OnDespawn;
    }
    
    public void OnSpawn(System.Object sender, System.EventArgs e)
    {
        // A reused pooled tile starts outside transfer, so ScaleUpdate does nothing until
        // isInTransfer is set again.
        this.isInTransfer = false;
        AddLodUpdateCallback();
    }
    
    public void OnDespawn(System.Object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
    }
    
    void ScaleUpdate(LodInfo newLod)
    {
        if (!isInTransfer)
        {
            return;
        }
        
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        scale = Mathf.Clamp(scale, 1f, 8f);
        transform.localScale = new Vector3(scale, scale, scale);
    }
    
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        bool needUpdateBuildingBase = CameraUtils.Instance.IsLodChanged(oldLod, newLod, m_hide_base_flod);
        bool needUpdateBuilding = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod);
        // isNeedUpdateOnce is not cleared in this class; clearing is left to the base callback's
        // in-view path.
        if (needUpdateBuildingBase || isNeedUpdateOnce)
        {
            GameObject baseObj = tile.m_buildingBase;
			if (baseObj)
			{
				// The boundary hides: with the default of 196, flod 196 hides the base and 197
				// shows it.
				if (newLod.flod <= m_hide_base_flod)
				{
					baseObj.SetActive(false);
				}
				else
				{
					baseObj.SetActive(true);
				}
			}
        }
        
        //伪忍法， 建筑和资源点存在继承关系。
        if (!cachedTrans.name.Contains(MapCityBuilding.s_npc_building_postfix) && !cachedTrans.name.Contains(MapCityBuilding.s_tower_building_postfix))  
        {
            // Only tiles whose names lack both postfixes reach here; npc and tower buildings keep
            // their m_isInLodView as it is.
            if (needUpdateBuilding || isNeedUpdateOnce)
            {
                if (newLod.flod <= k_HideLod)
                {
                    m_isInLodView = false;
                }
                else
                {
                    m_isInLodView = true;
                }
            }

        }

        ScaleUpdate(newLod);
    }
}
