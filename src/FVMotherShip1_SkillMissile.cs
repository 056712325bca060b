/*
 * Moves a missile along its track and spins it about its flight direction. When it arrives, it is
 * hidden, its explosion is shown, and its sound plays.
 */
using UnityEngine;

public class FVMotherShip1_SkillMissile : FVMotherShipShootObjBase
{
	public float rotateSpeed ;
	void Awake()
	{
		Init();
	}
	
	void Update()
	{
		if(isPassiveUpdate)
		{
			return;
		}
		
		UpdateFly();
		UpdateDead();
	}
	
	public override void UpdatePos()
	{
		Vector3 oldPos = cacheTrans.position;
		m_t += Time.deltaTime;
		// The spin grows with flight time. Example: rotateSpeed 90 after 0.5 s gives 45 degrees
		// about the local z axis.
		Vector3 rotVect = new Vector3(0,0,m_t*rotateSpeed);
		Vector3 pos = m_track.Evaluate(m_t/tCountReal, startPos, targetPos);
		if(m_t > tCountReal)
		{
			cacheTrans.position = targetPos;
			SetShowSkillHpAnim(m_delHp);			
		}
		else
		{
			Vector3 direction = pos - oldPos;
			cacheTrans.position = pos;
			// Skipping a zero step avoids setting forward to a zero vector when the track point
			// has not moved.
			if(direction != Vector3.zero)
			{
				cacheTrans.forward = direction;
				cacheTrans.Rotate(rotVect);
			}
		}
	}
	
	
	public override void UpdateFly()
	{
		if(m_t > tCountReal && !m_arrivalPending)
		{
			return;
		}
		// When m_arrivalPending is set, the position is not advanced, but the arrival block below
		// can still run once.
		if(!m_arrivalPending) this.UpdatePos();
		m_arrivalPending = false;
		
		if(m_t > tCountReal)
		{
			Common.SetObjectVisible(cacheTrans, false);
			Common.SetObjectVisible(m_explodeObj.transform, true);
			cacheTrans.eulerAngles = Vector3.zero;
			m_explodeObj.SetActive(true);
			SoundManager.PlayBattle2DSound(m_explodeSoundName,false, cacheTrans.position);
			m_deadDelay = 2.5f;
		}
	}
}
