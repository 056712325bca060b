/*
 * Awake fills in the LOD component and the flag renderer when they are not assigned, taking the
 * first renderer on this object or its children; SetFlag then swaps that renderer's texture.
 */
using UnityEngine;

/// <summary>
/// The national flag standing beside a city: SetFlag picks its picture from m_flagTextures.
/// </summary>
public class CityFlag : MonoBehaviour
{
    public LodCityFlag lodCityFlag;
    public Renderer m_flagRenderer;
    public Texture2D[] m_flagTextures = new Texture2D[0];
    public int flagIndex = -1;

    void Awake()
    {
        if (lodCityFlag == null)
        {
            lodCityFlag = GetComponent<LodCityFlag>();
        }
        if (m_flagRenderer == null)
        {
            m_flagRenderer = GetComponentInChildren<Renderer>();
        }
    }

    public void SetFlag(int index)
    {
        flagIndex = index;
        // An index outside m_flagTextures, including the default -1, is still stored in flagIndex
        // but leaves the current texture unchanged.
        if (m_flagRenderer != null && index >= 0 && index < m_flagTextures.Length)
        {
            m_flagRenderer.material.mainTexture = m_flagTextures[index];
        }
    }
}
