/*
 * Draws a pulsing ally-mark icon for the real-map view. Each frame the alpha moves linearly, and
 * the direction flips after every period of time seconds. SetIcon picks the logo color by key and
 * applies the manager's current change scale.
 */
using UnityEngine;

using UnityEngine.UI;
public class MiniRealMapAllyMark : MiniMapBaseIcon
{
    float m_t;
    float m_alpha;
    float time = 1;
    bool m_playAniType = true;
	// Use this for initialization
	void Awake () 
    {
        m_t = 0;
        m_alpha = 1;
        // Starting with this flag false makes the first period fade down from alpha 1.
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

        // With time = 1, alpha drops by deltaTime each frame for about a second, going from 1 to
        // about 0, then rises back. The flip happens on the first frame after m_t exceeds time, so
        // the value can overshoot slightly.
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
            // Keys missing from allyMarkColor use the color stored under key 0.
            return MiniMapMgr.allyMarkColor[0];
        }
    }

    public void SetIcon(int key)
    {
        Color c = GetIconColorByKey(key);
        SetLogoColor(c);
        SetScale(NewMiniMapMgr.Instance.changeScale);
    }

    public override void SetCheckPoint(int _owner)
    {
    }

    public override void SetText(string txt)
    {
    }

    public override void SetScale(float s)
    {
        // Applies a fixed multiplier of 270, so s = 0.01 gives a base of 2.7 by 2.7.
        s = 270 * s;
        objBase.transform.localScale = new Vector3(s,s,1);
    }
    public override void SetAlpha(float a)
    {
        // Writing to sharedMaterial changes alpha for every renderer that uses this material.
        logo.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }
}
