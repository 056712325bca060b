/*
 * Chooses a base icon sprite for a resource-asset point by mapping the asset type in m_data.type
 * onto a fixed index. The remaining setters either forward to the base icon or are empty.
 */
using UnityEngine;

public class MiniMapIconOtherElement : MiniMapBaseIcon
{
    public override void SetIcon()
    {
        int assetType = m_data.type;
        // Index 4 is the default for a zero type and for any asset not matched below. The mapping
        // is Cash 0, Oil 1, Steel 2 and Energy 3, so an Oil asset gets index 1.
        int type = 4;
        if (assetType != 0)
        {
            if (assetType == InvokeLua.Instance.GetLuaConst("SA_Asset.Cash"))
            {
                type = 0;
            }
            else if (assetType == InvokeLua.Instance.GetLuaConst("SA_Asset.Oil"))
            {
                type = 1;
            }
            else if (assetType == InvokeLua.Instance.GetLuaConst("SA_Asset.Energy"))
            {
                type = 3;
            }
            else if (assetType == InvokeLua.Instance.GetLuaConst("SA_Asset.Steel"))
            {
                type = 2;
            }
        }

        SetBaseIcon(type);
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
