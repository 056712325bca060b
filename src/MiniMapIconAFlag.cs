/*
 * Alliance flag icon: decodes m_data.icon through GlobalSetting.DecLogoKey and DecLogoKeyEX and
 * tints the existing logo mesh with the resulting background color. It then updates the
 * alliance-building state marker.
 */
using UnityEngine;

public class MiniMapIconAFlag : MiniMapBaseIcon 
{
    public override void SetIcon()
    {
        int iconIndex = m_data.icon;
        SetBgColor(iconIndex);
        SetABuildStateIcon();
    }

    /// <summary>
    /// Every index starts at 1 and is overwritten by reference. The second decode takes the flag
    /// and flag color indices from the first, and only its iconColorIndex is used for the color.
    /// </summary>
    public void SetBgColor(int unionIcon)
    {
        int flagIndex = 1;
        int flagColorIndex = 1;
        int iconBGIndex = 1;
        int iconIaIndex = 1;
        int iconIbIndex = 1;
        int iconIcIndex = 1;
        int iconColorIndex = 1;

        GlobalSetting.DecLogoKey(unionIcon, ref flagIndex, ref flagColorIndex, ref iconBGIndex);
        GlobalSetting.DecLogoKeyEX(flagIndex, flagColorIndex, ref iconIaIndex, ref iconIbIndex, ref iconIcIndex,
            ref iconColorIndex);

        SetLogoColor(WorldMapMgr.GetUnionLogoBGColor(iconColorIndex));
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
