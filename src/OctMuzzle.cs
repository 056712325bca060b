using UnityEngine;

/// <summary>
/// 炮筒发射管理器
/// </summary>
public class OctMuzzle : MonoBehaviour
{
    public Transform shootPoint;					//发射点
    public string bulletName;						//子弹名

    /// <summary>
    /// Static, so every muzzle shares one "AllMissiles" parent under the fight effects container.
    /// </summary>
    private static Transform allShells;				//存储
    private Transform mTarget;						//目标物体
    private OctHitBase hitBase;						//发射对象

    private Transform missileParent					//追踪类型的对象父节点
    {
        get
        {
            if(allShells == null)
            {
                allShells = new GameObject("AllMissiles").transform;
                allShells.transform.parent = ContainerMgr.Instance.FightFX;
            }

            return allShells;
        }
    }

    /// <summary>
    /// 发射
    /// </summary>
    /// <param name="target">目标物体</param>
    /// <param name="targetOffset">xyz目标偏移</param>
    /// <param name="hitTime">飞行时间</param>
    /// <param name="accumTime">蓄力时间</param>
    public OctHitBase ShootTargetByAnim(GameObject target, Vector3 targetOffset,
        float hitTime, float accumTime = 0f, bool autoRelease = true)
    {
        if (!target)
        {
            return null;
        }

        // A shot that does not release itself is tracked in hitBase; any new shot first removes the
        // previous one, which would otherwise never leave the scene.
        Stop();

        mTarget = target.transform;
        // Expects the pool to return an object; a missing bulletName entry fails at the next line.
        GameObject go = PoolManager.Spawn(bulletName, false);
        // Scale is reset before parenting so the pooled object does not keep an earlier size.
        go.transform.localScale = Vector3.one;
        go.transform.parent = missileParent;
        
        hitBase = go.GetComponent<OctHitBase>();
        hitBase.InitAllParticls();

        if (shootPoint)
        {
            hitBase.Launch(shootPoint, mTarget, targetOffset, hitTime, accumTime, autoRelease);
        }
        else
        {
            hitBase.Launch(transform, mTarget, targetOffset, hitTime, accumTime, autoRelease);
        }

        OctHitBase shot = hitBase;
        if (autoRelease)
        {
            hitBase = null;
        }
        return shot;
    }

    /// <summary>
    /// 强制终止
    /// </summary>
    public void Stop()
    {
        if (!hitBase)
        {
            return;
        }

        PoolManager.Despawn(hitBase.gameObject);
        hitBase = null;
    }
}
