/*
 * Moves one object back and forth between a stay point and a leave point as a small state machine:
 * 0 idle, 1 parked at the stay point with a map marker, 2 travelling out, 3 travelling in, 4
 * destroyed. Init must run before SetMoveState, since each state reads the two points and the tip
 * component. Update then places the object by elapsed time m_t over m_tCount and switches state on
 * arrival.
 */
using UnityEngine;

public class MerchantMove : MonoBehaviour
{
	public float m_t;

	public float m_tCount;

	public int m_state;

	public Transform m_StayPoint;

	public Transform m_LeavePoint;

	public Transform myTransform;

	public TipPos tipCom;

	private void Awake()
	{
		myTransform = base.transform;
	}

	private void Update()
	{
		UpdateMove();
	}

	public void Init(float time, Transform stay, Transform leave, TipPos tip)
	{
		m_t = 0f;
		m_tCount = time;
		m_StayPoint = stay;
		m_LeavePoint = leave;
		tipCom = tip;
	}

	public void SetMoveState(int state)
	{
		if (state == m_state)
		{
			return;
		}
		m_state = state;
		switch (state)
		{
		case 1:
			myTransform.position = m_StayPoint.position;
			myTransform.rotation = m_StayPoint.rotation;
			tipCom.enabled = true;
			tipCom.Reset();
			tipCom.Init(true, "Mission", "0", "New", 0d, 0d, 0f, null, 0d, false, false);
			tipCom.ui_MapUI = (Object.Instantiate(SeaMapConfig.GetInstance().uiMap) as GameObject).transform;
			tipCom.ui_MapUI.SetParent(UIManager.GetInstance().GetCanvasRoot().transform);
			tipCom.ui_MapUI.GetComponent<UIMap>().uiType = UIType.tipPos;
			tipCom.ui_MapUI.GetComponent<UIMap>().targetTransform = myTransform;
			break;
		case 2:
			// Mirrors progress when reversing mid-way so the object carries on from where it is:
			// with m_tCount 10, m_t 3 in state 3 (30% of the way from the leave point) becomes 7
			// here, and state 2 at 7/10 is the same spot.
			if (m_t > 0f)
			{
				m_t = m_tCount - m_t;
			}
			tipCom.DestroyMapUI();
			tipCom.enabled = false;
			myTransform.forward = m_LeavePoint.position - m_StayPoint.position;
			myTransform.position = m_StayPoint.position;
			break;
		case 3:
			if (m_t > 0f)
			{
				m_t = m_tCount - m_t;
			}
			myTransform.forward = m_StayPoint.position - m_LeavePoint.position;
			myTransform.position = m_LeavePoint.position;
			break;
		case 4:
			Object.Destroy(base.gameObject);
			break;
		}
	}

	private void UpdateMove()
	{
		if (m_state == 0 || m_state == 1 || m_state == 4)
		{
			return;
		}
		m_t += Time.deltaTime;
		if (m_t > m_tCount)
		{
			if (m_state == 3)
			{
				SetMoveState(1);
			}
			else if (m_state == 2)
			{
				SetMoveState(4);
			}
			// Clamping to m_tCount after arriving makes the next reversal start again from zero.
			m_t = m_tCount;
		}
		else if (m_state == 3)
		{
			myTransform.position = m_LeavePoint.position + (m_StayPoint.position - m_LeavePoint.position) * m_t / m_tCount;
		}
		else if (m_state == 2)
		{
			myTransform.position = m_StayPoint.position + (m_LeavePoint.position - m_StayPoint.position) * m_t / m_tCount;
		}
	}

	private void OnDisable()
	{
		if (m_state == 2)
		{
			SetMoveState(4);
		}
	}

	private void OnDestroy()
	{
		tipCom.DestroyMapUI();
		ForDemoFakeBase fakeBase = base.gameObject.GetComponent<ForDemoFakeBase>();
		if (fakeBase != null)
		{
			fakeBase.battleID = 0L;
			fakeBase.OnDespawn();
			fakeBase.c_pos.Set(-1f, -1f);
		}
	}
}
