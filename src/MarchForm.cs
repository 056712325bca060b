/*
 * Holds one preset fleet formation: costs for the main positions, ids and costs for the other
 * positions, per-position levels and amounts, and equipment data, with counting helpers over those
 * arrays. The constructor sizes the arrays for four main positions and three other positions and
 * sets every level to 1.
 */
using UnityEngine;

//2015.8.1 行军预设
public class MarchForm
{
	public int[] MainCost;

	public int[] OtherId;
	public int[] OtherCost;

	//参考UIInfoRoyal
	//更深的克隆...编队船底有各自等级，所以召唤的时候要从主力成员信息的地方区分(棱格)
	//一支预设编队中各船的数量,省的遍历
	//注意 ： 目前总是把出船数量作为船的等级
	public int[] BoatLevel;

	public int[] RallyBoats = new int[8];

	//12.5增 一支预设编队中各身(地位)船的数量,省的遍历
	public int[] BoatAmount;

	//12.5增 参考glb
	public int[] MainShips;

	public bool[] IsMaxStar;

	public MainShipEquData[] equDatas;
	//特殊预制供配置需求 目前用于活动舰队
	public string specialPrefab;

	public MarchForm()
	{
		MainCost = new int[4];

		OtherId = new int[3];
		OtherCost = new int[3];

		BoatLevel = new int[4] { 1
							   , 1
							   , 1
							   , 1 };
		BoatAmount = new int[4];
		MainShips = new int[3];
		IsMaxStar = new bool[3];
		equDatas = new MainShipEquData[] { };
		specialPrefab = string.Empty;
	}

	public bool IsSpecialPrefab()
	{
		return specialPrefab != string.Empty;
	}

	//计算主力出现在几个位置
	public int GetMainPosTypeCount()
	{
		int posTypeCount = 0;
		for (int i = 0, max = MainCost.Length; i < max; ++i)
		{
			if (MainCost[i] > 0)
			{
				++posTypeCount;
			}
		}
		// A count of zero is logged as an error but is still returned.
		if (posTypeCount == 0)
		{
			UnityEngine.Debug.LogError("Mistake March");
		}

		return posTypeCount;
	}

	public int GetOtherPosCount()
	{
		int count = 0;
		for (int i = 0, max = OtherId.Length; i < max; ++i)
		{
			if (OtherId[i] > 0)
			{
				++count;
			}
		}

		return count;
	}

	/// <summary>
	/// The comparison is strictly greater-than, so a tie goes to the lowest index; for costs
	/// {2,5,5,1} it returns 1. When no cost is positive it returns 0.
	/// </summary>
	public int GetMaxCostShipIndex()
	{
		int index = 0;
		int costemp = 0;
		for (int i = 0; i < MainCost.Length; ++i)
		{
			if (MainCost[i] > costemp)
			{
				costemp = MainCost[i];
				index = i;
			}
		}

		return index;
	}
}

public class MarchConfig
{
	public MarchConfig()
	{
	}
}
