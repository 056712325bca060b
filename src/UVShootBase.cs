/*
 * Holds the shared state and helpers for boat weapons. Awake caches the child animation, aim and
 * move components; other members pause or resume the attack loop and pick a random visible enemy
 * boat as m_target. Subclasses override ShootTargetByAnim to spawn projectiles and drive their own
 * idle countdown through m_idleWaitTime, which counts down only while it is above zero.
 */
using UnityEngine;

public class UVShootBase : MonoBehaviour {
	public bool isAttacker;
	public bool isMonster;
	public BattleObjCreatorMap shipCreatorMap;
	public NPCBattle npcBattle;

	public float m_speed;
	
	public MapBattleBoatUVAnim m_anim ;
	
	/// <summary>
	/// Seconds left before the next attack cycle; -1 means idle with no countdown.
	/// </summary>
	public float m_idleWaitTime;
	public bool m_enable;
	
	public bool m_isPause;

	/// <summary>
	/// Special Nav Effect id
	/// </summary>
	public int m_specialEffect = 0;


    public Transform m_target;
    protected UVAimComponent m_aim;
    protected UVMoveComponent m_move;

	/// <summary>
	/// Subclasses hide this with their own Awake and call it first, since their Update reads
	/// m_anim.
	/// </summary>
	protected  void Awake()
	{
		m_anim = GetComponentInChildren<MapBattleBoatUVAnim> ();
		
		m_aim = GetComponent<UVAimComponent>();
        m_idleWaitTime = -1;
		m_move = GetComponent<UVMoveComponent>();
	}
	
	public void ShootRandomTarget( )
	{
		
	}
	
	/// <summary>
	/// These are empty virtual hooks; the weapon subclasses here override only ShootTargetByAnim.
	/// </summary>
	public virtual void StartShootRound()
	{
    
	}
	
	public virtual void ShootTarget(Transform target,int damage, bool isShootDamage)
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
	/// Pausing clears the countdown and holds the stop pose; resuming gives each boat its own
	/// random 0 to 0.4 second delay before the countdown fires.
	/// </summary>
	public void SetAttackPauseState(bool isPause){
		m_isPause = isPause;

		if (isPause) {
			m_idleWaitTime = -1;
			m_anim.PlayStop(true);
			
		} else {
			m_idleWaitTime = Random.Range (0,0.4f);
		}
		
		
	}

    /// <summary>
    /// Clearing the countdown and isPlayAttack halts the subclass loop, which restarts only when it
    /// sees a finished attack.
    /// </summary>
    public void SetAttackStopAndRetreat()
    {
        m_idleWaitTime = -1;
        m_anim.isPlayAttack = false;
        m_anim.PlayMove();
    }

    /// <summary>
    /// Picks from the opposite side: attackers choose among defender groups, others among attacker
    /// groups, with Random.Range's exclusive upper bound over the count. Both sources are checked
    /// in turn, so when shipCreatorMap and npcBattle are both set the npcBattle pass runs last and
    /// can replace the first choice.
    /// </summary>
    public void SelectTarget()
    {
        int target_index = 0;
        if (shipCreatorMap != null)
        {
            if (isAttacker)
            {
                //防守,找攻击目标
                if (shipCreatorMap.DefendList.Count <= 0)
                {
                    // An empty list clears m_target, whereas a null group entry returns without
                    // touching it and keeps the previous target.
                    m_target = null;
                    return;
                }
                target_index = Random.Range(0, shipCreatorMap.DefendList.Count);
                GameObject shipGroup = shipCreatorMap.DefendList[target_index];
				if(shipGroup == null) {
					return;
				}
                // m_target becomes null when the chosen group has no visible boat.
                GameObject ship = shipGroup.GetComponent<ShipGroupZoom>().GetRandomVisibleBoat();
                if (ship != null)
                {
                    
                    m_target = shipGroup.GetComponent<ShipGroupZoom>().GetRandomVisibleBoat().transform;
                }
                else
                {
                    m_target = null;
                }


            }
            else
            {

                if (shipCreatorMap.AttackList.Count <= 0)
                {
                    m_target = null;
                    return;
                }
                target_index = Random.Range(0, shipCreatorMap.AttackList.Count);
                GameObject shipGroup = shipCreatorMap.AttackList[target_index];
				if(shipGroup == null) {
					return;
				}
                GameObject ship = shipGroup.GetComponent<ShipGroupZoom>().GetRandomVisibleBoat();
                if (ship != null)
                {
                    m_target = shipGroup.GetComponent<ShipGroupZoom>().GetRandomVisibleBoat().transform;
                }
                else
                {
                    m_target = null;
                }
            }
        }
        if (npcBattle != null)
        {
            if (isAttacker)
            {
                //防守,找攻击目标
                if (npcBattle.m_defenderShips.Length <= 0)
                {
                    m_target = null;
                    return;
                }
                target_index = Random.Range(0, npcBattle.m_defenderShips.Length);
                GameObject shipGroup = npcBattle.m_defenderShips[target_index].gameObject;

                if (shipGroup == null)
                {
                    return;
                }
                GameObject ship = shipGroup.GetComponent<ShipGroupZoom>().GetRandomVisibleBoat();
                if (ship != null)
                {
                    m_target = shipGroup.GetComponent<ShipGroupZoom>().GetRandomVisibleBoat().transform;
                }
                else
                {
                    m_target = null;
                }

            }
            else
            {

                if (npcBattle.m_attackerShips.Length <= 0)
                {
                    m_target = null;
                    return;
                }
                target_index = Random.Range(0, npcBattle.m_attackerShips.Length);
                GameObject shipGroup = npcBattle.m_attackerShips[target_index].gameObject;
                if (shipGroup == null)
                {
                    return;
                }
                GameObject ship = shipGroup.GetComponent<ShipGroupZoom>().GetRandomVisibleBoat();
                if (ship != null)
                {
                    m_target = shipGroup.GetComponent<ShipGroupZoom>().GetRandomVisibleBoat().transform;
                }
                else
                {
                    m_target = null;
                }
            }
        }
    }
}
