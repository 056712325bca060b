/*
 * Builds and maintains the on-map display of one marching troop. CalcMeshShow decides each call
 * whether the troop's mesh should exist, based on the battle-hide flag, a view-circle test against
 * the camera viewport and isVisible. It creates or destroys the ship model, its boats and its
 * progress tip to match. Time and args updates from outside are stored and forwarded to the tip
 * and TroopPath. The troop also steers itself toward targetDir and builds TroopLine route segments
 * only for path pieces that fall inside the viewport.
 */
using UnityEngine;
using System.Collections.Generic;

public class TroopBase : MonoBehaviour
{
   
    /// <summary>
    /// Multiplier applied to timing values received from the server before they are stored, e.g.
    /// 45000 becomes 45.
    /// </summary>
    public const float TroopTimeFromServerScale = 0.001f;
    public const double TroopTimeFromServerScaleDouble = 0.001d;

    /// <summary>
    /// Shared across all troops and advanced on every Awake and OnDestroy, so consecutive troops
    /// get different troopLineOff values.
    /// </summary>
    private static int createTimes;

    public Vector3 HomePos = Vector3.zero;      // 士兵出发点
    public Vector3 EnemyPos = Vector3.zero;     // 士兵目标点
    public float Distance;                          //攻击部队与地面的距离

    public List<TroopLine> troopLines = new List<TroopLine>();
    public TroopLine passedLine;

    public bool isVisible;
    public bool isTroopVisible = true;

    public long marchid;
    public float speed = 0;
    public GameObject MeshPrefab;
    public GameObject SpoonDriftPrefab;

    public string troopType;
    public int marchType = 0;

    /// <summary>
    /// Hidden cosmetic sea effect is skipped for the types listed near the end of CalcMeshShow.
    /// </summary>
    public int m_needShowLine = 1;

    public GameObject m_ship;
    public GameObject Mesh;
    public GameObject spoonDrift;

    protected MarchPos m_MarchPos;
    protected RallyPos m_RallyPos;
    protected TrunkUVAnim m_TrunckPos;
    protected ShipUVAnim m_ShipPos;
    protected Transform myTransform = null;
    public TipPos m_tip;
    public MonsterPlaneControl m_monsterPlane;

	public bool isUpdate = true;
    /// <summary>
    /// x and y offset the test circle's centre from the troop on the ground plane, and z is its
    /// radius, used by CalcMeshShow's viewport check.
    /// </summary>
    public Vector3 viewCircle = new Vector3(0, 0, 1);
    public float cornerLen = 0.3f;
    /// <summary>
    /// -1 means no zoom scale has been applied yet; any computed scale is at least 1, so the next
    /// ZoomPointByCameraTrans always writes it.
    /// </summary>
    public float m_zoomScale = -1;

    /// <summary>
    /// Passed to every TroopLine this troop creates.
    /// </summary>
    public float troopLineOff;
    /// <summary>
    /// Total travel time after scaling; compared in UpdateTimeSpend to detect a new schedule.
    /// </summary>
    protected float m_time = 0f;
    /// <summary>
    /// Elapsed time at the moment the schedule was last reset, also scaled.
    /// </summary>
    protected float m_t = 0f;

    public bool needShowMesh
    {
        get;
        set;
    }
    
    public Vector2 c_pos = new Vector2();
    public bool isReachTarget = false;

    public int LineType;
    protected Vector3 targetDir = Vector3.zero;

    public MarchForm m_marchForm;
    public bool m_isSelf = false;
    public long m_endTime;
    public long m_startTime;
    public string m_args;

    public TroopPath TroopPath = new TroopPath();
    public bool hasMarchGroups = true;

    public bool ifFollow;
    public bool ifSetArgs;
    public MyMoveInfo myMoveInfo;
    protected Vector3 lastPosition;
    protected Vector3 movePerFrame;
    /// <summary>
    /// Horizontal distance moved since the previous UpdateTargetDir call.
    /// </summary>
    public float moveDisPerFrame;
    /// <summary>
    /// Fraction of the remaining yaw difference applied per UpdateTargetDir call.
    /// </summary>
    public float rotateNeedFrameCount;
    /// <summary>
    /// One flag per path segment, true once a TroopLine exists for it, so repeated
    /// ConstructTroopLines calls never duplicate a line.
    /// </summary>
    private List<bool> troopLineSegmentFlag = new List<bool>();
    /// <summary>
    /// Two-point buffer reused by IsLineSegmentInViewport.
    /// </summary>
    private Vector3[] lineSegment;

