/*
 * Boss icon: m_data.type is used directly as the logo mesh index, and level text is shown when the
 * point type allows it.
 */
using UnityEngine;

public class MiniMapIconAEBoss : MiniMapBaseIcon 
{
    public override void SetIcon()
    {
        int iconIndex = m_data.type;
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
        // NPCDepotB points scale double, so s=0.3 becomes 0.6; other point types keep s.
        int oof = this.m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB") ? 2 : 1;
        base.SetScale(s * oof);
    }

    public override void SetAlpha(float a)
    {

    }
}
