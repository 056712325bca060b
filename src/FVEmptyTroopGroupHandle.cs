/*
 * Pooled container for one troop row that owns up to four ship groups, stored by position, and up
 * to two motherships, stored in slots assigned by mothership id. It relays per-frame updates,
 * particle pausing and target clearing to every non-null child. On despawn it returns each child
 * to the pool and empties its slot. msPosInfo maps a mothership id to slot 0 or 1 in order of
 * first lookup and is cleared when the container is spawned again.
 */
using System.Collections.Generic;
using UnityEngine;

public class FVEmptyTroopGroupHandle : FVHandleBase
{
    public long troopID;//横队唯一id(MMTroopID)
    public FVShipGroupHandle[] shipGroup;//舰船组对象
    public FVMotherShipHandle[] mShip;//母舰对象
    public Dictionary<int, int> msPosInfo;//母舰位置
    public bool isAttack;//是否正在攻击

    /// <summary>
    /// Runs the base passive update only when m_isPassiveUpdate is set; it is false after Awake and
    /// after each spawn.
    /// </summary>
    void Update()
    {
        if (m_isPassiveUpdate)
        {
            UpdatePassive();
        }
    }

    //逻辑更新
    public override void UpdateAllComponent()
    {
        for (int i = 0; i < shipGroup.Length; i++)
        {
            if (shipGroup[i] != null)
            {
                shipGroup[i].SelfUpdate();
            }
        }

        for (int i = 0; i < mShip.Length; i++)
        {
            if (mShip[i] != null)
            {
                mShip[i].SelfUpdate();
            }
        }
    }

    //设置所有粒子暂停
    public override void SetAllParticlePause(bool b)
    {
        // Only a real change is propagated, so repeated calls with the same value do no work.
        if (b != m_particlePause)
        {
            m_particlePause = b;

            for (int i = 0; i < shipGroup.Length; i++)
            {
                if (shipGroup[i] != null)
                {
                    shipGroup[i].SetAllParticlePause(b);
                }
            }

            for (int i = 0; i < mShip.Length; i++)
            {
                if (mShip[i] != null)
                {
                    mShip[i].SetAllParticlePause(b);
                }
            }
        }
    }

    private void Awake()
    {
        isAttack = false;

        //初始化舰船数组
        shipGroup = new FVShipGroupHandle[4];

        //初始化母舰数组
        mShip = new FVMotherShipHandle[2];

        //初始化母舰位置信息
        msPosInfo = new Dictionary<int, int>();

        m_isPassiveUpdate = false;
        m_passivePauseTime = -1;

        m_particlePause = false;

        // Pool events are subscribed once here; per-use resets happen in OnSpawn and OnDespawn.
        m_pool.Spawned += OnSpawn;
        m_pool.Despawned += OnDespawn;
    }

    //对象池激活
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        isAttack = false;

        //重置母舰位置信息
        msPosInfo.Clear();

        m_isPassiveUpdate = false;
    }

    //对象池回收
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        base.OnDespawn(sender, e);

        //回收母舰
        for (int i = 0; i < mShip.Length; i++)
        {
            if (mShip[i] != null)
            {
                PoolManager.Despawn(mShip[i].gameObject);
                mShip[i] = null;
            }
        }

        //回收舰船组
        for (int i = 0; i < shipGroup.Length; i++)
        {
            if (shipGroup[i] != null)
            {
                // The fake display flag is reset before the group goes back to the pool.
                shipGroup[i].m_display.m_isFake = false;
                PoolManager.Despawn(shipGroup[i].gameObject);
                shipGroup[i] = null;
            }
        }
    }

    //设置横队唯一id
    public void SetTroopGroupID(long tID)
    {
        troopID = tID;
    }

    //获取横队唯一id
    public long GetTroopID()
    {
        return troopID;
    }

    //设置舰船组对象
    public void SetShipGroupByPos(int pos, FVShipGroupHandle sg, long mHp)
    {
        // pos must be 0 to 3, the size of shipGroup; any other value throws.
        shipGroup[pos] = sg;
    }

    //设置母舰对象
    public void SetMSByMSID(int msID, FVMotherShipHandle ms, long mHp)
    {
        int pos = GetMSPosByMSID(msID);

        // The third and later distinct ids get slot 2 and are ignored.
        if (pos > 1)
        {
            return;
        }

        mShip[pos] = ms;
    }

    //获取母舰位置
    public int GetMSPosByMSID(int msID)
    {
        int pos = 0;

        if (msPosInfo.TryGetValue(msID, out pos))
        {
        }
        else
        {
            //设置当前数据的索引位置
            pos = msPosInfo.Count;

            // New ids take the next free slot, so the first id gets 0 and the second gets 1. A
            // third new id gets 2, which is returned but not stored, so callers must treat any
            // value above 1 as full.
            if (pos < 2)
            {
                //保存该母舰数据位置信息
                msPosInfo.Add(msID, pos);
            }
        }

        return pos;
    }

    //通过位置获取舰船组对象
    public FVShipGroupHandle GetShipGroupByPos(int pos)
    {
        // Throws for pos outside 0 to 3; returns null for an empty slot.
        return shipGroup[pos];
    }

    //通过位置删除舰船组对象
    public void RemoveShipGroupByPos(int pos)
    {
        if (shipGroup[pos] != null)
        {
            shipGroup[pos].m_display.CleanAllBoat();
            shipGroup[pos].ClearTargets();
            PoolManager.Despawn(shipGroup[pos].gameObject);
            shipGroup[pos] = null;
        }
    }

    //通过母舰Id获取母舰对象
    public FVMotherShipHandle GetMSByMSID(int msID)
    {
        int pos;
        // Unknown ids return null without claiming a slot, unlike GetMSPosByMSID.
        if (!msPosInfo.TryGetValue(msID, out pos))
        {
            return null;
        }

        if (pos > 1)
        {
            return null;
        }

        return mShip[pos];
    }

    //通过母舰Id删除母舰对象
    public void RemoveMSByMSID(int msID)
    {
        int pos;
        if (!msPosInfo.TryGetValue(msID, out pos))
        {
            return;
        }

        if (pos > 1)
        {
            return;
        }

        // The id keeps its slot mapping, so adding it again reuses the same slot.
        if (mShip[pos] != null)
        {
            mShip[pos].ClearTargets();
            PoolManager.Despawn(mShip[pos].gameObject);
            mShip[pos] = null;
        }
    }

    //清除目标
    public override void ClearTargets()
    {
        ClearShipGroupTarget();
        ClearMSTarget();
    }

    //清除舰船组目标
    public void ClearShipGroupTarget()
    {
        for (int i = 0; i < shipGroup.Length; i++)
        {
            if (shipGroup[i] != null)
            {
                shipGroup[i].ClearTargets();
            }
        }
    }

    //清除母舰组目标
    public void ClearMSTarget()
    {
        for (int i = 0; i < mShip.Length; i++)
        {
            if (mShip[i] != null)
            {
                mShip[i].ClearTargets();
            }
        }
    }
}
