/*
 * Draws a minimap point icon whose sprite index and level-label visibility both come from
 * MiniMapMgr lookups keyed by m_data.pointType. SetIcon also moves the icon between the "MiniMap"
 * and "MiniMapIcon" layers according to m_data.state. OnDespawn moves it back to "MiniMapIcon" so
 * a reused instance does not keep the other layer.
 */
using UnityEngine;

public class MiniMapIconNPCDepotB : MiniMapBaseIcon
{
    static int LayerType1 = 1;
    static int LayerType2 = 2;
    /// <summary>
    /// Only a type equal to LayerType2 (2) selects "MiniMap". LayerType1 and every other value fall
    /// back to "MiniMapIcon".
    /// </summary>
    void SetLayer(int type)
    {
        gameObject.TraverseSetLayer(LayerMask.NameToLayer(type == LayerType2 ? "MiniMap" : "MiniMapIcon"));
    }

    public override void SetIcon()
    {
        int index = MiniMapMgr.GetIconUVIndexByPointTypeType(m_data.pointType);
        bool isShow = MiniMapMgr.GetIconLevelShowByPointTypeType(m_data.pointType);
        SetBaseIcon(index);
        SetTxtLevel(m_data.level, isShow);
        SetLayer(m_data.state);
    }

    public override void OnDespawn()
    {
        base.OnDespawn();
        SetLayer(LayerType1);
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
        // Doubles the scale only when pointType is the NPCDepotB constant, so s = 0.5 becomes 1.0
        // for that type. Every other type passes s through unchanged.
        int multi = m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB") ? 2 : 1; ;
        base.SetScale(s * multi);
    }

    public override void SetAlpha(float a)
    {

    }
}
