/*
 * Marks a map fortress in LOD view only between 140 and 176 inclusive. Both bounds are checked on
 * a reported change at either one or on a forced refresh, and updates are registered only while
 * the object is spawned from the pool.
 */
using UnityEngine;

public class LodMapFortress : LodControlBase {
    public const float k_FortressHideMinimapLod = 176f;
    public const float k_FortressHideTowerLod = 140f;

    void Awake()
    {
        PoolObject poolObj = GetComponent<PoolObject>();
        poolObj.Spawned += OnSpawn;
        poolObj.Despawned += OnDespawn;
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
        bool changed = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_FortressHideMinimapLod);
        bool changed1 = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_FortressHideTowerLod);
        if (isNeedUpdateOnce || changed || changed1)
        {
            // Example: flod 150 is in view; 180 is above the minimap bound and 130 is below the
            // tower bound, so both are out of view.
            if (newLod.flod > k_FortressHideMinimapLod || newLod.flod < k_FortressHideTowerLod)
            {
                m_isInLodView = false;
            }
            else
            {
                m_isInLodView = true;
            }
        }
        isNeedUpdateOnce = false;
    }
}
