/*
 * Player city icon: tints the logo and name by owner and union side, then builds the info bar. It
 * fills the bar's name, empty state, military, diplomacy, union and level entries, then refreshes
 * it. A danger marker and a player head are shown where they apply, and the head rescales with the
 * icon.
 */
using UnityEngine;

public class MiniMapIconCity : MiniMapBaseIcon 
{
    public GameObject DangerIcon;

    public override void SetIcon()
    {
        var logoColor = MiniMapMgr.GetIconColorByOwner(m_data.owner, true, m_data.unionSide);
        SetLogoColor(logoColor);

        var buildNameColor = MiniMapMgr.GetTxtColorByOwner(m_data.owner, true, m_data.unionSide);
        // InitInfoBar has to come before the SetBuild calls, which use the bar without a null
        // check.
        InitInfoBar();
        SetBuildName(buildNameColor, m_data.name);
        SetBuildStateColor(buildNameColor);
        SetBuildStateName(string.Empty);
        SetMilitaryIcon(m_data.icon);
        SetDiplomacyIcon(m_data.owner);

        CheckShowDangerIcon(m_data.owner, m_data.ZVZRelation);

        SetBuildUnionIcon(m_data.icon);

        SetMiniMapInfoBarLevelIcon(true, m_data.level);

        SetMiniMapInfoBar();
        InitPlayerHead();

        // 更新玩家头像
        if (m_data.pos == RoleMgr.CurrentRole.pos)
        {
            // InitPlayerHead has just created or kept the head for this position, so the head
            // image is filled in only for the current role's city.
            SetPlayerHead();
        }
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
        // The head scale is recomputed from the same s, after the base scale is set.
        SetPlayerHeadScale(s);
    }

    public override void SetAlpha(float a)
    {
    }

    /// <summary>
    /// The player's own city never shows danger; any other city shows it only when ZVZRelation is
    /// EnemyServer.
    /// </summary>
    private void CheckShowDangerIcon(int owner,int ZVZRelation)
    {
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            GameUtils.TrySetAcitve(DangerIcon, false);
        }
        else if (ZVZRelation == InvokeLua.Instance.GetLuaConst("SA_ZVZRelation.EnemyServer"))
        {
            GameUtils.TrySetAcitve(DangerIcon, true);
        }
        else
        {
            GameUtils.TrySetAcitve(DangerIcon, false);
        }
    }
}
