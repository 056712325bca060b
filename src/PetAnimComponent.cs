using UnityEngine;

/// <summary>
/// Plays a pet's animations. The pet's PetBase pairs each state name (animsName) with the clip's
/// asset name in the pet's bundle (clipNames); a clip missing from the Animation is loaded from
/// the bundle "Pet_id" and added under its state name, as PetHighBase does.
/// </summary>
public class PetAnimComponent : MonoBehaviour
{
    private Animation m_anim;
    private PetBase m_petBase;

    public Animation self_animation
    {
        get
        {
            if (null == m_anim)
            {
                m_petBase = GetComponent<PetBase>();
                if (m_petBase != null && m_petBase.animDic == null)
                {
                    m_petBase.GenAnimationName();
                }
                m_anim = GetComponent<Animation>();
                if (null == m_anim)
                {
                    m_anim = gameObject.AddComponent<Animation>();
                }
            }
            return m_anim;
        }
    }

    /// <summary>
    /// The state name each EPetAnim plays.
    /// </summary>
    public static string GetAnimName(EPetAnim anim)
    {
        switch (anim)
        {
            case EPetAnim.Idle: return "idle";
            case EPetAnim.Move: return "movef";
            case EPetAnim.Rotate: return "rotate";
            case EPetAnim.RotateLarge: return "rotatef";
            case EPetAnim.Hungry: return "hungry";
            case EPetAnim.MoveOut: return "moveout";
            case EPetAnim.MoveIn: return "movein";
            case EPetAnim.MoveSlow: return "moveslow";
            case EPetAnim.TakeOff: return "fly_begin";
            case EPetAnim.Fly: return "fly";
            case EPetAnim.Land: return "fly_end";
            case EPetAnim.Glide: return "glide";
            case EPetAnim.FlyToGlide: return "fly_to_glide";
            case EPetAnim.GlideToFly: return "glide_to_fly";
            default: return null;
        }
    }

    /// <summary>
    /// The clip of a state name, from the Animation or else loaded from the pet's bundle; null
    /// when the pet has no such state.
    /// </summary>
    public AnimationClip GetClip(string animName)
    {
        AnimationClip clip = self_animation.GetClip(animName);
        if (clip == null && m_petBase != null && m_petBase.animDic != null)
        {
            string clipName;
            if (!m_petBase.animDic.TryGetValue(animName, out clipName))
            {
                return null;
            }
            clip = BundleManager.Instance.GetObject(m_petBase.prefabName, clipName, true) as AnimationClip;
            if (clip)
            {
                self_animation.AddClip(clip, animName);
            }
        }
        return clip;
    }

    private string m_waitEndAnim;
    private System.Action m_onAnimEnd;

    /// <summary>
    /// Plays the state's clip from its start; a state the pet lacks leaves the current one playing.
    /// onAnimEnd, if given, runs once the clip has stopped playing.
    /// </summary>
    public void PlayAnim(EPetAnim anim, System.Action onAnimEnd = null)
    {
        string animName = GetAnimName(anim);
        m_waitEndAnim = null;
        m_onAnimEnd = null;
        if (animName == null)
        {
            return;
        }
        if (GetClip(animName) != null)
        {
            TogglePlayOrCrossFade(animName);
            if (onAnimEnd != null)
            {
                m_waitEndAnim = animName;
                m_onAnimEnd = onAnimEnd;
            }
        }
    }

    void Update()
    {
        if (m_onAnimEnd != null && !self_animation.IsPlaying(m_waitEndAnim))
        {
            System.Action onAnimEnd = m_onAnimEnd;
            m_onAnimEnd = null;
            m_waitEndAnim = null;
            onAnimEnd();
        }
    }

    /// <summary>
    /// Plays the named clip at once, or cross-fades into it over fadeLength (queued as queueMode
    /// says).
    /// </summary>
    public void TogglePlayOrCrossFade(string animName, bool isCrossFade = false, float fadeLength = 0.3f, QueueMode queueMode = QueueMode.PlayNow)
    {
        Animation animation = self_animation;
        if (!isCrossFade)
        {
            animation.Stop();
            animation.Play(animName);
        }
        else if (queueMode == QueueMode.PlayNow)
        {
            animation.CrossFade(animName, fadeLength);
        }
        else
        {
            animation.CrossFadeQueued(animName, fadeLength, queueMode);
        }
    }

    /// <summary>
    /// The name of the clip playing now, or null.
    /// </summary>
    public string GetCurrentAnimationName()
    {
        Animation animation = self_animation;
        foreach (AnimationState state in animation)
        {
            if (animation.IsPlaying(state.name))
            {
                return state.name;
            }
        }
        return null;
    }
}
