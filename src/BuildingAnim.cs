using UnityEngine;

/// <summary>
/// The materials of a building's animated part: drawn over everything (m_buildingNoZTest), and
/// when the building is selected (m_buildingSelectEffect) or selected while hovered
/// (m_buildingSelectEffectHover). CityTileComponent puts them on the part's first child.
/// </summary>
public class BuildingAnim : MonoBehaviour
{
    public Material m_buildingNoZTest;
    public Material m_buildingSelectEffect;
    public Material m_buildingSelectEffectHover;
}
