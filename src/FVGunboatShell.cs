/*
 * Flies a pooled gunboat shell in a straight, level line toward a ground aim point, adds an arc to
 * its height, then plays a hit or miss effect at the end. Init fixes the aim point, the flight
 * time and the vertical acceleration. Each frame, Update runs the flight step, or SelfUpdate runs
 * it when the mother handles passive updates. Once elapsed time reaches the flight time,
 * ProcessEnd hides the shell mesh, picks the effect and hands later frames to UpdateDelayDead. The
 * particle objects are created in InitAllParticle as children of the shell, then stopped or
 * replayed on each spawn.
 */
using System;
using UnityEngine;

public class FVGunboatShell : FVNormalShipShootObjBase {

    GameObject miss_particle;
    GameObject hit_particle;
    GameObject follow_particle;

    public GameObject miss_p_prefab;
    public GameObject hit_p_prefab;
    public GameObject follow_p_prefab;

    private Transform m_target;
    private Vector3 m_impactPoint;
    private Vector3 m_targetPosition;
    private float m_speed;
    private float m_lifetime;
    /// <summary>
    /// Seconds flown since spawn; it drives both the end test and the height curve.
    /// </summary>
    private float m_t = 0;
    private bool isForceMiss = false;
    /// <summary>
    /// The initial upward speed, about 0.09 ± 0.01 per second, paired with m_vAcc to form the arc.
    /// </summary>
    private float m_vSpeed;
    private float startY;
    /// <summary>
    /// Set in Init so that the height comes back to startY exactly at m_lifetime.
    /// </summary>
    public float m_vAcc;
    private bool hasPlayMissP;
    private GameObject m_shellMesh;

    public bool isPassiveUpdate {
        get {
            return m_mother.isPassiveUpdate;
        }
    }

    public override void OnSpawn(object sender, System.EventArgs e) {
        base.OnSpawn(sender, e);
        m_t = 0;
        hasPlayMissP = false;
        GameUtils.SetVisible(m_shellMesh, true);
        // StopAllParticle uses miss_particle without a null check, so InitAllParticle must have
        // created it first.
        StopAllParticle();
    }

    public override void OnDespawn(object sender, System.EventArgs e) {
        if (hasPlayMissP) {
            hasPlayMissP = false;
        }
    }

    void Awake() {
        Init();
        m_shellMesh = cacheTrans.FindChild("UVShell").gameObject;
    }

    public override void InitAllParticle() {
        miss_particle = GameObject.Instantiate(miss_p_prefab) as GameObject;
        miss_particle.particleSystem.Stop();
        miss_particle.transform.parent = cacheTrans;
        // The hit effect exists only when m_hideHit is off. Every later use of hit_particle sits
        // behind that same flag or a null test.
        if (!m_hideHit) {
            hit_particle = GameObject.Instantiate(hit_p_prefab) as GameObject;
            hit_particle.particleSystem.Stop();
            hit_particle.transform.parent = cacheTrans;
        }
        // The trail effect is skipped under the FX optimisation setting, which is why
        // follow_particle is null-tested everywhere else.
        if (!CustomResManager.optmizeFightFX) {
            follow_particle = GameObject.Instantiate(follow_p_prefab) as GameObject;
            follow_particle.transform.parent = cacheTrans;
            follow_particle.particleSystem.Stop();
        }
    }

    public void StopAllParticle() {
        miss_particle.particleSystem.Stop();
        if (hit_particle != null) {
            hit_particle.particleSystem.Stop();
        }

        if (follow_particle) {
            follow_particle.particleSystem.Stop();
        }
    }

    void Update() {
        // The mother drives passive shells through SelfUpdate, so returning here keeps the shell
        // from stepping twice in a frame.
        if (isPassiveUpdate) {
            return;
        }
        if (m_isDead) {
            UpdateDelayDead();
            return;
        }
        CheckTarget();
        m_t += Time.deltaTime;
        // This moves the shell horizontally only. Forward is level because Init aims at a point at
        // the launch height, and the next lines overwrite y with the arc value.
        cacheTrans.Translate(transform.forward * m_speed * Time.deltaTime, Space.World);

        // Height is startY + v·t + a·t²/2. With a = -2v/T, the offset is zero at t=0 and t=T and
        // peaks at T/2; for v 0.09 and T 2 s, the peak is 0.045 above startY at 1 s.
        float curY = startY + (m_vSpeed * m_t + (m_t * m_t * m_vAcc / 2));
        cacheTrans.position = new Vector3(cacheTrans.position.x, curY, cacheTrans.position.z);

        if (m_t >= m_lifetime) {
            ProcessEnd();
        }
    }

    /// <summary>
    /// The same flight step as Update, without the passive check, for a caller that drives the
    /// shell itself.
    /// </summary>
    public override void SelfUpdate() {
        if (m_isDead) {
            UpdateDelayDead();
            return;
        }
        CheckTarget();
        m_t += Time.deltaTime;
        cacheTrans.Translate(transform.forward * m_speed * Time.deltaTime, Space.World);

        float curY = startY + (m_vSpeed * m_t + (m_t * m_t * m_vAcc / 2));
        cacheTrans.position = new Vector3(cacheTrans.position.x, curY, cacheTrans.position.z);

        if (m_t >= m_lifetime) {
            ProcessEnd();
        }
    }

