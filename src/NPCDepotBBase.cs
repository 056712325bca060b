using UnityEngine;

/// <summary>
/// The animated mesh of a large NPC depot (and of the resource monsters built on it): plays the
/// clip of an ENPCDepotBAnim (clip named after it, e.g. "idle_to_fire") and reports the clip's end
/// to the callback given with it; looping clips never end. It also places the fire effect.
/// </summary>
public class NPCDepotBBase : MonoBehaviour
{
    public delegate void AnimCallBack(NPCDepotBBase sender, ENPCDepotBAnim sta);

    public Transform m_fireParent;
    public Transform m_fire;

    private AnimCallBack m_callback;
    private ENPCDepotBAnim m_curAnim = ENPCDepotBAnim.Null;
    private string m_curClip;
    private Animation m_anims;

    void Awake()
    {
        m_anims = animation;
    }

    public ENPCDepotBAnim GetCurAnim()
    {
        return m_curAnim;
    }

    public void PlayAnim(ENPCDepotBAnim anim, AnimCallBack cb = null)
    {
        m_curAnim = anim;
        m_callback = cb;
        m_curClip = anim.ToString().ToLower();
        if (m_anims != null)
        {
            m_anims.Play(m_curClip);
        }
        else
        {
            // Without clips an animation is over at once.
            OnAnimEnd(anim);
        }
    }

    void Update()
    {
        if (m_curClip != null && m_anims != null && !m_anims.IsPlaying(m_curClip))
        {
            m_curClip = null;
            OnAnimEnd(m_curAnim);
        }
    }

    public void OnAnimEnd(ENPCDepotBAnim sta)
    {
        m_curClip = null;
        if (m_callback != null)
        {
            m_callback(this, sta);
        }
    }

    public void SetFirePosition(Vector3 pos)
    {
        if (m_fire != null)
        {
            m_fire.localPosition = pos;
        }
    }

    public void SetFireParentPosition(Vector3 pos)
    {
        if (m_fireParent != null)
        {
            m_fireParent.localPosition = pos;
        }
    }
}
