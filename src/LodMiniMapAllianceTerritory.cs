/*
 * Shows an alliance territory on the minimap only, setting it in LOD view at or below 176 and out
 * of view above. Its mesh UVs are refreshed on every update while it is spawned from the pool.
 */
using UnityEngine;

public class LodMiniMapAllianceTerritory : LodControlBase {
    public const float k_ShowMeshLevel = 176f;

    MapAllianceTerritory baseCom;

    void Awake()
    {
        PoolObject poolObj = GetComponent<PoolObject>();
        baseCom = GetComponent<MapAllianceTerritory>();
        poolObj.Spawned += OnSpawn;
        poolObj.Despawned += OnDespawn;
    }

    public override bool m_needIgnoreInCameraView
    {
        get
        {
            return true;
        }
    }

    public void OnSpawn(object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
    }

    public override void LodUpdate( LodInfo oldLod, LodInfo newLod )
    {
        var changed = CameraUtils.Instance.IsLodChanged( oldLod, newLod, k_ShowMeshLevel );
        if (isNeedUpdateOnce || changed)  
        {
            // Exactly 176 counts as in view here, as it does for LodMapAllianceTerritory, so both
            // territory forms are shown at that level.
            if(newLod.flod > k_ShowMeshLevel)
            {                
                SetInLodView(false);
            }
            else
            {                
                SetInLodView(true);
            }            
        }

        // Runs on every update, not only on crossings, and is passed newLod first and oldLod
        // second.
        baseCom.SetAllMeshUV(newLod, oldLod, false);

        isNeedUpdateOnce = false;
    }
}
