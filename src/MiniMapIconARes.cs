/*
 * Resource point icon: the logo mesh follows the resource type, and the level text is always
 * allowed. The occupation marker is hidden for unoccupied points.
 */
using UnityEngine;

public class MiniMapIconARes : MiniMapBaseIcon 
{
    // 资源点
    public override void SetIcon()
    {
        int iconIndex = MiniMapMgr.GetIconUVIndexByResType(m_data.type);
        SetBaseIcon(iconIndex);
        int uvIndex = MiniMapMgr.GetIconUVIndexByOwner(m_data.owner);
        bool showAlpha = m_data.owner != InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Unoccupied");
        SetTxtLevel(m_data.level, true);
        // uvIndex from GetIconUVIndexByOwner is the index into resStateMaterials, so it must be in
        // range when the marker is shown.
        SetResStateIcon(showAlpha, uvIndex);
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
        base.SetScale(s);
    }

    public override void SetAlpha(float a)
    {
    }
}
