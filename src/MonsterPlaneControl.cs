using UnityEngine;

/// <summary>
/// A group of monster planes flying together (map march or bomber run). Each plane is a sprite
/// that shows the side matching its heading.
/// </summary>
public class MonsterPlaneControl : MonoBehaviour
{
    public GameObject[] m_planes;

    /// <summary>
    /// Sets each plane's sprite and rotation from the group's current heading.
    /// </summary>
    public void UpdatePlanesAngle()
    {
        if (m_planes == null)
        {
            return;
        }
        float angleY = transform.rotation.eulerAngles.y;
        for (int i = 0; i < m_planes.Length; i++)
        {
            if (m_planes[i] == null)
            {
                continue;
            }
            P_MapMonsterChangeMat changeMat = m_planes[i].GetComponent<P_MapMonsterChangeMat>();
            if (changeMat != null)
            {
                changeMat.SetMatAndLocalRotByAngle(angleY, true);
            }
        }
    }
}
