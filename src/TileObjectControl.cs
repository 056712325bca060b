using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the buildings of a city (or another group of map objects) and scales each of them in
/// place with the camera height, from the scale each had when collected.
/// </summary>
public class TileObjectControl : MonoBehaviour
{
    private List<Transform> m_children = new List<Transform>();
    private List<Vector3> m_baseScales = new List<Vector3>();
    private List<Vector3> m_basePositions = new List<Vector3>();
    private float m_scale = 1f;
    private int m_skinIndex = 0;

    /// <summary>
    /// Takes the current children and their scales as the base of later scaling.
    /// </summary>
    public void CollectChild()
    {
        m_children.Clear();
        m_baseScales.Clear();
        m_basePositions.Clear();
        foreach (Transform child in transform)
        {
            m_children.Add(child);
            m_baseScales.Add(child.localScale);
            m_basePositions.Add(child.localPosition);
        }
    }

    /// <summary>
    /// Keeps the children's current positions as their base (after the city was rebuilt).
    /// </summary>
    public void SavePos()
    {
        for (int i = 0; i < m_children.Count; i++)
        {
            if (m_children[i] != null)
            {
                m_basePositions[i] = m_children[i].localPosition;
            }
        }
    }

    public void SetScale(float scale, bool force)
    {
        if (!force && Mathf.Approximately(scale, m_scale))
        {
            return;
        }
        m_scale = scale;
        ApplyScale();
    }

    /// <summary>
    /// Gives the newly collected children the current scale.
    /// </summary>
    public void ResetScale()
    {
        ApplyScale();
    }

    private void ApplyScale()
    {
        for (int i = 0; i < m_children.Count; i++)
        {
            Transform child = m_children[i];
            if (child != null)
            {
                child.localScale = m_baseScales[i] * m_scale;
                child.localPosition = m_basePositions[i];
            }
        }
    }

    /// <summary>
    /// The city's skin goes to every building under this node.
    /// </summary>
    public void HandleSetCityBuildSkinIndex(int skinIndex)
    {
        m_skinIndex = skinIndex;
        CityTileComponent[] buildings = GetComponentsInChildren<CityTileComponent>();
        for (int i = 0; i < buildings.Length; i++)
        {
            if (buildings[i].m_skinIndex != skinIndex)
            {
                buildings[i].m_skinIndex = skinIndex;
                buildings[i].SetUVAnim();
            }
        }
    }
}
