using UnityEngine;

/// <summary>
/// The scout plane of WorldMapMgr.SpyOn: a troop without route lines that flies straight to its
/// target; it is updated by itself, since it is not one of the map's marches.
/// </summary>
public class SpyPlane : Troop
{
    void Update()
    {
        m_needShowLine = 0;
        DoUpdate();
    }
}
