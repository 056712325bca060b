using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The resource-level labels over the minimap's resource map: one pop per level area (the panel's
/// children), each placed on the map object Lua names and showing Lua's text.
/// </summary>
public class UIMiniMapResLevel : MonoBehaviour
{
    private List<GameObject> m_pops = new List<GameObject>();
    private int m_usedCount;

    public void InitAllLevelPop()
    {
        m_pops.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject pop = transform.GetChild(i).gameObject;
            pop.SetActive(false);
            m_pops.Add(pop);
        }
        m_usedCount = 0;
    }

    /// <summary>
    /// Pop i goes on the object named objName[i]; names beyond the pops, or naming no object, are
    /// skipped.
    /// </summary>
    public void SetLevelPopPosAndText(string[] objName, string text)
    {
        m_usedCount = 0;
        for (int i = 0; i < objName.Length && m_usedCount < m_pops.Count; i++)
        {
            GameObject target = GameObject.Find(objName[i]);
            if (target == null)
            {
                continue;
            }
            GameObject pop = m_pops[m_usedCount];
            pop.transform.position = target.transform.position;
            Text label = pop.GetComponentInChildren<Text>(true);
            if (label != null)
            {
                label.text = text;
            }
            m_usedCount++;
        }
    }

    public void SetLevelPopShow()
    {
        for (int i = 0; i < m_pops.Count; i++)
        {
            m_pops[i].SetActive(i < m_usedCount);
        }
    }

    public void SetLevelPopHide()
    {
        for (int i = 0; i < m_pops.Count; i++)
        {
            m_pops[i].SetActive(false);
        }
    }
}
