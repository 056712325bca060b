/*
 * Lod handler that only clears m_firstLodUpdate on its first LodUpdate made while in camera view.
 */
using UnityEngine;

public class LodPetTrade : LodControlBase
{
    public const float k_CityBuildingOneHeight = 24.0f;

    public const float k_CityInLodView = 200.0f;
    public const float k_CityBuildingHideLod = 190.0f;

    private TileObjectControl m_tileObjectControl;

    private bool m_firstLodUpdate = true;
    void OnFirstLodUpdate()
    {
        if (m_firstLodUpdate)
        {
            m_firstLodUpdate = false;
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        // Calls made outside camera view leave m_firstLodUpdate set.
        if (!m_isInCameraView)
            return;
        OnFirstLodUpdate();
    }
}
