/*
 * Fires a skeleton-animated cannon. It plays the attack animation on track 0, has each muzzle
 * shoot at one shared, randomly jittered point on the target, and hooks a Lua hit callback onto
 * the shot. With autoRelease off, the attack loops until Stop returns every muzzle and the
 * animation to idle.
 */
using UnityEngine;

public class OctCannon : MonoBehaviour
{
    public SkeletonAnimation skeletonAnim;
    public OctMuzzle[] muzzles;
    public float randomOffset;

    public void Shot(GameObject target, float hitTime, float accumTime = 0f, bool autoRelease = true)
    {
        if (!target || muzzles == null)
            return;

        float tm;
        if (autoRelease)
        {
            // The attack plays once, and idle is queued after it with the attack entry's EndTime
            // as the delay.
            tm = PlayAnim("attack", false);
            AddAnim("idle", true, tm);
        }
        else
        {
            PlayAnim("attack", true);
        }

        // The jitter lies in the x-y plane within randomOffset, and all muzzles share it.
        Vector3 offset = (Vector3)(Random.insideUnitCircle * randomOffset);
        OctHitBase hit = null;
        for (int i = 0, len = muzzles.Length; i < len; ++i)
        {
            hit = muzzles[i].ShootTargetByAnim(target, offset, hitTime, accumTime, autoRelease);
        }

        // hit holds only the last muzzle's result, so only that hit triggers the Lua callback.
        if (autoRelease && hit)
        {
            LuaOctBattleOnHit luaCallback = LuaMessageWrapper.Instance.GetLuaFunction<LuaOctBattleOnHit>(LuaMessageID.OctBattleOnHit);
            if (luaCallback != null)
                hit.onHit += () => luaCallback();
        }
    }

    public void Stop()
    {
        for (int i = 0, len = muzzles.Length; i < len; ++i)
        {
            muzzles[i].Stop();
        }
        PlayAnim("idle", true);
    }

    public float PlayAnim(string animName, bool loop)
    {
        if (!skeletonAnim)
            return 0f;
        var entry = skeletonAnim.state.SetAnimation(0, animName, loop);
        return entry.EndTime;
    }

    public float AddAnim(string animName, bool loop, float delayTime)
    {
        if (!skeletonAnim)
            return 0f;
        var entry = skeletonAnim.state.AddAnimation(0, animName, loop, delayTime);
        return entry.EndTime;
    }
}
