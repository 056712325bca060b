/*
 * Draws a pulsing hoard icon for the real-map view whose alpha fades down and up linearly,
 * flipping direction after every period of time seconds. SetIcon only sets the logo color, chosen
 * by key from allyMarkColor.
 */
using UnityEngine;

using UnityEngine.UI;
public class MiniRealMapHydraHoard : MiniMapBaseIcon
{
    private float m_t;
    private float m_alpha;
    private float time = 1;
    private bool m_playAniType = true;
    // Use this for initialization
    void Awake()
    {
        m_t = 0;
        m_alpha = 1;
        // Starting with this flag false means alpha first falls from 1 toward 0.
        m_playAniType = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_t > time)
        {
            m_t = 0;
            m_playAniType = !m_playAniType;
        }

        // With time = 1, each frame changes alpha by deltaTime, so one full fade takes about a
        // second. The flip waits until m_t exceeds time.
        float t = Time.deltaTime / time;
        m_alpha += m_playAniType ? t : -t;
        m_t += Time.deltaTime;
        SetAlpha(m_alpha);
    }

    public Color GetIconColorByKey(int key)
    {
        if (MiniMapMgr.allyMarkColor.ContainsKey(key))
        {
            return MiniMapMgr.allyMarkColor[key];
        }
        else
        {
            // Keys that are not found use the color under key 0.
            return MiniMapMgr.allyMarkColor[0];
        }
    }

    public void SetIcon(int key)
    {
        Color c = GetIconColorByKey(key);
        SetLogoColor(c);
    }

    public override void SetCheckPoint(int _owner)
    {
    }

    public override void SetText(string txt)
    {
    }

    /// <summary>
    /// This override is empty, so the icon keeps whatever scale it already has.
    /// </summary>
    public override void SetScale(float s)
    {

    }
    public override void SetAlpha(float a)
    {
        // Alpha is set on the shared material, so every renderer using that material pulses
        // together.
        logo.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }
}
