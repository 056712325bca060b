/*
 * Base behaviour for a pooled projectile or beam that travels from a source transform to a target
 * point, driving its own charge, launch, flight and hit particle effects and sounds. Awake hooks
 * the PoolObject spawn and despawn events: spawning clears the per-shot state, and despawning
 * returns the loaded effects to the pool and drops the callbacks. A caller spawns the object,
 * calls InitAllParticls to load the effects under it, then calls Launch. From then on, Update
 * passes the real time since launch to the OnUpdate override, which decides when to call OnHit.
 * OnHit plays the hit effect and sound, fires onHit and, with auto release, despawns the object
 * once the hit effect has had time to play.
 */
using System;
using System.IO;
using UnityEngine;

public class OctHitBase : MonoBehaviour 
{
    public AssetRef accumEffect; 		// 蓄力特效
    public AssetRef launceEffect;		// 发射炮弹的特效
    public AssetRef flyEffect;			// 飞行特效
    public AssetRef hitEffect;			// 命中特效

    public string accumSound;			// 蓄力音效
    public string launchSound;			// 发射音效
    public string flySound;				// 飞行音效
    public string hitSound;				// 命中音效

    public VoidDelegate onLaunch;
    public VoidDelegate onHit;

    protected GameObject mAccumEffect;	// 载入的蓄力特效
    protected GameObject mLaunchEffect; // 载入的发射炮弹特效
    protected GameObject mFlyEffect;	// 载入的飞行特效
    protected GameObject mHitEffect;	// 载入的命中特效

    protected Transform _cachedTrans;
    protected Transform mSource;		// 源点
    protected Transform mTarget;		// 落点 

    /// <summary>
    /// Captured once in Launch; mTargetPos already includes the target offset, so later movement of
    /// the target does not move it.
    /// </summary>
    protected Vector3 mSourcePos;		// 源点的起始
    protected Vector3 mTargetPos;		// 落点的起始

    protected float mFlyTime;			// 飞行时间
    protected float mAccumTime;			// 蓄力时间
    /// <summary>
    /// Holds Time.realtimeSinceStartup at Launch, so elapsed time ignores Time.timeScale.
    /// </summary>
    protected float mLaunchTime;		// 起始时间

    protected bool mIsFlying;
    protected bool mAutoRelease = true;

