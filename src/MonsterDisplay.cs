/*
 * Holds per-type unit counts and mother-ship IDs, read back by index. The shorter constructors
 * leave the omitted fields at 0, and needNPC is never set by any constructor.
 */
using UnityEngine;

public class MonsterDisplay  {
	
	public int destroyer;
	
	public int submarine;
	
	public int gunboat;
	
	public int aircraft;
	
	public int motherShip;
	
	public int motherShip2;
	
	public bool needNPC;
	
	public MonsterDisplay(int d, int s, int g, int a, int ms1, int ms2) 
	{
		destroyer = d;
		
		submarine = s;
			
		gunboat = g;
			
		aircraft = a;
		
		motherShip = ms1;
		
		motherShip2 = ms2;
	}
	
	public MonsterDisplay(int d, int s, int g, int a, int ms1) 
	{
		destroyer = d;
		
		submarine = s;
			
		gunboat = g;
			
		aircraft = a;
		
		motherShip = ms1;
	}
	
	public MonsterDisplay(int d, int s, int g, int a) 
	{
		destroyer = d;
		
		submarine = s;
			
		gunboat = g;
			
		aircraft = a;
	}
	
	/// <summary>
	/// Index 0 and 1 select the two mother ships; any other index returns 0.
	/// </summary>
	public int GetMainShipID(int index)
	{
		switch(index)
		{
		case 0:
			return motherShip;
		case 1:
			return motherShip2;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Indices 0–3 map to destroyer, submarine, gunboat and aircraft in that order; anything else
	/// returns 0.
	/// </summary>
	public int GetDisplayNum(int index)
	{
		switch(index)
		{
		case 0:
			return destroyer;
		case 1:
			return submarine;
		case 2:
			return gunboat;
		case 3:
			return aircraft;
		default:
			return 0;
		}
	}
	
}
