/*
 * This minimap icon always tints its logo with the enemy-owner color from MiniMapMgr and does not
 * read this point's own owner. Its text and alpha overrides do nothing.
 */
using UnityEngine;

public class MiniMapIconNPCDepotM : MiniMapBaseIcon
{
    public override void SetIcon()
    {
        Color c = MiniMapMgr.GetIconColorByOwner(InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Enemy"), false);
        SetLogoColor(c);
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
