/*
 * Icon for cross-server war NPC points. The logo mesh index is m_data.type minus 3, tinted by a
 * war-side color, and the alliance popup is always added. A resource marker is considered only for
 * an air-drop station whose state is not 1. Scale is multiplied by a per-type factor before the
 * base applies it.
 */
using UnityEngine;

public class MiniMapIconACSWar : MiniMapBaseIcon 
{
    public override void SetIcon()
    {
        // For example, type 3 gives mesh index 0. Types below 3 give a negative index, which hides
        // the logo.
        int iconIndex = m_data.type - 3;
        Color c = Singleton<MiniMapMgr>.Instance.GetACSWarIconColor(m_data.owner);
        SetBaseIcon(iconIndex,c);
        SetAllianceInfoUI(true);

        bool haveRes = m_data.state == 1;
        if (m_data.type != InvokeLua.Instance.GetLuaConst("SA_ActNpcType.ANPC_AIR_DROP_STATION") || haveRes)
        {
            // 不是空投联盟飞机点或者已采集资源，不需要显示矿点状态
            SetResStateIcon(false, 0);
        }
        else
        {
            // haveRes is false in this branch, so -1 is passed as the second argument.
            int uvIndex = MiniMapMgr.GetResIconUVIndexByACSWarSide(m_data.owner, haveRes ? InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine") : -1);
            // An unoccupied point passes show=false, so the marker stays hidden.
            bool showAlpha = m_data.owner != InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarCamp.Unoccupied");
            SetResStateIcon(showAlpha, uvIndex);
        }
    }
    
    public override void SetCheckPoint(int _owner)
    {
        base.SetCheckPoint(_owner);
    }

    public override void SetText(string txt)
    {

    }

    public float GetScaleOff()
    {
        // Relics scale by 3, air-drop stations by 1 and other types by 2; for example, s=0.4 on a
        // relic becomes 1.2.
        float scaleOff = 2;
        if (m_data.type == InvokeLua.Instance.GetLuaConst("SA_ActNpcType.ANPC_ATLANTIS_RELIC"))
        {
            scaleOff = 3;
        }
        else if (m_data.type == InvokeLua.Instance.GetLuaConst("SA_ActNpcType.ANPC_AIR_DROP_STATION"))
        {
            scaleOff = 1;
        }
        return scaleOff;
    }

    public override void SetScale(float s)
    {
        s *= GetScaleOff();
        base.SetScale(s);
    }

    public override void SetAlpha(float a)
    {
        
    }
}
