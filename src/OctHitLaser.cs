/*
 * Beam variant of the hit base: after an optional charge at the source, it fires a fly effect that
 * stretches from the source toward the fixed target point over the flight time. Arrival triggers
 * the first hit, and from then on OnUpdate repeats OnHit once every hitInterval seconds while the
 * object keeps updating.
 */
using UnityEngine;


/// <summary>
/// 激光命中处理 
/// </summary>
public class OctHitLaser : OctHitBase
{
    protected float mLastHitTime;			//上次命中的System时间
    protected bool mArriveTarget;			//是否已达目标
    protected bool mAccumComplete;			//已完成蓄力

    public float length = 2.0f;				//激光idle时的长度
    public float hitInterval = 1.0f;		//命中的间隔

    public override void Launch(Transform source, Transform target, Vector3 targetOffset,
        float flyTime, float accumTime = 0f, bool autoRelease = true)
    {
        base.Launch(source, target, targetOffset, flyTime, accumTime, autoRelease);
        mArriveTarget = false;
        mLastHitTime = 0;

        //播放蓄力
        if (accumTime > 0)
        {
            mAccumComplete = false;

            PlayEffect(mAccumEffect, source);
            PlaySound(accumSound);
        }
        else
        {
            mAccumComplete = true;
            Shot();
        }
    }

    protected override void OnUpdate(float elapseTime)
    {
        base.OnUpdate(elapseTime);

        UpdateAccum(elapseTime);
        SetLaserScale(elapseTime);

        if (!mArriveTarget)
        {
            return;
        }

        float nowTime = Time.realtimeSinceStartup;
        // Repeats hits at the configured interval; the OnHit override resets mLastHitTime, so the
        // hit fired on arrival is not repeated in the same frame.
        if (nowTime - mLastHitTime >= hitInterval)
        {
            mLastHitTime = nowTime;
            OnHit();
        }
    }

    private void UpdateAccum(float elapseTime)
    {
        if (mAccumComplete)
        {
            return;
        }

        if (elapseTime >= mAccumTime)
        {
            mAccumComplete = true;
            StopEffect(mAccumEffect);

            Shot();

        }
    }

    private void Shot()
    {
        //播放发射
        PlayEffect(mLaunchEffect, mSource);

        //播放飞行
        PlayEffect(mFlyEffect, mSourcePos, Vector3.one);
        SetEffectDir(mFlyEffect, mSourcePos, mTargetPos);
        // Starts the beam at zero length when there is no charge; with a charge, the elapsed time
        // passed here is below mAccumTime, so the call returns without change.
        SetLaserScale(0f);

        PlaySound(launchSound, true);
    }

    void SetLaserScale(float elapseTime)
    {
        if (!mFlyEffect || mArriveTarget)
        {
            return;
        }

        if (elapseTime < mAccumTime)
        {
            return;
        }

        // The z scale is distance over idle length: 10 units with length 2 gives 5. Lerp clamps
        // the fraction, so with a 0.5 s charge and 1 s flight, elapsed 1.0 gives 2.5 and anything
        // past 1.5 stays at 5.
        float scaleVal = Vector3.Distance(mSourcePos, mTargetPos) / length;
        float flyTime = elapseTime - mAccumTime;

        float val = Mathf.Lerp(0, scaleVal, flyTime / mFlyTime);
        mFlyEffect.transform.localScale = new Vector3(8f, 1f, val);

        if (flyTime >= mFlyTime)
        {
            mArriveTarget = true;
            OnHit();
        }
    }

    protected override void OnHit()
    {
        base.OnHit();
        mLastHitTime = Time.realtimeSinceStartup;
    }
}
