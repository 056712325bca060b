/*
 * This relic-NPC minimap icon only sets its level label, always visible. Its sprite, color, text
 * and alpha are left untouched by these overrides.
 */
using UnityEngine;

public class MiniMapIconRelicNPC : MiniMapBaseIcon
{
    public override void SetIcon()
    {
        SetTxtLevel(m_data.level, true);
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
