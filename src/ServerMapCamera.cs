using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The server map's camera: moves (at once or over a duration) within the limit the map sets and tells the
/// registered listeners (the ServerMap) where it now stands, so the blocks around it are rebuilt.
/// </summary>
public class ServerMapCamera : MonoBehaviour
{
    /// <summary>
    /// minX, maxX, minY, maxY (ServerMapUtils.CalculateCameraLimit).
    /// </summary>
    Vector4 mLimit = new Vector4(float.MinValue, float.MaxValue, float.MinValue, float.MaxValue);
    List<Action<Vector3>> mPosChangeCallbacks = new List<Action<Vector3>>();

    bool mMoving = false;
    Vector3 mMoveFrom;
    Vector3 mMoveTo;
    float mMoveDuration;
    float mMoveTime;

    public void SetCameraLimit(Vector4 limit)
    {
        mLimit = limit;
        transform.position = Clamp(transform.position);
    }

    public void MoveTo(Vector3 pos, float duration)
    {
        Vector3 dest = Clamp(new Vector3(pos.x, pos.y, transform.position.z));
        if (duration <= 0.0f)
        {
            mMoving = false;
            transform.position = dest;
            OnPositionChanged();
            return;
        }
        mMoveFrom = transform.position;
        mMoveTo = dest;
        mMoveDuration = duration;
        mMoveTime = 0.0f;
        mMoving = true;
    }

    void Update()
    {
        if (!mMoving)
        {
            return;
        }
        mMoveTime += Time.deltaTime;
        float t = Mathf.Clamp01(mMoveTime / mMoveDuration);
        transform.position = Vector3.Lerp(mMoveFrom, mMoveTo, t);
        if (t >= 1.0f)
        {
            mMoving = false;
        }
        OnPositionChanged();
    }

    Vector3 Clamp(Vector3 pos)
    {
        pos.x = Mathf.Clamp(pos.x, mLimit.x, mLimit.y);
        pos.y = Mathf.Clamp(pos.y, mLimit.z, mLimit.w);
        return pos;
    }

    public void RegisterPosChangeCallback(Action<Vector3> callback)
    {
        if (!mPosChangeCallbacks.Contains(callback))
        {
            mPosChangeCallbacks.Add(callback);
        }
    }

    public void UnregisterPosChangeCallback(Action<Vector3> callback)
    {
        mPosChangeCallbacks.Remove(callback);
    }

    public void OnPositionChanged()
    {
        Vector3 pos = transform.position;
        for (int i = 0; i < mPosChangeCallbacks.Count; ++i)
        {
            mPosChangeCallbacks[i](pos);
        }
    }
}
