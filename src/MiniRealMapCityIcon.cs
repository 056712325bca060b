/*
 * Draws a city icon for the real-map view. It picks a base sprite from the owner relation in
 * data.subType and colors the linked MiniMapIconCity logo by owner and alliance side. It then
 * rescales to the manager's change scale.
 */
using UnityEngine;
using XLuaStruct;

public class MiniRealMapCityIcon : MiniMapBaseIcon
{
    public MiniMapIconCity m_mapIcon;

    public void SetIcon(MiniMapIcon data)
    {
        int state = data.subType;
        // Index 3 is the default for non-friendly owners. A friendly owner gives 4, or 5 when the
        // alliance war map is active and the city is in the red camp.
        int iconIndex = 3;
        if (state == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))
        {
            iconIndex = 4;
            if (WorldMapMgr.getInstance().CheckIsAllianceCSWarMap())
            {
                if (data.unionSide == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarCamp.Red"))
                {
                    iconIndex = 5;
                }
            }
        }
        SetBaseIcon(iconIndex);

        Color c = MiniMapMgr.GetIconColorByOwner(state,true,data.unionSide);
        m_mapIcon.SetLogoColor(c);
        SetScale(NewMiniMapMgr.Instance.changeScale);
    }

    public override void SetCheckPoint(int _owner)
    {
    }

    public override void SetText(string txt)
    {
    }

    public override void SetScale(float s)
    {
        // Applies a fixed multiplier of 160, so s = 0.01 gives a base of 1.6 by 1.6.
        s = 160 * s;
        objBase.transform.localScale = new Vector3(s, s, 1);
    }

    public override void SetAlpha(float a)
    {
    }
}
