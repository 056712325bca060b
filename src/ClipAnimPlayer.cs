using UnityEngine;

/// <summary>
/// Plays the animation clip of a state enum (the clip is named after the value in lower case, e.g.
/// "idle_to_fire") and reports its end to the callback given with it. The end comes from the
/// clip's animation event (OnAnimEnd) or, failing that, when the clip has stopped playing; a
/// model without clips ends at once.
/// </summary>
public abstract class ClipAnimPlayer<TSender, TAnim> : MonoBehaviour where TSender : ClipAnimPlayer<TSender, TAnim>
{
    public delegate void AnimCallBack(TSender sender, TAnim sta);

    private AnimCallBack m_callback;
    private TAnim m_curAnim;
    private string m_curClip;
    private Animation m_anims;

    protected Animation anims
    {
        get
        {
            if (m_anims == null)
            {
                m_anims = GetComponentInChildren<Animation>();
            }
            return m_anims;
        }
    }

    public TAnim GetCurAnim()
    {
        return m_curAnim;
    }

    public void PlayAnim(TAnim anim, AnimCallBack cb = null)
    {
        m_curAnim = anim;
        m_callback = cb;
        m_curClip = anim.ToString().ToLower();
        if (anims != null && anims[m_curClip] != null)
        {
            anims.Play(m_curClip);
        }
        else
        {
            OnAnimEnd(anim);
        }
    }

    protected virtual void Update()
    {
        if (m_curClip != null && anims != null && !anims.IsPlaying(m_curClip))
        {
            OnAnimEnd(m_curAnim);
        }
    }

    public void OnAnimEnd(TAnim sta)
    {
        m_curClip = null;
        if (m_callback != null)
        {
            m_callback((TSender)this, sta);
        }
    }
}
