/*
 * Holds the two renderers of an alliance-building state marker and a stored state, which is -1
 * until a value is set.
 */
using UnityEngine;


/**
 * 联盟小地图上的联盟建造物状态推图标管理
 */
public class MiniMapABuildStateIcon : MonoBehaviour 
{
    public MeshRenderer stateIconMaterial;
    public MeshRenderer stateBGMaterial;

    private int m_state = -1;
    public int state
    {
        get
        {
            return m_state;
        }
        set
        {
            m_state = value;
        }
    }
}
