/*
 * Lays out the ships parked in a shipyard as several groups, one per child point, and decides how
 * many ships of which level each group shows. Awake reads each child's PathPoint into a path in
 * this object's parent space and, in play mode only, creates one ship group per point. Callers
 * then record per-level counts with InitLevelCount and SetLevelCount or AddLevelCount, and
 * SetMatrixDisplayByLevelCount spreads the highest levels over the groups. GetPath and GetEndPos
 * use m_logicCount to pick the group a new arrival heads to. The class also runs in edit mode,
 * where no ship groups are made.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ShipyardMatrix : MonoBehaviour
{
	public int m_assetID;
	public int m_logicCount;
	public int[] m_levelShipCount;
    public int m_levelCount;
	public int m_groupCount;
	public List<GameObject> m_groupPoint;
	public List<GameObject> m_groupShips;

	public List<GameObject> m_ships;
	public int m_showCount;

	private List<Vector3[]> m_pathPoints;

	MapEditor.IslandSlotDir m_dir = MapEditor.IslandSlotDir.D270;

    private int m_oneGroupShipCount = 0;

	private SendTroopMovingTarget m_MovingScript;
	private SendTroopMovingTarget MovingScript{
		get{
			if(m_MovingScript == null)
			{
				m_MovingScript = gameObject.AddComponent<SendTroopMovingTarget>();
			}
			return m_MovingScript;
		}
	}
	SPosRotaScale[] prsSlot = null;
    private bool m_hasCreateBoats = false;

    void Awake()
    {
        m_groupCount = 0;
        // The object's name must parse as an integer; a matrix named 3 uses asset 3001.
        m_assetID = int.Parse(this.name) * 1000 + 1;
        m_ships = new List<GameObject>();
        m_groupShips = new List<GameObject>();
        m_groupPoint = new List<GameObject>();
        m_pathPoints = new List<Vector3[]>();
        //路径点
        foreach (Transform pointGroupTrans in this.transform)
        {
            m_groupCount++;
            m_groupPoint.Add(pointGroupTrans.gameObject);            
            var pp = pointGroupTrans.GetComponent<PathPoint>();
            Vector3[] pathPoints = new Vector3[pp.points.Length];
            for (int index = 0; index < pathPoints.Length; index++)
            {
                // Point, child and matrix local positions are summed, so paths share a space with
                // GetEndPos. Calling Set on the array element changes the stored vector in place.
                var p = pp.points[index] + pointGroupTrans.localPosition + this.transform.localPosition;
                pathPoints[index].Set(p.x, p.y, p.z);
            }
            m_pathPoints.Add(pathPoints);
        }

        if (Application.isPlaying)
        {
            foreach (GameObject point in m_groupPoint)
            {
                UVAnimBoatType boatType = GameUtils.GetBoatType(m_assetID);
                GameObject group = UVAnimConfig.getBattleBoatGroupByBoatType(boatType, false, UVAnimUseType.Shipyard);
                m_groupShips.Add(group);
                ShipGroupZoom groupZoom = group.GetComponent<ShipGroupZoom>();
                group.transform.parent = transform;
                group.transform.localPosition = point.transform.localPosition;

                // Overwritten for each group, so the full count of the last group built drives all
                // capacity math below, where one group spans this value squared times 100 logical
                // units.
                m_oneGroupShipCount = groupZoom.GetShipGroupFullCount();             
            }
            m_hasCreateBoats = true;
        }       

        m_logicCount = 0;
        m_showCount = 0;
        
    }

    /// <summary>
    /// Builds boats only once. Awake already sets the flag in play mode, so this call does nothing
    /// there until DestroyBoats clears it.
    /// </summary>
    public void CreateBoats()
    {
        if (m_hasCreateBoats)
        {
            return;
        }
        for (int i = 0,cnt = m_groupShips.Count; i < cnt; ++i)
        {
            GameObject group = m_groupShips[i];
            if (group == null)
                continue;
            ShipGroupZoom groupZoom = group.GetComponent<ShipGroupZoom>();
            if (groupZoom != null)
            {
                groupZoom.CreateBoats(-1);
            }
        }
        m_hasCreateBoats = true;
    }

    public void DestroyBoats()
    {
        for (int i = 0, cnt = m_groupShips.Count; i < cnt; ++i)
        {
            GameObject group = m_groupShips[i];
            if (group == null)
                continue;
            ShipGroupZoom groupZoom = group.GetComponent<ShipGroupZoom>();
            if (groupZoom != null)
            {
                groupZoom.DestroyBoats();
            }
        }
        m_hasCreateBoats = false;
    }

    //获取新建士兵应该添加的索引下标
    public int GetAddTailIndex()
    {
        int logicCount = m_logicCount;
        if (logicCount < 0)
            logicCount = 0;
        // With m_oneGroupShipCount 3, a group spans 900 units: a logical count of 1000 gives index
        // 1, and counts past the last group stay on the last one.
        int index = Mathf.FloorToInt(logicCount / (this.m_oneGroupShipCount * this.m_oneGroupShipCount * 100f));
        if (index >= m_groupShips.Count)
        {
            index = m_groupShips.Count - 1;
        }
        return index;
    }

    //获取新建士兵的目标点，与下标有关
    public Vector3 GetEndPos()
    {
        int index = GetAddTailIndex();
        // Both positions are local, matching the space of the paths built in Awake.
        return m_groupShips[index].transform.localPosition + base.transform.localPosition;
    }

    //获取新建士兵的路点，与下标有关
    public Vector3[] GetPath()
    {
        int index = GetAddTailIndex();
        return m_pathPoints[index];
    }

	public int CalShowCount(int count)
	{
        int groupIndex = Mathf.FloorToInt(count / (this.m_oneGroupShipCount * this.m_oneGroupShipCount * 100f));
        // Each full group counts as 5 ships, plus ceil(sqrt) of the remainder. With 900-unit
        // groups, 1000 gives 5 + ceil(sqrt(100)) = 15, which is then clamped to the size of
        // m_ships.
        int showCount = groupIndex * 5 + Mathf.CeilToInt(Mathf.Sqrt(count % (this.m_oneGroupShipCount * this.m_oneGroupShipCount * 100f)));
        showCount = Mathf.Clamp(showCount, 0, m_ships.Count);
		return showCount;
	}

	/// <summary>
	/// Same early returns as the single-group version; after the ships are toggled, RefreshFlot
	/// runs on every group.
	/// </summary>
	public void SetCount(int count)
	{
		if(count == m_logicCount) 
		{
			return;
		}     
		m_logicCount = count;

		int showCount = CalShowCount (m_logicCount);
		if(showCount == m_showCount)
		{
			return;
		}
		m_showCount = showCount;

		for(int i = 0 ; i < m_ships.Count ; ++i)
		{
			if(i < m_showCount)
			{
				GameUtils.TrySetAcitve(m_ships[i],true);
			}
			else
			{
				GameUtils.TrySetAcitve(m_ships[i],false);
			}
		}

		for (int i = 0; i < m_groupShips.Count; ++i)
		{
			ShipGroupZoom group = m_groupShips[i].GetComponent<ShipGroupZoom> ();
			group.RefreshFlot();
		}
	}

	/// <summary>
	/// m_dir starts at D270, so a first call with D270 changes nothing.
	/// </summary>
	public void SetDir(MapEditor.IslandSlotDir dir)
	{
		if ( m_dir == dir ) return;
		m_dir = dir;

        foreach (GameObject group in m_groupShips)
		{

			group.transform.localEulerAngles = ShipyardControl.GetSoldierAngle(m_dir);
		}
	}
    
    public void InitLevelCount()
    {
        // Ten slots hold counts for levels 1 to 10 at index level - 1, and m_levelCount tracks how
        // many slots have been filled.
        m_levelShipCount = new int[10];
        m_levelCount = 0;
    }

    public void InitLogicCount()
    {
        m_logicCount = 0;
    }

    /// <summary>
    /// level must be 1 to 10. The first count for a level raises m_levelCount; later counts add to
    /// the slot.
    /// </summary>
    public void SetLevelCount(int level, int count)
    {
        if (m_levelShipCount[level - 1] == 0)
        {
            m_levelShipCount[level - 1] = count;
            m_levelCount++;
        }
        else
        {
            m_levelShipCount[level - 1] += count;
        }
    }

    public void AddLevelCount(int level, int count)
    {
        m_levelShipCount[level - 1] += count;
        // The sum equals count only when the slot was zero before, so m_levelCount rises once per
        // new level.
        if (m_levelShipCount[level - 1] == count)
        {
            m_levelCount++;
        }
    }

    public void AddLogicCount(int count)
    {
        m_logicCount += count;
    }

    /// <summary>
    /// Fills groups from the highest nonzero levels down. Each CalShowCount call takes one group's
    /// capacity off the count passed by ref, so a large level spills into the following groups.
    /// </summary>
    public void SetMatrixDisplayByLevelCount()
    {
        int index = 0;
        int showCount = 0;
        int level = 0;
        ShipGroupZoom group;
        // Assigns one level per group, walking down from level 10. The last group gets the highest
        // level, and lower levels beyond the group count are left out. For example, levels 2, 5
        // and 7 across three groups put level 7 in group 2, level 5 in group 1 and level 2 in
        // group 0.
        if (m_levelCount >= m_groupCount)// 3集团军
        {
            level = m_levelShipCount.Length-1;
            for (index = m_groupCount - 1; index >= 0; index--)
            {
                while (m_levelShipCount[level] == 0)
                {
                    level--;
                }
                if (m_groupShips[index] == null)
                    Debug.LogError("1 Matrix Count null: " + index);
                group = m_groupShips[index].GetComponent<ShipGroupZoom>();
                showCount = m_levelShipCount[level];
                group.SetBoatLevelAndNum(level + 1, CalShowCount(ref showCount));

                level--;
            }
        }
        else if (m_levelCount == 2)//2集团军
        {
            // Index 1 holds the highest level and index 0 the next one; counts and 1-based levels
            // are kept side by side.
            int[] levelCount = new int[2];
            int[] level2 = new int[2];

            level = m_levelShipCount.Length - 1;
            while (m_levelShipCount[level] == 0)
            {
                level--;
            }
            levelCount[1] = m_levelShipCount[level];
            level2[1] = level + 1;
            level--;
            while (m_levelShipCount[level] == 0)
            {
                level--;
            }
            levelCount[0] = m_levelShipCount[level];
            level2[0] = level + 1;
            bool bool0 = NeedMoreThanOneGroup(levelCount[0]);
            bool bool1 = NeedMoreThanOneGroup(levelCount[1]);
            if (m_groupShips[0] == null)
                Debug.LogError("2 Matrix Count null: 0");
            // Group 0 shows the lower level. The ref call already takes one group's capacity off
            // levelCount[0], so the spill-over below uses only the remainder.
            m_groupShips[0].GetComponent<ShipGroupZoom>().SetBoatLevelAndNum(level2[0], CalShowCount(ref levelCount[0]));

            if (bool1)//第二阶的兵超过一个集团军: 4 5
            {
                showCount = levelCount[1];
                level = level2[1];
                for (index = 1; index < m_groupCount; index++)
                {
                    if (m_groupShips[index] == null)
                        Debug.LogError("3 Matrix Count null:" + index);
                    group = m_groupShips[index].GetComponent<ShipGroupZoom>();                   
                    group.SetBoatLevelAndNum(level, CalShowCount(ref showCount));                    
                }
            }
            else //第二阶的兵不超過1集團軍
            {
                index = 1;
                if (bool0)//第一阶兵用超过一个集团军 3
                {
                    showCount = levelCount[0];
                    level = level2[0];
                    if (m_groupShips[index] == null)
                        Debug.LogError("4 Matrix Count null:" + index);
                    group = m_groupShips[index].GetComponent<ShipGroupZoom>();
                    group.SetBoatLevelAndNum(level, CalShowCount(ref showCount));
                    index++;
                }

                showCount = levelCount[1];
                level = level2[1];
                if (m_groupShips[index] == null)
                    Debug.LogError("5 Matrix Count null:" + index);
                group = m_groupShips[index].GetComponent<ShipGroupZoom>();                
                group.SetBoatLevelAndNum(level, CalShowCount(ref showCount));
                index++;

                // Groups left over after both levels are placed have their boats destroyed.
                for (; index < m_groupCount; index++)
                {                   
                    if (m_groupShips[index] == null)
                        Debug.LogError("6 Matrix Count null:" + index);
                    group = m_groupShips[index].GetComponent<ShipGroupZoom>();                    
                    group.DestroyBoats();
                }
            }
        }
        else if (m_levelCount == 1)// 1集团军
        {
            level = m_levelShipCount.Length - 1;
            while (m_levelShipCount[level] == 0)
            {
                level--;
            }

            showCount = m_levelShipCount[level];
            level = level + 1;
            // A single level is spread over the groups in order until its count runs out. With
            // 900-unit groups and 2000 ships, group 0 shows 5, group 1 shows 4 for the remaining
            // 1100, group 2 shows 2 for the remaining 200, and later groups are cleared.
            for (index = 0; index < m_groupCount; index++)
            {
                if (m_groupShips[index] == null)
                    Debug.LogError("7 Matrix Count null:" + index);
                group = m_groupShips[index].GetComponent<ShipGroupZoom>();
                if (showCount > 0)
                {
                    group.SetBoatLevelAndNum(level, CalShowCount(ref showCount));
                }
                else
                {
                    group.DestroyBoats();
                }
            }
        }
        else if (m_levelCount == 0)
        {
            for (index = m_groupCount - 1; index >= 0; index--)
            {
                if (m_groupShips[index] == null)
                    Debug.LogError("8 Matrix Count null:" + index);
                group = m_groupShips[index].GetComponent<ShipGroupZoom>();
                group.DestroyBoats();
            }
        }
    }

    public bool NeedMoreThanOneGroup(int count)
    {        
        // With m_oneGroupShipCount 3, a count of 900 gives ceil(3) = 3, which is false; 901 gives
        // 4, which is true.
        if (Mathf.CeilToInt(Mathf.Sqrt(count / 100f)) > this.m_oneGroupShipCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns ceil(sqrt(count/100)), at least 1, and not capped at m_oneGroupShipCount. count then
    /// drops by one group's capacity and may go negative; for example, 250 returns 2 and leaves
    /// -650.
    /// </summary>
    public int CalShowCount(ref int count)
    {
        int showCount = Mathf.CeilToInt(Mathf.Sqrt(count / 100f));
        if (showCount == 0)
        {
            showCount = 1;
        }
        count = count - this.m_oneGroupShipCount * this.m_oneGroupShipCount * 100;
        return showCount;
    }
};
