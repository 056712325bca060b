/*
 * Alliance fortress icon: tints the existing logo through the owner color table instead of
 * swapping its mesh, and always places the alliance info popup. Other overrides defer to the base
 * or do nothing.
 */
using UnityEngine;

public class MiniMapIconAFortress : MiniMapBaseIcon 
{
    public override void SetIcon()
    {
        int iconIndex = MiniMapMgr.GetIconUVIndexByOwner(m_data.owner);
        SetBaseIconColor(iconIndex);
        SetAllianceInfoUI(true);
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
