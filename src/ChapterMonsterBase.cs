/*
 * Runs a chapter monster's Animator through idle, attack and die states, driven by flags that
 * Update turns into clip changes each frame. SetMonsterDie and SetMonsterAttack only set the
 * flags. SetMonsterPlayAnim plays the clip, reveals the death objects on die, and records the
 * state so that state is not replayed. Once the die clip finishes, the point is removed through
 * the scene manager.
 */
using UnityEngine;

public class ChapterMonsterBase : MonoBehaviour {

	public Animator m_anim;
	public bool m_isAttack = false;
	public bool m_isDie = false;
	public bool m_isDestory = false;
	public ChapterMonsterState m_curState;
	public ChapterPointBase m_point;

	public GameObject[] m_deadObjsPrefab;
	public GameObject[] m_deadObjs;
	public GameObject[] m_deadPoint;

	public void Awake()
	{
		if (m_anim)
		{
			m_anim.Play ("idle");
		}
		m_curState = ChapterMonsterState.Idle;

		// m_deadPoint needs at least as many entries as m_deadObjsPrefab, because each death
		// object is parented to the entry at the same index.
		m_deadObjs = new GameObject[m_deadObjsPrefab.Length];
		for (int i = 0; i < m_deadObjsPrefab.Length; i++)
		{
			GameObject obj = Instantiate (m_deadObjsPrefab[i]) as GameObject;
			obj.transform.parent = m_deadPoint[i].transform;
			obj.transform.localPosition = Vector3.zero;
			m_deadObjs[i] = obj;
			obj.SetActive(false);
		}
	}

	public void Update()
	{
		if (m_anim && m_isAttack == true)
		{
			SetMonsterPlayAnim(ChapterMonsterState.Attack);
		}
		if (m_anim && m_isDie == true)
		{
			SetMonsterPlayAnim(ChapterMonsterState.Die);

			if (m_isDestory == false)
			{
				AnimatorStateInfo info = m_anim.GetCurrentAnimatorStateInfo (0);
				// A normalizedTime of 1 or more means the die clip has played through once, and
				// m_isDestory makes the removal happen only once.
				if (info.IsName ("die") && info.normalizedTime >= 1.0f)
				{
					m_isDestory = true;
					Singleton<BattleChapterSceneMgr>.Instance.DestoryPoint(m_point.m_pointPos);
				}
			}
		}
	}
	
	 
	public void SetMonsterPlayAnim(ChapterMonsterState state)
	{
		// This state check stops Update from restarting the clip every frame while a flag stays
		// set.
		if (!m_anim || m_curState == state)
		{
			return;
		}
		if (state == ChapterMonsterState.Attack)
		{
			m_anim.Play ("idle_to_attack");
			m_isAttack = true;
			m_isDie = false;
		}
		else if (state == ChapterMonsterState.Idle)
		{
			m_anim.Play ("idle");
			m_isAttack = false;
			m_isDie = false;
		}
		else if (state == ChapterMonsterState.Die)
		{
			m_anim.Play ("die");
			m_isAttack = false;
			m_isDie = true;
			PlayMonsterDead();
		}
		m_curState = state;

	}

	public void PlayMonsterDead()
	{
		for (int i = 0; i < m_deadObjs.Length; i++)
		{
			m_deadObjs[i].SetActive(true);
		}
	}

	public void ResetState()
	{
		m_curState = ChapterMonsterState.Idle;
		m_isAttack = false;
		m_isDie = false;
		m_isDestory = false;

		for (int i = 0; i < m_deadObjs.Length; i++)
		{
			m_deadObjs[i].SetActive(false);		
		}
	}

	public void SetPlayAnim()
	{
		SetMonsterPlayAnim (m_curState);
	}

	public void SetMonsterDie()
	{
		m_isDie = true;
		m_isAttack = false;
	}
	public void SetMonsterAttack()
	{
		m_isDie = false;
		m_isAttack = true;
	}
}
