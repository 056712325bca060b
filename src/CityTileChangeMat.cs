using UnityEngine;

/// <summary>
/// Shows a city tile by its state: the tile's renderer takes the material of that state (free,
/// hold, conflict, has building: m_stateMaterials[0..3]); a useless tile is hidden.
/// </summary>
public class CityTileChangeMat : MonoBehaviour
{
    public Material[] m_stateMaterials;

    public CityTileConfig.cityTileStatus m_state = CityTileConfig.cityTileStatus.state_free;

    public void SetTileDisplay(CityTileConfig.cityTileStatus st)
    {
        m_state = st;
        Renderer tileRenderer = GetComponent<Renderer>();
        if (tileRenderer == null)
        {
            return;
        }
        int index = (int)st;
        tileRenderer.enabled = index >= 0;
        if (index >= 0 && m_stateMaterials != null && index < m_stateMaterials.Length && m_stateMaterials[index] != null)
        {
            tileRenderer.sharedMaterial = m_stateMaterials[index];
        }
    }
}
