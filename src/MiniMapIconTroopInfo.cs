/*
 * Draws a troop info icon that sets a state mesh's material from MiniMapMgr's state-to-index
 * table. It can also show or hide its troop icon object.
 */
using UnityEngine;

public class MiniMapIconTroopInfo : MiniMapBaseIcon
{
    public MeshRenderer m_meshState;
    public GameObject m_troopIcon;

    public int GetResStateIcon(int state)
    { if (MiniMapMgr.stateList.ContainsKey(state))
        { return MiniMapMgr.stateList[state];}
        // States missing from MiniMapMgr.stateList fall back to index 2 of troopStateMaterials.
        return 2; }

    public void SetResStateIcon(int state)
    {
        int index = GetResStateIcon(state);
        m_meshState.GetComponent<Renderer>().sharedMaterial = Singleton<MiniMapMgr>.Instance.troopStateMaterials[index];
    }

    public void InitTroopIcon()
    {
    }

    public void SetTroopIconShow(bool show)
    {
        // Does nothing when no troop icon object is assigned.
        if (m_troopIcon != null)
        {
            m_troopIcon.SetActive(show);
        }
    }
}
