using UnityEngine;

/// <summary>
/// The octopus boss model: plays its clips by EOctopusAnim name and reports each clip's end to the
/// callback given with it; shows its effects by EOctopusEffect.
/// </summary>
public class OctopusBase : MonoBehaviour
{
    public delegate void AnimCallBack(OctopusBase sender, EOctopusAnim sta);

    public GameObject waveEffect;
    /// <summary>
    /// One effect object per EOctopusEffect value (Wave, Angry, Die, Attack).
    /// </summary>
    public GameObject[] effects;

    private Animation m_anim;
    private EOctopusAnim m_curAnim = EOctopusAnim.Null;
    private AnimCallBack m_callback;

    void Awake()
    {
        m_anim = GetComponent<Animation>();
    }

    public void PlayAnim(EOctopusAnim anim, AnimCallBack callback)
    {
        m_curAnim = anim;
        m_callback = callback;
        if (m_anim != null)
        {
            m_anim.Play(anim.ToString());
        }
    }

    public void PlayEffect(EOctopusEffect effect, bool isShow)
    {
        int index = (int)effect;
        if (effects != null && index < effects.Length && effects[index] != null)
        {
            effects[index].SetActive(isShow);
        }
    }

    /// <summary>
    /// A clip that has stopped playing has ended: its callback runs once (it may start the next
    /// clip).
    /// </summary>
    void Update()
    {
        if (m_curAnim == EOctopusAnim.Null)
        {
            return;
        }
        if (m_anim != null && m_anim.IsPlaying(m_curAnim.ToString()))
        {
            return;
        }
        EOctopusAnim ended = m_curAnim;
        AnimCallBack cb = m_callback;
        m_curAnim = EOctopusAnim.Null;
        m_callback = null;
        if (cb != null)
        {
            cb(this, ended);
        }
    }
}
