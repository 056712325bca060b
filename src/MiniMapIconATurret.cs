/*
 * Alliance turret icon: picks the logo mesh from the owner's UV index, then shows or hides the
 * alliance-building state marker. Scale and checkpoint go to the base unchanged, and text and
 * alpha are ignored.
 */
using UnityEngine;

public class MiniMapIconATurret : MiniMapBaseIcon 
{
    public override void SetIcon()
    {
        int iconIndex = MiniMapMgr.GetIconUVIndexByOwner(m_data.owner);
        SetBaseIcon(iconIndex);
        SetABuildStateIcon();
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
