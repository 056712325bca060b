/*
 * Maps a tile position key to a scrambled value in 0..9999 using seven seeded permutations of
 * 0..9999. These are built once per seed and shared across instances in a static cache. The
 * position's decimal digits, together with its row and column digits, are folded into a four-digit
 * hash, and posKey modulo 7 picks the permutation used to look it up. The generator is a 48-bit
 * linear congruential step, so the same seed always yields the same tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomTileGenerator
{
	private long m_seed;
	private long m_OriginSeed;

	public RandomTileGenerator(long seed)
	{
		m_seed = seed;
		m_OriginSeed = seed;
	}
	
	/// <summary>
	/// Seed to seven permutations; shared by all instances so the tables are built only once per
	/// seed.
	/// </summary>
	private static Dictionary<long, List<List<int>>> RandomFlag = new Dictionary<long, List<List<int>>>();
	
	public int GetRandomTileHashByTilePos(int posKey)
	{
		if (!RandomFlag.ContainsKey(m_OriginSeed))
			GenRandomFlagBySeed();
		
		int originHash = GetOriginTileHashByTilePos(posKey);
		// Requires a non-negative posKey so that posKey%7 lies in 0..6.
		return RandomFlag[m_OriginSeed][posKey%7][originHash];
	}

	private void GenRandomFlagBySeed()
	{		
		List<List<int>> tmpRes = new List<List<int>>();
		List<int> temp = new List<int>();
		int ii;
		for( ii = 0; ii < 10000; ii++)
		{
			temp.Add(ii);
		}
		// Each shuffle continues from the previous order and advances m_seed, so the seven copies
		// differ from one another but are all fixed by the seed.
		Shuffle<int>(temp); 
		List<int> rand0 = new List<int>(temp);
		Shuffle<int>(temp);
		List<int> rand1 = new List<int>(temp);
		Shuffle<int>(temp);
		List<int> rand2 = new List<int>(temp);
		Shuffle<int>(temp);
		List<int> rand3 = new List<int>(temp);
		Shuffle<int>(temp);
		List<int> rand4 = new List<int>(temp);
		Shuffle<int>(temp);
		List<int> rand5 = new List<int>(temp);
		Shuffle<int>(temp);
		List<int> rand6 = new List<int>(temp);
		tmpRes.Add(rand0);
		tmpRes.Add(rand1);
		tmpRes.Add(rand2);
		tmpRes.Add(rand3);
		tmpRes.Add(rand4);
		tmpRes.Add(rand5);
		tmpRes.Add(rand6);
		
		Debug.Log(rand0[0]+" "+rand1[0]+" "+rand2[0]);
		RandomFlag.Add(m_OriginSeed, tmpRes);
	}
	
	private void Shuffle<T> (IList<T> list) 
	{  
		int n = list.Count;  
		while (n > 1) 
		{   
			n--;   
			int k = nextRandom(n + 1);   
			T value = list[k];    
			list[k] = list[n];    
			list[n] = value;  
		} 
	}
	
	private int nextRandom(int n)
	{
		// Since & binds looser than +, this is (seed * multiplier + 11) masked to 48 bits; bits 16
		// to 47 then become the output.
		long m = m_seed * 25214903917 + 11 & 281474976710655;
		m_seed = m;
		int m1 = (int)(m >> 16);
		
		// Negated so the remainder below is not negative for the usual case.
		if(m1 < 0)
			m1 = -m1;
		return m1 % n;

	}
	
	private int GetOriginTileHashByTilePos(int pos)
	{
        int row;
        int col;
        WorldMapConfig.DecMapKey(pos,out row, out col);
		int[] rowArray = new int[4];
		int[] colArray = new int[4];
		int[] posArray = new int[8];
		rowArray = InitArray(rowArray);
		colArray = InitArray(colArray);
		posArray = InitArray(posArray);
		rowArray = SetArray(rowArray,row);
		colArray = SetArray(colArray,col);
		posArray = SetArray(posArray,pos);
		// Example: for pos 123 the digits fill 1,2,3,0,0,0,0,0, so result is 6 and result4 is
		// (1+2-3)%10 = 0.
		int result = (posArray[0]+posArray[1]+posArray[2]+posArray[3]+posArray[4]+posArray[5]+posArray[6]+posArray[7])%10;
		//x
		int result2 = (rowArray[0]+rowArray[1]+rowArray[2]+rowArray[3])%10;
		//y
		int result3 = (colArray[0]+colArray[1]+colArray[2]+colArray[3])%10;
		//z
		int result4 = (((posArray[0]+posArray[1]-posArray[2]+posArray[3]-posArray[4]+posArray[5]-posArray[6]+posArray[7])%10)+10)%10;
		
		// Packs four digits into 0..9999, which is always a valid index into each permutation.
		return result*1000+result2*100+result3*10+result4;
	}
	
	private int[] SetArray(int[] array, int pos)
	{
		// Digits are read from the left, padded with 0 on the right when the number is shorter
		// than the array, and cut off when it is longer. A leading minus sign would make int.Parse
		// throw, so negative values must not reach here.
		string Pos =pos.ToString();
		for(int ii = 0; ii < array.Length;ii++)
		{
			int temp =0;
			if(ii >= Pos.Length)
			{
				temp = 0;
			}
			else
			{
				temp = int.Parse(Pos.Substring(ii,1));
			}
			array[ii] = temp;
		}
		return array;
	}
	
	private int[] InitArray(int[] array)
	{			
		for(int ii = 0; ii < array.Length;ii++)
		{
			array[ii] = 0;
		}
		return array;
	}
}
