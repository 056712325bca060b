/*
 * Draws a resource-point minimap icon whose sprite comes from the resource type and whose level
 * label is always shown.
 */
using UnityEngine;

public class MiniMapIconRes : MiniMapBaseIcon
{
    public override void SetIcon()
    {
        int iconIndex = MiniMapMgr.GetIconUVIndexByResType(m_data.type);
        SetBaseIcon(iconIndex);

        int ownerIndex = MiniMapMgr.GetIconUVIndexByOwner(m_data.owner);
        // The owner flag is hidden for unoccupied points and for the Mine owner. Every other owner
        // shows it, using the sprite index from GetIconUVIndexByOwner.
        bool isShowFlag = m_data.owner != InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Unoccupied") && m_data.owner != InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine");
        SetTxtLevel(m_data.level, true);
        SetResStateIcon(isShowFlag, ownerIndex);
    }

    public override void SetCheckPoint(int _owner)
    {
        base.SetCheckPoint(owner);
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
