/*
 * Drives every RectZone under this object, including inactive ones, which are collected in Awake.
 * Create pushes this controller's scale into each zone and rebuilds it. ResetEdgeSize passes an
 * edge factor to each zone, but only when the factor differs from the last one applied.
 */
using UnityEngine;

public class RectZoneCtl : MonoBehaviour
{
    public Vector2 scale;

    private RectZone[] m_zones;
    private float egdeSize=-1;

    private void Awake()
    {
        m_zones = GetComponentsInChildren<RectZone>(true);    
    }

    public void Create()
    {
        for (int i = 0, icnt = m_zones.Length; i < icnt; ++i)
        {
            RectZone zone = m_zones[i];
            zone.scale = scale;
            zone.Create();
        }
    }

    public void ResetEdgeSize(float scale)
    {
        // The cache starts at -1, so the first call with any other factor is applied and repeated
        // calls with the same factor do nothing.
        if (egdeSize != scale)
        {
            egdeSize = scale;
            for (int i = 0, icnt = m_zones.Length; i < icnt; ++i)
            {
                RectZone zone = m_zones[i];
                zone.SetEdgeSize(scale);
                zone.ResetEdgeSize();
            }
        }
        
    }
}
