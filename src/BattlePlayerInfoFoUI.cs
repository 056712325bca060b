/*
 * Value struct carrying a battle participant's display data for the UI; reset clears only the two
 * string fields and leaves the numbers as they are.
 */
using UnityEngine;
using System;


public struct BattlePlayerInfoFoUI {
	public int isattacker;
	public int ismonster;
	public string playerHead;
	public int unionicon;
	public Int64 heroID;
	public string troopname;
	public int isSelf; // deprecated
	
	public void reset()
	{
		playerHead = null;
		troopname = null;
	}
}
