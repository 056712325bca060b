/*
 * Draws a minimap point icon whose sprite and level-label visibility come from MiniMapMgr lookups
 * on m_data.pointType. SetIcon also places the icon on the "MiniMap" layer when m_data.state is 2
 * and on "MiniMapIcon" otherwise, and OnDespawn restores "MiniMapIcon" for reuse. SetScale can
 * double the size for one point type.
 */
using UnityEngine;

public class MiniMapIconResMonster : MiniMapBaseIcon
{
    static int LayerType1 = 1;
    static int LayerType2 = 2;
    /// <summary>
    /// Only type 2 maps to "MiniMap"; all other values, including LayerType1, map to "MiniMapIcon".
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
        int multi = m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB") ? 2 : 1; ;
        // This check runs after the NPCDepotB check, so ThanksGivingMonster always ends at a
        // multiplier of 1. For example, s = 0.3 stays 0.3 for that type, becomes 0.6 for
        // NPCDepotB, and stays 0.3 for any other type.
        multi = m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.ThanksGivingMonster") ? 1 : multi; ;
        base.SetScale(s * multi);
    }

    public override void SetAlpha(float a)
    {

    }
}