    #region 雷达行军附加效果
    /// <summary>
    /// Last black-sea result pushed to the tip; starts false, so a first check that also returns
    /// false changes nothing.
    /// </summary>
    private bool m_isInBlackSea = false;
    #endregion

    /// <summary>
    /// Resets the troop to its initial display state, including setting the shared createTimes
    /// counter back to 0, which restarts the troopLineOff sequence for troops awakened afterwards.
    /// </summary>
    public void initTroopBase()
    {
        createTimes= 0;
		troopLines = new List<TroopLine>();
        isVisible = false;
        isTroopVisible = true;
        m_ship = null;
        Mesh = null;
        spoonDrift = null;
        troopLineOff = 0;

		isUpdate = true;
        viewCircle = new Vector3(0, 0, 1);
        m_zoomScale = -1;
        myTransform = transform;
        TroopPath = new TroopPath();
    }

    private void Awake()
    {
        // Multiplication and % bind left to right, so this is (0.3 × n) % 1.1: n = 0, 1, 2, 3, 4
        // gives 0, 0.3, 0.6, 0.9 and about 0.1.
        troopLineOff = 0.3f * (createTimes++) % 1.1f;
        myTransform = transform;
        // Allocated once here so the viewport test does not allocate per segment.
        lineSegment = new Vector3[2];
    }

    public virtual void HideSelf()
    {
    }

    public virtual void ShowSelf()
    {
    }

	public void OnAboutDestroy()
	{
        // Clears isUpdate; code that reads isUpdate can use it to skip a troop that is about to be
        // destroyed.
        isUpdate = false;
    }

    public virtual void DestroySelf()
    {

    }

    protected void CalcCPos()
    {
        var pos = myTransform.position;
        // Snaps the world x/z position to its tile centre and then converts that to map
        // coordinates.
        Vector2 t_pos = WorldMapConfig.CalcTileCenterPoint(pos.x, pos.z);
        c_pos = WorldMapConfig.PosToCoordinate(t_pos);
    }

