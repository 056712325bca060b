/*
 * Shows an alliance territory on the large map only, setting it in LOD view at or above 176 and
 * out of view below. It registers for LOD updates only while the pooled object is spawned.
 */
using UnityEngine;

public class LodMapAllianceTerritory : LodControlBase {
    public const float k_ShowMeshLevel = 176f;

    MapAllianceTerritory baseCom;

    void Awake()
    {
        // Needs a PoolObject on the same object; without one, the event subscriptions throw.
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

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        bool changed = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMeshLevel);
        if (isNeedUpdateOnce || changed)
        {
            if (newLod.flod < k_ShowMeshLevel)
            {
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }
        // Cleared after every update so a forced refresh applies once.
        isNeedUpdateOnce = false;
    }
}
