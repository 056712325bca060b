/*
 * Holds a ship's shooting state and a fixed set of up to 15 projectile or summoned objects,
 * leaving most shooting behaviour to overrides. AddToShootObjBuff puts an object in the first
 * empty slot, UpdateShootObjBuff ticks every filled slot, and RemoveShootObjBuff despawns the
 * object through the pool and frees its slot; FVNormalShipShootObjBase calls that removal when its
 * death delay runs out.
 */
using System;
using UnityEngine;

public class FVNormalShipShootBase : MonoBehaviour
{
    public FVNormalShipHandle m_handle;

    public bool isAttacker;                 // 是否是进攻方，side 列的船是 false，side 列的炮台也是 false
    public bool isMonster = false;
    public int m_speedScale = 6;
    public BattleObjCreatorMap shipCreatorMap;
    public FVBattleField fvBattleField;
    public FVShipGroupDisplay fvShipGroup;
    public NPCBattle npcBattle;

    public float m_speed;   // 飞行速度，大船比小船飞的更快
    public MapBattleBoatUVAnim m_anim;    // 船动画处理
    public float m_idleWaitTime;
    public bool m_enable;
    public bool m_isPause;          // 是否原地攻击
    public int m_specialEffect;     // 特效
    public Transform m_target;      // 目标对象
    public int m_targetPos;         // 目标位置
    public int m_targetIndex;       // 目标

    protected UVAimComponent m_aim;

    protected UVMoveComponent m_move;

    /// <summary>
    /// Forwards to the handle, which may take the flag from its mother group, so m_handle must be
    /// set before this is read.
    /// </summary>
    public bool isPassiveUpdate
    {
        get
        {
            return m_handle.isPassiveUpdate;
        }
    }

    public Vector3 m_targetPosition;
    public float m_targetHeight;
    public FVTroopGroupHandle m_targetTroop;

    public string m_shootObjName;
    public GameObject debugShootObjPrefab;

    public bool m_isTower;

    /* 最多射15发炮弹和小怪 */
    public FVNormalShipShootObjBase[] m_allShootObj;

    // Use this for initialization
    protected void Awake()
    {
        m_anim = GetComponentInChildren<MapBattleBoatUVAnim>();
        m_aim = GetComponent<UVAimComponent>();
        m_idleWaitTime = -1f;
        m_move = GetComponent<UVMoveComponent>();
        // -1 means no target position, which SelectTarget checks before looking one up.
        m_targetPos = -1;
        m_targetIndex = -1;
        m_targetHeight = 0;
        m_targetTroop = null;
        m_allShootObj = new FVNormalShipShootObjBase[15];
    }

    public virtual void OnSpawn(System.Object sender, System.EventArgs e)
    {
        m_isTower = false;
    }

    public virtual void OnDespawn(System.Object sender, System.EventArgs e)
    {
        m_isTower = false;
    }

    public void ShootRandomTarget()
    {
    }

    public virtual void StartShootRound()
    {
    }

    public virtual void ShootTarget(Transform target, int damage, bool isShootDamage)
    {
    }

    public virtual void ShootTargetByAnim(GameObject target)
    {
    }

    public void initStartShoot()
    {
    }

    public void InitShoot(float shoottime, int shootcount, float hitrate)
    {
    }

    /// <summary>
    /// Pausing clears the idle wait and shows the stopped pose; resuming draws a random wait
    /// between 0 and 0.4 s, so each ship gets its own wait.
    /// </summary>
    public void SetAttackPauseState(bool isPause)
    {
        m_isPause = isPause;
        if (isPause)
        {
            m_idleWaitTime = -1;

            m_anim.PlayStop(true);
        }
        else
        {
            m_idleWaitTime = UnityEngine.Random.Range(0.0f, 0.4f);
        }
    }

    /// <summary>
    /// Clears the idle wait and the attack flag and switches the animation to moving.
    /// </summary>
    public void SetAttackStopAndRetreat()
    {
        m_idleWaitTime = -1;
        m_anim.isPlayAttack = false;
        m_anim.PlayMove();
    }

    /// <summary>
    /// Leaves m_target unchanged when there is no battlefield or m_targetPos is still -1.
    /// </summary>
    public void SelectTarget()
    {
        if (fvBattleField != null && m_targetPos != -1)
        {
            m_target = fvBattleField.GetTargetPos(m_targetPos, m_targetIndex, isAttacker);
        }
    }

    public virtual void SelfUpdate()
    {
    }

    public virtual void PauseAni()
    {
    }

    public virtual void ResumeAni()
    {
    }

    public virtual void PlayDefendAttack()
    {
    }

    public void AddToShootObjBuff(FVNormalShipShootObjBase shootObj)
    {
        // A full buffer logs an error and drops the object, so no more than 15 are tracked at
        // once.
        int pos = FindPosInObjBuff();
        if (pos == -1)
        {
            Debug.LogError("shoot base buff is full");
            return;
        }
        m_allShootObj[pos] = shootObj;
    }

    public void UpdateShootObjBuff()
    {
        for (int i = 0; i < m_allShootObj.Length; i++)
        {
            if (m_allShootObj[i] != null)
            {
                m_allShootObj[i].SelfUpdate();
            }
        }
    }

    /// <summary>
    /// Matches by reference, despawns through PoolManager and nulls the slot so FindPosInObjBuff
    /// can hand it out again.
    /// </summary>
    public void RemoveShootObjBuff(FVNormalShipShootObjBase shootObj)
    {
        for (int i = 0; i < m_allShootObj.Length; i++)
        {
            if (m_allShootObj[i] == shootObj)
            {
                PoolManager.Despawn(shootObj.gameObject);
                m_allShootObj[i] = null;
            }
        }
    }

    public int FindPosInObjBuff()
    {
        for (int i = 0; i < m_allShootObj.Length; i++)
        {
            if (m_allShootObj[i] == null)
            {
                return i;
            }
        }
        return -1;
    }
}