    public void CalcMeshShow(bool isPause = false)
    {
        needShowMesh = true;
        if (WorldMapMgr.getInstance().hideObjectForBattle)
        {
            // Battle hiding overrides the viewport test.
            needShowMesh = false;
        }
        else if (needShowMesh && Camera.main)
        {
            Vector3 p = myTransform.position;
            // The circle's centre is the troop position shifted by viewCircle.x and viewCircle.y,
            // with y mapped to world z.
            Vector3 checkCircle = new Vector3(p.x + viewCircle.x, 0, myTransform.position.z + viewCircle.y);
            Vector3[] viewPort = CameraUtils.Instance.viewRect;
            if (!GameUtils.Intersect(viewPort, checkCircle, viewCircle.z))
            {
                needShowMesh = false;
            }
        }
        // isVisible is applied last, so it hides the mesh even when the circle is on screen.
        if (!isVisible)
        {
            needShowMesh = false;
        }

        if (needShowMesh)
        {
            // First frame the troop is shown: build the hierarchy troop → Mesh → (spoon drift,
            // ship), each child aligned to its parent's position and rotation.
            if(Mesh == null)
            {
                Mesh = Instantiate(MeshPrefab) as GameObject;
                Transform meshTrans = Mesh.transform;

                if (spoonDrift == null)
                {
                    spoonDrift = GameObject.Instantiate(SpoonDriftPrefab) as GameObject;
                    Transform spoonDriftTrans = spoonDrift.transform;
                    spoonDriftTrans.parent = meshTrans;
                    spoonDriftTrans.position = meshTrans.position;
                    spoonDriftTrans.rotation = meshTrans.rotation;
                }

                if (troopType == "HydraTroop")
                {
                    m_ship = UVAnimConfig.getBattleBoatObjByBoatType(UVAnimBoatType.destroyer, true, 1);
                }
                else
                {
                    m_ship = GetShipMesh();
                }

                Transform shipTrans = m_ship.transform;
                shipTrans.parent = meshTrans;
                shipTrans.position = meshTrans.position;
                shipTrans.rotation = meshTrans.rotation;

                meshTrans.parent = myTransform;
                meshTrans.position = myTransform.position;
                meshTrans.rotation = myTransform.rotation;

                // These components decide which branches below run; a ship may carry any subset of
                // them.
                m_RallyPos = m_ship.GetComponent<RallyPos>();
                m_MarchPos = m_ship.GetComponent<MarchPos>();
                m_TrunckPos = m_ship.GetComponent<TrunkUVAnim>();
                m_ShipPos = m_ship.GetComponent<ShipUVAnim>();
                m_tip = m_ship.GetComponent<TipPos>();
                m_monsterPlane = m_ship.GetComponent<MonsterPlaneControl>();

                Animation anim = m_ship.GetComponent(typeof(Animation)) as Animation;
                if (anim != null)
                {
                    anim.Play();
                }

                // A ship that has MarchPos is expected to also carry RallyPos and TipPos, since
                // both are used here without a null check.
                if (m_MarchPos != null)
                {
                    m_MarchPos.SetTroopType(LineType);
                    m_MarchPos.CreateMarchBoat(m_marchForm, this.gameObject, m_isSelf,isPause);
                    m_RallyPos.CreateRallyBoat(m_marchForm.RallyBoats);
                    m_tip.Reset();
                    // The tip is initialised with the current black-sea state from TroopPath.
                    bool blackSea = this.TroopPath.CheckCurTroopIsBlackSeaByTimePer();
                    this.m_tip.Init(true, "ProgressBar", "MarchTroop", m_args, 0, m_endTime, 0, null, m_startTime, false, blackSea);
                    m_tip.SetUpdate();
                    // The model was just built but the troop is not meant to show its boats, so
                    // they are cleared at once and hasMarchGroups records that.
                    if (!isTroopVisible)
                    {
                        hasMarchGroups = false;
                        m_MarchPos.ClearAllBoats();
                        m_RallyPos.ClearAllBoats();
                        m_MarchPos.ClearLoopSound();
                        m_MarchPos.PlayEndSound();
                    }
                    else
                    {
                        hasMarchGroups = true;
                    }
                }
                else if (troopType == "MonsterPlane" || troopType == "SupportRes" || troopType.Contains("PetTrade"))
                {
                    m_tip.Reset();
                    m_tip.Init(true, "ProgressBar", "MarchTroop", m_args, 0, m_endTime, 0, null, m_startTime, false, false);
                    m_tip.SetUpdate();
                }

                if (m_monsterPlane != null)
                {
                    m_monsterPlane.UpdatePlanesAngle();
                }


                //出现后设置角度
                UpdateMarchRot(myTransform.rotation.eulerAngles.y);

                // These types hide the spoon drift effect created above.
                if (troopType == "CollectSuperMine" || troopType == "MonsterPlane" || troopType == "ScoutPlane")
                {
                    Transform trans = spoonDrift.transform;
                    if(trans != null)
                    {
                        Common.SetObjectVisible(trans.transform, false);
                    }
                }
            }
            else
            {
                // Mesh already exists: rebuild or clear the boat groups only when isTroopVisible
                // disagrees with hasMarchGroups, so each change is applied once.
                if(isTroopVisible && !hasMarchGroups && m_MarchPos != null)
                {
                    hasMarchGroups = true;
                    m_MarchPos.CreateGroupBoat(m_marchForm, this.gameObject);
                    LodTroop lodTroop = m_MarchPos.transform.GetComponent<LodTroop>();
                    if(lodTroop != null)
                    {
                        // Forces the LOD component to refresh on its next update so the new boats
                        // get the current LOD.
                        lodTroop.isNeedUpdateOnce = true;
                    }
                }
                else if(!isTroopVisible && hasMarchGroups && m_MarchPos != null)
                {
                    hasMarchGroups = false;
                    m_MarchPos.ClearAllBoats();
                    m_RallyPos.ClearAllBoats();
                    m_MarchPos.ClearLoopSound();
                    m_MarchPos.PlayEndSound();
                }

                if (m_MarchPos != null || troopType == "SupportRes")
                {
                    CheckReSetShowDebuff();
                }
            }
        }
        else
        {
            // Hidden: stop boat sounds, release the tip's map UI and destroy the whole Mesh
            // hierarchy, so the next visible call rebuilds it from scratch.
            if (Mesh != null)
            {
                if (m_MarchPos != null)
                {
                    m_MarchPos.ClearAllBoats();
                    m_MarchPos.ClearLoopSound();
                    m_MarchPos.PlayEndSound();
                }
                if (m_ship != null)
                {
                    if (m_tip != null)
                    {
                        m_tip.DestroyMapUI();
                        m_tip = null;
                    }
                }
                Destroy(Mesh);
                Mesh = null;
            }
        }
    }

