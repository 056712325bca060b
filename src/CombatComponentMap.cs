/*
 * Represents one troop on the world map as four gunboat models that are spawned in formation,
 * thinned out as hit points fall, and removed once none remain. CreateBoat instantiates the boats
 * and records them in CombatMapShips. setHP destroys the boats beyond the share that the health
 * ratio allows. Update calls checkDestroySelf every frame, and once every boat is gone it removes
 * this object from the creator's attack or defend list and destroys it. CreateBoat should run
 * before the first Update, because while CombatMapShips is all empty checkDestroySelf destroys the
 * troop at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CombatComponentMap : MonoBehaviour
{
	public long m_troopID;
	public int m_hp;
	public int m_maxHp;
	public BattleObjCreatorMap shipCreatorMap;

	public GameObject[] CombatMapShips;

	public int m_boatCount; //主船数量 目前为四艘。

	private bool m_isMonster;
	private bool m_isAttacker;


    public float[] shootWaitTime;
    public int[] shootCount;
    public float[] shootTime;

    public int[] shootNum;
    public float[] m_t;

    public int m_shipCount; //船身数量

	/// <summary>
	/// Shared by every instance: one parent object for map bullets, created by whichever instance
	/// wakes first.
	/// </summary>
	private static GameObject allMapBullets;
	
	void Awake()
	{
		if(allMapBullets == null)
		{
			allMapBullets = new GameObject("AllMapBullets");
		}

        ClearShootParams();

        // Fixed at four slots, matching the four boats CreateBoat creates; checkDestroySelf treats
        // the troop as gone when all four slots are empty.
        CombatMapShips = new GameObject[4];
        m_shipCount = 0;
	}

    void Update()
    {
        checkDestroySelf();
    }
    /// <summary>
    /// Allocates the per-boat shooting arrays for four boats and gives each slot fresh random
    /// timing through SetShootParam.
    /// </summary>
    private void ClearShootParams()
    {
        shootWaitTime = new float[4];
        shootCount = new int[4];
        shootTime = new float[4];

        shootNum = new int[4];
        m_t = new float[4];

        for (int i = 0; i < 4; i++)
        {
            shootNum[i] = 0;
            m_t[i] = 0f;

            SetShootParam(i);
        }
    }
    private void UpdateShootBullet()
    {
        for (int i = 0; i < m_boatCount; i++)
        {
            if (m_t[i] > shootTime[i])
            {
                SetShootParam(i);
            }
            else
            {
                int n =(int ) (m_t[i] * shootCount[i] / shootTime[i]);
                if (n >= shootNum[i])
                {
                    ShootBulletMap(i);
                    shootNum[i]++;
                }

                m_t[i] += Time.deltaTime;
            }
        }
    }
    private void ShootBulletMap(int index)
    {
        GameObject bullet = PoolManager.Spawn("bullet_map", false);
		bullet.transform.parent = allMapBullets.transform;
		
		GameObject target = shipCreatorMap.SelectRandomTarget(m_isAttacker);
        if(target)
            bullet.GetComponent<BulletMap>().Init(CombatMapShips[index].transform.position, target.transform, 0.5f, 0);
    }

    /// <summary>
    /// Randomizes one boat's volley and resets its counters. The wait is 1 to 3 seconds. The shot
    /// count is 2, 3 or 4, because integer Range excludes its upper bound. The volley time is 2 to
    /// 4 seconds.
    /// </summary>
    private void SetShootParam(int index)
    {
        shootWaitTime[index] = 2f + UnityEngine.Random.Range(-1f, 1f);
        shootCount[index] = 3 + UnityEngine.Random.Range(-1, 2);
        shootTime[index] = 3f + UnityEngine.Random.Range(-1f, 1f);
        shootNum[index] = 0;
        m_t[index] = 0f;
    }

	/// <summary>
	/// Builds the four-boat formation for a troop. If troopArrive holds Troop(Clone)/March(Clone)
	/// with a MarchPos, that component supplies the start slots; otherwise boats start at this
	/// transform or at the creator.
	/// </summary>
	public void CreateBoat(long troopid,string boattypes,Vector3 boatpos,GameObject troopArrive,
	                       int mapBattleDir,bool isattacker,bool ismonster,bool isStart)
	{
		m_troopID = troopid;
		m_isAttacker = isattacker;
		string battleobj = "_GameObject/Battle&Worldmap/Prefab/New_gunboat";

		string[] boattype = boattypes.Split(new char[] { '\u0001' });
		// Split returns at least one part, so this check rejects only strings with four or more
		// parts, logging an error and creating no boats.
		if(boattype.Length <= 0 || boattype.Length > 3)
		{
			Debug.LogError("world map battle ships error");
			return;
		}

        MarchPos marchposscript = null;
        if (troopArrive != null)
        {
            Transform child = troopArrive.transform.FindChild("Troop(Clone)");
            if (child != null)
            {
                Transform marchchild = child.FindChild("March(Clone)");
                if (marchchild != null)
                {
                    marchposscript = marchchild.GetComponent<MarchPos>();
                }
            }
        }

        m_boatCount = 4;
	    float offsetX, offsetZ;

        // When the creator's parent is a MonsterPoint whose display control is still in state 0,
        // the display moves to state 2 for a starting battle or to state 1 otherwise; other states
        // are left alone.
        MonsterPoint pp = shipCreatorMap.transform.parent.GetComponent<MonsterPoint>();
        if (pp != null)
        {
            PveDisplayControl ctrl = pp.mesh.GetComponent<PveDisplayControl>();
            if (ctrl != null && ctrl.m_state == 0)
            {
                if (isStart)
                {
                    ctrl.SetPveDisplayState(2);
                }
                else
                {
                    ctrl.SetPveDisplayState(1);
                }
            }
        }
		for(int i = 0; i < 4; i++)
		{
			Vector3 offset = Vector3.zero;
		    offsetX = UnityEngine.Random.Range(0.06f, 0.09f);
            offsetZ = UnityEngine.Random.Range(0.06f, 0.09f);
		    float angleOffsetX = 0.10f;
		    float angleOffsetZ = 0.10f;
            float midOffsetZ = 0.15f;
			// Formation offsets on local axes: boats 0 and 1 sit 0.1 ahead and 0.1 to the left or
			// right, and boats 2 and 3 sit 0.15 to the left or right on the centre line.
			switch(i)
			{
				//头部船
				case 0: offset = transform.forward * angleOffsetX + transform.right * -angleOffsetZ; break;
				case 1: offset = transform.forward * angleOffsetX + transform.right * angleOffsetZ; break;
                case 2: offset = transform.right * -midOffsetZ; break;
                case 3: offset = transform.right * midOffsetZ; break;
			//中间船
                case 4: offset = transform.right * -angleOffsetZ; break;
                case 5: offset = transform.right * angleOffsetZ; break;

                    //尾部船
				case 6: offset = transform.forward * -angleOffsetX + transform.right * -midOffsetZ; break;
				case 7: offset = transform.forward * -angleOffsetX + transform.right * midOffsetZ; break;
			}
			GameObject newobj = Instantiate(Resources.Load(battleobj)) as GameObject;
		    // Without march slots, a starting battle or an attacker appears directly in formation,
		    // while a defender appears near the creator at half the offset and sails to its slot.
		    if (marchposscript == null)
		    {
                if (isStart || m_isAttacker)
                {
                    newobj.transform.position = this.transform.position + offset;
                    newobj.transform.rotation = this.transform.rotation;
                }
                else
                {
                    newobj.transform.position = shipCreatorMap.gameObject.transform.position + offset / 2;
                    newobj.transform.rotation = this.transform.rotation;
                    newobj.GetComponent<MoveComponentMap>().GoTarget(this.transform, this.transform.position + offset, false);
                }
		    }
            else
            {
				// With march slots, an attacker starts at march slot i, so m_marchPos needs at
				// least four entries, and then sails into formation.
				if (m_isAttacker)
				{
	                newobj.transform.position = marchposscript.m_marchPos[i].position;
	                newobj.transform.rotation = marchposscript.m_marchPos[i].rotation;
	                newobj.GetComponent<MoveComponentMap>().GoTarget(this.transform, this.transform.position + offset, false);
				}
				else
				{
                    newobj.transform.position = shipCreatorMap.gameObject.transform.position + offset / 2;
                    newobj.transform.rotation = this.transform.rotation;
                    newobj.GetComponent<MoveComponentMap>().GoTarget(this.transform, this.transform.position + offset, false);
				}
            }
            newobj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			newobj.name = "boat" + i;
			// Parenting keeps the boats moving with the troop and makes destroying this object
			// take the boats with it.
			newobj.transform.parent = this.transform;
			CombatMapShips[i] = newobj;
		}
	}

    /// <summary>
    /// Keeps ceil(hp/maxhp*5) boats, clamped to 0..4, and destroys every slot at or above that
    /// count. For example, 50 of 100 gives ceil(2.5)=3, so boat 3 is destroyed; 90 of 100 gives 5,
    /// clamped to 4, so none are; 0 destroys all four, after which checkDestroySelf ends the troop.
    /// </summary>
    private void SetBoatDestroyByHP(int hp, int maxhp)
    {
        float p = hp * 1f / maxhp;
        int boatcount = Mathf.CeilToInt(p * 5);
        boatcount = Mathf.Clamp(boatcount, 0, 4);
        for(int i = 0; i< 4; i++)
        {
            if (i < boatcount)
            {
                continue;
            }
            if (CombatMapShips[i] != null)
            {
                Destroy(CombatMapShips[i]);
                m_boatCount--;
            }
        }
    }

    /// <summary>
    /// Returns as soon as any slot still holds a boat; once all are gone, it leaves the list for
    /// its side and destroys itself.
    /// </summary>
    public void checkDestroySelf()
    {
        for (int i = 0; i < CombatMapShips.Length; i++)
        {
            if (CombatMapShips[i] != null)
            {
                return;
            }
        }
        if (m_isAttacker)
        {
            shipCreatorMap.AttackList.Remove(gameObject);
        }
        else
        {
            shipCreatorMap.DefendList.Remove(gameObject);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Sends every remaining boat back to the creator's position, passing true where CreateBoat
    /// passes false.
    /// </summary>
    public void setMonsterGoBack()
    {
        for (int i = 0; i < CombatMapShips.Length; i++)
        {
            if (CombatMapShips[i] != null)
            {
                CombatMapShips[i].GetComponent <MoveComponentMap>().GoTarget(shipCreatorMap.gameObject.transform, shipCreatorMap.gameObject.transform.position, true);
            }
        }
    }
    public void setHP(int hp, int maxhp)
	{
		m_hp = hp;
		m_maxHp = maxhp;
        SetBoatDestroyByHP(m_hp, m_maxHp);
    }
	public int getMaxHp()
	{
		return m_maxHp;
	}
	public int getHp()
	{
		return m_hp;
	}
	public void setDead()
	{
	}
	public bool isMonster()
	{
		return m_isMonster;
	}
	public void setIsMonster(bool b)
	{
		m_isMonster = b;
	}
	public long getTroopID()
	{
		return m_troopID;
	}
}
