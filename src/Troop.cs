using UnityEngine;

/// <summary>
/// A march on the world map. WorldMapMgr.AddNewTroop creates it with its route; each frame
/// (TroopMgr -> WorldMapMgr.UpdateAllTroops -> DoUpdate) it moves on by the time that passed, turns
/// toward its heading, builds the route lines that come into view and takes away those it has
/// passed.
/// </summary>
public class Troop : TroopBase
{
    public long troopID;
    public bool isBattle = false;

    private bool m_isPause = false;
    private Vector3 m_dstPos;

    public bool isPause
    {
        get { return m_isPause; }
    }

    public void Init(long marchID, long troopID, TroopMoveInfo movePath, float timeSpend, float timeNow,
                     int troopLineType, int troopType, float speed, int destType,
                     WorldMapMgr.WayPointInfo wayPointInfo, WorldMapMgr.WayPointAddition addition, MarchForm info,
                     int needShow, string shipType, string args, long endTime, long startTime,
                     bool isVisible, bool isTroopVisible, bool isDirect, int[] gates, bool isBattle)
    {
        initTroopBase();
        this.marchid = marchID;
        this.troopID = troopID;
        this.isBattle = isBattle;
        this.troopType = GetShipType(troopType, destType, shipType == null ? string.Empty : shipType);
        marchType = troopType;
        LineType = troopLineType;
        m_marchForm = info != null ? info : new MarchForm();
        m_isSelf = troopLineType == (int)TroopLine.ETroopBelong_Type.TroopBelong_Self;
        m_needShowLine = needShow;
        m_args = args;
        this.isVisible = isVisible;
        this.isTroopVisible = isTroopVisible;
        myMoveInfo = new MyMoveInfo();
        rotateNeedFrameCount = 0.25f;
        MeshPrefab = TerrainManager.getInstance().GetMapTroopPrefabByName("Troop") as GameObject;
        SpoonDriftPrefab = TerrainManager.getInstance().GetMapTroopPrefabByName("SpoonDrift") as GameObject;

        HomePos = new Vector3(movePath.srcPos.x, 0, movePath.srcPos.y);
        EnemyPos = new Vector3(movePath.dstPos.x, 0, movePath.dstPos.y);
        TroopPath.StartCalcPath(movePath.srcPos, movePath.dstPos, wayPointInfo, addition, isDirect, gates, 0, 0, movePath.pathLenAndTimePer);
        UpdateTimeSpend(timeSpend, timeNow, speed, startTime, endTime, movePath.pathLenAndTimePer);

        // The troop starts where the time already spent puts it, facing along its route.
        MoveAlongPath();
        Vector3 dir;
        TroopPath.GetPosition3D(cornerLen, out dir);
        if (dir.sqrMagnitude > 0)
        {
            transform.forward = dir;
            targetDir = dir;
        }
        lastPosition = transform.position;
    }

    private void MoveAlongPath()
    {
        if (m_time > 0)
        {
            TroopPath.AdvanceTo(Mathf.Min(m_t, m_time), transform.position);
        }
        Vector3 dir;
        Vector3 pos = TroopPath.GetPosition3D(cornerLen, out dir);
        transform.position = pos;
        if (dir.sqrMagnitude > 0)
        {
            targetDir = dir;
        }
        isReachTarget = m_t >= m_time;
    }

    /// <summary>
    /// One step of the march: position by time, heading, lines and model.
    /// </summary>
    public void DoUpdate()
    {
        if (!isUpdate)
        {
            return;
        }
        if (!m_isPause && !isReachTarget)
        {
            m_t += Time.deltaTime;
        }
        MoveAlongPath();
        UpdateTargetDir();
        CalcCPos();
        if (m_needShowLine != 0)
        {
            ConstructTroopLines(TroopPath.Path, TroopPath.maxHeight, LineType);
            UpdatePassedLines();
        }
        CalcMeshShow(m_isPause);
    }

    /// <summary>
    /// Lines of segments already passed go back to the pool; the line of the current segment
    /// starts at the troop.
    /// </summary>
    private void UpdatePassedLines()
    {
        int curSeg = TroopPath.CurrentSeg;
        for (int i = troopLines.Count - 1; i >= 0; i--)
        {
            TroopLine line = troopLines[i];
            if (line == null)
            {
                troopLines.RemoveAt(i);
                continue;
            }
            if (line.Index < curSeg)
            {
                troopLines.RemoveAt(i);
                WorldMapMgr.getInstance().DestroyTroopLine(line);
            }
            else if (line.Index == curSeg && curSeg + 1 < TroopPath.Path.Count)
            {
                TroopPathSeg next = TroopPath.Path[curSeg + 1];
                Vector3 pos = transform.position;
                line.SetAndShowTroopLine(new Vector3(pos.x, 0, pos.z), new Vector3(next.Pos.x, 0, next.Pos.y), TroopPath.maxHeight, LineType);
            }
        }
    }

    public void SetPause(bool pause)
    {
        m_isPause = pause;
    }

    public void PlayLoopSound()
    {
        if (m_MarchPos != null && m_isSelf)
        {
            m_MarchPos.PlayLoopSound();
        }
    }

    public void StopLoopSound()
    {
        if (m_MarchPos != null)
        {
            m_MarchPos.ClearLoopSound();
        }
    }

    public override void HideSelf()
    {
        isVisible = false;
        CalcMeshShow(m_isPause);
    }

    public override void ShowSelf()
    {
        isVisible = true;
        CalcMeshShow(m_isPause);
    }
}
