/*
 * Keeps the city's buildings on a square tile grid. It parses building tables that arrive as
 * delimited strings, instantiates building prefabs, records which building covers each tile, and
 * converts between grid, world, screen and packed server coordinates for four base orientations. A
 * single shared instance holds the building currently in hand in m_buildingHold, and the touch
 * methods CheckSelectBuilding, CheckHoldBuilding, UpdateHold and CheckCancelHolding take it
 * through select, drag, commit or revert. CreateBuilding adds a new building as a placeholder
 * under dbID -1, ConfirmBuild sends it to Lua, and OnBuildingChanged replaces it when the real
 * record comes back. InitBuildingInfo must run before buildings are added, because AddBuilding and
 * the placement searches read footprints from m_buildingInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CityBuildingMgr
{
	/// <summary>
	/// Sentinel meaning no pending drag-create drop position. SetDragCreateBuildingPos acts only
	/// when both m_buildingPosX and m_buildingPosY differ from it, and resets them to it
	/// afterwards.
	/// </summary>
	public const float BUILDING_INVALID_POS = -999f;
	
	/// <summary>
	/// Every placed building component, searched linearly by GetBuildingComponent, GetBuildingCount
	/// and the collect methods. AddBuilding and RemoveBuilding keep it in step with m_buildingList.
	/// </summary>
	public List<CityTileComponent> m_allBuilding;
	/// <summary>
	/// Tile objects in row-major order, so that row times CityTileAmountPerRow plus column is an
	/// index. InitAllTileMap lays them out, and indexes from GetTileIndexTransByDir address this
	/// list.
	/// </summary>
	public List<GameObject> m_allTile;
	/// <summary>
	/// Pooled birds spawned by AddBird; DeleteBird returns every one of them to the pool and
	/// empties the list.
	/// </summary>
	public List<GameObject> m_allBirds;
	/// <summary>
	/// Parent of all tile objects. SetAllTileVisible switches it on and off, so it must be assigned
	/// before the grid is shown or hidden.
	/// </summary>
	public GameObject m_allTileParent;
	private static CityBuildingMgr _instance;
	/// <summary>
	/// The building currently selected, dragged or being placed; null when nothing is held. Most
	/// touch, create and recover methods read it or replace it.
	/// </summary>
	public CityTileComponent m_buildingHold;
	/// <summary>
	/// Remembers the bClickEvent argument of SelectBuilding, so that a tip click event is raised on
	/// selection only when the caller asked for one.
	/// </summary>
	private bool m_bClickEvent = true;
	/// <summary>
	/// Anchor tile of a road that has just been confirmed, read by GetCreateBuildingTilePosition to
	/// place the next road beside it. That path runs only when both values differ from -1, and Y
	/// starts at -1, so it stays off until OnBuildingChanged sets both.
	/// </summary>
	private static int preResultTileX;
	private static int preResultTileY = -1;
	/// <summary>
	/// Occupancy grid with one entry per tile: null when free, otherwise the building that covers
	/// it. Its size is CityTileAmountPerRow squared.
	/// </summary>
	public CityTileComponent[] m_allTilesInfo;
	/// <summary>
	/// Building objects keyed by server dbID. Key -1 is the unconfirmed placeholder made by
	/// CreateBuilding or CreatePet.
	/// </summary>
	public Dictionary<long, GameObject> m_buildingList;
	/// <summary>
	/// Main id mapped to the int[4] parsed by InitBuildingInfo. Index 1 and index 2 are the
	/// footprint width and height in tiles, and index 3 equals 1 when all tiles count as built.
	/// </summary>
	public Dictionary<int, object> m_buildingInfo;
	/// <summary>
	/// Main id mapped to the raw '\x02'-separated entry stored by InitSpecialBuildingPos. From
	/// index 1 on, its fields are preset tile coordinates read in pairs.
	/// </summary>
	public Dictionary<int, string> m_specialBuildingInfo;
	public GameObject m_repairFactoryPos;
	/// <summary>
	/// Scene objects found by name in SetSpecialBuildingPos. Each is looked up only while the field
	/// is still null and then reused.
	/// </summary>
	public GameObject m_harborPos;
	public GameObject m_destroyshipyarPos;
	public GameObject m_submarineshipyardPos;
	public GameObject m_battleshipshipyardPos;
	public GameObject m_aircraftshipyardPos;
	public Vector3 m_harborMapPos;
	/// <summary>
	/// True while a building menu is shown. PopMenu and ScoutPopMenu do nothing while it is set,
	/// and CloseMenu clears it.
	/// </summary>
	public bool m_isPopMenu = false;
	public bool m_isPetPopMenu = false;
	/// <summary>
	/// Pet whose pop menu is open, or -1 when none is open.
	/// </summary>
	public int m_petID = -1;
	public bool m_isPetBuildindPopMenu = false;
	public int m_petBuildID = -1;
	/// <summary>
	/// When false, CloseMenu does not send the Lua close message for the held building. The select
	/// methods clear it while the held building is swapped, so the menu is not closed in between.
	/// </summary>
	public bool m_needCloseMenu = true;
	public bool m_isPopProgressBar = false;
	/// <summary>
	/// Set by CheckHoldBuilding when a press collects resources. The next CheckSelectBuilding call
	/// then returns false once and clears it, so the same touch does not also select the building.
	/// </summary>
	public bool m_IsCollectResSelectBuilding = false;
	public bool m_isPopPetBuildProgressBar = false;
	public Vector3 m_petBuildPos;
	public bool m_enableSelectBuilding = true;
	public bool m_enableScoutSelectBuilding = true;
	public bool m_enableNeedContinueBuild = true;
	/// <summary>
	/// Drop position in Flash coordinates for drag creation. It is set through SetBuildingPosValue
	/// and used by SetDragCreateBuildingPos.
	/// </summary>
	public float m_buildingPosX = BUILDING_INVALID_POS;
	public float m_buildingPosY = BUILDING_INVALID_POS;
	/// <summary>
	/// When false, SetAllTileVisible refuses to show the tile grid; hiding it still works.
	/// </summary>
	public bool m_enableBuildingTile = true;
	public bool m_enableBuildingArrow = true;
	/// <summary>
	/// Grid orientation in quarter turns, 0 to 3. Every conversion between grid index, world
	/// position and server coordinate switches on it, and FixCityBuildingsPos sets it from the city
	/// slot.
	/// </summary>
	public int m_baseDir;
	public int m_needContinueBuildDir;
	/// <summary>
	/// Index 0 to 3 into the four road neighbour candidates of GetCreateBuildingTilePosition. The
	/// constructor body sets it to 0 after this initializer runs.
	/// </summary>
	public int m_roadDir = 1;
	/// <summary>
	/// Grid tile of the last ConfirmBuild. It is 0,0 for special buildings.
	/// </summary>
	public int m_lastBuildingTileX;
	public int m_lastBuildingTileY;
	/// <summary>
	/// Scale that InitAllTileMap applies to each tile object. OnloadLevelEnd sets it to
	/// CityTileSide / 0.1.
	/// </summary>
	public float m_scale = 0;
	public bool m_isDragCreateBuilding = false;
	public bool m_is_creating_my_city = true;
	public bool hasSetCityShips = false;
	/// <summary>
	/// Tile forced on the next CreateBuilding; -1 in either value means none is forced. While one
	/// is set, GetTileIndexTransByDir always rotates.
	/// </summary>
	private int m_tutoBuildingPosX = -1;
	private int m_tutoBuildingPosY = -1;
	public Vector2 m_myCityPointPos;
	
	public bool m_isInFarmPigTriggerTutorial = false;
	public bool m_isFinishIntroHarborTriggerTutorial = false;
	
	/// <summary>
	/// Camera focus compared with the current centre in CreateBuilding. Only an unchanged centre
	/// lets a new building reuse the tile of the placeholder being held.
	/// </summary>
	public Vector3 lastCenterPos = Vector3.zero;
	
	
	/// <summary>
	/// Zoom distance passed to ZoomToDis when SelectBuilding focuses a city tower.
	/// </summary>
	private float cameraCreateCityTowerMinHeight = 22;
	
	/// <summary>
	/// Creates the shared instance on the first call and returns the same one afterwards. All state
	/// lives in that instance, apart from the two static road anchor fields.
	/// </summary>
	public static CityBuildingMgr getInstance()
	{
	    if (_instance == null)
	        _instance = new CityBuildingMgr();
	    return _instance;
	}
	
	/// <summary>
	/// Private, so instances come only from getInstance. Field initializers run before this body,
	/// so m_roadDir ends at 0 rather than 1.
	/// </summary>
	private CityBuildingMgr()
	{
	    m_allTile = new List<GameObject>();
	    m_allBirds = new List<GameObject>();
	    m_allBuilding = new List<CityTileComponent>();
	
	    m_allTilesInfo = new CityTileComponent[CityTileConfig.CityTileAmountPerRow * CityTileConfig.CityTileAmountPerRow];
	    m_buildingList = new Dictionary<long, GameObject>();
	    m_buildingInfo = new Dictionary<int, object>();
	    m_specialBuildingInfo = new Dictionary<int, string>();
	
	    m_baseDir = 0;
	    m_roadDir = 0;
	}
	
	/// <summary>
	/// Registers a component built elsewhere in m_allBuilding and has it compute and apply the
	/// tiles it covers at its current position.
	/// </summary>
	public void AddBuilding(CityTileComponent ctc)
	{
	    m_allBuilding.Add(ctc);
	
	    ctc.CalcAllTilePos();
	    ctc.SetEffectAllTiles();
	    ctc.CopyTilesToOriginal();
	}
	
	/// <summary>
	/// Saves positions through the TileObjectControl on the building container when it has one.
	/// MoveBuilding and FixCityBuildingsPos call this after positions change.
	/// </summary>
	public void RefreshAllTileObjectControl()
	{
	    TileObjectControl toc = ContainerMgr.Instance.MyBuilding.GetComponent<TileObjectControl>();
	    if (toc != null)
	        toc.SavePos();
	}
	
	/// <summary>
	/// Rebuilds the occupancy grid from scratch. The array is emptied first, so tiles marked at old
	/// positions do not stay marked; then each building recomputes its tiles from its current
	/// transform.
	/// </summary>
	public void RefreshAllBuilding()
	{
	    for (int i = 0; i < m_allTilesInfo.Length; ++i)
	        m_allTilesInfo[i] = null;
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        m_allBuilding[i].CalcAllTilePos();
	        m_allBuilding[i].CopyTilesToOriginal();
	        m_allBuilding[i].SetEffectAllTiles();
	    }
	    SetAllRoadRotation();
	}
	
	/// <summary>
	/// Handles a tap at a touch position. It returns true when a building is or stays held. It
	/// returns false when nothing is hit, or when the tap is used up by a resource collect, ship
	/// collect, box animation, click event or union help. Those checks run in that order for each
	/// building, and the first building whose footprint contains the touch wins.
	/// </summary>
	public bool CheckSelectBuilding(float touchx, float touchy)
	{
	    // Reports the select-enabled flag to the Lua log before any checks run.
	    DebugInfo("CheckSelectBuilding1", string.Empty + m_enableSelectBuilding);
	    if (!m_enableSelectBuilding || CameraUtils.Instance.CameraCtr.m_isTutorialJudgeZoom)
	        return false;
	    // One-shot flag from CheckHoldBuilding: the tap that already collected resources ends
	    // here.
	    if (m_IsCollectResSelectBuilding)
	    {
	        m_IsCollectResSelectBuilding = false;
	        return false;
	    }
	    // A placeholder being placed keeps the hold, so taps do not select other buildings
	    // meanwhile.
	    if (m_buildingHold != null && m_buildingHold.m_isNewCreate)
	    {
	        return true;
	    }
	
	    // A tap on the held building releases it only when it needs no recover or has moved. A
	    // building left on an illegal spot stays held.
	    if (m_buildingHold != null && m_buildingHold.GetTileIndexByPos(touchx, touchy) != -1)
	    {
	        if (!m_buildingHold.m_needRecover || m_buildingHold.m_hasMove)
	            CheckCancelHolding();
	        return true;
	    }
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        CityTileComponent ctc = m_allBuilding[i];
	        // Buildings running the obstacle removal effect, and unknown-model buildings flagged
	        // isNewbuilding, cannot be selected.
	        if (ctc.GetTileIndexByPos(touchx, touchy) != -1 && !ctc.m_isUpdateRemoveObstacleEffect && !ctc.isNewbuilding)
	        {
	            CityResEmitComponent cityResSendCpnt = ctc.GetComponent<CityResEmitComponent>();
	            if (cityResSendCpnt && ctc.m_hasCollectResPop)
	            {
	                // Analytics message whose fields are joined with '\x01': a category, the
	                // action name, a type and the asset id.
	                LuaMessageMgr.SendMessage("CS_BILOG_BUTTON", "City.Building" + '\x01' + "CollectBuildingRes" + '\x01' + "BUILDING" + '\x01' + ctc.m_assetID.ToString());
	                    
	                CollectRes(ctc);
	                return false;
	            }
	            if (ctc.m_hasCollectShipPop)
	            {
	                TouchBuildingPop(ctc);
	                return false;
	            }
	            if (ctc.IsOnlineBoxAnimPlay())
	            {
	                ctc.StartScaleEffect();
	                
	                return false;
	            }   
	            // A TipPos with a click event or a non-effect tip takes the tap before any
	            // selection happens.
	            TipPos tipPos = ctc.GetComponent<TipPos>();
	                
	            if (tipPos != null && tipPos.enabled)
	            {
	                if (tipPos.notEFX() || ctc.CheckHasBuildingClickEvent())
	                {
	                    LuaMessageMgr.SendMessage("CS_BILOG_BUTTON", "City.Building" + '\x01' + "ClickBuildingEvent" + '\x01' + "BUILDING" + '\x01' + ctc.m_assetID.ToString());
	                    CheckBuildingClickEvent(ctc.m_assetID, ctc.m_dbID);
	                    ctc.StartScaleEffect();
	                    return false;
	                } else if (tipPos.isUnionHelp())
	                {
	                    getInstance().TouchUnionHelp(ctc);
	                    return false;
	                }
	            }
	            // m_needCloseMenu stays false during the switch, so CloseMenu inside
	            // CheckCancelHolding sends no Lua close message; it is set back to true
	            // afterwards.
	            m_needCloseMenu = false;
	            if (m_buildingHold != null)
	            {
	                CheckCancelHolding();
	            }
	            // CheckCancelHolding can leave the old building held when it was dropped on an
	            // illegal spot. In that case the new one is not selected, but true is still
	            // returned.
	            if (m_buildingHold == null)
	            {
	                m_buildingHold = ctc;
	                m_buildingHold.SetMoveArrowActive(true);
	                m_buildingHold.SetIsHold(true);
	                m_buildingHold.UpdateTouch(touchx, touchy);
	                m_buildingHold.StartScaleEffect();
	                DebugInfo("CheckSelectBuilding2", string.Empty + m_buildingHold.m_assetID +"," + m_buildingHold.m_dbID);
	                PopMenu(m_buildingHold.m_assetID, m_buildingHold.m_dbID, m_buildingHold.cachedTrans.position);
	                m_buildingHold.SetMaterial(true);
	
	                // The camera pans to the building only when it lies outside the near-screen
	                // area, so taps on visible buildings do not move the view.
	                bool isInAlmostView = CameraUtils.Instance.IsInAlmostScreenView(m_buildingHold.gameObject.transform.position);
	                if (!isInAlmostView)
	                {
	                    CameraUtils.Instance.StopCamera();
	                    Vector2 vp = new Vector2(m_buildingHold.gameObject.transform.position.x, m_buildingHold.gameObject.transform.position.z);
	                    CameraUtils.Instance.MoveToPositionCity(vp);
	                }
	
	                
	            }
	            m_needCloseMenu = true;
	            
	
	
	            return true;
	        }
	    }
	    return false;
	}
	
	/// <summary>
	/// Handles a press or a long press. With judgeReselect true, a press on another building never
	/// replaces the held one. A long press puts the building straight into drag mode (grid shown,
	/// move flag set, info sent to Lua) instead of opening its menu, and it refuses buildings whose
	/// m_canMove is false.
	/// </summary>
	public bool CheckHoldBuilding(float touchx, float touchy, bool judgeReselect = false, bool isLongTouch = false)
	{
	    if (!m_enableSelectBuilding || CameraUtils.Instance.CameraCtr.m_isTutorialJudgeZoom)
	        return false;
	    // Pressing the held building again resumes its drag from the new touch point.
	    if (m_buildingHold != null && m_buildingHold.GetTileIndexByPos(touchx, touchy) != -1)
	    {
	        if (isLongTouch && !m_buildingHold.m_canMove)
	            return false;
	        m_buildingHold.SetIsHold(true);
	        m_buildingHold.UpdateTouch(touchx, touchy);
	        return true;
	    }
	    // While a placeholder is being placed, presses on other buildings are ignored.
	    if (m_buildingHold != null && m_buildingHold.m_isNewCreate)
	    {
	        return false;
	    }
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        CityTileComponent ctc = m_allBuilding[i];
	        if (ctc.GetTileIndexByPos(touchx, touchy) != -1)
	        {
	            CityResEmitComponent cityResSendCpnt = ctc.GetComponent<CityResEmitComponent>();
	            if (cityResSendCpnt && ctc.m_hasCollectResPop)
	            {
	                
	                CollectRes(ctc);
	                // Marks the collect so the CheckSelectBuilding call for the same touch does
	                // not also select the building.
	                m_IsCollectResSelectBuilding = true;
	                return false;
	            }
	            
	              
	            TipPos tipPos = ctc.GetComponent<TipPos>();
	            if (tipPos != null && tipPos.enabled)
	            {
	                // Unlike CheckSelectBuilding, there is no union-help branch and no ship-pop
	                // branch here; only a click event or a non-effect tip takes the press.
	                if (tipPos.notEFX() || ctc.CheckHasBuildingClickEvent())
	                {
	                    CheckBuildingClickEvent(ctc.m_assetID, ctc.m_dbID);
	                    ctc.StartScaleEffect();
	                    return false;
	                }
	            }
	            
	            if (m_buildingHold == null)
	            {
	                if (isLongTouch && !ctc.m_canMove)
	                    return false;
	                m_buildingHold = ctc;
	                m_buildingHold.SetMoveArrowActive(true);
	                m_buildingHold.SetIsHold(true);
	                m_buildingHold.UpdateTouch(touchx, touchy);
	                m_buildingHold.StartScaleEffect();
	                m_buildingHold.SetMaterial(true);
	                DebugInfo("CheckHoldBuilding1", string.Empty + m_buildingHold.m_assetID +"," + m_buildingHold.m_dbID);
	                if (isLongTouch)
	                {
	                    // The drag starts at once: the move flag is set, the grid is shown and the
	                    // tiles are recomputed in drag mode, so placement legality is shown from
	                    // the first frame.
	                    CityTileComponent held = getInstance().m_buildingHold;
	                    if (held != null)
	                    {
	                        held.m_hasMove = true;
	                        getInstance().SetAllTileVisible(true);
	                        held.CalcAllTilePos(true);
	                        held.RefreshTileDisplay();
	                        // Sent to Lua as "assetID|dbID".
	                        string info = m_buildingHold.m_assetID + "|"
	                                      + m_buildingHold.m_dbID;
	                        LuaMessageMgr.SendMessage("SetBuildingInfo", info);
	                    }
	                }
	                else
	                    PopMenu(m_buildingHold.m_assetID, m_buildingHold.m_dbID, m_buildingHold.cachedTrans.position);
	                return true;
	            }
	            else if (judgeReselect == false)
	            {
	                // Same long-press restriction as for a first selection, checked before the
	                // current hold is released.
	                if (isLongTouch && !ctc.m_canMove)
	                    return false;
	                if (!isLongTouch)
	                    m_needCloseMenu = false;
	                // Releases the current building. If it stays held (an illegal drop waiting for
	                // recover), the switch is abandoned and false is returned.
	                CheckCancelHolding();
	                if (m_buildingHold != null)
	                {
	                    m_needCloseMenu = true;
	                    return false;
	                }
	                // Takes m_allBuilding[i], which is the same object as ctc.
	                m_buildingHold = m_allBuilding[i];
	                m_buildingHold.SetMoveArrowActive(true);
	                m_buildingHold.SetIsHold(true);
	                m_buildingHold.UpdateTouch(touchx, touchy);
	                m_buildingHold.StartScaleEffect();
	                m_buildingHold.SetMaterial(true);
	                DebugInfo("CheckHoldBuilding2", string.Empty + m_buildingHold.m_assetID +"," + m_buildingHold.m_dbID);
	                if (isLongTouch)
	                {
	                    CityTileComponent held = getInstance().m_buildingHold;
	                    if (held != null)
	                    {
	                        held.m_hasMove = true;
	                        getInstance().SetAllTileVisible(true);
	                        held.CalcAllTilePos(true);
	                        held.RefreshTileDisplay();
	                        string info = m_buildingHold.m_assetID + "|"
	                                      + m_buildingHold.m_dbID;
	                        LuaMessageMgr.SendMessage("SetBuildingInfo", info);
	                    }
	                }
	                else
	                {
	                    PopMenu(m_buildingHold.m_assetID, m_buildingHold.m_dbID, m_buildingHold.cachedTrans.position);
	                    m_needCloseMenu = true;
	                }
	
	                return true;
	
	            }
	        }
	    }
	
	    return false;
	}
	
	/// <summary>
	/// True only when a building is held and that building is allowed to move.
	/// </summary>
	public bool IsSelectBuilding()
	{
	    return m_buildingHold != null && m_buildingHold.m_canMove;
	}
	
	/// <summary>
	/// Ends the current hold. A moved building on a legal spot is committed: its tiles are applied,
	/// the server is told through MoveBuilding, and the menu reopens. On an illegal spot it stays
	/// held, marked for recover, with an error sound. An unmoved building is released, and if it
	/// still needed recover its original tiles come back first. Placeholders and scout buildings
	/// are not touched, and pet menus are closed whatever the case.
	/// </summary>
	public void CheckCancelHolding()
	{
	    if (m_buildingHold != null && !m_buildingHold.m_isNewCreate && !m_buildingHold.m_isScoutBuilding)
	    {
	        // The level-up marker is re-evaluated before any branch, so it reappears once the
	        // building is put down.
	        m_buildingHold.CheckLevelUpActive();
	        // m_hasMove decides between commit or reject on one side and a plain release on the
	        // other.
	        if (m_buildingHold.m_hasMove)
	        {
	            if (m_buildingHold.m_MovePosLegal)
	            {
	                m_buildingHold.PlayStopMoveParticle();
	                m_buildingHold.RecoverTileDisplay();
	                m_buildingHold.SetEffectAllTiles();
	                m_buildingHold.CopyTilesToOriginal();
	                m_buildingHold.SetMoveDefault();
	                m_buildingHold.SetNeedRecover(false);
	                SetAllTileVisible(false);
	                MoveBuilding(m_buildingHold);
	                DebugInfo("CheckCancelHolding1", string.Empty + m_buildingHold.m_assetID +"," + m_buildingHold.m_dbID);
	                PopMenu(m_buildingHold.m_assetID, m_buildingHold.m_dbID, m_buildingHold.cachedTrans.position);
	                m_buildingHold.SetMaterial(true);
	                UIManager.GetInstance().UpdateUICityPopOnce(m_buildingHold.m_dbID);
	            }
	            else
	            {
	                // The building stays held with m_needRecover set. A later release without a
	                // move then restores its original tiles.
	                SoundManager.getInstance().MPlay2DSound("sfx_building_drop_wrong", false, false, 1f);
	                m_buildingHold.SetMoveDefault();
	                m_buildingHold.SetNeedRecover(true);
	                UIManager.GetInstance().HideUICityPop(m_buildingHold.m_dbID);
	                DebugInfo("CheckCancelHolding2", string.Empty + m_buildingHold.m_assetID +"," + m_buildingHold.m_dbID);
	            }
	        }
	        else
	        {
	            // Release path: menu closed and the highlight material removed before the hold is
	            // dropped.
	            m_buildingHold.SetIsHold(false);
	            CloseMenu();
	            m_buildingHold.SetMaterial(false);
	            // True when an earlier illegal drop is still pending, so the tiles saved as
	            // original are restored.
	            if (m_buildingHold.m_needRecover)
	            {
	                DebugInfo("CheckCancelHolding3", string.Empty + m_buildingHold.m_assetID +"," + m_buildingHold.m_dbID);
	                // still need recover
	                m_buildingHold.RecoverTilesToOriginal();
	                m_buildingHold.PlayStopMoveParticle();
	                m_buildingHold.SetMoveDefault();
	                m_buildingHold.SetNeedRecover(false);
	                m_buildingHold.SetMoveArrowActive(false);
	                m_buildingHold.UpdateProgressBarPos();
	                UIManager.GetInstance().UpdateUICityPopOnce(m_buildingHold.m_dbID);                   
	                m_buildingHold = null;
	                SetAllTileVisible(false);
	            }
	            else
	            {
	                // No pending recover: only the move state and the arrow are reset before the
	                // hold is dropped.
	                DebugInfo("CheckCancelHolding4", string.Empty + m_buildingHold.m_assetID +"," + m_buildingHold.m_dbID);
	                // hasn't finished yet
	                m_buildingHold.SetMoveDefault();
	                m_buildingHold.SetMoveArrowActive(false);
	                m_buildingHold = null;
	            }
	        }
	    }
	    // Runs even when nothing was held.
	    if (m_petID != -1)
	    {
	        ResetPetID();
	    }
	    if (m_isPetBuildindPopMenu)
	    {
	        CloseMenu();
	    }
	}
	
	public void ResetPetID()
	{
	    m_petID = -1;
	}
	
	/// <summary>
	/// Forwards a drag to the held building and hides its floating city UI while it moves. Does
	/// nothing when no building is held.
	/// </summary>
	public void UpdateHold(float touchx, float touchy)
	{
	    if (m_buildingHold != null)
	    {
	        m_buildingHold.UpdateTouch(touchx, touchy);
	        UIManager.GetInstance().HideUICityPop(m_buildingHold.m_dbID);
	    }
	}
	
	/// <summary>
	/// Resets the orientation and sets the tile scale to CityTileSide * 10; for example, a side of
	/// 0.2 gives scale 2.
	/// </summary>
	public void OnloadLevelEnd()
	{
	    m_baseDir = 0; 
	    m_scale = CityTileConfig.CityTileSide / 0.1f;
	}
	
	/// <summary>
	/// Places every tile at its cell centre: column j on x and row i on z, each offset by half a
	/// tile from basePos. m_allTile must hold CityTileAmountPerRow squared objects. The grid is
	/// hidden again afterwards.
	/// </summary>
	public void InitAllTileMap(Vector3 basePos)
	{
	    SetAllTileVisible(true);
	    for (int i = 0; i < CityTileConfig.CityTileAmountPerRow; ++i)
	    {
	        for (int j = 0; j < CityTileConfig.CityTileAmountPerRow; ++j)
	        {
	            // Example: j = 2 gives x = basePos.x + 2.5 tile sides. The height is 0.01 below
	            // the building surface height.
	            m_allTile[i * CityTileConfig.CityTileAmountPerRow + j].transform.position =
	                new Vector3((j + 0.5f) * CityTileConfig.CityTileSide + basePos.x,
	                            CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight - 0.01f,
	                            (i + 0.5f) * CityTileConfig.CityTileSide + basePos.z);
	            m_allTile[i * CityTileConfig.CityTileAmountPerRow + j].transform.localScale = Vector3.one * m_scale;
	        }
	    }
	    SetAllTileVisible(false);
	}
	
	/// <summary>
	/// Resets the display of every tile to the free state.
	/// </summary>
	public void RecoverAllTileDisplay()
	{
	    int count = m_allTile.Count;
	    for (int i = 0; i < count; ++i)
	    {
	        SetTileDisplayByIndex(i, CityTileConfig.cityTileStatus.state_free);
	    }
	}
	
	/// <summary>
	/// Showing is refused while m_enableBuildingTile is false. The active state is changed only
	/// when it differs from the request.
	/// </summary>
	public void SetAllTileVisible(bool b)
	{
	    if (b && !m_enableBuildingTile)
	        return;
	    if (m_allTileParent.activeSelf != b)
	    {
	        m_allTileParent.SetActive(b);
	    }
	}
	
	/// <summary>
	/// Snaps a building centre to the grid: odd footprints centre on a multiple of the tile side,
	/// even ones on a half multiple. With side s and x = 1.3s, width 3 gives round(1.3) = 1, so x =
	/// s. Width 2 gives round(0.8) + 0.5 = 1.5, so x = 1.5s. The covered tiles are then recomputed.
	/// </summary>
	private void AlignBuilidng(CityTileComponent ctc)
	{
	    bool widthIsOdd = (ctc.tile_width%2 != 0);
	    bool heightIsOdd = (ctc.tile_height%2 != 0);
	
	    float posX = 0;
	    float posY = 0;
	    if (widthIsOdd)
	    {
	        posX = (Mathf.RoundToInt(ctc.cachedTrans.position.x/CityTileConfig.CityTileSide))*CityTileConfig.CityTileSide;
	    }
	    else
	    {
	        posX = (Mathf.RoundToInt(
	            (ctc.cachedTrans.position.x - CityTileConfig.CityTileSide*0.5f)/CityTileConfig.CityTileSide) +
	                0.5f)*CityTileConfig.CityTileSide;
	    }
	    if (heightIsOdd)
	    {
	        posY = (Mathf.RoundToInt(ctc.cachedTrans.position.z/CityTileConfig.CityTileSide))*CityTileConfig.CityTileSide;
	    }
	    else
	    {
	        posY = (Mathf.RoundToInt(
	            (ctc.cachedTrans.position.z - CityTileConfig.CityTileSide*0.5f)/CityTileConfig.CityTileSide) +
	                0.5f)*CityTileConfig.CityTileSide;
	    }
	
	    ctc.cachedTrans.position = new Vector3(posX, ctc.cachedTrans.position.y, posY);
	    ctc.CalcAllTilePos();
	}
	
	
	/// <summary>
	/// Indexes outside m_allTile are ignored. Each tile object must carry a CityTileChangeMat.
	/// </summary>
	public void SetTileDisplayByIndex(int index, CityTileConfig.cityTileStatus st)
	{
	    if (index < 0 || index >= m_allTile.Count)
	        return;
	
	    m_allTile[index].GetComponent<CityTileChangeMat>().SetTileDisplay(st);
	}
	
	/// <summary>
	/// Indexes outside the occupancy array are ignored, so nothing is written.
	/// </summary>
	public void SetTileInfoByIndex(int index, CityTileComponent ctc)
	{
	    if (index < 0 || index >= m_allTilesInfo.Length)
	        return;
	
	    m_allTilesInfo[index] = ctc;
	}
	
	public bool CheckTileInfoIndexLegal(int index)
	{
	    if (index < 0 || index >= m_allTilesInfo.Length)
	        return false;
	    else
	        return true;
	}
	
	/// <summary>
	/// Returns null for coordinates off the grid instead of throwing. CheckAroundTileIsRoad relies
	/// on this at the grid edge. The index is row times row width plus column.
	/// </summary>
	public CityTileComponent GetTileInfoByIndex(int tileX, int tileY)
	{
	    if (!CheckTileValid(tileX, tileY))
	        return null;
	    int index = tileY * CityTileConfig.CityTileAmountPerRow + tileX;
	    return m_allTilesInfo[index];
	}
	
	/// <summary>
	/// No bounds check; callers must pass an index that lies inside the occupancy array.
	/// </summary>
	public CityTileComponent GetTileInfoByIndex(int tileIndex)
	{
	    return m_allTilesInfo[tileIndex];
	}
	
	public bool CheckTileValid(int tileX, int tileY)
	{
	    return tileX >= 0 && tileX < CityTileConfig.CityTileAmountPerRow && tileY >= 0 &&
	           tileY < CityTileConfig.CityTileAmountPerRow;
	}
	
	/// <summary>
	/// The upper bound is CityTileAmountPerRow times CityTileAmountPerLine.
	/// </summary>
	public bool CheckTileValid(int tileIndex)
	{
	    return tileIndex >= 0 && tileIndex < CityTileConfig.CityTileAmountPerRow*CityTileConfig.CityTileAmountPerLine;
	}
	
	/// <summary>
	/// The phy grid is bounded by phyX_NumPerLine and phyY_NumPerLine, separately from the building
	/// grid.
	/// </summary>
	public bool CheckPhyTileValid(int tileX, int tileY)
	{
	    return tileX >= 0 && tileX < CityTileConfig.phyX_NumPerLine && tileY >= 0 &&
	           tileY < CityTileConfig.phyY_NumPerLine;
	}
	
	public bool CheckPhyTileValid(int tileIndex)
	{
	    return tileIndex >= 0 && tileIndex < CityTileConfig.phyX_NumPerLine*CityTileConfig.phyY_NumPerLine;
	}
	
	/// <summary>
	/// Resets menu, pet and drag state and the tile scale. It then parses arg as '\x01'-separated
	/// integers in groups of four, keyed by the first. A field count not divisible by four, a
	/// non-numeric field or a repeated key throws. The building lists are then emptied, so
	/// buildings are added again after Lua receives LoadBuildingEnd.
	/// </summary>
	public void InitBuildingInfo(string arg, bool isCity = true)
	{
	    m_isPopMenu = false;
	    m_isPetPopMenu = false;
	    ResetPetID();
	    m_isPetBuildindPopMenu = false;
	    m_needCloseMenu = true;
	    m_isPopProgressBar = false;
	    SetDragBuilding(false);
	    SetBuildingPosValue(BUILDING_INVALID_POS,BUILDING_INVALID_POS);
	    OnloadLevelEnd();
	    // Example: "3\x014\x014\x011" yields key 3 with footprint 4 by 4 and the all-built flag
	    // set.
	    string[] args = arg.Split('\x01');
	    m_buildingInfo.Clear();
	    for (int i = 0; i < args.Length; i += 4)
	    {
	        int[] info = new int[4];
	        info[0] = int.Parse(args[i]);
	        info[1] = int.Parse(args[i + 1]);
	        info[2] = int.Parse(args[i + 2]);
	        info[3] = int.Parse(args[i + 3]);
	        m_buildingInfo.Add(info[0], info);
	    }
	    // Only the lists are cleared; existing building objects are not destroyed here.
	    m_buildingList.Clear();
	    m_allBuilding.Clear();
	    LuaMessageMgr.SendMessage("LoadBuildingEnd", string.Empty);
	}
	
	/// <summary>
	/// Empties the three building collections; no objects are destroyed here.
	/// </summary>
	public void OnRestart()
	{
	    m_buildingInfo.Clear();
	    m_buildingList.Clear();
	    m_allBuilding.Clear();
	}
	
	/// <summary>
	/// Each '\x01'-separated entry is itself '\x02'-separated, with an asset id first. The whole
	/// entry is stored under id / BUILDING_ID_RADIX, so a second entry for the same main id throws.
	/// </summary>
	public void InitSpecialBuildingPos(string arg)
	{
	    string[] args = arg.Split('\x01');
	    m_specialBuildingInfo.Clear();
	    for (int i = 0; i < args.Length; i++)
	    {
	        string info = args[i];
	        string[] subArgs = info.Split('\x02');
	        int mainID = int.Parse(subArgs[0]) / CityTileConfig.BUILDING_ID_RADIX;
	        m_specialBuildingInfo.Add(mainID, info);
	    }
	}
	
	/// <summary>
	/// Compares the main id with four Lua constants, which are fetched again on every call.
	/// </summary>
	public bool IsBuildingNeedUnlock(int id)
	{
	    int mainID = id / CityTileConfig.BUILDING_ID_RADIX;
	    return mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Mission") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory2") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory3") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory4");
	}
	
	/// <summary>
	/// arg[0] is '\x01'-separated: dbid, type, title, progress, icon, and an optional countdown
	/// read only when one more field follows. Type 1 is passed to TipPos.Init as true. Unknown
	/// dbids are ignored, and a TipPos is added when the object has none.
	/// </summary>
	public void HandleBuildingTip(params object[] arg)
	{
	    string[] args = arg[0].ToString().Split('\x01');
	    int index = 0;
	    long dbid = long.Parse(args[index]);
	    int type = int.Parse(args[++index]);
	    string title = args[++index].ToString();
	    string progress = args[++index].ToString();
	    string normalIcon = args[++index].ToString();
	
	    string cutDown = null;
	    // With exactly five fields, cutDown stays null.
	    if (index < args.Length - 1)
	        cutDown = args[++index].ToString();
	    if (!m_buildingList.ContainsKey(dbid))
	        return;
	    GameObject obj = m_buildingList[dbid];
	    if (obj != null)
	    {
	        TipPos tipPos = obj.GetComponent<TipPos>();
	        if (!tipPos)
	        {
	            tipPos = obj.AddComponent<TipPos>();
	        }
	        tipPos.Init(type == 1, title, progress, normalIcon, dbid, 0, 0, cutDown);
	    }
	}
	
	/// <summary>
	/// Same layout as HandleBuildingTip, but the sixth field is required and parsed as a float
	/// countdown.
	/// </summary>
	public void HandleSoldierSkillTip(params object[] arg)
	{
	    string[] args = arg[0].ToString().Split('\x01');
	    int index = 0;
	    long dbid = long.Parse(args[index]);
	    int type = int.Parse(args[++index]);
	    string title = args[++index].ToString();
	    string progress = args[++index].ToString();
	    string normalIcon = args[++index].ToString();
	
	    float cutDown = float.Parse(args[++index].ToString());
	    if (!m_buildingList.ContainsKey(dbid))
	        return;
	    GameObject obj = m_buildingList[dbid];
	    if (obj != null)
	    {
	        TipPos tipPos = obj.GetComponent<TipPos>();
	        if (!tipPos)
	        {
	            tipPos = obj.AddComponent<TipPos>();
	        }
	        tipPos.Init(type == 1, title, progress, normalIcon, dbid, 0, cutDown);
	    }
	}
	
	/// <summary>
	/// args[0] is the dbid and args[1] a bool string, which is inverted before it goes to
	/// UIManager. Nothing happens unless both the building and its city UI entry exist.
	/// </summary>
	public void SetBuildingPopShow(string[] args)
	{
	    long dbid = long.Parse(args[0]);
	    CityBuildingMgr mgr = getInstance();
	    if (mgr.m_buildingList.ContainsKey(dbid) && UIManager.GetInstance().CityUITrans != null && UIManager.GetInstance().CityUITrans.ContainsKey(dbid))
	    {
	        GameObject building = mgr.m_buildingList[dbid];
	        CityTileComponent cpCity = building.GetComponent<CityTileComponent>();
	        UIManager.GetInstance().SetBuildingPopShow(dbid, !bool.Parse(args[1]));
	    }
	}
	
	/// <summary>
	/// Re-places every building from its stored tile; needed after m_baseDir changes.
	/// </summary>
	public void RefreshAllBuildingPosByDir()
	{
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        CityTileComponent ctc = m_allBuilding[i];
	        SetBuildingPos(ctc, ctc.m_tileX, ctc.m_tileY);
	    }
	}
	
	/// <summary>
	/// arg holds '\x01'-separated records of six integers: dbID, asset id, 1-based tile x and y,
	/// state and flag. The call is ignored outside city and map scenes, when arg is empty, while
	/// the map container is scaled below 1, and before InitBuildingInfo. Known dbIDs are updated
	/// without repositioning; new ones are instantiated.
	/// </summary>
	public void OnBuildingChanged(string arg)
	{
	    if (!Loading.IsCity && !Loading.IsMap)
	        return;
	    if (arg == string.Empty)//修复一个奇怪bug
	        return;
	
	    if (Loading.IsMap)
	    {
	        if (ContainerMgr.Instance.MyBuilding.transform.localScale.x < 1.0f)
	            return;
	    }
	    if (m_buildingInfo.Count == 0)
	        return;
	
	    string[] buildingList = arg.Split('\x01');
	
	    // Coordinates arrive 1-based, and subtracting 1 turns them into grid indexes, so server 1
	    // becomes tile 0.
	    for (int i = 0; i < buildingList.Length; i += 6)
	    {
	        long dbID = long.Parse(buildingList[i]);
	        int id = int.Parse(buildingList[i + 1]);
	        int tileX = int.Parse(buildingList[i + 2]) - 1;
	        int tileY = int.Parse(buildingList[i + 3]) - 1;
	        int state = int.Parse(buildingList[i + 4]);
	        int flag = int.Parse(buildingList[i + 5]);
	        // Existing buildings get bSetPos false, so server updates do not move them.
	        if (m_buildingList.ContainsKey(dbID))
	        {
	            UpdateBuilding(dbID, id, tileX, tileY, state, flag, false, true);
	        }
	        else
	        {
	            // A pending placeholder means this record confirms a building the player just
	            // placed. The placeholder is removed and the new building is selected.
	            bool clearHold = false;
	            if (m_buildingList.ContainsKey(-1))
	            {
	                RemoveBuilding(-1);
	                clearHold = true;
	            }
	            bool isNewCreateBuilding = false;
	            // City towers take their model from the island foundation.
	            if (IsCityTowerBuilding(id))
	            {
	                isNewCreateBuilding = true;
	            }
	            //增加建筑，适用于新建建筑
	            AddBuilding(dbID, id, tileX, tileY, state, flag,isNewCreateBuilding,clearHold);
	            if (clearHold)
	            {
	                SelectBuilding(dbID, false);
	            }
	            // After a confirmed road, another road is created at once beside it when
	            // continuation is enabled.
	            if(clearHold && m_enableNeedContinueBuild && CityTileComponent.IsBuildingRoad(id))
	            {
	                // The static anchor comes from the rotated index, x = index % 40 and y = index
	                // / 40, for GetCreateBuildingTilePosition. It is reset to -1 afterwards so
	                // later creations search normally. Example: index 1485 gives x 5, y 37.
	                int tileIndex = GetTileIndexTransByDir(tileX, tileY, true);
	                preResultTileX = tileIndex % 40;
	                preResultTileY = tileIndex / 40;
	                getInstance().CreateBuilding(id);
	                preResultTileX = -1;
	                preResultTileY = -1;
	            }
	        }
	    }
	    SetAllRoadRotation();
	}
	
	/// <summary>
	/// Reads one of the four fields parsed by InitBuildingInfo; an unknown main id throws.
	/// </summary>
	public int GetBuildingInfoValue(int buildingMainID, int index)
	{
	    int[] info = (int[])m_buildingInfo[buildingMainID];
	    return info[index];
	}
	
	/// <summary>
	/// Tile centre on the scale of the phy grid, using a tenth of the tile side; for example, tile
	/// 0 lies at TileStartX + 0.05 * CityTileSide.
	/// </summary>
	public Vector2 GetTilePos(int tileX, int tileY)
	{
	    float posX = CityTileConfig.TileStartX + (tileX + 0.5f) * CityTileConfig.CityTileSide / 10f;
	    float posY = CityTileConfig.TileStartY + (tileY + 0.5f) * CityTileConfig.CityTileSide / 10f;
	    return new Vector2(posX, posY);
	}
	
	/// <summary>
	/// Position taken from the laid-out tile object's local x and z.
	/// </summary>
	public Vector2 GetTilePos(int tileIndex)
	{
	    GameObject tile = m_allTile[tileIndex];
	    float posX = tile.transform.localPosition.x;
	    float posY = tile.transform.localPosition.z;
	    return new Vector2(posX, posY);
	}
	
	/// <summary>
	/// Puts obj on the rotated tile centre at building height; off-grid tiles leave it where it is.
	/// </summary>
	public void SetObjPos(GameObject obj, int tileX, int tileY)
	{
	    if (!CheckTileValid(tileX, tileY))
	        return;
	    int selfIndex = GetTileIndexTransByDir(tileX, tileY, true);
	    GameObject selfTile = m_allTile[selfIndex];
	    float posX = selfTile.transform.localPosition.x;
	    float posY = selfTile.transform.localPosition.z;
	    obj.transform.position = new Vector3(posX, CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight, posY);
	}
	
	/// <summary>
	/// Off the grid, only special buildings are placed, through their preset or foundation slot;
	/// others keep their position. The placeholder (dbID -1) is placed without rotation, while
	/// every other building rotates with m_baseDir.
	/// </summary>
	public void SetBuildingPos(CityTileComponent building, int tileX, int tileY)
	{
	    if (!CheckTileValid(tileX, tileY))
	    {
	        if (IsSpecialBuilding(building.m_assetID))
	        {
	            SetSpecialBuildingPosXY(building,tileX);
	        }
	        return;
	    }
	    // Example with m_baseDir 1 and tile (2,5): the anchor tile index is 1485, and the
	    // footprint is centred from that tile.
	    int selfIndex = GetTileIndexTransByDir(tileX, tileY, !(building.m_dbID == -1));
	    GameObject selfTile = m_allTile[selfIndex];
	    building.cachedTrans.position = GetBuildingPosTransByDir(selfTile.transform.localPosition, building, !(building.m_dbID == -1));
	    
	    // Obstacles also turn by m_baseDir quarter turns about y.
	    if (building.IsBuildingObstacle())
	        building.cachedTrans.rotation = Quaternion.Euler(new Vector3(0, m_baseDir * 90f, 0));
	}
	
	/// <summary>
	/// Maps a slot direction to a base direction: 0→1, 1→0, 2→3, 3→2, and any other value to 0.
	/// </summary>
	public int GetCityBaseDir(int slotDir)
	{
	    // The offline tutorial always uses base direction 1.
	    if (TutorialMgr.getInstance().IsTutorialOffLine())
	        return 1;
	
	    int baseDir = 0;
	    switch (slotDir)
	    {
	        case 0:
	            baseDir = 1;
	            break;
	        case 1:
	            baseDir = 0;
	            break;
	        case 2:
	            baseDir = 3;
	            break;
	        case 3:
	            baseDir = 2;
	            break;
	    }
	    return baseDir;
	}
	
	/// <summary>
	/// Turns tile coordinates into a display index by rotating quarter turns on a 40 by 40 layout.
	/// Example with m_baseDir 1 and (2,5): newX = 5, newY = 39 - 2 = 37, index 37 * 40 + 5 = 1485.
	/// </summary>
	public int GetTileIndexTransByDir(int tileX, int tileY, bool needTrans)
	{//转换各种朝向对象之间的坐标
	    int newX = tileX;
	    int newY = tileY;
	    // A pending tutorial tile forces rotation even when the caller passed false.
	    if (IsTutoBuildingPos())
	        needTrans = true;
	
	    if (needTrans)
	    {
	        switch (m_baseDir)
	        {
	            case 0:
	                break;
	            case 1:
	                newX = tileY;
	                newY = 39 - tileX;
	                break;
	            case 2:
	                newX = 39 - tileX;
	                newY = 39 - tileY;
	                break;
	            case 3:
	                newX = 39 - tileY;
	                newY = tileX;
	                break;
	        }
	    }
	
	    int index = newY * 40 + newX;
	    return index;
	}
	
	//建筑关键点转换方法
	public int GetTileIndexTransByDirEx(int tileX, int tileY, int tileWid, int tileHei)
	{
	    int newX = tileX;
	    int newY = tileY;
	    switch (m_baseDir)
	    {
	        case 0:
	            break;
	        case 1:
	            newX = tileY;
	            newY = 40 - (tileHei - 1) - (tileX - 1);
	            break;
	        case 2:
	            newX = 40 - (tileWid - 1) - (tileX - 1);
	            newY = 40 - (tileHei - 1) - (tileY - 1);
	            break;
	        case 3:
	            newX = 40 - (tileWid - 1) - (tileY - 1);
	            newY = tileX;
	            break;
	    }
	    int index = newY * 40 + newX;
	    return index;
	}
	
	//从瓦片中心转成建筑中心
	public Vector3 GetBuildingPosTransByDir(Vector3 tilePos, CityTileComponent building, bool needTrans)
	{
	    float posX = tilePos.x;
	    float posY = tilePos.z;
	    float widthOffset = building.tile_width * CityTileConfig.CityTileSide / 2.0f;
	    float heightOffset = building.tile_height * CityTileConfig.CityTileSide / 2.0f;
	    //参考方向
	    float reference = CityTileConfig.CityTileSide / 2.0f;
	
	    // needTrans false always uses the turn-0 formula, which places the placeholder in display
	    // orientation.
	    if (needTrans)
	    {
	        switch (m_baseDir)
	        {
	            case 0:
	                posX = posX - reference + widthOffset;
	                posY = posY - reference + heightOffset;
	                break;
	            case 1:
	                posX = posX - reference + heightOffset;
	                posY = posY + reference - widthOffset;
	                break;
	            case 2:
	                posX = posX + reference - widthOffset;
	                posY = posY + reference - heightOffset;
	                break;
	            case 3:
	                posX = posX + reference - heightOffset;
	                posY = posY - reference + widthOffset;
	                break;
	        }
	    }
	    else
	    {
	        posX = posX - reference + widthOffset;
	        posY = posY - reference + heightOffset;
	    }   
	
	    return new Vector3(posX, CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight, posY);
	}
	
	/// <summary>
	/// Sets the world position directly at tile height, without the base height, for positions off
	/// the grid.
	/// </summary>
	private void SetBuildingPosEx(CityTileComponent building, float posX, float posY)
	{
	    building.cachedTrans.position = new Vector3(posX, CityTileConfig.CityTileHeight, posY);
	}
	
	/// <summary>
	/// Inverse of the tile centre formula: (pos - start) / side - 0.5, rounded, so a point inside a
	/// tile maps to that tile. Example: pos = start + 2.7 sides gives round(2.2) = 2.
	/// </summary>
	public Vector2 ConvertPosToTileXY(float posX, float posY)
	{
	    int tileX = Mathf.RoundToInt((posX - CityTileConfig.TileStartX) / CityTileConfig.CityTileSide - 0.5f);
	    int tileY = Mathf.RoundToInt((posY - CityTileConfig.TileStartY) / CityTileConfig.CityTileSide - 0.5f);
	    return new Vector2(tileX, tileY);
	}
	
	/// <summary>
	/// Same conversion on the phy grid, which has ten cells per tile side.
	/// </summary>
	public Vector2 ConvertPosToPhyTileXY(float posX, float posY)
	{
	    int tileX = Mathf.RoundToInt(
	        (posX - CityTileConfig.TileStartX) * 10f /
	            CityTileConfig.CityTileSide - 0.5f);
	    int tileY = Mathf.RoundToInt(
	        (posY - CityTileConfig.TileStartY) * 10f /
	            CityTileConfig.CityTileSide - 0.5f);
	    return new Vector2(tileX, tileY);
	
	}
	
	/// <summary>
	/// Chooses the base prefab name by footprint width: 3 S, 4 M, 5 L, 6 XL, 7 XXL, 11 XXXL, and
	/// any other width M. Tower variants use the _tower names, and width 11 uses the XXL tower
	/// name.
	/// </summary>
	public static string GetBuildingBasePathName(int tileNum, bool isTowerBuilding = false)
	{
	    string pathName;
	    if (3 == tileNum)
	    {
	        if (isTowerBuilding)
	            pathName = "Basetile_S_tower";           
	        else
	            pathName = "Basetile_S";
	    }
	    else if (4 == tileNum)
	    {
	        if (isTowerBuilding)
	            pathName = "Basetile_M_tower";           
	        else
	            pathName = "Basetile_M";
	    }
	    else if (5 == tileNum)
	    {
	        if (isTowerBuilding)
	            pathName = "Basetile_L_tower";   
	        else
	            pathName = "Basetile_L";
	    }
	    else if (6 == tileNum)
	    {
	        if (isTowerBuilding)
	            pathName = "Basetile_XL_tower";   
	        else
	            pathName = "Basetile_XL";
	    }
	    else if (7 == tileNum)
	    {
	        if (isTowerBuilding)
	            pathName = "Basetile_XXL_tower";   
	        else
	            pathName = "Basetile_XXL";
	    }
	    else if (11 == tileNum)
	    {
	        if (isTowerBuilding)
	            pathName = "Basetile_XXL_tower";           
	        else
	            pathName = "Basetile_XXXL";
	    }
	    else
	    {
	        if (isTowerBuilding)
	            pathName = "Basetile_M_tower";           
	        else
	            pathName = "Basetile_M";
	    }       
	
	    return pathName;
	}
		
	/// <summary>
	/// Instantiates a building prefab: the damaged harbour until its tutorial is done, otherwise
	/// the normal model. It falls back to the pooled unknown model when the prefab or its footprint
	/// data is missing. It registers the object in m_buildingList before UpdateBuilding, which
	/// reads it from there, so a duplicate dbID throws. It returns null only if nothing could be
	/// spawned.
	/// </summary>
	private GameObject AddBuilding(long dbID, int id, int tileX, int tileY, int state, int flag ,bool needShowCityTower=false,bool isNewCreateBuilding=false)
	{
	    int mainID = id / CityTileConfig.BUILDING_ID_RADIX;
	    GameObject objPrefab;
	    if (CityTileComponent.IsBuildingHarbor(id) && m_isFinishIntroHarborTriggerTutorial == false)
	        objPrefab = TerrainManager.getInstance().GetCityRelatedPrefabByName("Building" + mainID.ToString() + "_new_damage");
	    else
	        objPrefab = TerrainManager.getInstance().GetCityRelatedPrefabByName("Building" + mainID.ToString() + "_new");
	    bool isUnknow = false;
	    // An unknown model is sized 4 by 4 and flagged isNewbuilding, which blocks its selection
	    // and its menu.
	    if (objPrefab == null || !m_buildingInfo.ContainsKey(mainID))
	    {
	        isUnknow = true;
	        objPrefab = PoolManager.Spawn("BuildingUnknow");
	    }
	    if (objPrefab != null)
	    {
	        getInstance().m_is_creating_my_city = true;
	        GameObject newBuilding = UnityEngine.Object.Instantiate(objPrefab) as GameObject;
	        // The model child is scaled to a quarter of BuildingScale.
	        newBuilding.transform.GetChild(0).localScale = Vector3.one * 0.25f * CityTileConfig.BuildingScale;
	        CityTileComponent cpCity = newBuilding.GetComponent<CityTileComponent>();
	
	        int TileNumX = 3;
	        int TileNumY = 3;
	        bool allHasBuilt = false;
	        if (isUnknow)
	        {
	            cpCity.isNewbuilding = true;
	            TileNumX = 4;
	            TileNumY = 4;
	            cpCity.m_buildingRes =
	                cpCity.m_buildingParent.transform.FindChild("BuildingUnknow").gameObject;
	        }
	        else
	        {
	            TileNumX = GetBuildingInfoValue(mainID, 1);
	            TileNumY = GetBuildingInfoValue(mainID, 2);
	            cpCity.m_buildingRes =
	                cpCity.m_buildingParent.transform.FindChild("Building" + mainID + "_res").gameObject;
	
	
	            // Towers hide their own model and use the one on the island foundation at index
	            // tileX, so tileX holds a slot number here.
	            if (needShowCityTower)
	            {
	                cpCity.m_buildingRes.gameObject.SetActive(false);
	                Transform tempSubCity = WorldMapMgr.getInstance().utilsMyCity.myCity.GetComponent<ForDemoFakeHeadQuaters>().island;
	                Island_1P tempIsland = tempSubCity.GetComponent<Island_1P>();
	                GameObject towerFoundation = tempIsland.foundations[tileX];
	                cpCity.m_foundationControl = towerFoundation.GetComponent<FoundationControl>();
	                cpCity.m_buildingRes = cpCity.m_foundationControl.GetBuildingRes();
	
	                // The tower is shown on its foundation only for a creation.
	                if (isNewCreateBuilding)
	                {
	                    cpCity.m_foundationControl.ShowCityTower(true);    
	                }
	               
	            }
	            
	            // Field 3 equal to 1 marks every tile as built.
	            allHasBuilt = (GetBuildingInfoValue(mainID, 3) == 1) ? true : false;
	        }
	        // A base is added only when the prefab has none and HasbuildingBase allows it; its
	        // name depends on the width alone.
	        if (cpCity.m_buildingBase == null)
	        {
	            if (CityTileComponent.HasbuildingBase(id))
	            {
	                string pathName = GetBuildingBasePathName(TileNumX);
	
	                GameObject objBase = TerrainManager.getInstance().GetCityRelatedPrefabByName(pathName);
	                GameObject newObjBase = UnityEngine.Object.Instantiate(objBase) as GameObject;
	                cpCity.m_buildingBase = newObjBase;
	                cpCity.m_buildingBase.transform.parent = newBuilding.transform;
	                cpCity.m_buildingBase.transform.localPosition = new Vector3(0, CityTileConfig.BuildingBaseHeight, 0);
	            }
	        }
	        
	        // Setting the parent keeps the world scale by changing the local scale, so the
	        // prefab's local scale is saved and restored afterwards.
	        var originalScale = newBuilding.transform.localScale;
	        newBuilding.transform.parent = ContainerMgr.Instance.MyBuilding.transform;
	        cpCity.m_assetID = id;
	        cpCity.InitBuildingTile(TileNumX, TileNumY, allHasBuilt);
	        m_buildingList.Add(dbID, newBuilding);
	        UpdateBuilding(dbID, id, tileX, tileY, state, flag, true, needShowCityTower);  
	        cpCity.AddToAllBuildingList();
	        cpCity.SetMaterial(false);
	        newBuilding.transform.localScale = originalScale;
	        return newBuilding;
	    }
	    else
	    {
	        Debug.LogError("objPrefab is null");
	    }
	    return null;
	}
	
	/// <summary>
	/// Spawns a pooled bird under the building container at originPos (x, z), at height 0.8 and
	/// scale 0.04. Its circling centre is moved 0.05 to 0.1 in a random direction on each axis, and
	/// the given bounds are passed on.
	/// </summary>
	public void AddBird(Vector2 originPos, float topLimit, float bottomLimit, float leftLimit, float rightLimit)
	{
	    GameObject bird = PoolManager.Spawn("Bird");
	    bird.transform.parent = ContainerMgr.Instance.MyBuilding.transform;
	    bird.transform.localScale = Vector3.one * 0.04f;
	    bird.transform.localPosition = new Vector3(originPos.x, 0.8f, originPos.y);
	    m_allBirds.Add(bird);
	    CityBirdMove bmove = bird.GetComponent<CityBirdMove>();
	    bmove.buildingParentPosition = ContainerMgr.Instance.MyBuilding.transform.position;
	    bmove.center = bmove.buildingParentPosition + new Vector3(originPos.x + (UnityEngine.Random.Range(0, 2) != 1 ? -UnityEngine.Random.Range(0.05f, 0.1f) : UnityEngine.Random.Range(0.05f, 0.1f)), 0,
	                                                                      originPos.y + (UnityEngine.Random.Range(0, 2) != 1 ? -UnityEngine.Random.Range(0.05f, 0.1f) : UnityEngine.Random.Range(0.05f, 0.1f)));
	    bmove.topLimit = topLimit;
	    bmove.bottomLimit = bottomLimit;
	    bmove.leftLimit = leftLimit;
	    bmove.rightLimit = rightLimit;
	    bmove.move = true;
	    bmove.Init();
	}
	
	/// <summary>
	/// Four groups of four birds, each scattered within 0.3 of its group point and given its own
	/// bounds; sixteen in total.
	/// </summary>
	public void AddBirdByFourPlace()
	{
	    for (int i = 0; i < 4; ++i)
	    {
	
	        AddBird(new Vector2(0, -0.25f) + UnityEngine.Random.insideUnitCircle * 0.3f, 0.5f, -1.0f, -0.5f, 0.5f);
	
	    }
	    for (int i = 0; i < 4; ++i)
	    {
	
	        AddBird(new Vector2(1.25f, -0.5f) + UnityEngine.Random.insideUnitCircle * 0.3f, 0, -1.0f, 0.5f, 2.0f);
	    }
	
	    for (int i = 0; i < 4; ++i)
	    {
	
	        AddBird(new Vector2(1.5f, 0.75f) + UnityEngine.Random.insideUnitCircle * 0.3f, 1.5f, 0.0f, 1.0f, 2.0f);
	    }
	    for (int i = 0; i < 4; ++i)
	    {
	
	        AddBird(new Vector2(0.25f, 1) + UnityEngine.Random.insideUnitCircle * 0.3f, 1.5f, 0.5f, -0.5f, 1.0f);
	    }
	}
	
	/// <summary>
	/// Despawns every bird and empties the list.
	/// </summary>
	public void DeleteBird()
	{
	    int birdCount = m_allBirds.Count;
	    for (int i = 0; i < birdCount; ++i)
	    {
	
	        PoolManager.Despawn(m_allBirds[i]);
	    }
	    m_allBirds.Clear();
	}
	
	/// <summary>
	/// Decides between switching and hiding the tower on its foundation by comparing the main ids
	/// and exterior levels of the old and new assets.
	/// </summary>
	private void CheckPlayCityTowerAnim(CityTileComponent building ,int preAssetId , int nowAssetId)
	{
	    int preMainID = preAssetId / CityTileConfig.BUILDING_ID_RADIX;
	    int nowMainID = nowAssetId / CityTileConfig.BUILDING_ID_RADIX;
	    int preTowerLevel = 0;
	    int nowTowerLevel = 0;
	    LuaGetCityTowerExterior function = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetCityTowerExterior>(LuaMessageID.GetCityTowerExterior);
	    if (function != null)
	    {
	        // Lua returns an exterior level, and 1 is subtracted. Both values stay 0 when the
	        // function is missing.
	        preTowerLevel = function(preAssetId) - 1;
	        nowTowerLevel = function(nowAssetId) - 1;
	    }
	    // A first creation (preAssetId 0) always goes to the hide branch.
	    if (preAssetId!=0 && (preMainID != nowMainID || preTowerLevel!=nowTowerLevel) )
	    {
	        building.m_foundationControl.SwitchCityTower();
	    }
	    else
	    {
	        building.m_foundationControl.ShowCityTower(false);
	    }
	}
	
	
	/// <summary>
	/// Chooses the show and attack UV animations by tower type; other ids leave towerInfo
	/// unchanged.
	/// </summary>
	public void SetCityTowerAnim(CityTowerInfo towerInfo)
	{
	    int mainID = towerInfo.m_assetID / CityTileConfig.BUILDING_ID_RADIX;
	    if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.MagnTower"))
	    {
	        towerInfo.SetTowerShowAnim(UVAnimConfig.Building_CityTowerTesla);
	        towerInfo.SetTowerAttackAnim(UVAnimConfig.Building_CityTowerAttackTesla);
	    }
	    else if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.EnergyTower"))
	    {
	        towerInfo.SetTowerShowAnim(UVAnimConfig.Building_CityTowerEnergy);
	        towerInfo.SetTowerAttackAnim(UVAnimConfig.Building_CityTowerAttackEnergy);
	    }
	    else if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.MachineGunTower"))
	    {
	        towerInfo.SetTowerShowAnim(UVAnimConfig.Building_CityTowerGun);
	        towerInfo.SetTowerAttackAnim(UVAnimConfig.Building_CityTowerAttackGun);
	    }
	    else if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.ThumpTower"))
	    {
	        towerInfo.SetTowerShowAnim(UVAnimConfig.Building_CityTowerCannon); 
	        towerInfo.SetTowerAttackAnim(UVAnimConfig.Building_CityTowerAttackCannon);
	    }  
	}
	
	/// <summary>
	/// Copies the server fields onto the component, links towers to their foundation, optionally
	/// repositions, then refreshes the recycle state, the level-up marker and the ornament scale.
	/// dbID must be in m_buildingList, or the lookup throws.
	/// </summary>
	public void UpdateBuilding(long dbID, int id, int tileX, int tileY, int state, int flag, bool bSetPos = true, bool  needShowCityTower = false)
	{
	    GameObject obj = m_buildingList[dbID];
	    if (obj != null)
	    {
	        CityTileComponent cpCity = obj.GetComponent<CityTileComponent>();
	
	        int preAssetId = cpCity.m_assetID;
	        cpCity.m_dbID = dbID;
	        cpCity.m_assetID = id;
	        cpCity.m_tileX = tileX;
	        cpCity.m_tileY = tileY;
	        cpCity.m_state = state;
	        cpCity.m_flag = flag;
	
	        if (IsCityTowerBuilding(id))
	        {
	            if (needShowCityTower)
	            {
	                int preMainId = preAssetId / CityTileConfig.BUILDING_ID_RADIX;
	                int nowMainId = id / CityTileConfig.BUILDING_ID_RADIX;
	                // showMy becomes true only when there was a previous main id and it differs
	                // from the new one.
	                bool showMy = false;//不是自己的情况
	                if (preMainId != 0)
	                {
	                    if ((nowMainId == preMainId) == false)
	                    {
	                        showMy = true;
	                    }
	                }
	                Transform tempSubCity = WorldMapMgr.getInstance().utilsMyCity.myCity.GetComponent<ForDemoFakeHeadQuaters>().island;
	                Island_1P tempIsland = tempSubCity.GetComponent<Island_1P>();
	                GameObject towerFoundation = tempIsland.foundations[tileX];
	                cpCity.m_foundationControl = towerFoundation.GetComponent<FoundationControl>();
	                cpCity.m_buildingRes = cpCity.m_foundationControl.GetBuildingRes();
	                cpCity.m_foundationControl.SetNormalTowerInfo(cpCity.m_assetID, cpCity.m_dbID,showMy); //这里置了之后会有一个动画播放，所以在动画播放的时候要及时更换动画
	                // The show animation is not started while the building is still being created.
	                if (cpCity.m_state != InvokeLua.Instance.GetLuaConst("SA_BuildingUpgradeMenuType.Creating"))
	                {
	                    cpCity.m_foundationControl.CheckTowerState(); //播放炮台显示动画
	                }
	
	                // Switches or hides the tower by comparing the old and new assets.
	                CheckPlayCityTowerAnim(cpCity, preAssetId, id);
	            }
	           
	        } 
	
	        // The update path of OnBuildingChanged passes false here, so server updates do not
	        // move a building.
	        if (bSetPos)
	            SetBuildingPos(cpCity, tileX, tileY);
	        cpCity.SetBuildingRecycle();
	        UpdateBuildingAnim(cpCity);
	        
	        //城市建筑小于1tile，放大一点
	        if (cpCity.IsCityOrnament() && cpCity.m_buildingRes != null && !CityTileComponent.IsBuildingRoad(id))
	        {
	            float newScale = 1f;
	            if (cpCity.tile_width == 1)
	            {
	                newScale = 0.5f;
	            }
	            cpCity.m_buildingRes.transform.localScale = new Vector3(newScale, newScale, newScale);
	        }
	    }
	}
	
	public void SetAllRoadRotation()
	{
	}
	
	/// <summary>
	/// Chooses a road animation and rotation from the neighbour mask of CheckAroundTileIsRoad (left
	/// 1, up 2, down 4, right 8). Example: left and right give 9, a straight piece turned by rotB;
	/// 15 is a crossing; 0 falls through to the base road. The UV animation must sit on the first
	/// child's first child.
	/// </summary>
	public void SetRoadRotation(GameObject objRoad)
	{
	    CityTileComponent cpRoad = objRoad.GetComponent<CityTileComponent>();
	    // Objects that are not roads are ignored.
	    if (!CityTileComponent.IsBuildingRoad(cpRoad.m_assetID))
	        return;
	
	    int check = CheckAroundTileIsRoad(cpRoad.m_tileX, cpRoad.m_tileY);
	    MapBattleBoatUVAnim cpUVAnim =  objRoad.transform.GetChild(0).GetChild(0).GetComponent<MapBattleBoatUVAnim>();
	    Vector3 rotA = new Vector3(270f, 0f, 0f); //L
	    Vector3 rotB = new Vector3(270f, 90f, 0f); //⅃
	    Vector3 rotC = new Vector3(270f, 180f, 0f); //J
	    Vector3 rotD = new Vector3(270f, 270f, 0f); //Γ
	
	    switch (check)
	    {
	        case 1://current is |        
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.StrayRoad);
	                cpUVAnim.transform.localEulerAngles = rotB;   
	            }
	            break;
	        case 2: //current is            
	            {            
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.StrayRoad);
	                cpUVAnim.transform.localEulerAngles = rotA;              
	            }
	            break;
	        case 3:// current is ⅃            
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.CornerRoad);
	                cpUVAnim.transform.localEulerAngles = rotD;                
	            }
	            break;
	        case 4:// current is _            
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.StrayRoad);
	                cpUVAnim.transform.localEulerAngles = rotA;                
	            }
	            break;
	        case 5:// current is J            
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.CornerRoad);
	                cpUVAnim.transform.localEulerAngles = rotC;              
	            }
	            break;
	        case 6://current is _ |            
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.StrayRoad);
	                cpUVAnim.transform.localEulerAngles = rotA;         
	            }
	            break;
	        case 7:// current is ⅄           
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.TRoad);
	                cpUVAnim.transform.localEulerAngles = rotD;        
	            }
	            break;
	        case 8://current is Γ
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.StrayRoad);
	                cpUVAnim.transform.localEulerAngles = rotB;
	            }
	            break;
	        case 9://current is ⊢         
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.StrayRoad);
	                cpUVAnim.transform.localEulerAngles = rotB;          
	            }
	            break;
	        case 10://current is ⅂         
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.CornerRoad);
	                cpUVAnim.transform.localEulerAngles = rotA;               
	            }
	            break;
	        case 11://current is ⊥       
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.TRoad);
	                cpUVAnim.transform.localEulerAngles = rotA;              
	            }
	            break;
	        case 12://current is L                        
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.CornerRoad);
	                cpUVAnim.transform.localEulerAngles = rotB;  
	            }
	            break;
	        case 13://current is ⊤                             
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.TRoad);
	                cpUVAnim.transform.localEulerAngles = rotC;              
	            }
	            break;
	        case 14://current is ⊣                                      
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.TRoad);
	                cpUVAnim.transform.localEulerAngles = rotB;                                                           
	            }
	            break;
	        case 15://current is -|-                                        
	            {
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.CrossRoad);                       
	            }
	            break;
	        default:
	            {
	                //父控件uv动画处理
	                cpUVAnim.SetPlayUVAnim(UVAnimConfig.BaseRoad);
	            }
	            break;
	    }
	}
	//控制特殊建筑的位置(类似于港口)
	public void SetSpecialBuildingPosXY(CityTileComponent building, int createPos = 0)
	{
	    // For towers, the position comes from the foundation slot createPos. Other special
	    // buildings read preset fields 1 and 2, where a negative value stands for the mirror side:
	    // the position of (|x|, y) is reflected about the tile at x = 0, because objPos - 2 *
	    // (objPos - parentPos) = 2 * parentPos - objPos.
	    int mainID = building.m_assetID/CityTileConfig.BUILDING_ID_RADIX;
	    Vector2 tilePos = Vector2.zero;
	
	    if (IsCityTowerBuilding(building.m_assetID))
	    {
	        SetCityTowerBuildingPosXY(building, createPos);
	        return;
	    }
	
	    string[] singleInfo = m_specialBuildingInfo[mainID].Split('\x02'); 
	    tilePos.x = int.Parse(singleInfo[1]);    //自定义的坐标X的值
	    tilePos.y = int.Parse(singleInfo[2]);    //自定义的坐标Y的值
	
	    int _x = (int)tilePos.x;
	    int _y = (int)tilePos.y;
	
	    Vector3 pos = Vector3.zero;
	    // Example: reference at 10 and unmirrored position at 13 give 7. Only the three sign
	    // combinations handled here move the building; any other leaves it where it is.
	    if (_x < 0 && _y > 0)
	    {
	        int selfIndex_start = GetTileIndexTransByDir(-_x, _y, true);
	        GameObject selfTile_start = m_allTile[selfIndex_start];
	        Vector3 objPos = GetBuildingPosTransByDir(selfTile_start.transform.localPosition, building, true);
	        int selfIndex_dir = GetTileIndexTransByDir(0, _y, true);
	        GameObject selfTile_dir = m_allTile[selfIndex_dir];
	        Vector3 parentPos = selfTile_dir.transform.localPosition;
	        parentPos = GetBuildingPosTransByDir(parentPos, building, true);
	        Vector3 _delta = objPos - parentPos;
	        pos = objPos - 2 * _delta;
	        pos.y =  parentPos.y;
	        building.cachedTrans.position = pos;
	    }
	    else if (_x > 0 && _y < 0)
	    {
	        int selfIndex_start = GetTileIndexTransByDir(_x, -_y, true);
	        GameObject selfTile_start = m_allTile[selfIndex_start];
	        Vector3 objPos = GetBuildingPosTransByDir(selfTile_start.transform.localPosition, building, true);
	        int selfIndex_dir = GetTileIndexTransByDir(_x, 0, true);
	        GameObject selfTile_dir = m_allTile[selfIndex_dir];
	        Vector3 parentPos = selfTile_dir.transform.localPosition;
	        parentPos = GetBuildingPosTransByDir(parentPos, building, true);
	        Vector3 _delta = objPos - parentPos;
	        pos = objPos - 2 * _delta;
	        pos.y =  parentPos.y;
	        building.cachedTrans.position = pos;
	    }
	    else if (_x < 0 && _y < 0)
	    {
	        int selfIndex_start = GetTileIndexTransByDir(-_x, -_y, true);
	        GameObject selfTile_start = m_allTile[selfIndex_start];
	        Vector3 objPos = GetBuildingPosTransByDir(selfTile_start.transform.localPosition, building, true);
	        int selfIndex_dir = GetTileIndexTransByDir(0, 0, true);
	        GameObject selfTile_dir = m_allTile[selfIndex_dir];
	        Vector3 parentPos = selfTile_dir.transform.localPosition;
	        parentPos = GetBuildingPosTransByDir(parentPos, building, true);
	        Vector3 _delta = objPos - parentPos;
	        pos = objPos - 2 * _delta;
	        pos.y =  parentPos.y;
	        building.cachedTrans.position = pos;
	    }
	}
	
	private void SetCityTowerBuildingPosXY(CityTileComponent building, int createPos)
	{
	    // Tower placement copies the world position of the island foundation at index createPos.
	    Transform tempSubCity = WorldMapMgr.getInstance().utilsMyCity.myCity.GetComponent<ForDemoFakeHeadQuaters>().island;
	    Island_1P tempIsland = tempSubCity.GetComponent<Island_1P>();
	    building.m_cityDefenseCreatePos = createPos + 1;//客户端创建坐标0-15，服务器坐标1-16

	    GameObject towerFoundation = tempIsland.foundations[createPos];//创建的底座
	    building.cachedTrans.position = towerFoundation.transform.position;
	}
	
	//计算该建筑的相对位置
	public Vector3 CalFocusBuildingPos(float vx, float vy, long dbid)
	{
	    // Returns the building's world position. When dbid is not found, it returns the world
	    // position of tile (0,0) instead.
	    CityTileComponent tbuilding = GetBuildingComponent(dbid);
	    Vector3 selfPos = Vector3.zero;
	    if (tbuilding != null)
	    {
	        selfPos = tbuilding.transform.position;
	        return selfPos;
	    }
	    else
	    {
	        selfPos = CalTileToWorldPos(0, 0);
	        return selfPos;
	    }
	}
	
	public Vector3 CalTileToWorldPos(int tileX, int tileY)
	{
	    // Grid tile to world position, mirroring negative coordinates as SetSpecialBuildingPosXY
	    // does. (0,0) falls into the first branch and yields tile (0,0) itself. Positive
	    // coordinates go straight through the rotated index. The private overload used here adds
	    // no footprint offset.
	    Vector3 pos = Vector3.zero;
	    if (tileX <= 0 && tileY >= 0)
	    {
	        int selfIndex_start = GetTileIndexTransByDir(-tileX, tileY, true);
	        GameObject selfTile_start = m_allTile[selfIndex_start];
	        Vector3 objPos = GetBuildingPosTransByDir(selfTile_start.transform.localPosition, true);
	        int selfIndex_dir = GetTileIndexTransByDir(0, tileY, true);
	        GameObject selfTile_dir = m_allTile[selfIndex_dir];
	        Vector3 parentPos = selfTile_dir.transform.localPosition;
	        parentPos = GetBuildingPosTransByDir(parentPos, true);
	        Vector3 _delta = objPos - parentPos;
	        pos = objPos - 2 * _delta;
	        pos.y = parentPos.y;
	        return pos;
	    }
	    else if (tileX >= 0 && tileY <= 0)
	    {
	        int selfIndex_start = GetTileIndexTransByDir(tileX, -tileY, true);
	        GameObject selfTile_start = m_allTile[selfIndex_start];
	        Vector3 objPos = GetBuildingPosTransByDir(selfTile_start.transform.localPosition, true);
	        int selfIndex_dir = GetTileIndexTransByDir(tileX, 0, true);
	        GameObject selfTile_dir = m_allTile[selfIndex_dir];
	        Vector3 parentPos = selfTile_dir.transform.localPosition;
	        parentPos = GetBuildingPosTransByDir(parentPos, true);
	        Vector3 _delta = objPos - parentPos;
	        pos = objPos - 2 * _delta;
	        pos.y = parentPos.y;
	        return pos;
	    }
	    else if (tileX <= 0 && tileY <= 0)
	    {
	        int selfIndex_start = GetTileIndexTransByDir(-tileX, -tileY, true);
	        GameObject selfTile_start = m_allTile[selfIndex_start];
	        Vector3 objPos = GetBuildingPosTransByDir(selfTile_start.transform.localPosition, true);
	        int selfIndex_dir = GetTileIndexTransByDir(0, 0, true);
	        GameObject selfTile_dir = m_allTile[selfIndex_dir];
	        Vector3 parentPos = selfTile_dir.transform.localPosition;
	        parentPos = GetBuildingPosTransByDir(parentPos, true);
	        Vector3 _delta = objPos - parentPos;
	        pos = objPos - 2 * _delta;
	        pos.y = parentPos.y;
	        return pos;
	    }
	    else
	    {
	        // Both coordinates positive: no mirroring is needed.
	        int selfIndex_start = GetTileIndexTransByDir(tileX, tileY, true);
	        GameObject selfTile_start = m_allTile[selfIndex_start];
	        pos = GetBuildingPosTransByDir(selfTile_start.transform.localPosition, true);
	        return pos;
	    }
	}
	
	private Vector3 GetBuildingPosTransByDir(Vector3 tilePos, bool needTrans)
	{
	    // Unlike the public overload, no footprint offset is applied; the result is the tile
	    // centre raised to building height.
	    float posX = tilePos.x;
	    float posY = tilePos.z;
	    //参考方向
	    float reference = CityTileConfig.CityTileSide / 2.0f;
	
	    return new Vector3(posX, CityTileConfig.CityTileHeight+ CityTileConfig.CityTileBaseHeight, posY);
	}
	//控制特殊建筑的位置(类似于港口)
	public void SetSpecialBuildingPos(CityTileComponent building)
	{
	    // On the world map, places harbour-type buildings at the port offset for the role's island
	    // type and slot; factories 1 to 4 add 0.1 per step on z. In the city, it uses the cached
	    // named scene objects and falls back to the origin when they are absent. Heights are reset
	    // afterwards.
	    int mainID = building.m_assetID / CityTileConfig.BUILDING_ID_RADIX;
	    int island_type = 0;
	    int slot_id = 0;
	    Vector2 tilePos = Vector2.zero;
	    // tilePos stays zero outside the map, since it is used only on the map.
	    if (Loading.IsMap)
	    {
	        island_type = RoleMgr.CurrentRole.islandType;
	        slot_id = RoleMgr.CurrentRole.slotId;
	        tilePos = TerrainManager.getInstance().GetPortOffPos(island_type, slot_id);
	    }
	    if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.DefenceWall"))
	    {
	        if (Loading.IsMap)
	        {
	            Vector3 pos = new Vector3(tilePos.x, 0f, tilePos.y);
	            building.transform.localPosition = pos;
	        }
	        else
	        {
	            // Found by name only while the cache is empty.
	            if (m_harborPos == null)
	            {
	
	                m_harborPos = GameObject.Find("Harbor");
	            }
	            if (m_harborPos == null)
	            {
	                building.transform.localPosition = Vector3.zero; 
	            }
	            else
	            {
	                building.transform.localPosition = m_harborPos.transform.localPosition; 
	            }  
	        }
	        building.ResetHeight(false);
	    }
	
	    //驱逐舰船厂 
	
	    else if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory1"))
	    {
	        if (Loading.IsMap)
	        {
	            Vector3 pos = new Vector3(tilePos.x, 0f, tilePos.y + 0.1f);
	            building.transform.localPosition = pos;
	        }
	        else
	        {
	            if (m_destroyshipyarPos == null)
	            {
	                m_destroyshipyarPos = GameObject.Find("DestoryerShipyard");
	            }
	            if (m_destroyshipyarPos == null)
	            {
	                building.transform.localPosition = Vector3.zero;
	            }
	            else
	            {
	                building.transform.localPosition = m_destroyshipyarPos.transform.localPosition;
	            }
	        }
	        building.ResetHeight(false);
	    }
	    //潜艇船厂
	    else if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory2"))
	    {
	        if (Loading.IsMap)
	        {
	            Vector3 pos = new Vector3(tilePos.x, 0f, tilePos.y + 0.2f);
	            building.transform.localPosition = pos;
	        }
	        else         
	        {
	            if (m_submarineshipyardPos == null)
	            {
	                m_submarineshipyardPos = GameObject.Find("SubmarineShipyard");
	            }
	            if (m_submarineshipyardPos == null)
	            {
	                building.transform.localPosition = Vector3.zero;
	            }
	            else
	            {
	                building.transform.localPosition = m_submarineshipyardPos.transform.localPosition;
	            }
	        }
	        building.ResetHeight(false);
	    }
	    //战列船厂
	    else if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory3"))
	    {
	        if (Loading.IsMap)
	        {
	            Vector3 pos = new Vector3(tilePos.x, 0f, tilePos.y + 0.3f);
	            building.transform.localPosition = pos;
	        }
	        else
	        {
	            if (m_battleshipshipyardPos == null)
	            {
	                m_battleshipshipyardPos = GameObject.Find("Battleshipshipyard");
	            }
	            if (m_battleshipshipyardPos == null)
	            {
	                building.transform.localPosition = Vector3.zero;
	            }
	            else
	            {
	                building.transform.localPosition = m_battleshipshipyardPos.transform.localPosition;
	            }
	        }
	        building.ResetHeight(false);
	    }
	    //航母船厂
	    else if (mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory4"))
	    {
	        if (Loading.IsMap)
	        {
	            Vector3 pos = new Vector3(tilePos.x, 0f, tilePos.y + 0.4f);
	            building.transform.localPosition = pos;
	        }
	        else
	        {
	            if (m_aircraftshipyardPos == null)
	            {
	                m_aircraftshipyardPos = GameObject.Find("AircraftShipyard");
	            }
	            if (m_aircraftshipyardPos == null)
	            {
	                building.transform.localPosition = Vector3.zero;
	            }
	            else
	            {
	                building.transform.localPosition = m_aircraftshipyardPos.transform.localPosition;
	            }
	        }
	        building.ResetHeight(false);
	    }
	}
	
	public bool IsSpecialBuilding(int assetId)
	{
	    // Defence wall, the four factories, or any city tower, judged by main id.
	    int mainID = assetId / CityTileConfig.BUILDING_ID_RADIX;
	    return mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.DefenceWall") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory1") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory2") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory3") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory4") ||
	            IsCityTowerBuilding(assetId);
	}
	
	public bool IsCityTowerBuilding(int assetId)
	{
	    int mainID = assetId / CityTileConfig.BUILDING_ID_RADIX;
	    return mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.MagnTower") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.EnergyTower") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.MachineGunTower") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.ThumpTower");
	}
	
	public bool IsResBuilding(int assetId)
	{
	    // Takes an asset id; CheckIsResBuilding tests the same five types by main id.
	    int mainID = assetId / CityTileConfig.BUILDING_ID_RADIX;
	    return mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Villa") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Fishery") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Refinery") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Steelworks") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.EnergyFactory");
	}
	
	public int GetBuildingCount(int mainID)
	{
	    // Counts buildings with a matching main id; CreateBuilding and AutoCreateBuilding use it
	    // to choose which preset pair a new building takes.
	    int count = 0;
	    for (int i = 0; i < m_allBuilding.Count; i++)
	    {
	        CityTileComponent building = m_allBuilding[i];
	        int assetID = building.m_assetID / CityTileConfig.BUILDING_ID_RADIX;
	        if (mainID == assetID)
	            count++;
	    }
	    return count;
	}
	
	public void UpdateBuildingAnim(CityTileComponent building)
	{
	    building.CheckLevelUpActive();
	}
	
	public void SetAllBuildingLevelUp(bool bVisible)
	{
	    // Showing re-evaluates each level-up marker from that building's own state; hiding turns
	    // them all off.
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        CityTileComponent building = m_allBuilding[i];
	
	        if (bVisible)
	        {
	            UpdateBuildingAnim(building);
	        }
	        else
	        {
	            building.SetLevelUpActive(bVisible);
	        }
	    }
	}
	
	public void SetAllBuildingAnim(bool bVisible)
	{
	    // The construction animation is shown only for buildings whose progress bar is a building
	    // bar.
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        CityTileComponent building = m_allBuilding[i];
	
	        building.SetBuildingAnimActive(bVisible && building.m_hasProgressBar && building.m_progressBarIsBuilding);
	    }
	}
	
	public CityTileComponent GetBuildingComponent(long dbID)
	{
	    // Linear search returning the first match; the placeholder is found with -1.
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        if (m_allBuilding[i].m_dbID == dbID)
	            return m_allBuilding[i];
	    }
	    return null;
	}
	
	
	public CityTileComponent GetHQBuildingComponent()
	{
	    // First headquarters in the list, or null.
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        int mainId = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters");
	        int buildingMainId = m_allBuilding[i].m_assetID / CityTileConfig.BUILDING_ID_RADIX;
	        if (buildingMainId == mainId)
	            return m_allBuilding[i];
	    }
	    return null;
	}
	
	public void ClearHoldBuilding()
	{
	    // Commits the held building's current tiles and releases it.
	    if (m_buildingHold != null && m_buildingHold.m_isInit)
	    {
	        m_buildingHold.SetIsHold(false);
	        m_buildingHold.SetMoveDefault();
	        m_buildingHold.SetMoveArrowActive(false);
	        m_buildingHold.RecoverTileDisplay();
	        m_buildingHold.SetEffectAllTiles();
	        m_buildingHold.CopyTilesToOriginal();
	        m_buildingHold.SetNeedRecover(false);
	        SetAllTileVisible(false);
	        m_buildingHold.SetMaterial(false);
	        m_buildingHold = null;
	    }
	    else if (m_buildingHold != null)
	    {
	        // An uninitialised held building is only logged and stays held.
	        UnityEngine.Debug.LogError("InitBuildingTile  Error");
	    }
	}
	
	public void RemoveBuilding(long dbID)
	{
	    // Unknown dbIDs do nothing.
	    if (m_buildingList.ContainsKey(dbID))
	    {
	        GameObject building = m_buildingList[dbID];
	        m_buildingList.Remove(dbID);
	        UnityEngine.Object.Destroy(building);
	        // ClearHoldBuilding releases whatever building is held, not only this one.
	        ClearHoldBuilding();
	        
	        // Destroy takes effect at the end of the frame in Unity, so the component is still
	        // reachable through m_allBuilding here.
	        CityTileComponent ctc = GetBuildingComponent(dbID);
	        if (ctc != null)
	        {
	            ctc.SetIsDragBuilding(false);
	            ctc.Remove();
	            m_allBuilding.Remove(ctc);
	        }
	    }
	}
	
	public void RemoveObstacle(long dbID)
	{
	    // Only the effect flag is set, which also keeps the building out of tap selection; the
	    // object stays in both lists.
	    if (m_buildingList.ContainsKey(dbID))
	    {        
	        ClearHoldBuilding();
	        
	        CityTileComponent ctc = GetBuildingComponent(dbID);
	        if (ctc != null)
	        {
	            ctc.m_isUpdateRemoveObstacleEffect = true;
	        }
	    }
	}
	
	public void AutoCreateBuilding(int id)
	{
	    // Asks Lua to create id at a suggested tile. For non-special buildings the preset pair
	    // (fields 1 and 2 for the first copy, 3 and 4 afterwards) is rotated with
	    // GetTileIndexTransByDirEx and shifted by -1. If the footprint fits there, the raw preset
	    // values are sent packed as x * 10000 + y. Otherwise the screen-centre search is used and
	    // its result is sent through GetCoordToServerByDir.
	    int validTileX = -1;
	    int validTileY = -1;
	
	    int mainID = id / CityTileConfig.BUILDING_ID_RADIX;
	    int tileXCount = GetBuildingInfoValue(mainID, 1);
	    int tileYCount = GetBuildingInfoValue(mainID, 2);
	
	    if (!IsSpecialBuilding(id))
	    {
	        string[] singleInfo = m_specialBuildingInfo[mainID].Split('\x02');
	
	        Vector2 tilePos = Vector2.zero;
	
	        int buildingCount = GetBuildingCount(mainID);
	        int tilePosX = 0;
	        int tilePosY = 0;
	        if (buildingCount == 0)
	        {
	            tilePosX = int.Parse(singleInfo[1]); //自定义的坐标X的值
	            tilePosY = int.Parse(singleInfo[2]); //自定义的坐标Y的值
	        }
	        else
	        {
	            tilePosX = int.Parse(singleInfo[3]); //计算后的坐标X的值              
	            tilePosY = int.Parse(singleInfo[4]); //计算后的坐标Y的值              
	        }
	
	        int _x = tilePosX;
	        int _y = tilePosY;
	        int tileIndex = GetTileIndexTransByDirEx(tilePosX, tilePosY, tileXCount, tileYCount);
	        tilePosX = tileIndex % CityTileConfig.CityTileAmountPerRow;
	        tilePosY = tileIndex / CityTileConfig.CityTileAmountPerRow;
	        tilePosX -= 1;
	        tilePosY -= 1;
	
	        if (CheckAroundTileCanBuilding(tilePosX, tilePosY, tileXCount, tileYCount))
	        {
	            validTileX = tilePosX;
	            validTileY = tilePosY;
	            // Example: preset (12, 7) is sent as 120007.
	            int ColAndRow = _x * 10000 + _y;
	            string arg = id + "|" + ColAndRow;
	            LuaMessageMgr.SendMessage("AutoCreateBuilding", arg);
	            Debug.Log("valid recommend tile pos:" + tilePosX + "," + tilePosY);
	            return;
	        }
	        else
	            Debug.Log("invalid recommend tile pos:" + tilePosX + "," + tilePosY);
	    }
	    if (validTileX == -1 && validTileY == -1)
	    {
	        Vector2 tilePos = GetCreateBuildingTilePosition(id);
	        validTileX = (int)tilePos.x;
	        validTileY = (int)tilePos.y;
	    }
	
	    // Special buildings never get a valid tile from the search, since Y is -1, so they fall
	    // back to 0,0 to pass the check below.
	    if (!CheckTileValid(validTileX, validTileY) && IsSpecialBuilding(id))
	    {
	        validTileX = 0;
	        validTileY = 0;
	    }
	
	    // If no valid tile results, nothing is sent.
	    if (CheckTileValid(validTileX, validTileY))
	    {
	        int ColAndRow = GetCoordToServerByDir(validTileX, validTileY);
	        if (IsSpecialBuilding(id))
	        {
	            ColAndRow = 0;
	        }
	        
	        string arg = id + "|" + ColAndRow;
	        LuaMessageMgr.SendMessage("AutoCreateBuilding", arg);
	
	    }
	
	}
	
	public void SetDragCreateBuildingPos()
	{
	    // Requires a held building. Special buildings are skipped.
	    if (IsSpecialBuilding(m_buildingHold.m_assetID))
	        return;
	    // Converts the stored Flash drop point to a screen point and then to a sea-level point,
	    // moves back half the footprint to reach the lower-left corner, and snaps to that tile
	    // when valid; otherwise the building is placed freely.
	    if (m_buildingPosX != BUILDING_INVALID_POS && m_buildingPosY != BUILDING_INVALID_POS)
	    {
	        SetDragBuilding(true);
	
	        float posX = GameUtils.TransFlashXToScreen(m_buildingPosX);
	        float posY = GameUtils.TransFlashYToScreen(m_buildingPosY);
	
	        Vector3 destPos3 = CameraUtils.Instance.CalcSeaLevelPos(posX, posY, 0);
	
	        int assetId = m_buildingHold.m_assetID;
	        int mainID = assetId / CityTileConfig.BUILDING_ID_RADIX;
	        int tileXCount = GetBuildingInfoValue(mainID, 1);
	        int tileYCount = GetBuildingInfoValue(mainID, 2);
	        posX = destPos3.x - tileXCount * CityTileConfig.CityTileSide / 2.0f;
	        posY = destPos3.z - tileYCount * CityTileConfig.CityTileSide / 2.0f;
	
	        Vector2 tilePos = ConvertPosToTileXY(posX, posY);
	        int tileX = (int)tilePos.x;
	        int tileY = (int)tilePos.y;
	        if (CheckTileValid(tileX, tileY))
	        {
	            SetBuildingPos(m_buildingHold, tileX, tileY);
	        }
	        else
	        {
	            SetBuildingPosEx(m_buildingHold, destPos3.x, destPos3.z);
	        }
	
	        // The stored point is reset, so each drop position is used only once.
	        SetBuildingPosValue(BUILDING_INVALID_POS,BUILDING_INVALID_POS);
	    }
	}
	
	public void SetTutoBuildingPos(int posX, int posY)
	{
	    // Pass -1 for either value to clear the forced tile.
	    m_tutoBuildingPosX = posX;
	    m_tutoBuildingPosY = posY;
	}
	
	public bool IsTutoBuildingPos()
	{
	    // Both values must differ from -1.
	    return !(m_tutoBuildingPosX == -1 || m_tutoBuildingPosY == -1);
	}
	
	public void CreateBuilding(int id)
	{
	    // Creates a placeholder (dbID -1) for id and holds it for placement. Tile sources from
	    // lowest to highest priority: the preset pair chosen by how many such buildings exist, or
	    // else the centre search; then the old placeholder's tile if the camera centre is
	    // unchanged and the footprint still fits with a one-tile border; then a pending tutorial
	    // tile.
	    int holdTileX = -1;
	    int holdTileY = -1;
	
	    int mainID = id / CityTileConfig.BUILDING_ID_RADIX;
	    int tileXCount = GetBuildingInfoValue(mainID, 1);
	    int tileYCount = GetBuildingInfoValue(mainID, 2);
	    //判断场景中心点是否发生改变
	    Vector3 curCenterPos = getInstance().GetCenterPosition(CityTileConfig.CityTileHeight);
	
	    //选择一个tile摆放资源建筑
	    if (!IsSpecialBuilding(id) && m_buildingHold != null
	        && m_buildingHold.m_isNewCreate && !IsSpecialBuilding(m_buildingHold.m_assetID)  && curCenterPos == lastCenterPos )
	    {
	
	        // The border is one tile on each side: the test starts one tile lower and is 2 wider,
	        // so a 3 by 3 building tests 5 by 5 from (x - 1, y - 1).
	        int tileX = m_buildingHold.m_tileX - 1 ;
	        int tileY = m_buildingHold.m_tileY - 1 ;
	        int width = tileXCount + 2;
	        int height = tileYCount + 2;
	        if (CheckAroundTileCanBuilding(tileX, tileY, width, height))
	        {
	            holdTileX = m_buildingHold.m_tileX;
	            holdTileY = m_buildingHold.m_tileY;
	        }
	
	    }
	    // These calls must come after m_buildingHold is read above, because they destroy or
	    // release it.
	    CheckCancelHolding();
	    CancelBuild();
	    CancelRecover();
	    ClearHoldBuilding();
	
	    int validTileX = -1;
	    int validTileY = -1;
	    if (!IsSpecialBuilding(id))
	    {
	        string[] singleInfo = m_specialBuildingInfo[mainID].Split('\x02');
	        int buildingCount = GetBuildingCount(mainID);
	        // The nth existing copy uses fields 2n + 1 and 2n + 2, so with one already built,
	        // fields 3 and 4. If those fields are missing, the preset is skipped.
	        int infoIndexX = buildingCount * 2 + 1;
	        int infoIndexY = buildingCount * 2 + 2;
	        if (singleInfo.Length > infoIndexY)
	        {
	            int tilePosX = int.Parse(singleInfo[infoIndexX]);
	            int tilePosY = int.Parse(singleInfo[infoIndexY]);
	            int tileIndex = GetTileIndexTransByDirEx(tilePosX, tilePosY, tileXCount, tileYCount);
	            tilePosX = tileIndex % CityTileConfig.CityTileAmountPerRow;
	            tilePosY = tileIndex / CityTileConfig.CityTileAmountPerRow;
	            tilePosX -= 1;
	            tilePosY -= 1;
	            if (CheckAroundTileCanBuilding(tilePosX, tilePosY, tileXCount, tileYCount))
	            {
	                validTileX = tilePosX;
	                validTileY = tilePosY;
	            }
	        }
	    }
	    
	    if (validTileX == -1 && validTileY == -1)
	    {
	        Vector2 tilePos = GetCreateBuildingTilePosition(id);
	        validTileX = (int)tilePos.x;
	        validTileY = (int)tilePos.y;
	    }
	
	    if (holdTileX != -1)
	    {
	        validTileX = holdTileX;
	        validTileY = holdTileY;
	    }
	
	    if (IsTutoBuildingPos())
	    {
	        validTileX = m_tutoBuildingPosX;
	        validTileY = m_tutoBuildingPosY;
	    }
	    
	    // The placeholder id, later replaced by OnBuildingChanged.
	    long dbID = -1;
	    int state = InvokeLua.Instance.GetLuaConst("SA_BuildingUpgradeMenuType.Create");
	    int flag = 0;
	    GameObject newObj = AddBuilding(dbID, id, validTileX, validTileY, state, flag);
	    
	    m_buildingHold = newObj.GetComponent<CityTileComponent>();
	
	    // Non-special buildings left off the grid are placed at the camera focus point instead.
	    if (!CheckTileValid(validTileX, validTileY) && !IsSpecialBuilding(m_buildingHold.m_assetID))
	    {
	
	        Vector2 selfPos = GetCreateBuildingPosition(id);
	        SetBuildingPosEx(m_buildingHold, selfPos.x, selfPos.y);
	    }
	    SetDragCreateBuildingPos();
	
	    // With a drag drop position, the building is not selected through the camera.
	    if (!IsDragBuilding())
	    {
	        //拖拽建造的话选择暂时不需要相机对准
	        bool bImmediate = false;
	        if (IsTutoBuildingPos())
	            bImmediate = true;
	        SelectBuilding(dbID, true, bImmediate, true, id);
	    }
	
	    m_buildingHold.SetMoveArrowActive(true);
	    m_buildingHold.SetIsHold(true);
	    m_buildingHold.m_isNewCreate = true;
	    m_buildingHold.SetIsDragBuilding(true);
	    m_buildingHold.CalcAllTilePos(true);
	    m_buildingHold.RefreshTileDisplay();
	    SetAllTileVisible(true);
	    
	    // Special buildings have fixed spots, so their position always counts as legal.
	    if (IsSpecialBuilding(m_buildingHold.m_assetID))
	    {
	        m_buildingHold.m_MovePosLegal = true;
	    }
	    // Tells Lua whether the confirm button is enabled, as "true" or "false".
	    LuaMessageMgr.SendMessage("SetBuildConfirmBtn", !m_buildingHold.m_MovePosLegal ? "false" : "true");
	
	    // The tutorial tile is used once.
	    if (IsTutoBuildingPos())
	        SetTutoBuildingPos(-1, -1);
	}
	
	//取消创建
	public void CancelBuild()
	{
	    // Removes the placeholder if one exists.
	    if (m_buildingList.ContainsKey(-1))
	    {
	        RemoveBuilding(-1);
	    }
	}
	
	//确认创建
	public void ConfirmBuild(int isNow)
	{
	    // Converts the held building's centre back to its lower-left tile and sends
	    // "id|coord|isNow" to Lua. Towers send their foundation slot, and other special buildings
	    // send 0. The placeholder stays until OnBuildingChanged replaces it.
	    if (m_buildingHold != null)
	    {
	        Vector2 tilePos = GetBuildingStartPosByDir(m_buildingHold.cachedTrans.position, m_buildingHold);
	        Vector2 tileXY = ConvertPosToTileXY(tilePos.x, tilePos.y);
	        int _x = (int)tileXY.x;
	        int _y = (int)tileXY.y;
	
	        int ColAndRow = GetCoordToServerByDir(_x, _y);
	        if (IsCityTowerBuilding(m_buildingHold.m_assetID))
	        {
	            _x = 0;
	            _y = 0;
	            ColAndRow = m_buildingHold.m_cityDefenseCreatePos;
	        }
	        else if (IsSpecialBuilding(m_buildingHold.m_assetID))
	        {
	            _x = 0;
	            _y = 0;
	            ColAndRow = 0;
	        }
	
	        int id = m_buildingHold.m_assetID;
	        string arg = id + "|" + ColAndRow + "|" + isNow;
	        LuaMessageMgr.SendMessage("ConfirmBuild", arg);
	
	        // The recorded tile is 0,0 for special buildings.
	        m_lastBuildingTileX = _x;
	        m_lastBuildingTileY = _y;
	        
	        m_buildingHold.SetIsDragBuilding(false);
	    }
	}
	
	//求得建筑的左下角相对中心坐标(方图放置)
	public Vector2 GetBuildingStartPosByDir(Vector3 tilePos,CityTileComponent building)
	{
	    // Inverse of GetBuildingPosTransByDir for the same m_baseDir: moves from the footprint
	    // centre back to the anchor tile's centre. Example with m_baseDir 0 and width 3: centre +
	    // 0.5s - 1.5s = centre - s.
	    float posX = tilePos.x;
	    float posY = tilePos.z;
	    float widthOffset = building.tile_width * CityTileConfig.CityTileSide / 2.0f;
	    float heightOffset = building.tile_height * CityTileConfig.CityTileSide / 2.0f;
	    //参考方向
	    float reference = CityTileConfig.CityTileSide / 2.0f;
	
	    switch (m_baseDir)
	    {
	        case 0:
	            posX = posX + reference - widthOffset;
	            posY = posY + reference - heightOffset;
	            break;
	        case 1:
	            posX = posX + reference - heightOffset;
	            posY = posY - reference + widthOffset;
	            break;
	        case 2:
	            posX = posX - reference + widthOffset;
	            posY = posY - reference + heightOffset;
	            break;
	        case 3:
	            posX = posX - reference + heightOffset;
	            posY = posY + reference - widthOffset;
	            break;
	    }
	
	    return new Vector2(posX, posY);
	}
	
	public void RecoverBuilding(long dbID)
	{
	    // Picks an existing building back up as recycled. dbID must be in m_buildingList, or the
	    // lookup throws.
	    CancelBuild();
	    CancelRecover();
	    ClearHoldBuilding();
	
	    GameObject newObj = m_buildingList[dbID];
	    m_buildingHold = newObj.GetComponent<CityTileComponent>();
	
	    int assetId = m_buildingHold.m_assetID;
	    Vector2 tilePos = GetCreateBuildingTilePosition(assetId);
	    int tileX = (int)tilePos.x;
	    int tileY = (int)tilePos.y;
	    m_buildingHold.m_tileX = tileX;
	    m_buildingHold.m_tileY = tileY;
	
	
	    m_buildingHold.m_isRecycled = true;
	    // Marking it new-created stops its old tiles from blocking its own placement search.
	    m_buildingHold.m_isNewCreate = true;
	    m_buildingHold.tilehold_index = -1;
	    m_buildingHold.SetBuildingRecycle();
	    SetBuildingPos(m_buildingHold, tileX, tileY);
	
	    if (!CheckTileValid(tileX, tileY))
	    {
	        Vector2 selfPos = GetCreateBuildingPosition(assetId);
	        SetBuildingPosEx(m_buildingHold,selfPos.x,selfPos.y);
	    }
	    SetDragCreateBuildingPos();
	
	    m_buildingHold.SetMoveArrowActive(true);
	    m_buildingHold.SetIsHold(true);
	    m_buildingHold.CalcAllTilePos(true);
	    m_buildingHold.RefreshTileDisplay();
	    SetAllTileVisible(true);
	    PopMenu(assetId, m_buildingHold.m_dbID, m_buildingHold.cachedTrans.position, 1);
	    LuaMessageMgr.SendMessage("SetBuildConfirmBtn", !m_buildingHold.m_MovePosLegal ? "false" : "true");
	}
	
	//取消回收
	public void CancelRecover()
	{
	    // Puts a recycled hold back at tile 0,0 and releases it; other holds are left alone.
	    if (m_buildingHold != null && m_buildingHold.m_isRecycled)
	    {
	        m_buildingHold.m_isNewCreate = false;
	        m_buildingHold.m_isRecycled = false;
	        SetBuildingPos(m_buildingHold, 0, 0);
	        m_buildingHold.m_tileX = 0;
	        m_buildingHold.m_tileY = 0;
	        m_buildingHold.SetBuildingRecycle();
	        ClearHoldBuilding();
	    }
	}
	
	//确认回收
	public void ConfirmRecover()
	{
	    // Requires a held building. It commits the tiles, clears the recycle flags, and sends the
	    // packed server coordinate of the lower-left tile.
	    m_buildingHold.RecoverTileDisplay();
	    m_buildingHold.SetEffectAllTiles();
	    m_buildingHold.CopyTilesToOriginal();
	    m_buildingHold.SetIsHold(false);
	    m_buildingHold.SetMoveDefault();
	    m_buildingHold.SetNeedRecover(false);
	    SetAllTileVisible(false);
	    m_buildingHold.m_isRecycled = false;
	    m_buildingHold.m_isNewCreate = false;
	
	    Vector2 tilePos = GetBuildingStartPosByDir(m_buildingHold.cachedTrans.position, m_buildingHold);
	    Vector2 tileXY = ConvertPosToTileXY(tilePos.x, tilePos.y);
	    int _x = (int)tileXY.x;
	    int _y = (int)tileXY.y;
	    int content = m_buildingHold.m_assetID;
	    int ColAndRow = GetCoordToServerByDir(_x, _y);
	    LuaMessageMgr.SendMessage("ConfirmRecover", ColAndRow + string.Empty);
	    PopMenu(content, m_buildingHold.m_dbID, m_buildingHold.cachedTrans.position);
	}
	
	public void GetBuildingViewPos(long dbID, bool bNeedMoveCamera = true, bool bImmediately = false)
	{
	    GameObject objParent;
	    // Negative dbIDs are resolved through GetSpecialBuilding; others must exist in
	    // m_buildingList.
	    if (dbID < 0)
	    {            
	        objParent = GetSpecialBuilding(dbID); 
	    }
	    else
	    {
	        objParent = m_buildingList[dbID];
	    }
	    if (objParent != null)
	    {
	        Vector2 viewpos = new Vector2(objParent.transform.position.x,objParent.transform.position.z);
	        
	        if (bNeedMoveCamera)
	        {
	            // After the camera arrives, SetBuildingViewPos reports the screen position.
	            CameraUtils.Instance.MoveToPositionCity(viewpos,bImmediately,0.2f,SetBuildingViewPos);
	            CameraUtils.Instance.CameraCtr.selectBuildingDbid = dbID;
	        }
	    }
	}
	
	public GameObject GetSpecialBuilding(long dbID)
	{
	    // Only the RepairTitan constant maps to an object; any other id gives null.
	    if (dbID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.RepairTitan"))
	    {
	        return WorldMapMgr.getInstance().GetMyRepairTitan();
	    }
	    return null;  
	}
	
	public void SetBuildingViewPos(long dbID)
	{ 
	    GameObject objParent;
	    if (dbID < 0)
	    {            
	        objParent = GetSpecialBuilding(dbID);
	    }
	    else
	    {
	        objParent = m_buildingList[dbID];
	    }
	    Vector3 screenPos = GetScreenPosition(objParent.transform.position);
	    Vector3 pos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = pos.x;
	    float flashy = pos.y;
	    LuaMessageMgr.SendMessage("SetBuildingViewPos", flashx.ToString() + '\x01' + flashy.ToString());
	}
	
	public void SelectBuilding(long dbID, bool bNeedMoveCamera = true, bool bImmediately = true, bool bClickEvent = true, int id = 0)
	{
	    // Focuses and selects a building. Towers zoom in before the camera moves.
	    if (m_buildingList.ContainsKey(dbID))
	    {
	        GameObject objParent = m_buildingList[dbID];
	
	        if (objParent != null)
	        {
	            Vector2 viewpos = new Vector2(objParent.transform.position.x,objParent.transform.position.z);
	            // An animated move that is not for the placeholder defers selection:
	            // MainCameraController gets the dbID, and nothing is held now.
	            bool isDelayMove = bNeedMoveCamera && !bImmediately && dbID != -1;
	            if (bNeedMoveCamera)
	            {
	                MainCameraController.Instance.m_delaySelectBuilding = isDelayMove;
	                if (isDelayMove)
	                {
	                    MainCameraController.Instance.m_delaySelectBuildingDbID = dbID;
	                }
	                m_bClickEvent = bClickEvent;
	                CameraUtils.Instance.StopCamera();
	                if (IsCityTowerBuilding(id))
	                {
	                    CameraUtils.Instance.CameraCtr.m_movezoom = MainCameraController.MoveOrZoom.ZoomFirst;
	                    CameraUtils.Instance.ZoomToDis(cameraCreateCityTowerMinHeight, null, 0.5f, 0.5f, 3f);
	                }
	                CameraUtils.Instance.MoveToPositionCity(viewpos, bImmediately, 0.2f);
	            }
	            
	            // Immediate selection holds the building at once and handles pending collects and
	            // ship pops. Then either the tip click event fires and no menu opens, or the menu
	            // opens.
	            if (!isDelayMove)
	            {
	                ClearHoldBuilding();
	                m_buildingHold = objParent.GetComponent<CityTileComponent>();
	                m_buildingHold.SetMoveArrowActive(true);
	                m_buildingHold.SetIsHold(true);
	                m_buildingHold.SetMaterial(true);
	                
	                CityResEmitComponent cityResSendCpnt = m_buildingHold.GetComponent<CityResEmitComponent>();
	                if (cityResSendCpnt && m_buildingHold.m_hasCollectResPop)
	                    CollectRes(m_buildingHold);
	                if (m_buildingHold.m_hasCollectShipPop)
	                    CheckBuildingClickEvent(m_buildingHold.m_assetID, m_buildingHold.m_dbID);
	                TipPos tipPos = m_buildingHold.GetComponent<TipPos>();
	                if (tipPos != null 
	                    && tipPos.enabled == true
	                    && tipPos.notEFX() 
	                    && m_bClickEvent) {
	                    CheckBuildingClickEvent(m_buildingHold.m_assetID, m_buildingHold.m_dbID);
	                    return;
	                }
	            
	                m_bClickEvent = bClickEvent;
	                // The flag is cleared so PopMenu opens even if a menu is still marked open.
	                m_isPopMenu = false;
	                PopMenu(m_buildingHold.m_assetID, m_buildingHold.m_dbID, m_buildingHold.cachedTrans.position);
	            }
	        }
	    }
	}
	
	public void SetBuildingPosValue(float posX,float posY)
	{
	    m_buildingPosX = posX;
	    m_buildingPosY = posY;
	}
	
	public void SetDragBuilding(bool isDragBuild)
	{
	    m_isDragCreateBuilding = isDragBuild;
	}
	
	public bool IsDragBuilding()
	{
	    return m_isDragCreateBuilding;
	}
	
	public void MoveBuilding(CityTileComponent ctc)
	{
	    // The packed server coordinate comes from the building's first tile, so m_tiles must not
	    // be empty.
	    CityTileConfig.citytilestruct ts = ctc.m_tiles[0];
	    int ColAndRow = GetCoordToServerByDir(ts.coordX, ts.coordY);
	    LuaMessageMgr.SendMessage("MoveBuilding", ColAndRow + string.Empty);
	    
	    RefreshAllTileObjectControl();
	}
	
	public int GetCoordToServerByDir(int coord_x, int coord_y)
	{
	    // Rotates display tile coordinates back to server orientation, in the opposite sense to
	    // GetTileIndexTransByDir, then makes them 1-based and packs them as column * 10000 + row.
	    // Example with m_baseDir 0 and (3,4): 40005.
	    int _x = coord_x;
	    int _y = coord_y;
	    switch (m_baseDir)
	    {
	        case 0:
	            break;
	        case 1:
	            _x = (CityTileConfig.CityTileAmountPerRow - 1) - coord_y;
	            _y = coord_x;
	            break;
	        case 2:
	            _x = (CityTileConfig.CityTileAmountPerRow - 1) - coord_x;
	            _y = (CityTileConfig.CityTileAmountPerRow - 1) - coord_y;
	            break;
	        case 3:
	            _x = coord_y;
	            _y = (CityTileConfig.CityTileAmountPerRow - 1) - coord_x;
	            break;
	    }
	    int ColAndRow = (_x + 1) * 10000 + (_y + 1);
	    return ColAndRow;
	}
	
	public Vector3 GetCenterPosition(float height = 0)
	{
	    // Intersects the ray through the viewport centre with the horizontal plane at the given
	    // height.
	    Ray _ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
	    // t = (height - origin.y) / direction.y. Example: origin y 30, direction y -0.5 and height
	    // 0 give t = 60.
	    float t = (-_ray.origin.y + height) / _ray.direction.y;
	    float _x = _ray.origin.x + _ray.direction.x * t;
	    float _z = _ray.origin.z + _ray.direction.z * t;
	    return new Vector3(_x, height, _z);
	}
	
	public bool CheckAroundTileCanBuilding(int tileX, int tileY, int tileXCount, int tileYCount)
	{
	    // True when every tile of the footprint from (tileX, tileY) lies inside the grid and is
	    // not covered by another building. The origin must be valid.
	    if (!CheckTileValid(tileX, tileY))
	    {
	        return false;
	    }
	    for (int i = 0; i < tileYCount; ++i)
	    {
	        for (int j = 0; j < tileXCount; ++j)
	        {
	            int tilePosX = tileX + j;
	            int tilePosY = tileY + i;
	            CityTileComponent tileInfo = GetTileInfoByIndex(tilePosX, tilePosY);
	            bool bUsedByOtherBuilding = false;
	            bool bOutOfRange = false;
	            // Buildings being newly placed do not block, so a placeholder never blocks itself.
	            if (tileInfo != null && !tileInfo.m_isNewCreate)
	            {
	                bUsedByOtherBuilding = true;
	            }
	            if (!CheckTileValid(tilePosX, tilePosY))
	            {
	                bOutOfRange = true;
	            }
	            if (bOutOfRange || bUsedByOtherBuilding)
	                return false;
	        }
	    }
	    return true;
	}
	
	public int CheckAroundTileIsRoad(int tileX,int tileY)
	{
	    // ORs bits for road neighbours of the rotated tile: left 1, up 2, down 4, right 8.
	    // Neighbours off the grid count as no road. Example: roads above and to the right give 10.
	    int toward = 0;
	    int distance = 1;
	    int tileIndex = GetTileIndexTransByDir(tileX, tileY, true);
	
	    int _x = tileIndex % CityTileConfig.CityTileAmountPerRow;
	    int _z = tileIndex / CityTileConfig.CityTileAmountPerRow;
	
	    CityTileComponent left = GetTileInfoByIndex(_x - distance, _z);
	    CityTileComponent up = GetTileInfoByIndex(_x, _z + distance);
	    CityTileComponent down = GetTileInfoByIndex(_x, _z - distance);
	    CityTileComponent right = GetTileInfoByIndex(_x + distance, _z);
	    if (left != null && CityTileComponent.IsBuildingRoad(left.m_assetID))
	    {
	        toward |= 1;
	    }
	    if (up != null && CityTileComponent.IsBuildingRoad(up.m_assetID))
	    {
	        toward |= 2;
	    }
	    if (down != null && CityTileComponent.IsBuildingRoad(down.m_assetID))
	    {
	        toward |= 4;
	    }
	    if (right != null && CityTileComponent.IsBuildingRoad(right.m_assetID))
	    {
	        toward |= 8;
	    }
	    return toward;
	}
	
	//建筑包围盒中点坐标转化为Tile坐标
	public Vector2 GetCreateBuildingPosition(int id)
	{
	    // Returns the camera focus point on the tile plane as (x, z), for buildings placed off the
	    // grid.
	    int mainID = id / CityTileConfig.BUILDING_ID_RADIX;
	    int tileXCount = GetBuildingInfoValue(mainID, 1);
	    int tileYCount = GetBuildingInfoValue(mainID, 2);
	    Vector3 screenCenterPos = getInstance().GetCenterPosition(CityTileConfig.CityTileHeight);
	    float posX = screenCenterPos.x ;
	    float posZ = screenCenterPos.z ;
	    return new Vector2(posX, posZ);
	}
	
	public Vector2 GetCreateBuildingTilePosition(int id)
	{
	    // Suggests an anchor tile near the camera focus.
	    int mainID = id / CityTileConfig.BUILDING_ID_RADIX;
	    int tileXCount = 0;
	    int tileYCount = 0;
	
	    // Towers return (slot, -1), with the slot from Lua or 0, and other special buildings
	    // return (-1, -1); both lie off the grid.
	    if (IsCityTowerBuilding(id))
	    {
	        LuaGetCityDefenseCreatePos function = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetCityDefenseCreatePos>(LuaMessageID.GetCityDefenseCreatePos);
	        
	        int defenseCreatePos = 0;
	        if (function != null)
	        {
	            defenseCreatePos = function();
	        }	
	        return new Vector2(defenseCreatePos, -1);//比如地堡
	    }
	    else if (IsSpecialBuilding(id))
	    {
	        return new Vector2(-1, -1);
	    }
	
	    tileXCount = GetBuildingInfoValue(mainID, 1);
	    tileYCount = GetBuildingInfoValue(mainID, 2);
	
	    // A one-tile border is added around the footprint for the searches below.
	    tileXCount += 2;
	    tileYCount += 2;
	    Vector3 screenCenterPos = getInstance().GetCenterPosition(CityTileConfig.CityTileHeight);
	    float posX = screenCenterPos.x - tileXCount * CityTileConfig.CityTileSide / 2.0f;
	    float posY = screenCenterPos.z - tileYCount * CityTileConfig.CityTileSide / 2.0f;
	    Vector2 tilePos = ConvertPosToTileXY(posX, posY);
	    int indexX = (int)tilePos.x;
	    int indexY = (int)tilePos.y;
	
	    // Candidates 0 to 3 are right of, above, left of and below the previous road. The current
	    // m_roadDir is tried first, so roads keep going straight.
	    if (preResultTileX != -1 && preResultTileY != -1)
	    {
	        Vector2[] roadPosList = new Vector2[4];
	        roadPosList[0] = new Vector2(preResultTileX + 1, preResultTileY);
	        roadPosList[1] = new Vector2(preResultTileX, preResultTileY + 1);
	        roadPosList[2] = new Vector2(preResultTileX - 1, preResultTileY);
	        roadPosList[3] = new Vector2(preResultTileX, preResultTileY - 1);
	        //连着最近建造的道路方向找寻是否有可建造位置
	        if (CheckAroundTileCanBuilding((int)roadPosList[m_roadDir].x, (int)roadPosList[m_roadDir].y, tileXCount,
	            tileYCount))
	        {
	
	
	            return roadPosList[m_roadDir];
	
	        }
	        else
	        {
	            // Otherwise the first free direction becomes the new m_roadDir.
	            int needRoadDir;
	            for (needRoadDir = 0; needRoadDir < 4; needRoadDir++)
	            {
	                if (CheckAroundTileCanBuilding((int)roadPosList[needRoadDir].x, (int)roadPosList[needRoadDir].y,
	                    tileXCount, tileYCount))
	                {
	                    m_roadDir = needRoadDir;
	                    return roadPosList[needRoadDir];
	
	                }
	            }
	            // If none fits, the candidate below is returned anyway.
	            return roadPosList[3];
	
	
	        }
	    }
	    
	    // The border test starts one tile lower-left of the anchor.
	    int tilePosX = indexX - 1;
	    int tilePosY = indexY - 1;
	    if (CheckAroundTileCanBuilding(tilePosX, tilePosY, tileXCount, tileYCount))
	    {
	        return new Vector2(indexX, indexY);
	    }
	
	    // The ring radius grows one tile per step, 30 rings of 36 samples. Each sample is
	    // converted to the lower-left tile of the bordered footprint before testing.
	    for (int i = 1; i <= 30; i++)
	    {
	        for (int j = 0; j < 360; j += 10)
	        {
	            posX = screenCenterPos.x + Mathf.Cos(j) * i * CityTileConfig.CityTileSide;
	            posY = screenCenterPos.z + Mathf.Sin(j) * i * CityTileConfig.CityTileSide;
	            posX = posX - tileXCount * CityTileConfig.CityTileSide / 2.0f;
	            posY = posY - tileYCount * CityTileConfig.CityTileSide / 2.0f;
	            tilePos = ConvertPosToTileXY(posX, posY);
	            int tileX = (int)tilePos.x;
	            int tileY = (int)tilePos.y;
	            tilePosX = tileX - 1;
	            tilePosY = tileY - 1;
	
	
	            if (CheckAroundTileCanBuilding(tilePosX, tilePosY, tileXCount, tileYCount))
	            {         
	                indexX = tileX;
	                indexY = tileY;
	                return new Vector2(indexX, indexY);
	            }
	        }
	    }
	
	    // Second pass over the same rings, without the border.
	    tileXCount = GetBuildingInfoValue(mainID, 1);
	    tileYCount = GetBuildingInfoValue(mainID, 2);
	    int radius;
	    for (radius = 1; radius <= 30; radius++)
	    {
	        for (int j = 0; j < 360; j += 10)
	        {
	            posX = screenCenterPos.x + Mathf.Cos(j) * radius * CityTileConfig.CityTileSide;
	            posY = screenCenterPos.z + Mathf.Sin(j) * radius * CityTileConfig.CityTileSide;
	            posX = posX - tileXCount * CityTileConfig.CityTileSide / 2.0f;
	            posY = posY - tileYCount * CityTileConfig.CityTileSide / 2.0f;
	            tilePos = ConvertPosToTileXY(posX, posY);
	            int tileX = (int)tilePos.x;
	            int tileY = (int)tilePos.y;
	            tilePosX = tileX;
	            tilePosY = tileY;
	
	
	            if (CheckAroundTileCanBuilding(tilePosX, tilePosY, tileXCount, tileYCount))
	            {         
	                indexX = tileX;
	                indexY = tileY;
	                return new Vector2(indexX, indexY);
	            }
	        }
	    }
	
	    // If every test fails, the centre tile is returned even though the footprint does not fit.
	    return new Vector2(indexX, indexY);
	}
	
	public Vector3 GetScreenPosition(Vector3 pos)
	{
	    if (Camera.main == null)
	    {//如果当前相机对象为空，先激活相机，等到下一帧再调用WorldToScreenPoint，否则是错误的
	        UIBackgroundMgr.getInstance().SetCurCameraGroupActive(true);
	    }
	    return Camera.main.WorldToScreenPoint(pos);
	}
	
	public void UpdateAllBuildingPopMenuPos()
	{
	    // Each building repositions its own popup.
	    for(int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        CityTileComponent cpCity = m_allBuilding[i];
	        cpCity.UpdatePopMenuPos();
	    }
	}
	
	public void ShowPetPopMenu(int petid,int isRecycled = 0)
	{
	    // Releases any hold and closes other pet menus before opening a new one.
	    if (m_buildingHold != null)
	    {
	        CheckCancelHolding();
	    }
	    if (m_petID != -1)
	    {
	        CloseMenu();
	        ResetPetID();
	    }
	    if (m_isPetBuildindPopMenu)
	    {
	        CloseMenu();
	    }
	    // Unknown pets open nothing. Otherwise "petid|x|y|isRecycled" is sent with the pet's Flash
	    // viewport position.
	    PetBase pet = Singleton<PetManager>.getInstance().GetPetById(petid);
	    if (pet != null)
	    {
	        Vector3 selfPos = pet.transform.position;
	        m_isPetPopMenu = true;
	        m_petID = petid;
	        Vector3 screenPos = GetScreenPosition(selfPos);
	        Vector3 pos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	        float flashx = pos.x;
	        float flashy = pos.y;
	
	        string arg = petid + "|" + flashx + "|" + flashy + "|" + isRecycled;
	        LuaMessageMgr.SendMessage("ShowPetPopMenu", arg);
	
	        // The scale is 0 unless on the world map.
	        int scale = 0;
	        if (Loading.IsMap)
	            scale = MainCameraController.Instance.GetScaleValue();
	        SetPopMenuScale(scale);
	    }
	}
	
	public void HidePetPopMenu()
	{
	    CloseMenu();
	    ResetPetID();
	}
	
	public void ShowPetHallTransPopMenu(int petBuildingID,int isRecycled = 0)
	{
	    // Releases any hold and closes other pet menus before positioning the new one.
	    if (m_buildingHold != null)
	    {
	        CheckCancelHolding();
	    }
	    if (m_petID != -1)
	    {
	        CloseMenu();
	        ResetPetID();
	    }
	    if (m_isPetBuildindPopMenu)
	    {
	        CloseMenu();
	    }
	
	    Vector3 selfPos = new Vector3(0,0,0);
	    // Positions the menu at the collider centre of the hall or the mailbox for the two ids
	    // handled; any other id uses the origin. The id is stored for SetPetBuildingMenuPos.
	    if (petBuildingID == -2902)//猫窝
	    {
	        Transform hall = Singleton<PetManager>.getInstance().GetMyPetHallTrans();
	        Bounds hallBounds = hall.GetComponent<BoxCollider>().bounds;
	        selfPos = hallBounds.center;
	        //隐藏升级按钮
	        UIManager.GetInstance().SetBuildingPopShow(petBuildingID,false);
	    }
	    else if (petBuildingID == -2901)//邮筒
	    {
	        Transform mailbox = Singleton<PetManager>.getInstance().GetMyPetMailboxObj();
	        selfPos = mailbox.GetComponent<BoxCollider>().bounds.center;
	    }
	    
	    m_petBuildID = petBuildingID;
	    m_isPetBuildindPopMenu = true;
	    Vector3 screenPos = GetScreenPosition(selfPos);
	    Vector3 pos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = pos.x;
	    float flashy = pos.y;
	
	    string arg = flashx + "|" + flashy + "|" + isRecycled + "|" + petBuildingID;
	    LuaMessageMgr.SendMessage("ShowPetHallTransPopMenu", arg);
	    int scale = 0;
	    if (Loading.IsMap)
	        scale = MainCameraController.Instance.GetScaleValue();
	    SetPopMenuScale(scale);
	}
	
	public void HidePetHallTransPopMenu()
	{
	    // Only flags are cleared; no Lua message is sent.
	    m_isPopMenu = false;
	    m_isPetBuildindPopMenu = false;
	}
	
	public void PopMenu(int buildingID,long buildingDbID,Vector3 pos,int isRecycled = 0)
	{
	    // Opens a building menu through Lua as "id|dbID|x|y|isRecycled" in Flash viewport
	    // coordinates. Skipped while an unknown-model building is held.
	    if (m_buildingHold != null && m_buildingHold.isNewbuilding)
	    {
	        return;
	    }
	    // Skipped if a building menu is already open; a pet building menu is closed first.
	    if (m_isPopMenu || m_isPetBuildindPopMenu)
	    {
	        if (m_isPopMenu)
	        {
	            return;
	        }
	        else if (m_isPetBuildindPopMenu)
	        {
	            CloseMenu();
	        }   
	    }
	    m_isPopMenu = true;
	    Vector3 screenPos = GetScreenPosition(pos);
	    Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = screenPoint.x;
	    float flashz = screenPoint.y;
	
	    string arg = buildingID + "|" + buildingDbID + "|" + flashx+ "|" + flashz + "|" + isRecycled;
	    LuaMessageMgr.SendMessage("PopMenu", arg);
	    int scale = 0;
	    if (Loading.IsMap)
	        scale = MainCameraController.Instance.GetScaleValue();
	    SetPopMenuScale(scale);
	}
	
	//scoutMenu只有侦察按钮
	public void ScoutPopMenu(int buildingID, Vector3 pos)
	{
	    // Same as PopMenu, but the message carries no dbID.
	    if (m_isPopMenu)
	    {
	        return;
	    }
	        
	    m_isPopMenu = true;
	    Vector3 screenPos = GetScreenPosition(pos);
	    Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = screenPoint.x;
	    float flashz = screenPoint.y;
	
	    string arg = buildingID + "|" + flashx + "|" + flashz;
	    LuaMessageMgr.SendMessage("ScoutPopMenu", arg);
	    int scale = 0;
	    if (Loading.IsMap)
	        scale = MainCameraController.Instance.GetScaleValue();
	    SetPopMenuScale(scale);
	}
	
	public void CollectRes(CityTileComponent building)
	{
	    // Collects from every building that shares the main id and shows a resource popup, so one
	    // tap collects all of that type. Nothing happens if Lua lacks the function.
	    LuaCollectRes function = LuaMessageWrapper.Instance.GetLuaFunction<LuaCollectRes>(LuaMessageID.CollectRes);
	    if (function != null)
	    {
	        int mainId = building.m_assetID / CityTileConfig.BUILDING_ID_RADIX;
	        List<CityTileComponent> cityBuilding = getInstance().m_allBuilding;
	        for(int i = 0,l = cityBuilding.Count; i < l; i++)
	        {
	            CityTileComponent cpCity = cityBuilding[i];
	            if (cpCity && cpCity.m_assetID / CityTileConfig.BUILDING_ID_RADIX == mainId && cpCity.m_hasCollectResPop)
	                function(cpCity.m_dbID, cpCity.m_assetID);
	
	        }
	    }
	}
	
	public bool CheckIsResBuilding(int mainID)
	{
	    return mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Fishery") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Refinery") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.EnergyFactory") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Villa") ||
	           mainID == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Steelworks");
	}
	
	//  资源自动收取
	public void CollectAllResBuilding()
	{
	    // Same as CollectRes, across all five resource types.
	    LuaCollectRes function = LuaMessageWrapper.Instance.GetLuaFunction<LuaCollectRes>(LuaMessageID.CollectRes);
	    if (function != null)
	    {
	        List<CityTileComponent> cityBuilding = getInstance().m_allBuilding;
	        for (int i = 0, l = cityBuilding.Count; i < l; i++)
	        {
	            CityTileComponent building = cityBuilding[i];
	            int mainId = building.m_assetID/CityTileConfig.BUILDING_ID_RADIX;
	
	            if (CheckIsResBuilding(mainId) && building.m_hasCollectResPop)
	            {
	                function(building.m_dbID, building.m_assetID);
	            }
	        }
	    }
	}
	
	public void TouchBuildingPop(CityTileComponent building)
	{
	    // Hands dbID and asset id to Lua if the function exists.
	    LuaTouchBuildingPop function = LuaMessageWrapper.Instance.GetLuaFunction<LuaTouchBuildingPop>(LuaMessageID.TouchBuildingPop);
	    if (function != null)
	    {
	        function(building.m_dbID, building.m_assetID);
	    }
	}
	
	public void TouchUnionHelp(CityTileComponent building)
	{
	    // Hands dbID and asset id to Lua if the function exists.
	    LuaTouchUnionHelp function = LuaMessageWrapper.Instance.GetLuaFunction<LuaTouchUnionHelp>(LuaMessageID.TouchUnionHelp);
	    if (function != null)
	    {
	        function(building.m_dbID, building.m_assetID);
	    }
	}
	
	
	
	public void CollectResFly(CityTileComponent building,int flyNum)
	{
	    CityResEmitComponent renc = building.GetComponent<CityResEmitComponent>();
	    // Only on the world map: flies flyNum icons from the building to the counter for its
	    // resource type.
	    if (renc && building.m_hasCollectResPop && Loading.IsMap)
	    {
	        MainCameraController.Instance.UpdateForCityRes(true);
	        int mainId = building.m_assetID / CityTileConfig.BUILDING_ID_RADIX;
	
	        if (mainId == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Villa"))
	        {
	            renc.StartEmit(MainCameraController.Instance.m_coinTargetDummy.transform, flyNum);
	        }
	            
	        if (mainId == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Fishery"))
	        {
	            renc.StartEmit(MainCameraController.Instance.m_foodTargetDummy.transform, flyNum);
	        }
	            
	        if (mainId == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Refinery"))
	        {
	            renc.StartEmit(MainCameraController.Instance.m_oilTargetDummy.transform, flyNum);
	        }
	            
	        if (mainId == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Steelworks"))
	        {
	            renc.StartEmit(MainCameraController.Instance.m_steelTargetDummy.transform, flyNum);
	        }
	            
	        if (mainId == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.EnergyFactory"))
	            renc.StartEmit(MainCameraController.Instance.m_energyTargetDummy.transform, flyNum);
	    }
	}
	
	public void CollectResFlyEx(CityTileComponent building, int buildingType,int flyNum)
	{
	    CityResEmitComponent renc = building.GetComponent<CityResEmitComponent>();
	    // The type is chosen by buildingType rather than by the building and recorded in
	    // subBuildingType; four types are handled.
	    if (renc && building.m_hasCollectResPop)
	    {
	        if (buildingType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Villa"))
	        {
	            renc.subBuildingType = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Villa");
	            renc.StartEmit(MainCameraController.Instance.m_coinTargetDummy.transform, flyNum);
	        }
	        else if (buildingType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Fishery"))
	        {
	            renc.subBuildingType = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Fishery");
	            renc.StartEmit(MainCameraController.Instance.m_foodTargetDummy.transform, flyNum);
	        }
	        else if (buildingType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Refinery"))
	        {
	            renc.subBuildingType = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Refinery");
	            renc.StartEmit(MainCameraController.Instance.m_oilTargetDummy.transform, flyNum);
	        }
	        else if (buildingType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Steelworks"))
	        {
	            renc.subBuildingType = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Steelworks");
	            renc.StartEmit(MainCameraController.Instance.m_steelTargetDummy.transform, flyNum);
	        }   
	    }
	}
	
	//forceRemove为true强制移除PopMenu，为false则是弹起但不移除占位
	public void CloseMenu(bool forceRemove = false)
	{
	    // The flag is always cleared.
	    m_isPopMenu = false;
	
	    // Lua is told only when a held building is in a normal state and closing is allowed, or
	    // when a pet menu is open. It sends "true" when forceRemove is set.
	    if ((m_needCloseMenu && m_buildingHold != null && !m_buildingHold.m_needRecover) || m_isPetPopMenu || m_isPetBuildindPopMenu)
	    {
	        LuaMessageMgr.SendMessage("CloseMenu", !forceRemove ? "false" : "true");
	    } 
	    m_isPetPopMenu = false;
	    m_isPetBuildindPopMenu = false;
	}
	
	public void SetPetPopMenuPos()
	{
	    // Follows the pet; if the pet no longer exists, the pet menu flag is dropped.
	    PetBase pet = Singleton<PetManager>.getInstance().GetPetById(m_petID);
	    if (pet != null)
	    {
	        Vector3 screenPos = GetScreenPosition(pet.transform.position);
	        Vector3 pos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	        float flashx = pos.x;
	        float flashy = pos.y;
	
	        string arg = flashx + "|" + flashy;
	        LuaMessageMgr.SendMessage("SetPopMenuPos", arg);
	    }
	    else
	    {
	        m_isPetPopMenu = false;
	    }
	}
	
	public void SetPetBuildingMenuPos()
	{
	    // Uses the same position rules as ShowPetHallTransPopMenu, with the stored m_petBuildID.
	    Vector3 selfPos = new Vector3(0,0,0);
	    if (m_petBuildID == -2902)//猫窝
	    {
	        Transform hall = Singleton<PetManager>.getInstance().GetMyPetHallTrans();
	        Bounds hallBounds = hall.GetComponent<BoxCollider>().bounds;
	        selfPos = hallBounds.center;
	    }
	    else if (m_petBuildID == -2901)//邮筒
	    {
	        Transform mailbox = Singleton<PetManager>.getInstance().GetMyPetMailboxObj();
	        selfPos = mailbox.GetComponent<BoxCollider>().bounds.center;
	    }
	    
	    Vector3 screenPos = GetScreenPosition(selfPos);
	    Vector3 pos = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = pos.x;
	    float flashy = pos.y;
	
	    string arg = flashx + "|" + flashy;
	    LuaMessageMgr.SendMessage("SetPopMenuPos", arg);
	}
	
	public void SetPopMenuPos(Vector3 pos)
	{
	    // Sends "x|y" in Flash viewport coordinates.
	    Vector3 screenPos = GetScreenPosition(pos);
	    Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = screenPoint.x;
	    float flashy = screenPoint.y;
	
	    string arg = flashx + "|" + flashy;
	    LuaMessageMgr.SendMessage("SetPopMenuPos", arg);
	}
	
	public void SetPopMenuScale(int scale)
	{
	    // The scale is sent as its decimal string.
	    string arg = scale.ToString();
	    LuaMessageMgr.SendMessage("SetPopMenuScale", arg);
	}
	
	
	
	public void SetPopProgressBarPos(Vector3 pos,long buildingDbID)
	{
	    // Sends "x|y|dbID".
	    Vector3 screenPos = GetScreenPosition(pos);
	    Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = screenPoint.x;
	    float flashy = screenPoint.y;
	
	    string arg = flashx + "|" + flashy + "|" + buildingDbID;
	    LuaMessageMgr.SendMessage("SetPopProgressBarPos", arg);
	}
	
	public void SetPopProgressBarScale(int scale)
	{
	    string arg = scale.ToString();
	    LuaMessageMgr.SendMessage("SetPopProgressBarScale", arg);
	}
	
	public void NeedPopProgressBar(long buildingDbID,int trainID)
	{
	    // Requires a main camera and a known dbID.
	    if (Camera.main != null && m_buildingList.ContainsKey(buildingDbID))
	    {
	        GameObject building = m_buildingList[buildingDbID];
	        CityTileComponent cpCity = building.GetComponent<CityTileComponent>();
	        cpCity.m_hasProgressBar = true;
	        // trainID -1 marks a construction bar, which also pauses and shows the build
	        // animation; other values are training bars.
	        cpCity.m_progressBarIsBuilding = trainID == -1;
	        PopProgressBar(cpCity.cachedTrans.position, buildingDbID, cpCity.m_assetID,trainID);
	        if (trainID == -1)
	        {
	            cpCity.SetPauseAnim(true);
	            cpCity.SetBuildingAnimActive(true);
	        }      
	    }
	}
	
	//  UI
	public void PopProgressBar(Vector3 pos, long buildingDbID, int buildingID, int trainID = -1)
	{
	    // The camera group is activated first so the screen conversion has a camera.
	    UIBackgroundMgr.getInstance().SetCurCameraGroupActive(true);
	    Vector3 screenPos = GetScreenPosition(pos);
	    Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = screenPoint.x;
	    float flashy = screenPoint.y;
	
	    string arg = flashx + "|" + flashy + "|" + buildingDbID + "|" + buildingID + "|" + trainID;
	    LuaMessageMgr.SendMessage("PopProgressBar", arg);
	    m_isPopProgressBar = true;
	
	    int scale = 0;
	    if (Loading.IsMap)
	        scale = MainCameraController.Instance.GetScaleValue();
	    SetPopProgressBarScale(scale);
	}
	
	public void RemoveCollectShipPOP(string[] args)
	{
	    // args[0] is the dbID and args[1] the burst tag. Only a ship popup that is present gets
	    // cleared.
	    long dbID = long.Parse(args[0]);
	    int ignoreScale = int.Parse(args[1]);
	    CityBuildingMgr mgr = getInstance();
	    if (mgr.m_buildingList.ContainsKey(dbID) && UIManager.GetInstance().CityUITrans != null && UIManager.GetInstance().CityUITrans.ContainsKey(dbID))
	    {
	        int burstTag = int.Parse(args[1]);
	        GameObject building = mgr.m_buildingList[dbID];
	        CityTileComponent cpCity = building.GetComponent<CityTileComponent>();
	        if (cpCity.m_hasCollectShipPop)
	        {   
	            cpCity.m_hasCollectShipPop = false;
	            UIManager.GetInstance().SetCollectShipBoom(dbID,burstTag);                
	        }
	    }
	}
	
	public void NeedCollectShipPOP(string[] resArgs)
	{
	    CityBuildingMgr mgr = getInstance();
	    // Creates the ship popup once per dbID and stores it in CityUITrans; later calls only show
	    // a hidden one again.
	    long dbID = long.Parse(resArgs[0]);
	    string boatName = resArgs[1];
	    if (m_buildingList.ContainsKey(dbID))
	    {
	        if (UIManager.GetInstance().CityUITrans == null)
	            UIManager.GetInstance().CityUITrans = new Dictionary<long, Transform>();
	        // The building switches from the resource popup state to the ship popup state.
	        if (UIManager.GetInstance().CityUITrans.ContainsKey(dbID))
	        {
	            Transform cityUI = UIManager.GetInstance().CityUITrans[dbID];
	            if (cityUI != null && !cityUI.gameObject.activeSelf)
	            {
	                cityUI.GetComponent<UICity>().ShowWithAnimation();
	            }
	        }
	        else
	        {
	            GameObject building = m_buildingList[dbID];
	            GameObject tempUI = UIManager.GetInstance().CreatBuildingPop(dbID, "UICityCollectShipPop", UIType.tipPos, false);
	            if (tempUI != null)
	            {
	                CityTileComponent cpCity = building.GetComponent<CityTileComponent>();
	                cpCity.m_hasCollectResPop = false;
	                cpCity.m_hasCollectShipPop = true;
	                UICity cpUICity = tempUI.GetComponent<UICity>();
	                cpUICity.SetShowCollectShipUI(boatName);    
	                UIManager.GetInstance().CityUITrans.Add(dbID, tempUI.transform);
	            }
	        }
	    }
	}
	
	
	public void NeedCollectPOP(string[] args)
	{
	    CityBuildingMgr mgr = getInstance();
	    for (int i = 0, l = args.Length; i < l; i++)
	    {
	        // Each arg is "dbID\x02amount".
	        string[] resArgs = args[i].Split('\x02');
	        long dbID = long.Parse(resArgs[0]);
	        string resNum = resArgs[1];
	        if (m_buildingList.ContainsKey(dbID))
	        {
	            GameObject building = m_buildingList[dbID];
	            TipPos unionTipPos = building.GetComponent<TipPos>();
	            if (unionTipPos != null)
	            {//防止冲突
	                unionTipPos.CloseUnionHelp();
	            }
	            if (UIManager.GetInstance().CityUITrans == null)
	                UIManager.GetInstance().CityUITrans = new Dictionary<long, Transform>();
	            // An existing popup is only shown again; a new one sets m_hasCollectResPop, which
	            // the collect paths test.
	            if (UIManager.GetInstance().CityUITrans.ContainsKey(dbID))
	            {
	                Transform cityUI = UIManager.GetInstance().CityUITrans[dbID];
	                if (cityUI != null && !cityUI.gameObject.activeSelf)
	                {
	                    cityUI.GetComponent<UICity>().ShowWithAnimation();
	                }
	            }
	            else
	            {
	                GameObject resPopUI = UIManager.GetInstance().CreatBuildingPop(dbID, "UICityCollectResPop",
	                                                                               UIType.cityRes, true);
	                if (resPopUI != null)
	                {
	                    CityTileComponent cpCity = building.GetComponent<CityTileComponent>();
	                    cpCity.m_hasCollectResPop = true;
	                    UICity cpUICity = resPopUI.GetComponent<UICity>();
	                    cpUICity.SetShowCityResUI(resNum);    
	                    UIManager.GetInstance().CityUITrans.Add(dbID, resPopUI.transform);
	                }
	            }
	        }      
	    }
	}
	
	public void PopTreasureCDTime(long buildingDbID)
	{
	    // Marks the box bar and sends its screen position; requires a main camera.
	    if (Camera.main != null && m_buildingList.ContainsKey(buildingDbID))
	    {
	        GameObject building = m_buildingList[buildingDbID];
	        CityTileComponent cpCity = building.GetComponent<CityTileComponent>();
	        cpCity.m_hasOnlineBoxProgressBar = true;
	
	        Vector3 pos = building.transform.position;
	        Vector3 screenPos = GetScreenPosition(pos);
	        Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	        float flashx = screenPoint.x;
	        float flashy = screenPoint.y;
	
	        string arg = flashx + "|" + flashy;
	        LuaMessageMgr.SendMessage("PopTreasureCDTime", arg);
	
	        // Unlike the menus, the scale is read even off the world map.
	        int scale = MainCameraController.Instance.GetScaleValue();
	        SetTreasureCDTimeScale(scale);
	    }
	}
	
	public void CloseTreasureCDTime(long buildingDbID)
	{
	    // Clears the box bar flag and tells Lua; unknown dbIDs do nothing.
	    if (m_buildingList.ContainsKey(buildingDbID))
	    {
	        GameObject building = m_buildingList[buildingDbID];
	        CityTileComponent cpCity = building.GetComponent<CityTileComponent>();
	        cpCity.m_hasOnlineBoxProgressBar = false;
	        LuaMessageMgr.SendMessage("CloseTreasureCDTime", string.Empty);
	    }
	}
	
	public void SetTreasureCDTimePos(Vector3 pos)
	{
	    Vector3 screenPos = GetScreenPosition(pos);
	    Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = screenPoint.x;
	    float flashy = screenPoint.y;
	
	    string arg = flashx + "|" + flashy;
	    LuaMessageMgr.SendMessage("SetTreasureCDTimePos", arg);
	}
	
	public void SetTreasureCDTimeScale(int scale)
	{
	    string arg = scale.ToString();
	    LuaMessageMgr.SendMessage("SetTreasureCDTimeScale", arg);
	}
	
	public void PopPetBuildingProgressBar(Vector3 pos)
	{
	    // The position is stored so SetPetBuildingProgressBarPos can reposition the bar later.
	    m_isPopPetBuildProgressBar = true;
	    m_petBuildPos = pos;
	    Vector3 screenPos = GetScreenPosition(pos);
	    Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = screenPoint.x;
	    float flashy = screenPoint.y;
	
	
	    string arg = flashx + "|" + flashy;
	    LuaMessageMgr.SendMessage("PopPetBuildingProgressBar", arg);
	
	    int scale = MainCameraController.Instance.GetScaleValue();
	    SetPetBuildingProgressBarScale(scale);
	}
	
	public void ClosePetBuildingProgressBar()
	{
	    m_isPopPetBuildProgressBar = false;
	    LuaMessageMgr.SendMessage("ClosePopPetBuildingProgressBar",string.Empty);
	}
	
	public void SetPetBuildingProgressBarPos(Vector3 pos)
	{
	    // Uses the stored position from PopPetBuildingProgressBar.
	    Vector3 screenPos = GetScreenPosition(m_petBuildPos); 
	    Vector3 screenPoint = GameUtils.ScreenTo2DFlashViewportPoint(screenPos);
	    float flashx = screenPoint.x;
	    float flashy = screenPoint.y;
	
	    string arg = flashx + "|" + flashy;
	    LuaMessageMgr.SendMessage("SetPopPetBuildingProgressBar", arg);
	}
	
	public void SetPetBuildingProgressBarScale(int scale)
	{
	    string arg = scale.ToString();
	    LuaMessageMgr.SendMessage("SetPopPetBuildingProgressBarScale", arg);
	}
	
	public void CloseProgressBar(int buildingID)
	{
	
	
	}
	
	public void CheckBuildingClickEvent(int buildingID, double dbID)
	{
	    // Sends "id|dbID".
	    string arg = buildingID + "|" + dbID;
	    LuaMessageMgr.SendMessage("CheckBuildingClickEvent", arg);
	}
	
	//气象站 播放搜索动画的时候创建飞船
	public void CreatePet(int id)
	{
	    // Like CreateBuilding, but with no preset, tutorial tile or camera selection: it clears
	    // holds, adds a placeholder at the searched tile and holds it for placement.
	    CancelBuild();
	    CancelRecover();
	    ClearHoldBuilding();
	    Vector2 tilePos = GetCreateBuildingTilePosition(id);
	    int tileX = (int)tilePos.x;
	    int tileY = (int)tilePos.y;
	    long dbID = -1;
	    int state = InvokeLua.Instance.GetLuaConst("SA_BuildingUpgradeMenuType.Create");
	    int flag = 0;
	    GameObject newObj = AddBuilding(dbID, id, tileX, tileY, state, flag);
	
	    m_buildingHold = newObj.GetComponent<CityTileComponent>();
	    
	    // Tiles off the grid put the building at the camera focus.
	    if (!CheckTileValid(tileX, tileY))
	    {
	
	        Vector2 selfPos = GetCreateBuildingPosition(id);
	        SetBuildingPosEx(m_buildingHold,selfPos.x,selfPos.y);
	    }
	    SetDragCreateBuildingPos();
	
	    m_buildingHold.SetMoveArrowActive(true);
	    m_buildingHold.SetIsHold(true);
	    m_buildingHold.m_isNewCreate = true;
	    m_buildingHold.CalcAllTilePos(true);
	    m_buildingHold.RefreshTileDisplay();
	    SetAllTileVisible(true);
	    LuaMessageMgr.SendMessage("SetBuildConfirmBtn", !m_buildingHold.m_MovePosLegal ? "false" : "true");
	}
	
	public void ResetCityTowerPos(ForDemoFakeBase pointBase)
	{
	    // Re-places towers from their stored tiles. Off-grid tiles send them to their foundation
	    // slot through SetBuildingPos, then heights are reset.
	    for (int i = 0; i < m_allBuilding.Count; ++i)
	    {
	        CityTileComponent building = m_allBuilding[i];
	        if (IsCityTowerBuilding(building.m_assetID))
	        {
	            SetBuildingPos(building, building.m_tileX, building.m_tileY);
	            building.ResetHeight(true);
	        }
	    }
	}
	
	public void FixCityBuildingsPos(ForDemoFakeBase pointBase)
	{
	    // Moves the grid onto a city base.
	    Vector3 subBuildingOriginPos = GameUtils.GetVector3AssinHeight(pointBase.transform.position, CityTileConfig.CityTileBaseHeight); //子城建筑摆放中心
	    float offsetRX = CityTileConfig.CityTileAmountPerRow * CityTileConfig.CityTileSide / 2;
	    float offsetZ = CityTileConfig.CityTileAmountPerRow * CityTileConfig.CityTileSide / 2;
	    // The origin is the base position minus half the grid along the base's right and forward
	    // axes.
	    subBuildingOriginPos = subBuildingOriginPos - pointBase.transform.right * offsetRX - pointBase.transform.forward * offsetZ;
	    CityTileConfig.TileStartX = subBuildingOriginPos.x;
	    CityTileConfig.TileStartY = subBuildingOriginPos.z;
	    getInstance().InitAllTileMap(subBuildingOriginPos);
	    //更改放置的相关参数
	    ContainerMgr.Instance.MyBuilding.transform.position = subBuildingOriginPos;
	    ContainerMgr.Instance.MyBuilding.transform.localScale = Vector3.one;
	    //更改baseDir
	    int slotDir = pointBase.Dir;
	    // m_baseDir must be set before buildings are re-placed, because placement reads it. The
	    // occupancy grid is rebuilt after they move.
	    getInstance().m_baseDir = getInstance().GetCityBaseDir(slotDir);
	
	    getInstance().RefreshAllBuildingPosByDir();
	    getInstance().RefreshAllBuilding();
	    getInstance().RefreshAllTileObjectControl();
	}
	
	public void DebugInfo(string tag,string info)
	{
	    // Prints "tag:info" through Lua.
	    InvokeLua.Instance.UnityPrint(tag + ":" + info);
	}
}
