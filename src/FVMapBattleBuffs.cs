/*
 * Inspector-set list of buff GameObjects for a battle map, with no logic.
 */
using UnityEngine;

public class FVMapBattleBuffs : MonoBehaviour 
{	
	public GameObject[] buffs;	
}