    /// <summary>
    /// 重新设置是否雷达展示当前军队
    /// </summary>
    public void CheckReSetShowDebuff()
    {
        // Calls UpdateShowDebuff only when the black-sea result differs from the stored one.
        bool blackSea = this.TroopPath.CheckCurTroopIsBlackSeaByTimePer();
        if (blackSea != m_isInBlackSea)//与上次状态改变，才进行变化操作
        {
            this.m_isInBlackSea = blackSea;
            this.UpdateShowDebuff(this.m_isInBlackSea);
        }
    }


    public GameObject GetShipMesh()
    {
        // Each named type loads the map troop prefab of the same name, and PetTrade types use the
        // pet trade prefab table. An empty troopType falls through to an empty new GameObject, so
        // callers always get a non-null ship.
        switch (this.troopType)
        {
            case "March":
                {
                    return Instantiate(TerrainManager.getInstance().GetMapTroopPrefabByName("March")) as GameObject;
                }
            case "CollectRes":
                {
                    return Instantiate(TerrainManager.getInstance().GetMapTroopPrefabByName("CollectRes")) as GameObject;

                }
            case "SupportRes":
                {
                    return Instantiate(TerrainManager.getInstance().GetMapTroopPrefabByName("SupportRes")) as GameObject;
                }
               case "CollectSuperMine":
               {
                   return Instantiate(TerrainManager.getInstance().GetMapTroopPrefabByName("CollectSuperMine")) as GameObject;
               }
            default:
                {
                    if (troopType.Contains("PetTrade"))
                    {
                     return   Instantiate(TerrainManager.getInstance().GetPetTradeTroopPrefabByName(this.troopType)) as GameObject;
                    }
                    else if (0 < troopType.Length)
                    {
                     return   Instantiate(TerrainManager.getInstance().GetMapTroopPrefabByName(troopType)) as GameObject;
                    }
                }
                break;
        }
        return new GameObject();
    }

    public void UpdateTimeSpend(float timeSpeed, float timeNow, float speed, long startTime, long endTime, float[] pathLenAndTimePer = null)
    {
        // Example: timeSpeed 30000 gives t = 30. Speed, total time and the elapsed value are
        // replaced only when this total changes, so timeNow and speed are ignored for an unchanged
        // schedule.
        float t = timeSpeed * TroopTimeFromServerScale;
        m_startTime = startTime;
        m_endTime = endTime;
        
        if (t != m_time)
        {
            this.speed = speed;
            m_time = t;
            this.TroopPath.SetTotalTime(m_time);
            m_t = timeNow * TroopTimeFromServerScale;
        }
        // Path length/time proportions are applied on every call where they are given, independent
        // of the time check.
        if (pathLenAndTimePer != null)
            this.TroopPath.SetLentimePer(pathLenAndTimePer);
        if (m_ship != null && m_tip != null)
        {
            m_tip.UpdateEndTime("ProgressBar", endTime);
        }
    }

    /// <summary>
    /// 重制雷达的show值
    /// </summary>
    /// <param name="show"></param>
    public void UpdateShowDebuff(bool show)
    {
        // Only troops with MarchPos or of SupportRes type get radar display updates on their tip.
        if (this.m_MarchPos != null && m_tip != null)
        {
            m_tip.UpdateShowDebuff("ProgressBar", show);
        }
        else if (this.troopType == "SupportRes" && m_tip != null)
        {
            m_tip.UpdateShowDebuff("ProgressBar", show);
        }
    }

    public void UpdateArgs(string args) 
    {
        // Stored as well as forwarded, so a tip created later by CalcMeshShow is initialised with
        // the latest args.
        m_args = args;
        if (m_ship != null && m_tip != null)
        {
            m_tip.UpdateArgs("ProgressBar", args);
        }
    }

