/*
 * Moves an object along a list of waypoints in a coroutine, turning toward each point about the Y
 * axis, travelling to it at moveSpeed, snapping onto it and then idling for idleTime seconds. Next
 * picks the following waypoint: without loop it stops after the last point, with loop it wraps to
 * the first, and with loop and pingpong it walks back and forth. Points must be added before
 * StartMove, which resets the position through Init; when the path ends the object is despawned if
 * autoDestroy is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PathMove : MonoBehaviour {
    public const int PATH_POINT_COUNT_MIN = 2;
    public const int DIR_POSITIVE = 1;
    public const int DIR_NEGATIVE = -1;

    public bool autoDestroy = true;
    public bool loop = false;
    public bool pingpong = false;
    public float idleTime = 5.0F;
    public float moveSpeed;

    private Transform _cachedTrans;
    public Transform cachedTrans
    {
        get
        {
            if(_cachedTrans == null)
            {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }

    private int direction = DIR_POSITIVE;
    
    private int currentIndex = 0;

    private List<Vector3> points = new List<Vector3>(PATH_POINT_COUNT_MIN);
    private bool pause = false;

    public void AddPoint(Vector3 pt)
    {
        int len = points.Count;
        // Only the immediately preceding point is compared, so a point may repeat later in the
        // path.
        if(len > 0 && points[len - 1] == pt)
        {
            Debug.LogError("Could not add two same points one after another!");
            return;
        }
        points.Add(pt);
    }

    public void ClearPoint()
    {
        points.Clear();
    }

    public void StartMove()
    {
        // StartCoroutine cannot run on an inactive object, so inactive objects are ignored.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if(Mathf.Approximately(moveSpeed, 0F))
        {
            Debug.LogError("Move speed should not be zero");
            return;
        }
        Init();
        // Started by name so StopMove can stop it with StopCoroutine using the same name.
        StartCoroutine("MoveCoroutine");
    }

    public void Init()
    {
        currentIndex = 0;
        direction = DIR_POSITIVE;
        
        int len = points.Count;
        if(len == 0)
        {
            return;
        }
        Vector3 pos = points[0];
        cachedTrans.position = pos;
        if(len < PATH_POINT_COUNT_MIN)
        {
            return;
        }
        Vector3 dirInit = points[1] - points[0];
        cachedTrans.forward = dirInit;
    }

    private void RecalculateDir()
    {
        // At index 0 the walk always turns forward; at the last index of a ping-pong loop it turns
        // back.
        if (currentIndex == 0)
        {
            direction = DIR_POSITIVE;
        }
        else if (loop && pingpong && currentIndex == points.Count - 1)
        {
            direction = DIR_NEGATIVE;
        }
    }

    private bool Next(out Vector3 pt)
    {
        pt = cachedTrans.position;
        RecalculateDir();
        int t = currentIndex + direction;
        if(loop)
        {
            if(!pingpong)
            {
                // Wraps at the end: with 4 points, index 3 steps to 4 % 4 = 0.
                t %= points.Count;
            }
            currentIndex = t;
            pt = points[t];
            return true;
        }
        else
        {
            // Without loop the direction stays positive, so only the upper end needs checking.
            if (t < points.Count)
            {
                currentIndex = t;
                pt = points[t];
                return true;
            }
        }
        return false;
    }

    public IEnumerator MoveCoroutine()
    {
        if(points.Count < PATH_POINT_COUNT_MIN)
        {
            yield break;
        }
        while(true)
        {
            // Pause is checked only here, so a segment already under way and its idle wait still
            // finish.
            while(pause)
            {
                yield return null;
            }
            Vector3 nextPt;
            bool next = Next(out nextPt);
            if(!next)
            {
                break;
            }
            // 转个方向先
            Vector3 offset = nextPt - cachedTrans.position;
            float distance = offset.magnitude;
            // AddPoint rejects repeated points, but the first point may still match the current
            // position, so a zero distance keeps the current facing.
            Vector3 dir = distance > 0F ? offset / distance : cachedTrans.forward;
            float angle = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, dir);
            cachedTrans.Rotate(new Vector3(0, angle, 0));
            // 再往目标点移动
            float t = distance / moveSpeed;
            while(t > 0F)
            {
                float deltaTime = Time.deltaTime;
                cachedTrans.Translate(dir * moveSpeed * deltaTime, Space.World);
                t -= deltaTime;
                yield return null;
            }
            // 准确一点
            cachedTrans.position = nextPt;
            // 稍等一会
            t = idleTime;
            while(t > 0F)
            {
                t -= Time.deltaTime;
                yield return null;
            }
            yield return null;
        }
        // Reached only when Next returns false, which never happens with loop set.
        if (autoDestroy)
        {
            PoolManager.Despawn(gameObject);
        }
    }

    public void StopMove()
    {
        StopCoroutine("MoveCoroutine");
    }

    public void Pause()
    {
        pause = true;
    }

    public void Resume()
    {
        pause = false;
    }

}
