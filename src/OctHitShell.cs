/*
 * Projectile variant: the fly effect moves from the source's current position to the fixed target
 * point, along a TrackInfo curve when one is set or in a straight line otherwise. It turns to face
 * its frame-to-frame movement, and reaching the flight time stops it and triggers one hit.
 */
using UnityEngine;


/// <summary>
/// 子弹命中处理
/// </summary>
public class OctHitShell : OctHitBase
{
    public TrackInfo traceInfo = null;					//轨迹对象
    public float shellScale = 1f;						//缩放

    public override void Launch(Transform source, Transform target, Vector3 targetOffset,
        float flyTime, float accumTime = 0f, bool autoRelease = true)
    {
        base.Launch(source, target, targetOffset, flyTime, accumTime, autoRelease);

        PlayEffect(mLaunchEffect, source);

        PlayEffect(mFlyEffect, mSourcePos, Vector3.one * shellScale);
        SetEffectDir(mFlyEffect, mSourcePos, mTargetPos);

        PlaySound(launchSound);
        PlaySound(flySound, true);
    }

    protected override void OnUpdate(float elapseTime)
    {
        base.OnUpdate(elapseTime);

        Vector3 oldPos = mFlyEffect.transform.position;

        // Progress is elapsed over flight time, so 0.5 s into a 2 s flight passes 0.25; a fly
        // effect is required here, as its transform is read without a check.
        if (traceInfo)
        {
            Vector3 newPos = traceInfo.Evaluate(elapseTime / mFlyTime, mSource.position, mTargetPos);
            mFlyEffect.transform.position = newPos;
            SetEffectDir(mFlyEffect, oldPos, newPos);
        }
        else
        {
            Vector3 newPos = Vector3.Lerp(mSource.position, mTargetPos, elapseTime / mFlyTime);
            mFlyEffect.transform.position = newPos;
            SetEffectDir(mFlyEffect, oldPos, newPos);
        }

        if (elapseTime >= mFlyTime)
        {
            StopEffect(mFlyEffect);
            mIsFlying = false;

            OnHit();
        }
    }
}
