/*
 * Moves this object to a target point with a speed ramp. Over the first 80% of the distance it
 * speeds up by moveAcc each frame, up to moveSpeedMax, and after that it slows down, but never
 * below moveSpeedMin. It lands exactly on the end point and then invokes the optional callback
 * once. MoveToTarget sets the move up, and Update drives it.
 */
using UnityEngine;

public class FVWeaponMove : MonoBehaviour
{

    public float moveSpeedMax;
    public float moveSpeedMin;
    public float moveAcc;
    float disBetween;
    float m_move;
    float moveSpeed = 0;

    Vector3 startPos;
    Vector3 endPos;

    public delegate void MoveEndCallback();
    public MoveEndCallback m_callback;

    public bool m_isMove = false;
    void Awake()
    {
        m_isMove = false;
    }
    void Update()
    {        
        UpdateMove();
    }
    void UpdateMove()
    {
        if (!m_isMove)
        {              
            return;
        }

        if (m_move < 0.8f * disBetween)
        {
            // The acceleration is added once per frame and is not scaled by Time.deltaTime, so the
            // ramp depends on the frame rate.
            moveSpeed += moveAcc;

            if (moveSpeed > moveSpeedMax)
            {
                moveSpeed = moveSpeedMax;
            }
        }
        else
        {
            moveSpeed -= moveAcc;
            if (moveSpeed < moveSpeedMin)
            {
                moveSpeed = moveSpeedMin;
            }
        }

        float delMove = moveSpeed * Time.deltaTime;

        m_move += delMove;
        // This clamps overshoot. With disBetween 10, m_move 9.8 and a step of 0.5, the sum 10.3 is
        // clamped to 10 and the move ends.
        if (m_move > disBetween)
        {
            m_move -= delMove;
            delMove = disBetween - m_move;
            m_move = disBetween;
            m_isMove = false;
        }
        // A zero distance would make the lerp fraction divide by zero, so the object simply stays
        // at startPos.
        if (disBetween == 0)
        {
            this.transform.position = startPos;
        }
        else
        {
            transform.position = GameUtils.Lerp(startPos, endPos, m_move / disBetween);
        }

        if (!m_isMove && m_callback != null)
        {
            m_callback();
        }
    }

    public void MoveToTarget(Vector3 pos, MoveEndCallback endCallback = null,bool needUsePosY = false)
    {
        this.m_move = 0;
        this.moveSpeed = 0;

        startPos = transform.position;
        if (!needUsePosY)
        {
            // By default the target height is replaced with the current height, so the move stays
            // level.
            pos = new Vector3(pos.x, transform.position.y, pos.z);
        }
        endPos = pos;

        this.disBetween = (startPos - endPos).magnitude;

        m_isMove = true;
        // Calling this again during a move restarts the move from the current position and
        // replaces the previous callback.
        m_callback = endCallback;
    }

}
