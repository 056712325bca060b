/*
 * Moves its own transform in a straight line from one transform's position to another's, turning
 * it to face the direction of travel, and calls back with the starter object on arrival. StartMove
 * fixes the timing and FixedUpdate advances the motion.
 */
using UnityEngine;

public class ShipyardMovingTarget : MonoBehaviour {

    public delegate void OnPosCallback(Object sender);

    private bool isMoving = false;
    private OnPosCallback m_callback;
    private Transform m_startPos;
    private Transform m_endPos;
    private float m_speed;

    private float m_startTime;
    private float m_endTime;
    private Object m_starter;

    private void UpdatePos()
    {
        if (!isMoving)
        {
            return;
        }

        // Progress comes from elapsed time, not distance covered: 10 units at speed 2 take 5
        // seconds, so after 2.5 seconds t is 0.5. Endpoint positions are read on every step, so
        // moving endpoints are followed.
        float t = (Time.time - m_startTime) / (m_endTime - m_startTime);
        if (t >= 1)
        {
            OnMoveToEnd();
        }
        else
        {
            t = Mathf.Clamp01(t);

            Vector2 playerPos2D = new Vector2(transform.position.x, transform.position.z);

            transform.position = GameUtils.Lerp(m_startPos.position, m_endPos.position, t);

            Vector3 newPos = transform.position;
            Vector2 newPos2D = new Vector2(newPos.x, transform.position.z);
            // Heading on the XZ plane from the last position; subtracting it from 90 turns the model so it
            // faces along the path.
            float angle = 90 - Mathf.Atan2(newPos2D.y - playerPos2D.y, newPos2D.x - playerPos2D.x) * Mathf.Rad2Deg;
            transform.localEulerAngles = new Vector3(0, angle, 0);
        }             
    }

    private void FixedUpdate()
    {
        UpdatePos();
    }    	

    private void OnMoveToEnd()
    {
        isMoving = false;
        // Snaps exactly onto the end point before the callback, since the last step may stop short
        // of it.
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
        float dist = Vector3.Distance(m_startPos.position, m_endPos.position);        
        m_startTime = Time.time;
        m_endTime = Time.time + dist / speed;
        m_speed = speed;
        m_callback = callback;
        transform.position = startPos.position;
    }
}
