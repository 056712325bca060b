/*
 * Holds two static arrays, troop names and numeric troop type IDs, with no logic of its own.
 */
using UnityEngine;

public class KveFakeConfig {
    
	
	public static string[] fakeTroopNames = new string[]
	{
		"Tom",
		"Jack",
		"Rose",
		"Leob",
		"Senna",
		"Hamilton",
		"DirtPaul",
		"Duncan",
		"Harden",
		"Irving",
		"Jordan",
		"James",
	};

	public static int[] fakeTroopTypes = new int[]
	{
		4001001,
		4002001,
        4003001,
		4004001,
	};
}
