/*
 * Fades a pooled model's renderers in and out through a small state machine. Awake collects every
 * transform with a renderer under m_mesh and hooks the pool's Spawned and Despawned events.
 * SetPveDisplayState resets the timer and applies the instant part of a change,
 * UpdatePveDisplayByState advances the fades, and InitPveDisplayMTByState sets materials for a
 * state directly, without fading. Despawning resets the object to eShow with its UV animations
 * flagged as stopped.
 */
using UnityEngine;
using System.Collections.Generic;

public class PveDisplayControl : MonoBehaviour {

	private float m_t;
	private float m_showTime;
	private float m_hideTime;

	public int m_state;

	public Transform m_mesh;
	public List<Transform> m_allMeshParts;
	public Material m_showMat;
	public Material m_hideMat;

	public MapBattleBoatUVAnim[] m_uvAnims;

	void Awake()
	{
		// Cleared first so the list holds only what the walk below collects.
		m_allMeshParts.Clear();
		getAllMeshPart(m_mesh);
		InitDisplay();

		this.GetComponent<PoolObject>().Spawned += new System.EventHandler(OnSpawn);
		this.GetComponent<PoolObject>().Despawned += new System.EventHandler(OnDespawn);

	}

	public void OnSpawn(object sender, System.EventArgs e)
	{
		InitDisplay();

		for(int i=0;i< m_uvAnims.Length; ++i)
		{
			m_uvAnims[i].PlayStop(false);
			GameUtils.SetVisible(m_uvAnims[i].gameObject, true);
		}
	}

	public void OnDespawn(object sender, System.EventArgs e)
	{
		InitDisplay();
		this.SetPveDisplayState((int)PveDisplayLogic.PveDisplayState.eShow);
		for(int i=0;i< m_uvAnims.Length; ++i)
		{
			m_uvAnims[i].m_isStop = true;
		}
	}

	public void InitDisplay()
	{
		m_t = 0;
		m_showTime = 6f;
		m_hideTime = 6f;
	}

	/// <summary>
	/// Depth-first walk; a child with a renderer is added both here and in its own recursive call,
	/// so the list can hold it twice.
	/// </summary>
	public void getAllMeshPart(Transform trans)
	{
		if(trans.renderer != null)
		{
			m_allMeshParts.Add(trans);
		}
		foreach(Transform T in trans){
			if(T.renderer != null)
			{
				m_allMeshParts.Add(T);
			}
			getAllMeshPart(T);
		}
	}

	public void SetPveDisplayState(int state)
	{
		m_state = state;
		m_t = 0;
		SetPveDisplayShowByState ();
	}

	public void SetPveDisplayShowByState()
	{
		switch(m_state)
		{
		case (int)PveDisplayLogic.PveDisplayState.eShow: 
			break;
		// Hiding the UV animations happens at once, and the state is recorded as eShowToHideFinish
		// straight away; eHideToShow likewise shows them and records eShow.
		case (int)PveDisplayLogic.PveDisplayState.eShowToHide: 
			for(int i=0;i< m_uvAnims.Length; ++i)
			{
				GameUtils.SetVisible(m_uvAnims[i].gameObject, false);
			}
			m_state = (int)PveDisplayLogic.PveDisplayState.eShowToHideFinish;
			break;
		case (int)PveDisplayLogic.PveDisplayState.eHideToShow: 
			for(int i=0;i< m_uvAnims.Length; ++i)
			{
				GameUtils.SetVisible(m_uvAnims[i].gameObject, true);
			}
			m_state = (int)PveDisplayLogic.PveDisplayState.eShow;
				break;
		case (int)PveDisplayLogic.PveDisplayState.eShowToHideFinish: 
			break;
		default:
			break;
		}
	}

	public void UpdatePveDisplayByState()
	{
		switch(m_state)
		{
			case (int)PveDisplayLogic.PveDisplayState.eShow: 
				break;
			case (int)PveDisplayLogic.PveDisplayState.eShowToHide: 
				UpdateShowToHide();
				break;
			case (int)PveDisplayLogic.PveDisplayState.eHideToShow: 
				UpdateHideToShow();
				break;
			case (int)PveDisplayLogic.PveDisplayState.eShowToHideFinish: 
				break;
			default:
					break;
		}
	}

	public void UpdateShowToHide()
	{
		if(m_t > m_hideTime)
		{
			SetPveDisplayState((int)PveDisplayLogic.PveDisplayState.eShowToHideFinish);
			return;
		}
		// Alpha falls with the square of time over m_showTime: at m_t = 2 it is 1 - 4/6 ≈ 0.33,
		// and it reaches 0 near 2.45 seconds; the phase ends once m_t passes m_hideTime.
		float alphaValue = 1 - (m_t*m_t)/m_showTime;
		for(int i=0;i<m_allMeshParts.Count;i++)
		{
			// The fading material is assigned only on the phase's first frame, while m_t is still
			// exactly 0.
			if(m_t == 0)
			{
				m_allMeshParts[i].renderer.material = m_hideMat;
			}
			m_allMeshParts[i].renderer.material.SetFloat(PropertyToId.Property_ID_ALPHA, alphaValue);
		}
		m_t += Time.deltaTime;
	}

	public void UpdateHideToShow()
	{
		if(m_t > m_showTime)
		{
			SetPveDisplayState((int)PveDisplayLogic.PveDisplayState.eShow);
			return;
		}
		// Linear fade-in: at m_t = 3 of 6 seconds the alpha is 0.5; after m_showTime the state
		// returns to eShow.
		float alphaValue = m_t/m_showTime;
		for(int i=0;i<m_allMeshParts.Count;i++)
		{
			if(m_t == 0)
			{
				m_allMeshParts[i].renderer.material = m_hideMat;
			}
			m_allMeshParts[i].renderer.material.SetFloat(PropertyToId.Property_ID_ALPHA, alphaValue);
		}
		m_t += Time.deltaTime;
	}

	public void InitPveDisplayMTByState()
	{
		switch(m_state)
		{
		// eShow uses the opaque material; the other states use the fading one pinned at alpha 1 or
		// 0.
		case (int)PveDisplayLogic.PveDisplayState.eShow: 
			for(int i=0;i<m_allMeshParts.Count;i++)
			{
				if(m_allMeshParts != null)
				{
					m_allMeshParts[i].renderer.material = m_showMat;
				}
			}
			break;
		case (int)PveDisplayLogic.PveDisplayState.eShowToHide: 
			for(int i=0;i<m_allMeshParts.Count;i++)
			{
				if(m_allMeshParts != null)
				{
					m_allMeshParts[i].renderer.material = m_hideMat;
					m_allMeshParts[i].renderer.material.SetFloat(PropertyToId.Property_ID_ALPHA, 1);
				}
			}
			break;
		case (int)PveDisplayLogic.PveDisplayState.eHideToShow: 
		case (int)PveDisplayLogic.PveDisplayState.eShowToHideFinish: 
			for(int i=0;i<m_allMeshParts.Count;i++)
			{
				if(m_allMeshParts != null)
				{
					m_allMeshParts[i].renderer.material = m_hideMat;
					m_allMeshParts[i].renderer.material.SetFloat(PropertyToId.Property_ID_ALPHA, 0);
				}
			}
			break;
		default:
				break;
		}
	}
}
