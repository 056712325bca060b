/*
 * Drives a clown model's Animator, its range tile and its attack particle. Init runs once per
 * spawn: it sizes the range tile from a Lua value and sets the reborn bool. TryAttack enters
 * Attack, and Update returns to Idle after more than two seconds. OnDespwan clears the bools and
 * the reborn flag so the next Init runs again, and OnJokerboxEnable restores both bools after the
 * object is re-enabled.
 */
using UnityEngine;

public class PumpkinClown : MonoBehaviour
{
	public Animator m_pumpkinClownAnimator;

	/// <summary>
	/// These strings must match the parameter names in the Animator controller.
	/// </summary>
	string m_animBoolisReborn = "isReborn";
	string m_animTriggerDied = "died";
	string m_animTriggerAttack = "attack";
	string m_animTriggerFlee = "flee";
	string m_animBoolisReborned = "isReborned";

	public enum JokerBoxType
	{
		ReduceSoldier   = 1,
		ReduceRes       = 2,
		SlowDown        = 3
	}

	bool m_isReborned = false;
    public JokerBoxType m_jokerBoxType;

    public GameObject m_attackEffect;
    ParticleSystem m_attackParticle;
	enum PCState
	{
		Idle,
		Attack,
	}
    public GameObject m_rangeTile;
    private PCState m_pcState = PCState.Idle;
	float m_timer = 0f;
	float m_attackCD = 2f;

    public void Init()
    {
		// Guards against a second Init before OnDespwan clears the flag.
		if (m_isReborned) {
			return;
		}

		GameUtils.TrySetAcitve(m_rangeTile, true);
        int validRange = 1;
        // The range stays 1 when the Lua function is missing. The scale is uniform, so a range of
        // 3 gives (3, 3, 3).
        LuaGetJokerBoxValidRange luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetJokerBoxValidRange>(LuaMessageID.GetJokerBoxValidRange);
		if (luaFunction != null) {
			validRange = luaFunction((int)m_jokerBoxType);
		}
		m_rangeTile.transform.localScale = new Vector3(validRange, validRange, validRange);

        RebornJokerbox();
	}

	void Update()
	{
		if (m_pcState == PCState.Attack) {
			m_timer += Time.deltaTime;
			// Strictly greater than 2 s, so Idle returns on the first frame after two seconds. Any
			// TryAttack before then is ignored.
			if (m_timer > m_attackCD) {
				OnAttackEnd();
                m_timer = 0f;
			}
		}
	}

    public void OnDespwan()
    {
		GameUtils.TrySetAcitve(m_rangeTile, false);
		m_pumpkinClownAnimator.SetBool(m_animBoolisReborn, false);
		m_pumpkinClownAnimator.SetBool(m_animBoolisReborned, false);
		m_isReborned = false;
        if (m_attackParticle)
        {
            GameUtils.TrySetAcitve(m_attackParticle.gameObject, false);
        }
	}
		
	void RebornJokerbox()
	{
		m_pumpkinClownAnimator.SetBool(m_animBoolisReborn, true);
		m_isReborned = true;
	}

	public void OnJokerboxEnable()
    {
		if (m_isReborned) {
			m_pumpkinClownAnimator.SetBool(m_animBoolisReborn, true);
			m_pumpkinClownAnimator.SetBool(m_animBoolisReborned, true);
		}
	}

	public void TryAttack()
	{
        if (m_pcState == PCState.Attack)
        {
            return;
        }
        BeginAttack();
	}

    void BeginAttack()
    {
        m_pcState = PCState.Attack;
        // The effect is instantiated on the first attack. From then on it is reactivated and the
        // attack trigger is set.
        if (m_attackParticle == null)
        {
            m_attackParticle =CreateAttackEffect();
        }
        else
        {
            GameUtils.TrySetAcitve(m_attackParticle.gameObject, true);
            m_pumpkinClownAnimator.SetTrigger(m_animTriggerAttack);
        }
    }

    ParticleSystem CreateAttackEffect()
    {
        // Parented to this object at its local origin. Returns the first ParticleSystem in its
        // children, which may be null, so later uses check it first.
        GameObject attackParticle = (GameObject)Instantiate(m_attackEffect);
        attackParticle.transform.SetParent(this.transform);
        attackParticle.transform.localPosition = Vector3.zero;
        ParticleSystem ps = attackParticle.transform.GetComponentInChildren<ParticleSystem>();
        return ps;
    }

    /// <summary>
    /// PumpkinClownAnim calls this, which ties the particle to an animation event.
    /// </summary>
    public void PlayAttackParticle()
    {
        if (m_attackParticle)
        {
            m_attackParticle.Play();
        }
    }

	void OnAttackEnd()
	{
		m_pcState = PCState.Idle;
	}

}
