/*
 * Plays a mother ship's idle, attack and die clips according to its state. Awake starts idle, and
 * Update polls the public flags every frame. SetMonsterPlayAnim ignores requests for the current
 * state, so clips are not restarted each frame.
 */
using UnityEngine;

public class MonsterMotherShipBase : MonoBehaviour
{

	/// <summary>
	/// 动画组件
	/// </summary>
	public Animator m_anim;

	/// <summary>
	/// 是否进攻
	/// </summary>
	public bool m_isAttack;

	/// <summary>
	/// 是否死亡
	/// </summary>
	public bool m_isDie;

	/// <summary>
	/// 怪物母舰当前的状态
	/// </summary>
	public MonsterState m_curState;

	void Awake()
	{
		if (m_anim)
		{
			m_anim.Play("idle");
		}

		m_curState = MonsterState.Idle;
	}

	private void Update()
	{
		// From Idle with both flags set, the attack call clears m_isDie before the die check, so
		// attack wins that frame.
		if (m_anim && m_isAttack)
		{
			SetMonsterPlayAnim(MonsterState.Attack);
		}
		if (m_anim && m_isDie)
		{
			SetMonsterPlayAnim(MonsterState.Die);
		}
	}

	/// <summary>
	/// 怪物母舰播放动画
	/// </summary>
	/// <param name="state"></param>
	public void SetMonsterPlayAnim(MonsterState state)
	{
		if (!m_anim || m_curState == state)
		{
			return;
		}
		if (state == MonsterState.Attack)
		{
			m_anim.Play("idle_to_attack");
			m_isAttack = true;
			m_isDie = false;
		}
		else if (state == MonsterState.Idle)
		{
			m_anim.Play("idle");
			m_isAttack = false;
			m_isDie = false;
		}
		else if (state == MonsterState.Die)
		{
			m_anim.Play("die");
			m_isAttack = false;
			m_isDie = true;
		}
		m_curState = state;
	}

}