    /// <summary>
    /// Looks up the component's transform once and returns the stored reference on later reads.
    /// </summary>
    public Transform cachedTrans
    {
        get 
        {
            if (_cachedTrans == null)
            {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }

    void Awake()
    {
        // Requires a PoolObject on the same GameObject; the handlers stay attached for the
        // object's whole pooled life.
        PoolObject poolObj = GetComponent<PoolObject>();
        poolObj.Spawned += OnSpawn;
        poolObj.Despawned += OnDespawn;
    }

    // 出生
    void OnSpawn(object sender, EventArgs e)
    {
        // Pool objects are reused, so the effect references, transforms, timers and flags from the
        // previous shot are cleared before the next Launch.
        mAccumEffect = null;
        mLaunchEffect = null;
        mFlyEffect = null;
        mHitEffect = null;

        mSource = null;
        mTarget = null;

        mFlyTime = 0f;
        mAccumTime = 0f;

        mIsFlying = false;
        mLaunchTime = 0f;
        mAutoRelease = true;
    }

    // 消亡
    void OnDespawn(object sender, EventArgs e)
    {
        // Hands the effect objects spawned by InitAllParticls back to the pool, then clears both
        // callbacks so a reused object does not call the previous shooter.
        PoolManager.Despawn(mAccumEffect);
        PoolManager.Despawn(mLaunchEffect);
        PoolManager.Despawn(mFlyEffect);
        PoolManager.Despawn(mHitEffect);

        onHit = null;
        onLaunch = null;
    }

    public virtual void Launch(Transform source, Transform target, Vector3 targetOffset,
        float flyTime, float accumTime = 0f, bool autoRelease = true)
    {
        mSource = source;
        mTarget = target;

        // Both positions are sampled now; subclasses aim and scale effects from these fixed
        // points, while mSource and mTarget stay live references.
        mSourcePos = source.position;
        mTargetPos = target.position + targetOffset;

        mIsFlying = true;
        mFlyTime = flyTime;
        mAccumTime = accumTime;

        // The clock is set before OnLaunch runs, so overrides and Update measure elapsed time from
        // this moment.
        mLaunchTime = Time.realtimeSinceStartup;
        mAutoRelease = autoRelease;

        OnLaunch();
    }

    /// <summary>
    /// 初始化所有的特效(不包括效果特效)
    /// </summary>
    public void InitAllParticls()
    {
        // Each effect is loaded only when its AssetRef is set; an unset one leaves its field null,
        // which PlayEffect and StopEffect skip.
        if(accumEffect != null)
        {
            mAccumEffect = InitParticle(accumEffect.assetPath);
        }

        if(launceEffect != null)
        {
            mLaunchEffect = InitParticle(launceEffect.assetPath);
        }

        if(flyEffect != null)
        {
            mFlyEffect = InitParticle(flyEffect.assetPath);
        }

        if(hitEffect != null)
        {
            mHitEffect = InitParticle(hitEffect.assetPath);
        }
    }

    private GameObject InitParticle(string prefab)
    {
        if (string.IsNullOrEmpty(prefab))
        {
            return null;
        }

        GameObject particleObj = null;
        // PoolManager.Spawn gets the bare file name, so a path such as FX/laser_fly.prefab spawns
        // from the name laser_fly.
        string particleName = Path.GetFileNameWithoutExtension(prefab);
        particleObj = PoolManager.Spawn(particleName, false);
        if (!particleObj)
        {
            return null;
        }

        // Effects start stopped and inactive under this object's transform; PlayEffect later
        // positions, activates and starts them.
        ParticleSystem particleSys = particleObj.GetComponentInChildren<ParticleSystem>();
        if (particleSys)
            particleSys.Stop ();
        GameUtils.TrySetAcitve(particleObj, false);
        particleObj.transform.parent = cachedTrans;
        return particleObj;
    }

    protected void PlayEffect(GameObject obj, Transform carrier) 
    {
        // With a carrier the effect takes the carrier's world position and lossy scale; without
        // one it plays at this object with unit scale.
        if (carrier)
        {
            PlayEffect(obj, carrier.position, carrier.lossyScale);
        }
        else
        {
            PlayEffect(obj, cachedTrans.position, Vector3.one);
        }
    }

    protected void PlayEffect(GameObject obj, Vector3 pos, Vector3 scale) 
    {
        if (!obj)
        {
            return;
        }

        Transform tran = obj.transform;
        // Rotation is reset before placing, so a reused effect does not keep the direction set by
        // an earlier SetEffectDir.
        tran.localRotation = Quaternion.identity;
        tran.position = pos;
        tran.localScale = scale;

        GameUtils.TrySetAcitve(obj, true);

        ParticleSystem particle = obj.GetComponentInChildren<ParticleSystem>();
        if (particle)
        {
            particle.Simulate(0f);
            particle.Play();
        }
    }

    protected void StopEffect(GameObject obj)
    {
        if (!obj)
        {
            return;
        }

        ParticleSystem particle = obj.GetComponentInChildren<ParticleSystem>();
        if (particle)
        {
            particle.Stop();
        }

        GameUtils.TrySetAcitve(obj, false);
    }

    protected void SetEffectDir(GameObject obj, Vector3 source, Vector3 target)
    {
        if (!obj)
        {
            return;
        }

        // Points the effect's z axis along the line from source to target; the laser stretches
        // along this same axis.
        obj.transform.forward = (target - source);
    }

    protected void Update() 
    {
        if (!mIsFlying)
        {
            return;
        }

        // Measured from Launch, so it includes the charge time; subclasses subtract mAccumTime
        // themselves.
        float elapseTime = Time.realtimeSinceStartup - mLaunchTime;

        OnUpdate(elapseTime);
    }

    /// <summary>
    /// 实时更新
    /// </summary>
    /// <param name="elapseTime">已用时间</param>
    protected virtual void OnUpdate(float elapseTime)
    {

    }

    /// <summary>
    /// 获取特效的总播放时间
    /// </summary>
    /// <returns></returns>
    protected float GetParticleTimeLength(GameObject obj)
    {
        if (!obj)
        {
            return 0f;
        }

        // Uses only each system's duration and keeps the largest; children with durations 1.2 and
        // 2.5 give 2.5 seconds.
        float longestTime = 0f;
        ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0, imax = particles.Length; i < imax; ++i)
        {
            longestTime = Mathf.Max(longestTime, particles[i].duration);
        }

        return longestTime;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="soundName">音效的名字</param>
    /// <param name="loop">是否循环</param>
    protected void PlaySound(string soundName, bool loop = false)
    {
        if(string.IsNullOrEmpty(soundName))
        {
            return;
        }

        // Plays as a 2D sound at volume 1; an empty name is ignored rather than passed on.
        SoundManager.Play2DSound(soundName, loop, false, 1f);
    }

    /// <summary>
    /// 停止音效
    /// </summary>
    /// <param name="soundName"></param>
    protected void StopSound(string soundName)
    {
        if(string.IsNullOrEmpty(soundName))
        {
            return;
        }

        SoundManager.StopSound(soundName);
    }

    protected virtual void OnLaunch()
    {
        if (onLaunch != null)
            onLaunch();
    }

    /// <summary>
    /// 命中
    /// </summary>
    protected virtual void OnHit() 
    {
        // With no target transform, the hit effect plays at this object's position instead.
        PlayEffect(mHitEffect, mTarget);
        PlaySound(hitSound, false);

        if (onHit != null)
            onHit();

        // The despawn is delayed by the hit effect's longest duration so the effect can finish
        // first; with auto release off, the object stays until something else despawns it.
        if (mAutoRelease)
        {
            float duration = GetParticleTimeLength(mHitEffect);
            PoolManager.Despawn(gameObject, duration);
        }
    }

    public delegate void VoidDelegate();
}
