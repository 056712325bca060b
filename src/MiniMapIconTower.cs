/*
 * Draws a tower icon whose logo material is chosen by an icon type stored earlier through
 * SetIconType. The logo is then colored by owner, and the alliance info UI is shown.
 */
using UnityEngine;

public class MiniMapIconTower : MiniMapBaseIcon
{
    /// <summary>
    /// This field defaults to 0, so calling SetIcon before SetIconType uses towerMaterials[0].
    /// </summary>
    int m_iconType;

    public override void SetIcon()
    {
        SetIconByType();
        int flagIndex = MiniMapMgr.GetIconUVIndexByOwner(m_data.owner);
        SetBaseIconColor(flagIndex);
        SetAllianceInfoUI(true);
    }

    public void SetIconType(int iconType)
    {
        m_iconType = iconType;
    }

    public void SetIconByType()
    {
        logo.GetComponent<Renderer>().sharedMaterial = Singleton<MiniMapMgr>.Instance.towerMaterials[m_iconType];
    }

    public override void SetCheckPoint(int _owner)
    {
        base.SetCheckPoint(owner);
    }

    public override void SetScale(float s)
    {
        base.SetScale(s);
    }

    public override void SetAlpha(float a)
    {

    }
}
