/*
 * Moves its object in a straight line between two transforms over a fixed time, reading their
 * current positions each FixedUpdate so moving endpoints are followed. On arrival it snaps to the
 * end point and passes the starter object to the callback.
 */
using UnityEngine;
using System.Collections.Generic;

// 兵移动的动画效果
public class SendTroopMovingTarget : MonoBehaviour {
    public delegate void OnPosCallback(Object sender);
	
	bool isMoving = false;
	OnPosCallback m_callback = null;
	Transform m_startPos = null;
	Transform m_endPos = null;
			
	float m_speed;
	float m_startTime;
	float m_endTime;
	
	Object m_starter;
	
	List<Vector3> m_points;
	void UpdatePos()
	{
		if(!isMoving)
		{
			return;
		}
		
		// Progress comes from elapsed time, not distance; e.g. 10 units at speed 5 take 2 s even
		// if the endpoints move meanwhile.
		float currentDis = (Time.time - m_startTime) / (m_endTime - m_startTime);
		
		if (currentDis >= 1)
		{
			OnMoveToEnd();
		}
		else
		{
			currentDis = Mathf.Clamp01(currentDis);
			transform.position = GameUtils.Lerp(m_startPos.position, m_endPos.position, currentDis);
			
		}
	}
	
	
	
	void FixedUpdate()
	{
        UpdatePos();
	}
	
	void OnMoveToEnd()
	{
		isMoving = false;
		transform.position = m_endPos.position;
		if (m_callback != null)
		{
			m_callback(m_starter);
		}
	}
	
	public void StopMove()
	{
		isMoving = false;
	}
	
	public void StartMove(Transform startPos, Transform endPos, float speed, OnPosCallback callback, Object starter)
	{
		isMoving = true;
		m_starter = starter;
		m_startPos = startPos;
		m_endPos = endPos;
		float distance = Vector3.Distance(m_startPos.position, m_endPos.position);
		m_startTime = Time.time;
		m_endTime = Time.time + distance / speed;
		m_speed = speed;
		m_callback = callback;
		transform.position = startPos.position;
	}
}
