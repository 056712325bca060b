/*
 * Draws a minimap point icon whose sprite index and level-label visibility come from MiniMapMgr
 * lookups on m_data.pointType. SetIcon also switches the icon to the "MiniMap" layer when
 * m_data.state is 2 and to "MiniMapIcon" otherwise. OnDespawn restores "MiniMapIcon" for the next
 * use.
 */
using UnityEngine;

public class MiniMapIconPumpkinMonster : MiniMapBaseIcon
{
    static int LayerType1 = 1;
    static int LayerType2 = 2;
    /// <summary>
    /// A type of 2 selects "MiniMap"; LayerType1 and any other value select "MiniMapIcon".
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
        // The scale is doubled only when pointType equals the NPCDepotB constant, so 0.4 becomes
        // 0.8 in that case. For all other point types s passes unchanged.
        int multi = m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB") ? 2 : 1; ;
        base.SetScale(s * multi);
    }

    public override void SetAlpha(float a)
    {

    }
}
