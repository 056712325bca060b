/*
 * Draws a world-boss icon whose logo material is taken from m_materials by boss type.
 * CheckShowByState reports false only for the BOSS_IN_HIDE state.
 */
using UnityEngine;

public class MiniMapIconWorldBoss : MiniMapBaseIcon
{
    public Material[] m_materials;

    public override void SetIcon()
    {
        // m_data.type indexes m_materials directly from 0, so every boss type needs a material at
        // that slot.
        SetMaterial(m_materials[m_data.type]);
    }

    public bool CheckShowByState()
    {
        bool isShow = true;
        if (m_data.state == InvokeLua.Instance.GetLuaConst("SA_WorldBossState.BOSS_IN_HIDE"))
        {
            isShow = false;
        }
        return isShow;
    }


    public void SetMaterial(Material mat)
    {
        // The material is skipped when the icon has no logo.
        if (logo != null)
        { logo.GetComponent<Renderer>().sharedMaterial = mat; }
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
