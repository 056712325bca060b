using UnityEngine;

/// <summary>
/// NPCDepotB的怪物控制
/// </summary>
public class ThanksGivingMonster : MonoBehaviour
{
    /// <summary>
    /// NPC相机动画枚举
    /// </summary>
    public enum ENPCDepotBAnim
    {

        Null = 0,

        /// <summary>
        /// 空闲
        /// </summary>
        Idle = 1,

        /// <summary>
        /// 空闲状态1
        /// </summary>
        Idle1 = 2,

        /// <summary>
        /// 空闲状态2
        /// </summary>
        Idle2 = 3,

        /// <summary>
        ///  空闲到战斗
        /// </summary>
        Idle_to_fire = 4,

        /// <summary>
        /// 战斗
        /// </summary>
        Fire = 5,

        /// <summary>
        /// 死亡
        /// </summary>
        Dead = 6,
    }

    /// <summary>
    /// NPC特效枚举
    /// </summary>
    public enum ENPCDepotBEffect
    {
        /// <summary>
        /// 开火
        /// </summary>
        Fire = 0,

        /// <summary>
        /// 死亡爆点
        /// </summary>
        DeadBoom = 1,
    }

    public enum ENPCDepotBState
    {
        Null,

        /// <summary>
        /// 空闲
        /// </summary>
        Idle,

        /// <summary>
        /// 战斗
        /// </summary>
        Fire,

        /// <summary>
        /// 死亡
        /// </summary>
        Death,
    }

    private enum PMState
    {
        Idle,
        Attack,
    };
    public SkeletonAnimation m_skeletonAnimation;
    public Transform[] m_shootPos;
    private PMState m_pmState = PMState.Idle;
    private float m_timer = 0;
    private float m_attackCD = 2.0f;
    public Animation m_anims;
    /// <summary>
    /// A time-based attack cycle. After TryAttack the "fire" clip plays, and once m_attackCD
    /// seconds pass the "idle" clip resumes.
    /// </summary>
    void Update()
    {
        if (m_pmState == PMState.Attack)
        {
            // The timer only advances in the Attack state. BeginAttack sets that state and
            // resets m_timer.
            m_timer += Time.deltaTime;
            if (m_timer > m_attackCD)
            {
                //目前是idle动画，攻击状态结束，自动变为idle
                m_pmState = PMState.Idle;
                OnAttackEnd();
            }
        }
    }
    /// <summary>
    /// 攻击获得
    /// </summary>
    public void TryAttack()
    {
        // This guard stops a repeat call from restarting the fire clip during an attack. Outside
        // Attack, every call replays "fire".
        if (m_pmState == PMState.Attack)
        {
            return;
        }
        BeginAttack();
    }
    /// <summary>
    /// 动作开始
    /// </summary>
    private void BeginAttack()
    {
        m_pmState = PMState.Attack;
        m_timer = 0;
        m_anims.Play("fire");
    }
    /// <summary>
    /// 动作结束
    /// </summary>
    private void OnAttackEnd()
    {
        m_anims.Play("idle");
    }
    /// <summary>
    /// 设置攻击
    /// </summary>
    public void SetAttack()
    {
    }

    /// <summary>
    /// 相机动画结束事件
    /// </summary>
    /// <param name="sta"></param>
	public void OnAnimEnd( ENPCDepotBAnim sta )
	{
	}

}
