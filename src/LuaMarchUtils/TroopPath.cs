/*
 * Turns a start and end point into a chain of TroopPathSeg nodes and moves a troop along that
 * chain over time. StartCalcPath builds the nodes from terrain pathfinding, from a stored waypoint
 * route, or as a straight line, and then sets Length. SetTotalTime and AdvanceTo then map elapsed
 * time to a node index (CurrentSeg) plus a distance into that node (SegLen), either evenly or
 * through an optional table of speed phases. The smart advance path can also insert detour nodes
 * around active bases ahead of the troop. The LuaMarchUtils structs bundle march and line
 * parameters passed across the xLua boundary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaMarchUtils;
using XLua;

public partial class TroopPath
{
	/// <summary>
	/// Stays -1 unless a waypoint route is loaded, where it becomes the largest waypoint y; Reset
	/// does not restore it.
	/// </summary>
	public float maxHeight = -1;
	/// <summary>
	/// When true, speed and progress come from the lentimePer phase table instead of spreading the
	/// remaining length evenly over the remaining time.
	/// </summary>
	private bool isCalEffSpeed = true;
	public TroopPath()
	{
		Reset();
	}

	/// <summary>
	/// Distance trimmed from the start of the path: CalcLength subtracts it and GetCurLenByTimePer
	/// adds it back as an offset from Path[0].
	/// </summary>
	public float startDis
	{
		get
		{
			return m_startDis;
		}
		set
		{
			m_startDis = value;
		}
	}

	/// <summary>
	/// Distance trimmed from the end: CalcLength subtracts it, and GetCurSegRate caps progress on
	/// the final node by it.
	/// </summary>
	public float stopDis
	{
		get
		{
			return m_stopDis;
		}
		set
		{
			m_stopDis = value;
		}
	}


	/// <summary>
	/// Ordered nodes; each holds its own position and the Length to the next node, and the final
	/// node always has Length 0.
	/// </summary>
	public List<TroopPathSeg> Path;
	public float Length;
	public bool IsDirect;

	/// <summary>
	/// TotalTime and CurrentTime are in the same units, and CurrentTime / TotalTime gives the time
	/// fraction the phase table is indexed by.
	/// </summary>
	private float TotalTime;
	private float CurrentTime;
	/// <summary>
	/// CurrentSeg indexes Path and SegLen is the distance already walked along that node's segment;
	/// together they are the troop's position.
	/// </summary>
	public int CurrentSeg;
	public int LastSeg;
	public int UpdateToSeg;
	private float SegLen;

	/// <summary>
	/// Names of bases that already received a detour, so each one is only routed around once per
	/// path.
	/// </summary>
	private List<string> TestedCity;
	public int segCounter;
	/// <summary>
	/// backLen and frontLen cache the cumulative bounds of the last segment found by AdvanceTo; -1
	/// makes the window empty so the first advance rescans.
	/// </summary>
	public float backLen;
	public float frontLen;

	private float m_stopDis;
	private float m_startDis;
	
	/// <summary>
	/// Also clears the cached segment window and both trim distances, so StartCalcPath must assign
	/// stopDis and startDis after calling this.
	/// </summary>
	public void Reset()
	{
		Path = new List<TroopPathSeg>();
		TestedCity = new List<string>();
		Length = 0.0f;
		TotalTime = 0.0f;
		CurrentTime = 0.0f;
		CurrentSeg = 0;
		SegLen = 0.0f;
		segCounter = 0;
		LastSeg = -2;
		backLen = -1;
		frontLen = -1;
		UpdateToSeg = -2;
		stopDis = 0;
		startDis = 0;
	}

	/// <summary>
	/// Sums every node except the last, which has Length 0 anyway, then removes the trims; segments
	/// 10 and 20 with startDis 2 and stopDis 3 give 25.
	/// </summary>
	public void CalcLength()
	{
		float length = 0.0f;
		for (int i = 0; i < Path.Count - 1; i++)
		{
			length += Path[i].Length;
		}
		Length = length - stopDis - startDis;
	}

	/// <summary>
	/// Adds the full lengths of the nodes after seg plus the unwalked part of seg; with lengths
	/// [10, 20, 0], seg 0 and segLen 4 this gives 0 + 20 + 6 = 26. Returns 0 once seg is the final
	/// node. Trims are not subtracted here.
	/// </summary>
	public float GetLeftLength(int seg, float segLen)
	{
		if (seg < Path.Count - 1)
		{
			float length = 0.0f;
			for (int i = Path.Count - 1; i >= seg; i--)
			{
				if (i != seg)
				{
					length += Path[i].Length;
				}
				else
				{
					length += Path[i].Length - segLen;
				}
			}
			return length;
		}
		else
		{
			return 0;
		}
	}

	public float GetLeftLength()
	{
		return GetLeftLength(CurrentSeg, SegLen);
	}

	/// <summary>
	/// Only the direction changes; the position comes back as passed in. t = 0.5 - curLen /
	/// cornerLen, e.g. cornerLen 4 and curLen 1 give 0.25, and Vector3.Slerp clamps t to 0..1. A
	/// dot above 0.999 (an almost straight turn) keeps curDir.
	/// </summary>
	public static Vector2 InterpolatePosNext(float cornerLen, Vector2 curPoint, Vector2 nextPoint, float curLen, Vector2 curPos, Vector2 curDir, out Vector2 dir)
	{
		float clampT = 0.5f - curLen / cornerLen;
		Vector2 nextDir = (nextPoint - curPoint).normalized;
		//角度太小直接忽略转角动画得了
		if (Vector2.Dot(nextDir, curDir) > 0.999f)
		{
			dir = curDir;
			return curPos;
		}
		
		Vector3 nextDir3d = new Vector3(nextDir.x, 0, nextDir.y);
		Vector3 curDir3d = new Vector3(curDir.x, 0, curDir.y);
		// Slerp runs in the XZ plane, so the 2D y is carried as 3D z and read back from dir3d.z.
		Vector3 dir3d = Vector3.Slerp(curDir3d, nextDir3d, clampT);
		dir.x = dir3d.x;
		dir.y = dir3d.z;
		dir.Normalize();
		return curPos;
	}

	/// <summary>
	/// Mirror of InterpolatePosNext for the approach side: t = 0.5 + curLen / cornerLen, so at
	/// curLen 0 both methods blend to the same halfway direction at the corner.
	/// </summary>
	public static Vector2 InterpolatePosPrev(float cornerLen, Vector2 prevPoint, Vector2 curPoint, float curLen, Vector2 curPos, Vector2 curDir, out Vector2 dir)
	{
		float clampT = 0.5f + curLen / cornerLen;
		Vector2 prevDir = (curPoint - prevPoint).normalized;
		//角度太小直接忽略转角动画得了
		if (Vector2.Dot(prevDir, curDir) > 0.999f)
		{
			dir = curDir;
			return curPos;
		}
		Vector3 prevDir3d = new Vector3(prevDir.x, 0, prevDir.y);
		Vector3 curDir3d = new Vector3(curDir.x, 0, curDir.y);
		Vector3 dir3d = Vector3.Slerp(prevDir3d, curDir3d, clampT);
		dir.x = dir3d.x;
		dir.y = dir3d.z;
		dir.Normalize();
		return curPos;
	}

	/// <summary>
	/// percent is in thousandths (0..1000). With Length 30, percent 500 and segments [10, 20], h
	/// starts at 15, drops to 5 after node 0, and the result is Path[1].Pos plus 5 along that
	/// segment.
	/// </summary>
	public Vector3 GetPosition(float percent)
	{
		percent = Mathf.Clamp(percent, 0, 1000);
		float actLen = Length * percent / 1000.0f;
		float h = actLen;	
		int i;
		for (i = 0; i < Path.Count - 1; i++)
		{
			if (h <= Path[i].Length)
				break;
			else
				h -= Path[i].Length;
		}
		// Keeps i on a node that has a successor, so Path[i + 1] is valid even when h runs past
		// every segment.
		i = Mathf.Clamp(i, 0, Path.Count - 2);
		float segLen = h;
		Vector2 dir = (Path[i + 1].Pos - Path[i].Pos).normalized;
		// The Vector2 to Vector3 conversion puts the plane coordinates in x and y with z set to 0.
		return (Vector3)(Path[i].Pos + dir * segLen);
	}

	public Vector2 GetPosition(float cornerLen, out Vector2 dir)
	{
		return GetPosition(CurrentSeg, SegLen, cornerLen, out dir);
	}

    /// <summary>
    /// Fraction of the current node's segment already covered; on the final node, progress is
    /// capped at its length minus stopDis.
    /// </summary>
    public float GetCurSegRate()
    {
        float segLen = Path[CurrentSeg].Length;
        float overLen = Mathf.Clamp(SegLen, 0, CurrentSeg == Path.Count - 1 ? (segLen - stopDis) : segLen);
        return overLen / segLen;
    }

    public Vector3 GetPosition3D(float cornerLen, out Vector3 dir)
	{
		return GetPosition3D(CurrentSeg, SegLen, cornerLen, out dir);
	}

	/// <summary>
	/// Projects the 3D points onto the XZ plane and takes the no-waypoint branch of StartCalcPath.
	/// </summary>
	public void StartCalcPath3D(Vector3 start, Vector3 end, bool isDirect = false)
	{
		StartCalcPath(new Vector2(start.x, start.z), new Vector2(end.x, end.z), null, null, isDirect);
	}

    /// <summary>
    /// Reads the flat array four floats per phase: start time fraction, length fraction, speed, and
    /// a flag that is true only when it equals 1. Nine floats give two phases and the ninth is
    /// ignored; null clears the table.
    /// </summary>
    public void SetLentimePer(float[] pathLenAndTimePer = null)
    {
        lentimePer = null;
        if (pathLenAndTimePer != null)
        {
            int phaseCount = pathLenAndTimePer.Length / 4;
            lentimePer = new moveLenAndTimePer[phaseCount];
            for (int i = 0; i < phaseCount; i++)
            {
                moveLenAndTimePer phase = new moveLenAndTimePer();
                phase.timePer = pathLenAndTimePer[i * 4];
                phase.lenPer = pathLenAndTimePer[i * 4 + 1];
                phase.speed = pathLenAndTimePer[i * 4 + 2];
                phase.isNormalSpeed = pathLenAndTimePer[i * 4 + 3] == 1;
                lentimePer[i] = phase;
            }
        }
    }

    private moveLenAndTimePer[] lentimePer;
    
    public void StartCalcPath(Vector2 start, Vector2 end, WorldMapMgr.WayPointInfo wpInfo = null, WorldMapMgr.WayPointAddition wpa = null, bool isDirect = false, int[] gates = null, float stopDis = 0, float startDis = 0, float[] pathLenAndTimePer = null)
	{
        // Runs before Reset, which leaves lentimePer untouched, so the phase table survives the
        // reset.
        SetLentimePer(pathLenAndTimePer);
        Reset();
		//在这儿记录一个
		this.stopDis = stopDis;
		this.startDis = startDis;
		IsDirect = isDirect;

		Vector3 from = new Vector3(start.x, 0, start.y);
		Vector3 to = new Vector3(end.x, 0, end.y);
		
		List<Vector3> findPath = null;
		if (wpInfo != null)
		{
			Vector3[] waypoints = TerrainManager.getInstance().GetWaypoint(wpInfo.iType, wpInfo.slotID);
			findPath = new List<Vector3>(waypoints);
			// For a return trip the stored route is walked backwards, so index 0 becomes the point
			// the alignment below pins to from.
			if (wpInfo.isBack)
			{
				findPath.Reverse();
			}


			//找到waypoint后,要把waypoint的路线的起点,对齐拉取的cfg技能的发起点
			if (findPath.Count > 0)
			{
				// Shifts every waypoint in X and Z only, so the first point lands on from while
				// each point keeps its own height.
				Vector3 offset = new Vector3(from.x - findPath[0].x, 0, from.z - findPath[0].z);

				for(int cnt = 0; cnt < findPath.Count ; ++cnt)
				{
					//找出waypoint里最大的高度..在其之上点燃烟花
					if(findPath[cnt].y > this.maxHeight )
					{
						this.maxHeight = findPath[cnt].y;
					}

					//更新点的位置..
					findPath[cnt] = (findPath[cnt]+offset);
				}

				// Removes one end point after alignment: the last point on a return trip,
				// otherwise the first (aligned) point. from and to are then taken from what
				// remains.
				if (wpInfo.isBack)
				{
					findPath.RemoveAt(findPath.Count - 1);
				}
				else
				{
					findPath.RemoveAt(0);
				}

				from = findPath[0];
				to = findPath[findPath.Count - 1];
			}
		}
		else
		{
			findPath = new List<Vector3>(TerrainManager.getInstance().FindPath(from, to, gates, isDirect));
		}

		if (findPath != null && findPath.Count > 0)
		{
			// Set before any extra points are added, so the list may still grow past this
			// capacity.
			this.Path.Capacity = findPath.Count;
			if (wpa != null)
			{
				if (wpa.start != null)
				{
					// Inserting at index 0 from the back keeps wpa.start in its original order in
					// front of the route.
					for (int i = wpa.start.Count - 1; i >= 0; i--)
					{
						findPath.Insert(0, wpa.start[i]);
					}
				}

				if (wpa.end != null)
				{
					for (int i = 0; i < wpa.end.Count; i++)
					{
						findPath.Add(wpa.end[i]);
					}
				}
			}

			// Each node except the last stores its point and the XZ distance to the next point;
			// height does not count toward Length.
			for (int i = 0; i < findPath.Count - 1; i++)
			{
				TroopPathSeg seg = new TroopPathSeg();
				seg.Pos.Set(findPath[i].x, findPath[i].z);
				seg.Pos3D = findPath[i];
				float dx = findPath[i + 1].x - findPath[i].x;
				float dz = findPath[i + 1].z - findPath[i].z;
				seg.Length = Mathf.Sqrt(dx * dx + dz * dz);
				Path.Add(seg);
			}

			// The closing node has Length 0. Its position comes from the last extra end point
			// (height forced to 0) if there is one, otherwise the aligned waypoint end, otherwise
			// the requested end.
			TroopPathSeg lastSeg = new TroopPathSeg();

			//使用绕城的网关拼出真实的行军路线..
			if (wpa != null && wpa.end != null && wpa.end.Count > 0)
			{
				int last = wpa.end.Count - 1;
				lastSeg.Pos = new Vector2(wpa.end[last].x, wpa.end[last].z);
				lastSeg.Pos3D = new Vector3(wpa.end[last].x, 0, wpa.end[last].z);
			}
			else if (wpInfo != null)
			{
				lastSeg.Pos = new Vector2(to.x, to.z);
				lastSeg.Pos3D = to;
			}
			else
			{
				lastSeg.Pos = end;
				lastSeg.Pos3D = new Vector3(end.x, 0, end.y);
			}
			lastSeg.Length = 0;
			Path.Add(lastSeg);
		}
		else
		{
			// An empty search result falls back to a straight two-node path from start to end.
			TroopPathSeg firstSeg = new TroopPathSeg();
			firstSeg.Pos = start;
			firstSeg.Pos3D = new Vector3(start.x, 0, start.y);
			firstSeg.Length = (end - start).magnitude;
			Path.Add(firstSeg);

			TroopPathSeg secondSeg = new TroopPathSeg();
			secondSeg.Pos = end;
			secondSeg.Pos3D = new Vector3(end.x, 0, end.y);
			secondSeg.Length = 0;
			Path.Add(secondSeg);
		}

		CalcLength();
	}

	/// <summary>
	/// Builds the node list exactly like StartCalcPath but as a static query: no TroopPath field is
	/// read or written, no Length is computed, and the waypoint height maximum is returned through
	/// _maxHeight (-1 when no waypoint route is used).
	/// </summary>
	public static List<TroopPathSeg> GetCalcPath(Vector2 start, Vector2 end, out float _maxHeight, WorldMapMgr.WayPointInfo wpInfo = null, WorldMapMgr.WayPointAddition wpa = null, bool isDirect = false, int[] gates = null, float stopDis = 0, float startDis = 0)
	{
		List<TroopPathSeg> Path = new List<TroopPathSeg>();
		Vector3 from = new Vector3(start.x, 0, start.y);
		Vector3 to = new Vector3(end.x, 0, end.y);

		List<Vector3> findPath = null;
		float maxHeight = -1f;

		if (wpInfo != null)
		{
			Vector3[] waypoints = TerrainManager.getInstance().GetWaypoint(wpInfo.iType, wpInfo.slotID);
			findPath = new List<Vector3>(waypoints);
			if (wpInfo.isBack)
			{
				findPath.Reverse();
			}


			//找到waypoint后,要把waypoint的路线的起点,对齐拉取的cfg技能的发起点
			if (findPath.Count > 0)
			{
				Vector3 offset = new Vector3(from.x - findPath[0].x, 0, from.z - findPath[0].z);

				for (int cnt = 0; cnt < findPath.Count; ++cnt)
				{
					//找出waypoint里最大的高度..在其之上点燃烟花
					if (findPath[cnt].y > maxHeight)
					{
						maxHeight = findPath[cnt].y;
					}

					//更新点的位置..
					findPath[cnt] = (findPath[cnt] + offset);
				}

				if (wpInfo.isBack)
				{
					findPath.RemoveAt(findPath.Count - 1);
				}
				else
				{
					findPath.RemoveAt(0);
				}

				from = findPath[0];
				to = findPath[findPath.Count - 1];
			}
		}
		else
		{
			findPath = new List<Vector3>(TerrainManager.getInstance().FindPath(from, to, gates, isDirect));
		}

		if (findPath != null && findPath.Count > 0)
		{
			Path.Capacity = findPath.Count;
			if (wpa != null)
			{
				if (wpa.start != null)
				{
					for (int i = wpa.start.Count - 1; i >= 0; i--)
					{
						findPath.Insert(0, wpa.start[i]);
					}
				}

				if (wpa.end != null)
				{
					for (int i = 0; i < wpa.end.Count; i++)
					{
						findPath.Add(wpa.end[i]);
					}
				}
			}

			for (int i = 0; i < findPath.Count - 1; i++)
			{
				TroopPathSeg seg = new TroopPathSeg();
				seg.Pos.Set(findPath[i].x, findPath[i].z);
				seg.Pos3D = findPath[i];
				float dx = findPath[i + 1].x - findPath[i].x;
				float dz = findPath[i + 1].z - findPath[i].z;
				seg.Length = Mathf.Sqrt(dx * dx + dz * dz);
				Path.Add(seg);
			}

			TroopPathSeg lastSeg = new TroopPathSeg();

			//使用绕城的网关拼出真实的行军路线..
			if (wpa != null && wpa.end != null && wpa.end.Count > 0)
			{
				int last = wpa.end.Count - 1;
				lastSeg.Pos = new Vector2(wpa.end[last].x, wpa.end[last].z);
				lastSeg.Pos3D = new Vector3(wpa.end[last].x, 0, wpa.end[last].z);
			}
			else if (wpInfo != null)
			{
				lastSeg.Pos = new Vector2(to.x, to.z);
				lastSeg.Pos3D = to;
			}
			else
			{
				lastSeg.Pos = end;
				lastSeg.Pos3D = new Vector3(end.x, 0, end.y);
			}
			lastSeg.Length = 0;
			Path.Add(lastSeg);
		}
		else
		{
			TroopPathSeg firstSeg = new TroopPathSeg();
			firstSeg.Pos = start;
			firstSeg.Pos3D = new Vector3(start.x, 0, start.y);
			firstSeg.Length = (end - start).magnitude;
			Path.Add(firstSeg);

			TroopPathSeg secondSeg = new TroopPathSeg();
			secondSeg.Pos = end;
			secondSeg.Pos3D = new Vector3(end.x, 0, end.y);
			secondSeg.Length = 0;
			Path.Add(secondSeg);
		}

		_maxHeight = maxHeight;
		return Path;
	}

	/// <summary>
	/// Must be called before advancing, since every time fraction divides by this value.
	/// </summary>
	public void SetTotalTime(float time)
	{
		TotalTime = time;
	}

    /// <summary>
    /// Returns the last phase whose start fraction is strictly below timePer. With starts [0, 0.4,
    /// 0.8], 0.5 gives 1 and exactly 0 gives -1; any value above 1 also gives -1.
    /// </summary>
    public int GetCurLenTimePerIndex(float timePer)
    {
        if (timePer > 1) return -1;
        for (int i = lentimePer.Length - 1; i >= 0; i--)
        {
            if (timePer > lentimePer[i].timePer)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Always false in the offline tutorial; otherwise it reports the current phase's flag, and
    /// false when no phase matches.
    /// </summary>
    public bool CheckCurTroopIsBlackSeaByTimePer()
    {
        if (TutorialMgr.getInstance().IsTutorialOffLine()) return false;
        float timePer = CurrentTime / TotalTime;
        if (isCalEffSpeed)
        {
            var index = GetCurLenTimePerIndex(timePer);
            if (index >= 0 && index < lentimePer.Length)
                return lentimePer[index].isNormalSpeed;
        }
        return false;
    }


    /// <summary>
    /// Phase branch returns the matched phase's speed; the other branch spreads the remaining
    /// length evenly over the remaining time.
    /// </summary>
    public float GetCurSpeedByTimePer(float timePer)
    {
        if (isCalEffSpeed)
        {
            var index = GetCurLenTimePerIndex(timePer);
            return lentimePer[index].speed;
        }
        else
        {
            var leftlength = GetLeftLength();
            var leftTime = (1f - timePer) * TotalTime;
            return leftlength / leftTime;
        }
    }

    /// <summary>
    /// Maps the time fraction to a length fraction by linear interpolation between phase i and
    /// phase i + 1. For phases (0,0), (0.5,0.2), (1,1), timePer 0.75 gives 0.2 + 0.8 * (0.25 / 0.5)
    /// = 0.6. With no matching phase, the length fraction equals the time fraction.
    /// </summary>
    public float GetCurLenByTimePer(float timePer)
    {
        var lenPer = timePer;
        if (isCalEffSpeed && timePer < 1 && lentimePer != null)
        {
            for (int i = lentimePer.Length - 1; i >= 0; i--)
            {
                if (timePer > lentimePer[i].timePer)
                {
                    var a = timePer - lentimePer[i].timePer;
                    // Reads phase i + 1, so the table's last start fraction must be at or above
                    // any timePer below 1 that reaches this point, e.g. 1.
                    lenPer = lentimePer[i].lenPer + (lentimePer[i + 1].lenPer - lentimePer[i].lenPer) *
                             (a / (lentimePer[i + 1].timePer - lentimePer[i].timePer));
                    break;
                }
            }
        }
        // startDis is added because Length excludes it while walking starts at Path[0].
        return Length * lenPer  + startDis;
    }

    /// <summary>
    /// LastSeg keeps the index from before this call, so callers can compare the two indexes to see
    /// whether a new node was reached.
    /// </summary>
    public bool AdvanceTo(float toTime, Vector3 curPos)
	{
		LastSeg = CurrentSeg;
		if (toTime > TotalTime)
		{
			toTime = TotalTime;
		}

		float deltaTime = toTime - CurrentTime;
		bool smart = false;
		if (IsDirect || deltaTime > 2)
		{
			smart = false;
		}
		else
		{
			//屏幕外的都不检查是否有超出的位置点.
			if (smart && Camera.main)
			{
				Vector3 view = Camera.main.WorldToViewportPoint(curPos);
				float sx = view.x;
				float sy = view.y;
				if (sx < -0.5f || sx > 1.5f || sy < -0.5f || sy > 1.5f)
				{
					smart = false;
				}
			}
		}

		if (!smart)
		{
			CurrentTime = toTime;
			// Example with lengths [10, 20, 0] and walkLen 15: node 0 covers 0..10, node 1 covers
			// 10..30, so seg is 1, len is 5, and the window becomes [10, 30).
			float walkLen = GetCurLenByTimePer(CurrentTime / TotalTime);
			float len = 0;
			int seg = 0;
			// When the new length stays inside the cached segment window, only SegLen changes and
			// the scan is skipped.
			if (walkLen >= backLen && walkLen < frontLen)
			{
				SegLen = walkLen - backLen;
				seg = CurrentSeg;
			}
			else
			{
				for (int i = 0; i < Path.Count; i++)
				{
					backLen = len;
					len += Path[i].Length;
					frontLen = len;
					if (len >= walkLen)
					{
						seg = i;
						len = walkLen - backLen;
						break;
					}
				}
				// Outside the window, CurrentSeg only moves forward and SegLen only grows within
				// the same node, so a smaller result never pulls the troop back.
				if (CurrentSeg < seg)
				{
					CurrentSeg = seg;
					SegLen = len;
				}
				else if (CurrentSeg == seg)
				{
					if (SegLen < len)
					{
						SegLen = len;
					}
				}
			}
			return false;
		}
		else
		{
			return SmartAdvanceTo(toTime);
		}
	}
	

	/// <summary>
	/// Runs the look-ahead detour test first, which may insert nodes, then moves forward by speed
	/// times the elapsed time. Returns whether a detour was added.
	/// </summary>
	private bool SmartAdvanceTo(float toTime)
	{
		bool detour = TestFront();

		if (toTime > TotalTime)
		{
			toTime = TotalTime;
		}
		float deltaTime = toTime - CurrentTime;
		CurrentTime = toTime;
		float leftTime = TotalTime - CurrentTime;
		// With about a millisecond or less left, the troop snaps to the final node instead of
		// dividing by a near-zero time.
		if (leftTime <= 0.001f)
		{
			CurrentSeg = Path.Count - 1;
			SegLen = 0;
		}
		else
		{
			float leftLength = GetLeftLength();
			float speed = leftLength / leftTime;
		    if (isCalEffSpeed)
		    {
                speed = GetCurSpeedByTimePer(CurrentTime / TotalTime);
            }
		    float needMove = speed * deltaTime;
            if (needMove >= leftLength)
			{
				CurrentSeg = Path.Count - 1;
				SegLen = 0;
			}
			else
			{
				// Uses up whole node segments until the remaining move fits inside one, then adds
				// the rest to SegLen.
				while (needMove > 0)
				{
					float segLen = Path[CurrentSeg].Length;
					float surplusSegLen = segLen - SegLen;
					if (surplusSegLen > needMove)
					{
						SegLen += needMove;
						break;
					}
					else
					{
						CurrentSeg++;
						SegLen = 0;
						needMove -= surplusSegLen;
					}
				}
			}
		}
		
		return detour;
	}

	/// <summary>
	/// Scans 20 units ahead of the current position, node by node, and asks impTestFront about the
	/// part of each segment that falls inside that window. Skipped when under 2 units remain, and
	/// stops at the final node.
	/// </summary>
	private bool TestFront()
	{
		bool detour = false;
		float leftLength = GetLeftLength();
		if (leftLength < 2)
		{
			return detour;
		}

		float testLen = 20.0f;
		int testSeg = CurrentSeg;
		float testSegLen = SegLen;
		while (testLen > 0)
		{
			float segLen = Path[testSeg].Length;
			float surplusSegLen = segLen - testSegLen;
			if (surplusSegLen >= testLen)
			{
				float tlen = impTestFront(testSeg, testSegLen, testLen);
				// A shorter returned length means a detour node was inserted right after testSeg,
				// so stepping to testSeg + 1 continues from the detour point with the window
				// reduced.
				if (tlen < testLen)
				{
					testSeg++;
					testSegLen = 0;
					testLen -= tlen;
					detour = true;
				}
				else
				{
					break;
				}
			}
			else
			{
				if (testSeg < Path.Count - 1)
				{
					float tlen = impTestFront(testSeg, testSegLen, surplusSegLen);
					if (tlen < surplusSegLen)
					{
						testSeg++;
						testSegLen = 0;
						testLen -= tlen;
						detour = true;
					}
					else
					{
						testSeg++;
						testSegLen = 0;
						testLen -= surplusSegLen;
					}
				}
				else
				{
					break;
				}
				
			}
		}

		return detour;
	}

	/// <summary>
	/// Finds the nearest active, not yet tested base whose centre passes within 0.49 of the test
	/// ray. It places a detour point 0.5 from that centre and inserts it after testSeg, then
	/// returns the distance to the closest approach. If nothing is inserted, testLen comes back
	/// unchanged.
	/// </summary>
	private float impTestFront(int testSeg, float testSegLen, float testLen)
	{
		Vector2 dir;
		Vector2 curPos = GetPosition(testSeg, testSegLen, 0, out dir);
		Vector2 testPoint = curPos + dir * testLen;
		
		float safeDistance = 0.49f;
		float safeDistance2 = safeDistance * safeDistance;
		float retLen = testLen;
		Vector2 retPosition = Vector2.zero;
		Vector2 retDetour = Vector2.zero;
		string retName = string.Empty;

		List<ForDemoFakeBase> fordemo = WorldMapMgr.getInstance().fordemo;
		for (int i = 0; i < fordemo.Count; i++)
		{
			ForDemoFakeBase f = fordemo[i];
			if (!f.IsBaseActive)
			{
				continue;
			}
			if (this.TestedCity.IndexOf(f.cacheName) != -1)
			{
				continue;
			}

			Vector3 fp = f.transform.position;
			Vector2 fpp = new Vector2(fp.x, fp.z);
			float endToFpLen = (fpp - Path[Path.Count - 1].Pos).sqrMagnitude;
			// Bases at the destination, or directly under the current position, are never routed
			// around.
			if (endToFpLen <= safeDistance2)
			{
				continue;
			}

			Vector2 diff = fpp - curPos;
			float f2cLen = diff.sqrMagnitude;
			if (f2cLen <= safeDistance2)
			{
				continue;
			}

			float flen = Mathf.Sqrt(f2cLen);
			Vector2 f2c = diff / flen;
			float dot = Vector2.Dot(f2c, dir);
			// Skips bases behind or almost beside the direction of travel (cosine below 0.1).
			if (dot < 0.1f)
			{
				continue;
			}

			//要测试的点
			float tdst = flen * dot;
			// retLen shrinks with each accepted base, so only a base nearer along the ray can
			// replace the current choice.
			if (tdst > retLen)
			{
				continue;
			}

			// Squared perpendicular distance from the base to the ray. Example with dir (1,0) and
			// a base at offset (5, 0.3): tdst is 5, mindst2 is 0.09, which is inside 0.2401, so
			// the detour goes to the base plus (0, -0.5).
			float mindst2 = f2cLen - tdst * tdst;
			if (mindst2 > safeDistance2)
			{
				continue;
			}
			else
			{
				retName = f.cacheName;
				if (Mathf.Abs(mindst2) > 0.01f)
				{
					Vector2 closeTo = curPos + dir * tdst;
					Vector2 closeDelta = closeTo - fpp;
					retLen = tdst;
					retPosition = fpp;
					retDetour = (fpp + closeDelta.normalized * (safeDistance + 0.01f));
				}
				else
				{
					// When the ray passes almost through the centre there is no usable side
					// offset, so the travel direction rotated 90 degrees about the up axis picks
					// the side instead.
					Quaternion rot = Quaternion.AngleAxis(90, Vector3.up);
					Vector3 tmpDir = new Vector3(dir.x, 0, dir.y);
					Vector3 nDir = rot * tmpDir;
					Vector2 closeDelta = new Vector2(nDir.x, nDir.z);
					retLen = tdst;
					retPosition = fpp;
					retDetour = (fpp + closeDelta.normalized * (safeDistance + 0.01f));
				}
			}
		}

		if (retLen < testLen)
		{
			//禁止相同的点被走走走
			TroopPathSeg fromSeg = Path[testSeg];
			TroopPathSeg toSeg = Path[testSeg + 1];
			TroopPathSeg detourSeg = new TroopPathSeg();
			detourSeg.Pos = retDetour;
			detourSeg.Pos3D = retDetour;
			detourSeg.Length = (toSeg.Pos - detourSeg.Pos).magnitude;

			// Rejected detours leave the path unchanged and report the full test length.
			if (ifSegRepeat(detourSeg) || ifNewPathUgly(detourSeg, testSeg))
			{
				return testLen;
			}

			fromSeg.Length = (detourSeg.Pos - fromSeg.Pos).magnitude;
			Path.Insert(testSeg + 1, detourSeg);
			// Inserting a node changes the total, so Length is recomputed before the base is
			// marked as tested.
			CalcLength();
			TestedCity.Add(retName);
			return retLen;
		}
		return testLen;
	}

	/// <summary>
	/// 检查真实行军路线走向,是锐角就禁用这个点
	/// </summary>
	public bool ifNewPathUgly(TroopPathSeg checkSeg,int checkIndex)
	{
		// Measures the angle at the detour point between the lines back to Path[checkIndex] and on
		// to Path[checkIndex + 1]. It returns true (reject) for anything under 135 degrees, so a
		// detour on the straight line (180) passes and a right-angle bend fails.
		if (null == Path[checkIndex + 1])
			return false;


		Vector2 checkSeg2CheckIndex = Path[checkIndex].Pos - checkSeg.Pos;
		Vector2 checkSeg2NextIndex = Path[checkIndex + 1].Pos - checkSeg.Pos;
		float angle = Vector2.Angle(checkSeg2CheckIndex, checkSeg2NextIndex);
		if (angle >= 135)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Unity's Vector2 == compares approximately, so a near-identical position also counts as a
	/// repeat.
	/// </summary>
	public bool ifSegRepeat(TroopPathSeg testSeg)
	{
		foreach(TroopPathSeg item in Path)
		{
			if (item.Pos == testSeg.Pos)
				return true;
		}

		return false;
	}

	public void Update()
	{
	}
}


namespace LuaMarchUtils
{
    /// <summary>
    /// Flat bundle of march parameters for xLua; GCOptimize lets xLua pass this struct without
    /// boxing. The constructor copies each argument into the field of the same name, and arrays are
    /// stored by reference, not copied.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
	public struct MarchLuaData//行军数据
	{
		public int[] extraArgs;//额外参数
		public long marchID;//行军id
		public long troopID;//troop id
		public int srcX;
		public int srcY;
		public int dstX;
		public int dstY;
		public float timeSpend;
		public float timeNow;
		public int troopLineType;
		public int troopType;
		public float speed;
		public int islandType;
		public int slotId;
		public bool isBack;//返回
		public int destType;
		public string waypointData;//行军路线
		public int mainSrcIType;
		public int subSrcIType;
		public int srcSlotID;
		public int mainDesIType;
		public int subDesIType;
		public int desSlotID;
		public int[] marchSoldier;
		public int[] otherSoldier;
		public int[] otherSoldierCost;
		public int[] boatAmount;//舰船
		public int needShow;//是否扣资源
		public string shipType;//只对船的线有用... { 1, 2, 3 } 轻，中，重，和图片的后缀对应..
		public int[] gateList;//网关逻辑，指定网关..目前用在驻防上...
		public int[] boatLevel;//只对船的线有用... { 1, 2, 3 } 轻，中，重，和图片的后缀对应..
		public int[] rallyBoats;//攻打使馆或据点的旗帜信息
		public int[] mainShips;      //首级船id[888009,888010]
		public MainShipEquData[] mainShipEquDatas; //【logic定义结构】
		public bool[] isMaxStar;      //首级星级,长度2
		public long startTime;//开始时间
		public long endTime;//结束时间
		public string args;		//参数字符串
		public int srcModeType;	//建筑资源点状态 1:建设建筑114 2:星球 城市900
		public int dstModeType;	//建筑资源点状态 1:建设建筑114 2:星球 城市900

        /// <summary>
        /// Flat float array, four values per phase; StartCalcPath reads this layout through
        /// SetLentimePer.
        /// </summary>
        public float[] pathLenAndTimePer;  //lua多次调用airplane扩展

        public string specialPrefab; //锦标赛打闪电战钻地岛的特效
        public MarchLuaData(long marchID, long troopID, int srcX, int srcY, int dstX, int dstY, float timeSpend, float timeNow, int troopLineType,
            int troopType, float speed, int islandType, int slotId, bool isBack, int destType, string waypointData, int mainSrcIType, int subSrcIType,
            int srcSlotID, int mainDesIType, int subDesIType, int desSlotID, int[] marchSoldier, int[] otherSoldier, int[] otherSoldierCost, int[] boatAmount,
            int needShow, string shipType, int[] gateList, int[] boatLevel, long startTime, long endTime, string args, int srcModeType, int dstModeType, int[] rallyBoats, int[] mainShips, MainShipEquData[] mainShipEquDatas, bool[] isMaxStar, int[] extraArgs, float[] pathLenAndTimePer, string specialPrefab)
        {
			this.marchID = marchID;
			this.troopID = troopID;
			this.srcX = srcX;
			this.srcY = srcY;
			this.dstX = dstX;
			this.dstY = dstY;
			this.timeSpend = timeSpend;
			this.timeNow = timeNow;
			this.troopLineType = troopLineType;
			this.troopType = troopType;
			this.speed = speed;
			this.islandType = islandType;
			this.slotId = slotId;
			this.isBack = isBack;
			this.destType = destType;
			this.waypointData = waypointData;
			this.mainSrcIType = mainSrcIType;
			this.subSrcIType = subSrcIType;
			this.srcSlotID = srcSlotID;
			this.mainDesIType = mainDesIType;
			this.subDesIType = subDesIType;
			this.desSlotID = desSlotID;
			this.marchSoldier = marchSoldier;
			this.otherSoldier = otherSoldier;
			this.otherSoldierCost = otherSoldierCost;
			this.boatAmount = boatAmount;
			this.needShow = needShow;
			this.shipType = shipType;
			this.gateList = gateList;
			this.boatLevel = boatLevel;
			this.startTime = startTime;
			this.endTime = endTime;
			this.args = args;
			this.srcModeType = srcModeType;
			this.dstModeType = dstModeType;
			this.rallyBoats = rallyBoats;
			this.mainShips = mainShips;
			this.mainShipEquDatas = mainShipEquDatas;
			this.isMaxStar = isMaxStar;
			this.extraArgs = extraArgs;
		    this.pathLenAndTimePer = pathLenAndTimePer;
		    this.specialPrefab = specialPrefab;
		}
	}

    /// <summary>
    /// Smaller xLua bundle describing one troop line between two grid points; the constructor
    /// assigns every field from its same-named argument, and extraArgs is stored by reference.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct TroopLineLuaData//线条数据
	{
		public int[] extraArgs;//额外参数
		public int srcX;
		public int srcY;
		public int dstX;
		public int dstY;
		public int troopLineType;
		public int troopType;
		public int destType;
		public int mainSrcIType;
		public int mainDesIType;
		public string shipType;
		public int isDelete;
		public TroopLineLuaData(int srcX, int srcY, int dstX, int dstY, int troopLineType, int troopType, int destType,
		int mainSrcIType, int mainDesIType, string shipType, int[] extraArgs, int isDelete)
		{
			this.extraArgs = extraArgs;
			this.srcX = srcX;
			this.srcY = srcY;
			this.dstX = dstX;
			this.dstY = dstY;
			this.troopLineType = troopLineType;
			this.troopType = troopType;
			this.destType = destType;
			this.mainSrcIType = mainSrcIType;
			this.mainDesIType = mainDesIType;
			this.shipType = shipType;
			this.isDelete = isDelete;
		}
	}
}
