/*
 * Plays legacy Animation clips on the pumpkin monster: "idle" on Awake and "attach" on TryAttack.
 * It returns to "idle" once the attack has lasted more than 2 s, and ignores repeated TryAttack
 * calls in the meantime.
 */
using UnityEngine;

public class PumpkinMonster : MonoBehaviour
{
    public SkeletonAnimation m_skeletonAnimation;
	public Transform[] m_shootPos;
	public Animation m_anims;

	enum PMState
	{
		Idle,
		Attack,
	}

	private PMState m_pmState = PMState.Idle;
	float m_timer = 0f;
	float m_attackCD = 2f;

	void Awake()
	{
		m_anims.Play("idle");
	}

	void Update()
	{
		if (m_pmState == PMState.Attack) {
			m_timer += Time.deltaTime;
			if (m_timer > m_attackCD) {
				m_timer = 0f;
				m_pmState = PMState.Idle;
				OnAttackEnd();
			}
		}
	}

	public void TryAttack()
	{
		if (m_pmState == PMState.Attack) {
			return;
		}
		BeginAttack();
	}

	void BeginAttack()
	{
		m_pmState = PMState.Attack;
		m_anims.Play("attach");
	}

	void OnAttackEnd()
	{
		m_anims.Play("idle");
	}

}