    protected void UpdateTargetDir()
    {
        if (!ifFollow)
        {
            ifFollow = true;
        }
        // Movement is measured between calls and flattened to the ground plane before its length
        // is taken.
        movePerFrame = myTransform.position - lastPosition;
        lastPosition = myTransform.position;
        movePerFrame = new Vector3(movePerFrame.x, 0, movePerFrame.z);
        moveDisPerFrame = movePerFrame.magnitude;

        // Turns only when targetDir is longer than about 0.32 (squared length above 0.1). On the
        // first frame of a turn it snapshots current and target directions and position into
        // myMoveInfo and clears ifFollow for that call.
        if (myTransform.forward != targetDir && targetDir.sqrMagnitude > 0.1f)
        {
            if (!ifSetArgs)
            {
                ifSetArgs = true;
                ifFollow = false;
                myMoveInfo.nowDir = myTransform.forward.normalized;
                myMoveInfo.tarDir = this.targetDir.normalized;
                myMoveInfo.nowPos = myTransform.position;
            }

            // Rotates by the signed angle scaled by rotateNeedFrameCount. For example, 0.2 with a
            // 50° gap turns 10° this call.
            float angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, targetDir) * rotateNeedFrameCount;
            myTransform.Rotate(new Vector3(0, angle, 0));

            // Snaps exactly onto targetDir once within 1°, ending the turn; otherwise the boat
            // animators get the new yaw.
            if (Vector3.Angle(myTransform.forward, targetDir) < 1)
            {
                myTransform.forward = targetDir.normalized;
            }
            else
            {
                UpdateMarchRot(myTransform.rotation.eulerAngles.y);
            }
        }
        else
        {
            // Clearing ifSetArgs lets the next turn take a fresh snapshot.
            ifSetArgs = false;
        }
    }

    /// <summary>
    /// Sends the yaw angle to whichever of the march, truck and ship animators exist.
    /// </summary>
    protected void UpdateMarchRot(float angle)
    {
        if (m_MarchPos == null && m_TrunckPos == null && m_ShipPos == null)
        {
            return;
        }

        if (m_MarchPos != null)
        {
            m_MarchPos.SetMatAndRot(angle);
        }
        if (m_TrunckPos != null)
        {
            m_TrunckPos.SetMatAndRot(angle);
        }
        if (m_ShipPos != null)
        {
            m_ShipPos.SetMatAndRot(angle);
        }
    }
   
    protected void ConstructTroopLines(List<TroopPathSeg> path, float maxHeight, int lineType)
    {
        // Segment i joins path point i to point i+1, with the 2D Pos (x, y) placed on the ground
        // as world (x, 0, y).
        for (int i = 0; i < path.Count - 1; ++i)
        {
            // The flag list grows by one per iteration while shorter than the path, so index i
            // exists when read.
            if (troopLineSegmentFlag.Count < path.Count)
            {
                troopLineSegmentFlag.Add(false);
            }

            Vector3 apt = new Vector3(path[i].Pos.x, 0.0f, path[i].Pos.y);
            Vector3 bpt = new Vector3(path[i + 1].Pos.x, 0.0f, path[i + 1].Pos.y);
            // A line is created only for segments that are on screen and not yet flagged. Segments
            // off screen now are retried on the next call.
            bool bIn = IsLineSegmentInViewport(apt, bpt) && !troopLineSegmentFlag[i];
            if (bIn)
            {
                TroopLine line = WorldMapMgr.getInstance().CreateTroopLine(apt, bpt, maxHeight, lineType, troopLineOff);
                line.Index = i;
                line.troop = this;
                Common.SetObjectVisible(line.transform, true);
                this.troopLines.Add(line);
                troopLineSegmentFlag[i] = true;
            }
        }

        // Lines are still created when the troop is invisible, then hidden along with passedLine.
        if (!isVisible)
        {

            for (int i = 0; i < troopLines.Count; i++)
            {
                TroopLine line = troopLines[i];
                Common.SetObjectVisible(line.transform, false);
            }
            if (passedLine != null)
            {
                Common.SetObjectVisible(passedLine.transform, false);
            }
        }
    }

    public bool IsLineSegmentInViewport(Vector3 apt, Vector3 bpt)
    {
        // Without a main camera no segment counts as visible.
        Camera cam = Camera.main;
        if (cam != null)
        {
            lineSegment[0] = apt;
            lineSegment[1] = bpt;
            Vector3[] viewPort = CameraUtils.Instance.viewRect;
            return GameUtils.Intersect(viewPort, lineSegment);
        }

        return false;
    }

    public void OnDestroy()
    {
        // Advances the shared counter here too, then returns every line to the world map manager.
        troopLineOff = 0.3f * (createTimes++) % 1.1f;
 
        this.DestroyTroopLines();
    }

    public void DestroyTroopLines()
    {
        for (int i = 0; i < troopLines.Count; i++)
        {
            WorldMapMgr.getInstance().DestroyTroopLine(troopLines[i]);
        }
        troopLines.Clear();

        if (passedLine != null)
        {
            WorldMapMgr.getInstance().DestroyTroopLine(passedLine);
            passedLine = null;
        }

        // Clearing the flags lets a later ConstructTroopLines rebuild lines for every segment.
        troopLineSegmentFlag.Clear();
    }

    /// <summary>
    /// Only removes the entry from the list; TroopLine.OnDestroy calls this so a destroyed line is
    /// not kept here.
    /// </summary>
    public void DestroyTroopLine(TroopLine troopLine)
    {
        this.troopLines.Remove(troopLine);
    }

    protected static string GetShipType(int troopType, int destType, string shipType)
    {
        // Checks are ordered and the first match wins. Rally maps to March only when the
        // destination is a resource, and a non-empty shipType is used only when no march-type rule
        // applies. Otherwise the result is March.
        if (troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.Rally") && destType == InvokeLua.Instance.GetLuaConst("SA_OccupyType.Res"))
        {
            return "March";
        }
        else if (troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.CollectEnded"))
        {
            return "CollectRes";
        }
        else if (troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.SupportRes")
                  || troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.SupportResBack")
                  || troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.BattleComp"))
        {
            return "SupportRes";
        }
        else if (troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.IslandMarch"))
        {
            return "CollectSuperMine";
        }
        else if (troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.ScoutDepart"))
        {
            return "ScoutPlane";
        }
        else if (troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.ScoutBack"))
        {
            return "ScoutPlane";
        }
        else if (troopType == InvokeLua.Instance.GetLuaConst("SA_MarchType.NpcAttackCity"))
        {
            return "MonsterPlane";
        }
        else if (string.Empty != shipType)
        {
            return shipType;
        }

        return "March"; 
    }

    public void ZoomPointByCameraTrans(float t)
    {
        if (Mesh == null)
        {
            if (m_zoomScale != -1)
            {
                m_zoomScale = -1;
            }
            return;
        }

        float dis = t;
        // t is clamped to 0..1, so scale runs from 1 to 2.2. For example, t = 0.5 gives 1.6.
        dis = Mathf.Clamp(dis, 0, 1);

        float scale = 1f;
        scale = 1 + dis * 1.2f;

        // The transform is written only when the scale changes.
        if (scale != m_zoomScale)
        {
            m_zoomScale = scale;
            Mesh.transform.localScale = Vector3.one * m_zoomScale;
        }
    }
}
class TestDebugInfo
{
    public static System.Diagnostics.StackTrace st;
    /// <summary>
    /// Builds a multi-line text of file name, declaring type, method and line number for each stack
    /// frame. The trace is captured once, on the first call, and kept in st, so later calls format
    /// that same stored trace. The result is null when there are no frames.
    /// </summary>
    public static string getNowStack()
    {
        string stackName = null;
        if (null == st)
        {
            st = new System.Diagnostics.StackTrace(true);
        }
        System.Diagnostics.StackFrame[] _sfs = st.GetFrames();
        for (int i = 0; i < _sfs.Length; i++)
        {
            stackName = string.Concat(new object[] 
	        {
		        stackName, 
		        "\r\n FileName=", 
		        _sfs[i].GetFileName(), 
		        " fullname=", 
		        _sfs[i].GetMethod().DeclaringType.FullName, 
		        " function=", 
		        _sfs[i].GetMethod().Name, 
		        " FileLineNumber=", 
		        _sfs[i].GetFileLineNumber()
	        });  

        }
        return stackName;
    }
}