    /// <summary>
    /// Sets isForceMiss once the target transform is gone; only a new Init clears it.
    /// </summary>
    void CheckTarget() {
        if (isForceMiss) {
            return;
        }
        if (m_target == null) {
            isForceMiss = true;
        }
    }

    void ProcessEnd() {
        m_isDead = true;
        GameUtils.SetVisible(m_shellMesh, false);
        if (follow_particle) {
            follow_particle.particleSystem.Stop();
        }
        if (m_target != null) {
            // With a live target, about 70% of shells play the hit effect and the rest play the
            // miss effect just off the target.
            if (UnityEngine.Random.Range(0f, 1f) > 0.3f) {
                if (!m_hideHit) {
                    hit_particle.transform.position = m_target.position;
                    hit_particle.particleSystem.Play();
                    SoundManager.PlayRandom2DSound("sfx_bat_hit_by_carrier", false, 4, transform.position);
                }
            } else {
                // Each offset axis gets a random sign and a size between min and max. Rate 0.5
                // gives 0.02+0.03·0.5 = 0.035, and rate -0.5 gives -0.02-0.015 = -0.035.
                float min = 0.02f;
                float max = 0.05f;
                Vector3 offset = Vector2.zero;
                float rate = UnityEngine.Random.Range(-1f, 1f);
                if (rate > 0) {
                    offset.x = min + (max - min) * rate;
                } else {
                    offset.x = -min + (max - min) * rate;
                }
                rate = UnityEngine.Random.Range(-1f, 1f);
                if (rate > 0) {
                    offset.y = min + (max - min) * rate;
                } else {
                    offset.y = -min + (max - min) * rate;
                }
                miss_particle.transform.position = m_target.position + offset;
                miss_particle.particleSystem.Play();
                SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big", false, 6, transform.position);
            }
        } else {
            // With the target gone, the hit effect plays at the stored aim point instead.
            if (!m_hideHit) {
                hit_particle.transform.position = m_targetPosition;
                hit_particle.particleSystem.Play();
                SoundManager.PlayRandom2DSound("sfx_bat_hit_by_gunboat", false, 4, transform.position);
            }
        }
        m_deadDelay = 2f;
    }

    /// <summary>
    /// Sets the target, speed and arc but not m_t, which OnSpawn resets, so it runs after spawn.
    /// </summary>
    public void Init(Vector3 startPos, Transform target,Vector3 targetPos, float speed, FVGunboatShell follow = null) {
        // With no target and a zero position there is nothing to aim at, so the shell asks the
        // mother to drop it and stays uninitialised.
        if (target == null && targetPos == Vector3.zero) {
            m_mother.RemoveShootObjBuff(this);
            return;
        }
        m_targetPosition = targetPos;
        m_vSpeed = 9f / 100 + UnityEngine.Random.Range(-0.01f, 0.01f);
        transform.position = startPos;
        m_target = target;
        m_speed = speed;

        if (follow == null) {
            float min = 0.1f;
            float max = 0.25f;
            Vector2 offset = Vector2.zero;
            float rate = UnityEngine.Random.Range(-1f, 1f);
            if (rate > 0) {
                offset.x = min + (max - min) * rate;
            } else {
                offset.x = -min + (max - min) * rate;
            }
            rate = UnityEngine.Random.Range(-1f, 1f);
            if (rate > 0) {
                offset.y = min + (max - min) * rate;
            } else {
                offset.y = -min + (max - min) * rate;
            }
            // The aim point is the target's ground position, or targetPos when there is no target.
            // It is then lifted to the launch height so the flight line is level.
            if (m_target != null) {
                m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
            } else {
                m_impactPoint = targetPos;
            }
            m_targetPosition = GameUtils.GetVector3AssinHeight(m_impactPoint,transform.position.y);
        }else {
            // A follower keeps its leader's spacing. A leader at (0,1,0) aiming at (10,1,0) and a
            // follower launched at (0,1,1) give the follower an aim of (10,1,1).
            m_targetPosition = follow.m_targetPosition + startPos - follow.transform.position;
        }
        startY = startPos.y;
        transform.LookAt(m_targetPosition);

        // Flight time is straight-line distance over speed: 10 units at 5 per second gives 2 s,
        // and m_vAcc becomes -0.09 for v 0.09.
        m_lifetime = (m_targetPosition - startPos).magnitude / speed;
        m_vAcc = -2 * m_vSpeed / m_lifetime;
        // Each Init starts as a normal shot; CheckTarget can set the miss flag again.
        isForceMiss = false;

        GameUtils.SetVisible(m_shellMesh, true);

        if (follow_particle) {
            follow_particle.particleSystem.Play();
        }
    }
}
