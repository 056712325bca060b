using UnityEngine;

public class MiniMapIconThanksGivingMonster : MiniMapBaseIcon
{
    static int LayerType1 = 1;
    static int LayerType2 = 2;
    void SetLayer(int type)
    {
        // State 2 selects the "MiniMap" layer, any other state "MiniMapIcon"; OnDespawn puts it
        // back on "MiniMapIcon".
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
        // Only the ThanksGivingMonster point type is drawn at double scale, e.g. 0.3 becomes 0.6.
        int multi = m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.ThanksGivingMonster") ? 2 : 1; ;
        base.SetScale(s * multi);
    }

    public override void SetAlpha(float a)
    {

    }
}
