/*
 * SPosRotaScale saves a transform's local position and Euler angles and can write them back later.
 * LevelRecord counts soldiers for each type index, holding a list of (level, count) entries and a
 * cached highest level per type. Asset IDs are split into a type index and a level. Each add or
 * delete updates the matching entry and then refreshes the cache for that type. The number of
 * types and the base asset number are read from Lua constants when a record is created.
 */
using System.Collections.Generic;
using UnityEngine;

public struct SPosRotaScale
{
    /**
	 * Local position of the transform.
	 * Local position is relative to the parents transform - so if the transform has no parent then position and localPosition are the same.
	 */
    public Vector3 localPosition;

    //The rotation as Euler angles in degrees relative to the parent transform's rotation.
    public Vector3 localEulerAngles;

    public SPosRotaScale(Vector3 pos, Vector3 angle)
    {
        localPosition = pos;

        localEulerAngles = angle;
    }

    /// <summary>
    /// Takes a snapshot of the current local values. Passing the same transform to SetTransform
    /// later restores it.
    /// </summary>
    public SPosRotaScale(Transform t)
    {
        localPosition = t.localPosition;

        localEulerAngles = t.localEulerAngles;
    }

    public void SetTransform(Transform t)
    {
        t.localPosition = localPosition;

        t.localEulerAngles = localEulerAngles;
    }

}

public class SoldierCount
{
	public int level;
	public int count;
	
	public SoldierCount()
	{
	}
	
	public void SetCount(int c)
	{
		count = c;
	}
}

public class LevelRecord
{
	/// <summary>
	/// Both constants are read from Lua before the constructor body runs, so the arrays below are
	/// sized by soldierTypeCount.
	/// </summary>
	public int soldierTypeCount = InvokeLua.Instance.GetLuaConst("SA_Asset.SoldierTypeCount");
	public int Asset_Soldier = InvokeLua.Instance.GetLuaConst("SA_AssetMain.Soldier");
	
	public List<SoldierCount>[] m_levelCount;
	public int[] m_maxLevel;
	
	public LevelRecord()
	{
		m_levelCount = new List<SoldierCount>[soldierTypeCount];
		for(int i=0; i <= m_levelCount.Length-1; i++)
		{
			m_levelCount[i] = new List<SoldierCount>();
		}
		m_maxLevel = new int[soldierTypeCount];
		Reset();
	}
	
	public void Reset()
	{
		for(int i=0; i <= soldierTypeCount-1; i++)
		{
			m_levelCount[i].Clear();
			m_maxLevel[i] = 0;
		}
	}
	
	// 遍历整个 m_levelCount, 并返回 >=1 的最大值
	public int GetMaxLevelByType(int typeIndex)
	{
		// The result starts at 1, so a type with no entries, or with only zero counts, reports
		// level 1.
		int maxLevel = 1;
		
		List<SoldierCount> lvl = m_levelCount[typeIndex];
		for(int i=0; i <= lvl.Count-1; i++)
		{
			// Entries whose count has fallen to zero stay in the list but are skipped here.
			if(lvl[i].count > 0 && lvl[i].level > maxLevel)
			{
				maxLevel = lvl[i].level;
			}
		}
		
		return maxLevel;
	}
	
	// 根据 ID 得到其对应 类型的 最大等级
	public int GetMaxLevelByAssetID(int assetID)
	{
		return GetMaxLevelByType(GetAssetIndex(assetID));
	}
	
	// 更新 嵌入装甲类型对应当前部队中最大的等级 到 m_maxLevel缓存中
	public void UpdateMaxLevelByType(int typeIndex)
	{
		m_maxLevel[typeIndex] = GetMaxLevelByType(typeIndex);
	}
	
	// 得到level在m_levelCount中索引值
	// if no this level ,return -1
	public int GetLCIndexByLevel(int typeIndex, int level)
	{
		List<SoldierCount> lc = m_levelCount[typeIndex];
		for(int i=0; i <= lc.Count-1; i++)
		{
			if(lc[i].level == level)
			{
				return i;
			}
		}
		return -1;
	}
	
	public void AddToLevelCount(int typeIndex, int level, int count)
	{
		List<SoldierCount> lc = m_levelCount[typeIndex];
		int index = GetLCIndexByLevel(typeIndex, level);
		if(index != -1)
		{
			// Entries with the same level merge: the counts are summed and no second entry is
			// added.
			lc[index].SetCount(lc[index].count + count);
		}
		else
		{
			SoldierCount sc = new SoldierCount();
			sc.level = level;
			sc.count = count;
			lc.Add(sc);
		}
		UpdateMaxLevelByType(typeIndex);
	}
	
	public void AddToLevelCount(int assetID, int count)
	{
		int index = GetAssetIndex(assetID);
		int level = GetAssetLevel(assetID);
		
		AddToLevelCount(index, level, count);
		
	}
	
	public void DeleteFromLevelCount(int typeIndex, int level, int count)
	{
		List<SoldierCount> lc = m_levelCount[typeIndex];
		int index = GetLCIndexByLevel(typeIndex, level);
		if(index != -1)
		{
			int tmp = lc[index].count - count;
			// Counts stop at zero. A level with count 0 stays in the list and is ignored by
			// GetMaxLevelByType.
			lc[index].SetCount(tmp < 0 ? 0 : tmp);
		}
		else
		{
			Debug.LogError("sendTroopGroup impossible here..level:" + level + " count:" + count);
		}
		UpdateMaxLevelByType(typeIndex);
	}
	
	public void DeleteFromLevelCount(int assetID, int count)
	{
		int index = GetAssetIndex(assetID);
		int level = GetAssetLevel(assetID);
		
		DeleteFromLevelCount(index, level, count);
	}
	
	public int GetAssetID(int typeIndex, int level)
	{
		// Example: type index 2, level 5 gives Asset_Soldier + 3000 + 5.
		return Asset_Soldier + (typeIndex + 1) * 1000 + level;
	}
	
	public int GetAssetIndex(int assetID)
	{
		// The result indexes m_levelCount directly, so it must fall in 0 to soldierTypeCount - 1.
		return GameUtils.GetAssetMain(assetID) %1000 - 1;
	}
	
	public int GetAssetLevel(int assetID)
	{
		// Only the last two digits are read. Example: an ID ending in 3005 yields level 5.
		return assetID % 100;
	}
	
	public int GetCountByType(int typeIndex)
	{
		List<SoldierCount> lc = m_levelCount[typeIndex];
		int count = 0;
		for(int i=0; i <= lc.Count-1; i++)
		{
			count += lc[i].count;
		}
		return count;
	}
}
