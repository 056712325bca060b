/*
 * Drives the animation and particle effects of a relic NPC. On Awake it creates the effect objects
 * and leaves them inactive. PlayAnim picks the clip for each animation state and turns effects on
 * or off through PlayEffect. It also stores a callback, which OnAnimEnd later invokes. Other
 * methods pause or resume the current clip, and set the facing and the material for one of four
 * variants.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelicNPCBase : MonoBehaviour
{
    /*---------------Anim----------------*/
    public delegate void AnimCallBack(RelicNPCBase sender, ERelicNPCAnim anim);

    /// <summary>
    /// Holds only the callback from the latest PlayAnim call. A later call replaces it, even with
    /// null.
    /// </summary>
    AnimCallBack callback;

    /*---------------master component----------------*/
    Animation m_anims;
    MapBattleBoatUVAnim m_uvAnim;

    //特效对象
    GameObject waveEffect;
    GameObject angryEffect;
    GameObject dieEffect;
    GameObject attackEffect;
    /// <summary>
    /// Four glow effects, one attached to each entry in m_balls. PlayEffect with BallLight turns
    /// all four on or off together.
    /// </summary>
    GameObject[] guangqiuEffects;
    GameObject deadBoomEffect;
    /// <summary>
    /// Needs at least four entries, because InitEffect attaches a glow effect to each of indices 0
    /// to 3.
    /// </summary>
    public GameObject[] m_balls;
    public GameObject waveEffect_prefab;
    public GameObject angryEffect_prefab;
    public GameObject dieEffect_prefab;
    public GameObject attackEffect_prefab;
    public GameObject guangqiuEffect_prefab;
    public GameObject deadBoomEffect_prefab;
    public MeshRenderer[] m_allMesh;
    bool isBigRelicNPC = true;

    void Awake()
    {
        // The Animation component must be cached before any PlayAnim or speed call, because those
        // methods use m_anims.
        m_anims = animation;
        InitEffect();

        InitScale();
    }
    void InitScale()
    {
    }
    void InitEffect()
    {
        // The death explosion effect is placed under this new child object named "Effect", so it
        // moves with the NPC.
        GameObject eObj = new GameObject();
        eObj.name = "Effect";
        eObj.transform.parent = transform;

        guangqiuEffects = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject effectObj = Instantiate(guangqiuEffect_prefab) as GameObject;
            // Each effect starts inactive and stopped. PlayEffect only starts effects that are
            // inactive, so the first request always starts playback from the beginning.
            effectObj.SetActive(false);
            effectObj.particleSystem.Stop();
            effectObj.transform.parent = m_balls[i].transform;
            effectObj.transform.localPosition = Vector3.zero;
            guangqiuEffects[i] = effectObj;
        }

        deadBoomEffect = Instantiate(deadBoomEffect_prefab) as GameObject;
        deadBoomEffect.SetActive(false);
        deadBoomEffect.particleSystem.Stop();
        deadBoomEffect.transform.parent = eObj.transform;
    }

    ERelicNPCAnim nowAnim;
    ERelicNPCState curState;

    //获取当前Anim
    public ERelicNPCAnim GetCurAnim()
    {
        return nowAnim;
    }

    public ERelicNPCState GetCurState()
    {
        return curState;
    }


    //各种anim播放对应的特效
    public void PlayAnim(ERelicNPCAnim anim, AnimCallBack cb = null)
    {
        // Records the state before playing it, so GetCurAnim reports the new state even for Death,
        // which plays no clip.
        nowAnim = anim;

        string animClipName = null;

        // The shadow is hidden for Dead and Death. For Death, GameUtils.TrySetAcitve is also
        // called with false on this object.
        SetShadowShow(anim != ERelicNPCAnim.Dead&&anim!=ERelicNPCAnim.Death);
        GameUtils.TrySetAcitve(gameObject, anim != ERelicNPCAnim.Death);
        // Each state turns off the death explosion, except Dead, which turns it on. Each state
        // also turns the ball glow on, except Death, which turns both effects off.
        switch (anim)
        {
            case ERelicNPCAnim.Sleeping:
                m_anims.Play("relic_npc_sleeping");
                animClipName = "relic_npc_sleeping";
                PlayEffect(ERelicNPCEffect.DeadBoom, false);
                break;
            case ERelicNPCAnim.Sleeping_to_awake:
                m_anims.Play("relic_npc_awake");
                animClipName = "relic_npc_awake";
                PlayEffect(ERelicNPCEffect.DeadBoom, false);
                PlayEffect(ERelicNPCEffect.BallLight, true);
                break;
            case ERelicNPCAnim.Awake_idle:
                m_anims.Play("relic_npc_awake_idle");
                animClipName = "relic_npc_awake_idle";
                PlayEffect(ERelicNPCEffect.DeadBoom, false);
                PlayEffect(ERelicNPCEffect.BallLight, true);
                break;
            case ERelicNPCAnim.Awake_idle_to_attack:
                m_anims.Play("relic_npc_awake_idle_to_attack");
                animClipName = "relic_npc_awake_idle_to_attack";
                PlayEffect(ERelicNPCEffect.DeadBoom, false);
                PlayEffect(ERelicNPCEffect.BallLight, true);
                break;
            case ERelicNPCAnim.Attack:
                m_anims.Play("relic_npc_attack");
                animClipName = "relic_npc_attack";
                PlayEffect(ERelicNPCEffect.Attack, true);
                PlayEffect(ERelicNPCEffect.DeadBoom, false);
                PlayEffect(ERelicNPCEffect.BallLight, true);
                break;
            case ERelicNPCAnim.Attack_to_awake_idle:
                m_anims.Play("relic_npc_attack_to_awake_idle");
                animClipName = "relic_npc_attack_to_awake_idle";
                PlayEffect(ERelicNPCEffect.DeadBoom, false);
                PlayEffect(ERelicNPCEffect.BallLight, true);
                break;
            case ERelicNPCAnim.Dead:
                m_anims.Play("relic_npc_dead");
                animClipName = "relic_npc_dead";
                PlayEffect(ERelicNPCEffect.BallLight, true);
                PlayEffect(ERelicNPCEffect.DeadBoom, true);
                break;
            case ERelicNPCAnim.Death:
                PlayEffect(ERelicNPCEffect.BallLight, false);
                PlayEffect(ERelicNPCEffect.DeadBoom, false);
                break;
        }
        // Clip speed is set back to 1, so a pause left by SetAniSpeed does not carry over into the
        // new clip. Death plays no clip, so nothing is reset.
        if (animClipName != null)
            m_anims[animClipName].speed = 1;
        callback = cb;
    }

    public void SetShadowShow(bool show = true)
    {
        // Needs m_shadow to be assigned. PlayAnim calls this on every state change.
        m_shadow.SetActive(show);
    }

    /// <summary>
    /// 播放特效逻辑
    /// </summary>
    /// <param name="effect"></param>
    /// <param name="isPlay"></param>
    public void PlayEffect(ERelicNPCEffect effect, bool isPlay = true)
    {
        // Gathers the objects for the requested effect. Level, Exp, LevelUp and Angry add nothing,
        // so a call with any of them does nothing.
        List<GameObject> effectList = new List<GameObject>();
        switch (effect)
        {
            case ERelicNPCEffect.Level:
                break;
            case ERelicNPCEffect.Exp:
                break;
            case ERelicNPCEffect.LevelUp:
                break;
            case ERelicNPCEffect.DeadBoom:
                effectList.Add(deadBoomEffect);
                break;
            case ERelicNPCEffect.BallLight:
                effectList.AddRange(guangqiuEffects);
                break;


            // lua特效
            case ERelicNPCEffect.Wave:
                effectList.Add(waveEffect);
                break;
            case ERelicNPCEffect.Angry:
                break;
            case ERelicNPCEffect.Die:
                effectList.Add(dieEffect);
                break;
            case ERelicNPCEffect.Attack:
                effectList.Add(attackEffect);
                break;
        }
        for (int i = 0; i < effectList.Count; i++)
        {
            GameObject effectObj = effectList[i];
            // Null entries in the list are skipped, so effects with no object are ignored.
            if (effectObj != null)
            {
                ParticleSystem particle = effectObj.GetComponent<ParticleSystem>();
                if (isPlay)
                {
                    // 保证粒子循环播放时，如果存在粒子，就不重播，但在待机状态时播放特效粒子是能触发，但在别的状态转换处消失掉！。
                    if (effectObj.activeSelf == false)
                    {
                        // Playback is reset to time 0 and the old particles are cleared before
                        // play, so the effect starts fresh and not from where it stopped.
                        effectObj.SetActive(true);
                        particle.time = 0;
                        particle.Clear(true);
                        particle.Play(true);
                    }
                }
                else
                {
                    // The effect is deactivated as well as stopped. The next play request then
                    // finds it inactive and restarts it.
                    effectObj.SetActive(false);
                    particle.Stop(true);
                }
            }
        }
    }

    public void SetRelicNPCAttack()
    {
        // The attack effect is played only when a MapBattleBoatUVAnim component is found on this
        // object.
        MapBattleBoatUVAnim uvAnim = this.GetComponent<MapBattleBoatUVAnim>();
        if (uvAnim != null)
        {
            uvAnim.SetAttack();
            this.PlayEffect(ERelicNPCEffect.Attack, true);
        }
    }

    public string GetAnimationClipName()
    {
        if (m_anims != null)
        {
            // Returns the name of the first clip, in enumeration order, that is playing. It
            // returns null if no clip is playing or there is no Animation component.
            foreach (AnimationState state in m_anims)
            {
                if (m_anims.IsPlaying(state.name))
                {
                    return state.name;
                }
            }
        }
        return null;
    }

    public void InitAnimSpeed()
    {
        if (m_anims != null)
        {
            foreach (AnimationState state in m_anims)
            {
                // Sets every clip back to normal speed, not only the current one.
                m_anims[state.name].speed = 1;
            }
        }
    }

    public void SetAniSpeed(bool isPause)
    {
        if (m_anims != null)
        {
            // Only the clip that is playing now gets paused (speed 0) or resumed (speed 1). A clip
            // started later runs at whatever speed it already had.
            string animClipName = GetAnimationClipName();
            if (animClipName != null)
                m_anims[animClipName].speed = isPause ? 0 : 1;
        }
    }

    /// <summary>
    /// One facing for each of the four variants, indexed by the 1-based variant number minus one.
    /// </summary>
    public static Vector3[] m_rotations = new Vector3[] { new Vector3(0, 45, 0), new Vector3(0, 0, 0), new Vector3(0, -135, 0), new Vector3(0, -180, 0) };
    public void SetMeshAndDir(int relicBIndex, bool needRotate)
    {
        // relicBIndex must be between 1 and 4. For example, 3 gives a rotation of (0, -135, 0) and
        // uses material index 2.
        this.transform.localRotation = Quaternion.Euler(m_rotations[relicBIndex - 1]);
        var mat = WorldMapMgr.getInstance().relicNpcMaterials[relicBIndex - 1];
        for (int i = 0; i < m_allMesh.Length; i++)
        {
            // Every listed renderer gets the same shared material, so a change to the material
            // affects every renderer that shares it.
            m_allMesh[i].sharedMaterial = mat;
        }
    }

    public void OnAnimEnd(ERelicNPCAnim sta)
    {
        // Passes the finished state to the callback from the latest PlayAnim, if there is one.
        if (callback != null)
        {
            callback(this, sta);
        }
    }

    public GameObject debugObjPrefab;
    float m_relicNPCScale = 0;
    public GameObject m_shadow;
}
