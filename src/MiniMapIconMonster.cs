/*
 * NPC monster icon: the mesh index and the level-text visibility both come from lookups on point
 * type, and NPCDepotB points are drawn at double scale.
 */
using UnityEngine;

/// <summary>
/// Npc怪物小图标
/// </summary>
public class MiniMapIconMonster : MiniMapBaseIcon
{
    /// <summary>
    /// 主动攻击怪物
    /// </summary>
    public override void SetIcon()
    {
        // Unlike the boss icon, which uses m_data.type, this derives the mesh index from
        // pointType.
        int iconIndex = MiniMapMgr.GetIconUVIndexByPointTypeType(m_data.pointType);
        bool showLv = MiniMapMgr.GetIconLevelShowByPointTypeType(m_data.pointType);
        
        SetBaseIcon(iconIndex);

        SetTxtLevel(m_data.level, showLv);
    }

    public override void SetCheckPoint(int _owner)
    {
        base.SetCheckPoint(_owner);
    }

    public override void SetText(string txt)
    {

    }

    public override void SetScale(float s)
    {
        // For example, s=0.25 becomes 0.5 for NPCDepotB and stays 0.25 otherwise.
        int off = this.m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB") ? 2 : 1;
        base.SetScale(s * off);
    }

    public override void SetAlpha(float a)
    {
    }
}
