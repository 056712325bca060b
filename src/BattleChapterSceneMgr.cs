/*
 * Builds, updates and tears down the chapter map scene. SetChapterScene spawns pooled point
 * objects into m_points under one root, keyed by the integer position key, and creates the main
 * ship and map tiles once; later calls look points up by that key to refresh, show, animate or
 * remove them. A scene-state object, created lazily by SetSceneState, parents the fog cloud and
 * the cover layer. ExitChapter only hides it, so it outlives the chapter; DestroyChapter removes
 * it and unloads the bundle. Several methods dereference m_mainShip without a check, so
 * SetChapterScene must run first. Camera bounds are written into CameraUtils based on the chapter
 * type.
 */
using System.Collections.Generic;
using XLuaStruct;
using UnityEngine;

/// <summary>
/// 章节场景管理器
/// </summary>
public class BattleChapterSceneMgr : Singleton<BattleChapterSceneMgr> {
    public GameObject m_sceneState;
    public MapCover m_layerCover;
    public MapCloud m_mapCloud;
    public int m_chapterType;
    public GameObject m_chapterRoot;
    public GameObject m_mainShip;
    /// <summary>
    /// One pooled object per position key. Every replacement despawns and removes the old entry
    /// first, because Dictionary.Add would throw on a duplicate key.
    /// </summary>
    public Dictionary<int, GameObject> m_points = new Dictionary<int, GameObject>();
    /// <summary>
    /// Position key of the troop's current cell, read by GetCurPointBattleField.
    /// </summary>
    public int m_troopPos;
    /// <summary>
    /// Ship position before the latest move, returned by GetTroopLastPos.
    /// </summary>
    public Vector3 m_lastTroopPos;
    /// <summary>
    /// Centre value per chapter type, indexed by m_chapterType - 1 in SetCameraLimit.
    /// </summary>
    private float[] ChapterCenterPos = new float[] { 2622, 3329, 4036 };

    public bool isMoving = false;
    public ChapterGroup m_chapterGroup;
    public GameObject m_chapterTiles;

    public void SetChapterScene(int initPos, int[] pos, int[] pointType, bool[] pointFinish, int[] modelID, int[] pointGroup, bool[] pointLock)
    {
        isMoving = false;
        // Nothing changes when there are no points or the type array's length differs. The other
        // arrays are indexed by i too, so they must be at least as long as pos.
        if (pos.Length <= 0 || pointType.Length != pos.Length)
        {
            return;
        }
        // The world-map cloud container stays hidden while the chapter is shown; ExitChapter turns
        // it back on.
        GameUtils.TrySetAcitve(ContainerMgr.Instance.Cloud, false);
        if (this.m_chapterRoot == null)
        {
            this.m_chapterRoot = new GameObject("ChapterScene");
        }
        //第一次切场景需要清空一下池子，保证不会有残余
        if (this.m_points.Count > 0)
        {
            // Points from a previous chapter go back to the pool before the new set is built.
            foreach (var item in this.m_points)
            {
                PoolManager.Despawn(item.Value.gameObject);
            }
            this.m_points.Clear();
        }
        for (int i = 0; i < pos.Length; i++)
        {
            // Finished points of types 1, 2 and 11 are not spawned at all; other finished points
            // still get an object.
            if ((pointType[i] == 1 ||
                pointType[i] == 2 ||
                pointType[i] == 11) && pointFinish[i])
            {
                continue;
            }
            var p = WorldMapConfig.CoordinateToPos(pos[i]);
            var point = GetObjByPointType(pointType[i], modelID[i], pointGroup[i]);
            point.transform.parent = this.m_chapterRoot.transform;
            // CoordinateToPos returns a 2D position whose y becomes world z on the ground plane.
            point.transform.position = new Vector3(p.x, 0, p.y);
            var pointScript = point.GetComponent<ChapterPointBase>();
            if (pointScript != null)
            {
                pointScript.m_pointPos = pos[i];
                pointScript.m_pointType = (ChapterEvent)pointType[i];
                pointScript.m_isFinish = pointFinish[i];
                pointScript.m_isLock = pointLock[i];
                pointScript.InitPointInfo();
            }
            // Points start hidden; ShowPoint reveals them one position at a time.
            Common.SetObjectVisible(point.transform, false);
            GameObject lastPoint = null;
            this.m_points.TryGetValue(pos[i], out lastPoint);
            // A duplicate position logs an error, despawns the earlier object and keeps the later
            // one.
            if (lastPoint != null)
            {
                var lastPointScript = lastPoint.GetComponent<ChapterPointBase>();
                if (lastPointScript != null)
                {
                    Debug.LogError("Chapter Point Repeat:" + pos[i] + " " + lastPointScript.m_pointType + " " + pointScript.m_pointType);
                }
                PoolManager.Despawn(lastPoint);
                this.m_points.Remove(pos[i]);
            }
            this.m_points.Add(pos[i], point);
        }
        var position = WorldMapConfig.CoordinateToPos(initPos);
        CameraUtils.Instance.MoveToPosition(position, true);

        // Ship and tiles are created once and kept until ExitChapter nulls them, so a repeated
        // SetChapterScene only rebuilds the points.
        if (this.m_mainShip == null)
        {
            var ship = GameObject.Instantiate(BundleManager.Instance.GetObject("BattleChapter", "BattleChapterShips", true)) as GameObject;
            this.m_mainShip = ship;
            this.m_mainShip.transform.parent = this.m_chapterRoot.transform;
        }
        if (this.m_chapterTiles == null)
        {
            var maptiles = GameObject.Instantiate(BundleManager.Instance.GetObject("BattleChapter", "BattleChapterMapTiles", true)) as GameObject;
            this.m_chapterTiles = maptiles;
            this.m_chapterTiles.transform.parent = this.m_chapterRoot.transform;
            var tilesScript = this.m_chapterTiles.GetComponent<BattleChapterMapTiles>();
            if (tilesScript != null)
            {
                // The tile grid is built at the origin, and then the whole tile object is moved to
                // the world position of a fixed coordinate key.
                tilesScript.Create(Vector3.zero, 99, 99);
            }
            //获取索引的位置
            var tilesPos = WorldMapConfig.CoordinateToPos(40004000);
            this.m_chapterTiles.transform.position = new Vector3(tilesPos.x, 0, tilesPos.y);
        }

        // SetShipPos reads m_mainShip, so it must come after the ship is created; the last troop
        // position is read once the ship has been placed.
        SetShipPos(initPos);
        SetSceneState(true);
        this.m_troopPos = initPos;
        this.m_lastTroopPos = this.m_mainShip.transform.position;
    }

    public void ShowPoint(int pos, bool show = true)
    {
        GameObject point = null;
        if (this.m_points.TryGetValue(pos, out point))
        {
            if (point)
            {
                Common.SetObjectVisible(point.transform, show);
            }
        }
    }

    public void RefreshPoint(int pos, int pointType, bool isFinish, int modelID, int pointGroup, bool isLock)
    {
        // Does nothing until SetChapterScene has created the root.
        if (this.m_chapterRoot != null)
        {
            // A finished monster, elite monster or boss returns early and leaves any object
            // already at pos untouched; DestoryPoint is what removes such objects.
            if (pointType == (int)ChapterEvent.Monster || pointType == (int)ChapterEvent.EliteMonster || pointType == (int)ChapterEvent.Boss)
            {
                if (isFinish)
                {
                    return;
                }
            }
            GameObject lastPoint = null;
            this.m_points.TryGetValue(pos, out lastPoint);
            if (lastPoint != null)
            {
                PoolManager.Despawn(lastPoint);
                this.m_points.Remove(pos);
            }
            var p = WorldMapConfig.CoordinateToPos(pos);
            // Unlike in SetChapterScene, the new object is not hidden after spawning.
            var point = GetObjByPointType(pointType, modelID, pointGroup);
            point.transform.parent = this.m_chapterRoot.transform;
            point.transform.position = new Vector3(p.x, 0, p.y);
            var pointScript = point.GetComponent<ChapterPointBase>();
            if (pointScript != null)
            {
                pointScript.m_pointPos = pos;
                pointScript.m_pointType = (ChapterEvent)pointType;
                pointScript.m_isFinish = isFinish;
                pointScript.m_isLock = isLock;
                pointScript.InitPointInfo();
            }
            m_points.Add(pos, point);
        }
    }

    public void SetChapterType(int type)
    {
        // The 1-based type selects the centre used by SetCameraLimit; the camera's move and scale
        // are reset and any camera motion is stopped.
        this.m_chapterType = type;
        MainCameraController.Instance.doInitMoveAndScale();
        CameraUtils.Instance.StopCamera();
    }

    public void SetCameraLimit(float width, float height)
    {
        // m_chapterType must be 1 to 3. Types 1 and 2 centre the box on (center/2, -center/2): for
        // center 2622, width 100 and height 60 the limits are (1261, -1341) to (1361, -1281). Type
        // 3 anchors one corner there and extends toward larger x and more negative y instead, so
        // center 4036 gives (2018, -2078) to (2118, -2018).
        float center = this.ChapterCenterPos[this.m_chapterType - 1];
        if (this.m_chapterType < 3)
        {
            CameraUtils.Instance.CELL_MIN_POS = new Vector2((center - width) / 2.0f, -1.0f * (center + height) / 2.0f);
            CameraUtils.Instance.CELL_MAX_POS = new Vector2((center + width) / 2.0f, -1.0f * (center - height) / 2.0f);
        }
        else
        {
            CameraUtils.Instance.CELL_MIN_POS = new Vector2(center / 2.0f, -1.0f * (center + 2.0f * height) / 2.0f);
            CameraUtils.Instance.CELL_MAX_POS = new Vector2((center + 2.0f * width) / 2.0f, -1.0f * center / 2.0f);
        }
    }

    ///退出章节场景
    public void ExitChapter()
    {
        // The ship component first removes its troop line and main ship, and then the ship object
        // itself is destroyed.
        if (this.m_mainShip != null)
        {
            var ships = this.m_mainShip.GetComponent<BattleChapterShips>();
            if (ships != null)
            {
                ships.DestroyTroopLine();
                ships.RemoveMainShip();
            }
        }
        GameObject.Destroy(this.m_mainShip);
        if (this.m_points.Count > 0)
        {
            foreach (var item in this.m_points)
            {
                PoolManager.Despawn(item.Value.gameObject);
            }
            this.m_points.Clear();
        }
        // The tiles were parented under the root, so destroying the root takes them with it and
        // the field is only nulled.
        GameObject.Destroy(this.m_chapterRoot);
        this.m_chapterRoot = null;
        this.m_mainShip = null;
        this.m_chapterTiles = null;
        // The scene state is only hidden, so the fog cloud and cover under it persist for the next
        // chapter.
        SetSceneState(false);
        GameUtils.TrySetAcitve(ContainerMgr.Instance.Cloud, true);
        this.m_chapterGroup = ChapterGroup.None;
    }

    ///销毁章节场景
    public void DestroyChapter()
    {
        // Frees the cover and scene state that ExitChapter leaves in place, then disposes the
        // BattleChapter bundle.
        GameObject.Destroy(this.m_layerCover);
        GameObject.Destroy(this.m_sceneState);
        BundleManager.Instance.DisposeBundleDeeply("BattleChapter");
    }

    public void IncreaseMapLimit()
    {
        // Always starts from the original limits, so repeated calls give three times the originals
        // rather than compounding.
        CameraUtils.Instance.CELL_MIN_POS = CameraUtils.Instance.ORI_CELL_MIN_POS;
        CameraUtils.Instance.CELL_MAX_POS = CameraUtils.Instance.ORI_CELL_MAX_POS;
        CameraUtils.Instance.CELL_MIN_POS = CameraUtils.Instance.CELL_MIN_POS * 3;
        CameraUtils.Instance.CELL_MAX_POS = CameraUtils.Instance.CELL_MAX_POS * 3;
    }

    public void ResetMapLimit()
    {
        CameraUtils.Instance.CELL_MIN_POS = CameraUtils.Instance.ORI_CELL_MIN_POS;
        CameraUtils.Instance.CELL_MAX_POS = CameraUtils.Instance.ORI_CELL_MAX_POS;
    }

    public GameObject GetObjByPointType(int pointType, int modelID = 1, int pointGroup = 1)
    {
        // Any type not handled in the switch falls back to the plain ChapterMonster1 pool name.
        string name = "ChapterMonster1";
        // Only groups 2 and 3 get a colour suffix, and only the monster, elite monster and boss
        // names use it.
        string groupColor = string.Empty;
        //1:Monster1,2:Monster2,3:SaleShip,4:AtkShip,5:Riddle,6:Goddess,7:Repair,8:Evolve,9:Island,10:Box,11:Boss,12:Portal,13:Block
        if (pointGroup == 2)
        {
            groupColor = "_blue";
        }
        else if (pointGroup == 3)
        {
            groupColor = "_green";
        }
        switch(pointType)
        {
                case (int)ChapterEvent.Monster: name = "ChapterMonster1" + groupColor; break;
                case (int)ChapterEvent.EliteMonster: name = "ChapterMonster2" + groupColor; break;
                case (int)ChapterEvent.Trade: name = "ChapterSaleShip"; break;
                case (int)ChapterEvent.AtkShipTrade: name = "ChapterAtkShip"; break;
                case (int)ChapterEvent.Mysterious: name = "ChapterMysteriousStatue"; break;
                case (int)ChapterEvent.Goddess: name = "ChapterGoddessStatue"; break;
                case (int)ChapterEvent.Repair: name = "ChapterRepair"; break;
                case (int)ChapterEvent.Intensify: name = "ChapterIntensify"; break;
                case (int)ChapterEvent.Island: name = "ChapterIsland" ; break;
                case (int)ChapterEvent.Box: name = "ChapterBox"; break;
                case (int)ChapterEvent.Boss:
                    {
                        name = "ChapterBoss" + groupColor;
                        // Boss model 2 appends after the colour, so group 3 with model 2 spawns
                        // ChapterBoss_green_2.
                        if (modelID == 2)
                        {
                            name += "_2";
                        }
                    }
                    break;
                case (int)ChapterEvent.Portal:
                    {
                        name = "ChapterPortal";
                        if (modelID == 2)
                        {
                            name = "ChapterPortal2";
                        }
                    }
                    break;
                case (int)ChapterEvent.Block: name = "ChapterBlock"; break;

        }
        // The pool result is cast with as, so anything that is not a GameObject comes back null.
        var point = PoolManager.Spawn(name);
        return point as GameObject;
    }

    public void SetIsChapterArea(bool isAble)
    {
        MainCameraController.Instance.m_isChapterArea = isAble;
    }

    public void SetIsChapterScroll(bool isAble)
    {
        MainCameraController.Instance.m_isChapterScroll = isAble;
    }

    public void SetIsChapterBattle(bool isAble)
    {
        // Resets the camera before setting the flag; when enabling, the current cell limits are
        // copied into testMin and testMax.
        MainCameraController.Instance.doInitMoveAndScale();
        CameraUtils.Instance.StopCamera();
        MainCameraController.Instance.m_isFakeFTEBattle = isAble;
        if (isAble)
        {
            MainCameraController.Instance.testMin = CameraUtils.Instance.CELL_MIN_POS;
            MainCameraController.Instance.testMax = CameraUtils.Instance.CELL_MAX_POS;
        }
    }

    public void OpenSingleCoverInfos(CoverData data)
    {
    }

    #region battle chapter map cloud
    /// <summary>
    /// 初始化地图迷雾格子
    /// </summary>
    /// <param name="centerPosKey">中心点</param>
    /// <param name="width">宽</param>
    /// <param name="height">高</param>
    /// <param name="gridData">格子数据</param>
    /// <param name="gridSize">一个小格子由gridSize*gridSize个tile组成</param>
    public void InitMapCloud(int centerPosKey, int width, int height, MapCloudGrid[] gridData, int gridSize = 1)
    {
        // The cloud is created once under m_sceneState, which must already exist. InitGrid must
        // run before SetGridMask applies the cell states.
        if(this.m_mapCloud == null)
        {
            var mapcloud = GameObject.Instantiate(BundleManager.Instance.GetObject("BattleChapter", "MapCloud", true)) as GameObject;
            mapcloud.transform.parent = this.m_sceneState.transform;
            mapcloud.transform.localPosition = Vector3.zero;
            this.m_mapCloud = mapcloud.GetComponent<MapCloud>();
        }
        this.m_mapCloud.InitGrid(centerPosKey, width, height, gridSize);
        this.m_mapCloud.SetGridMask(gridData);
    }

    public void SetMapCloudMask(MapCloudGrid[] gridData)
    {
        // Needs InitMapCloud to have created m_mapCloud.
        this.m_mapCloud.SetGridMask(gridData);
    }
    #endregion battle chapter map cloud

    public void SetCoverInfo(CoverData[] datas)
    {
        // The cover is created once under m_sceneState. On every call its type, shown positions
        // and texture position are then set, in that order.
        if(this.m_layerCover == null)
        {
            var cover = GameObject.Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "LayerCover", true)) as GameObject;
            cover.transform.parent = this.m_sceneState.transform;
            cover.transform.localPosition = Vector3.zero;
            var coverScript = cover.GetComponent<MapCover>();
            this.m_layerCover = coverScript;
        }
        this.m_layerCover.SetType(MapCover.coverType.BattleChapterSceneLevel3);
        this.m_layerCover.SetShowPos(datas);
        this.m_layerCover.ReSetTexturePos();
    }

    ///移动
    public void MoveToTargetPos(int[] posKeys, int[] showPosKeys, bool needDelay)
    {
        if (this.m_mainShip != null)
        {
            var ships = this.m_mainShip.GetComponent<BattleChapterShips>();
            if (ships != null)
            {
                // The position is recorded before the move starts, so GetTroopLastPos returns
                // where the ship set off from.
                this.m_lastTroopPos = this.m_mainShip.transform.position;
                ships.MoveToTargetPos(posKeys, showPosKeys, needDelay);
            }
        }
    }

    public void SetSceneState(bool show)
    {
        // Created lazily from the bundle and not parented under the chapter root, so ExitChapter
        // does not destroy it.
        if (this.m_sceneState == null)
        {
            var state = GameObject.Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "ChapterSceneState", true)) as GameObject;
            this.m_sceneState = state;
        }
        this.m_sceneState.SetActive(show);
    }

    public void SetChapterTroopInfo(int[] mainShips, bool[] isMaxStar, MainShipEquData[] equDatas)
    {
        // Needs the main ship created by SetChapterScene.
        var ships = this.m_mainShip.GetComponent<BattleChapterShips>();
        if (ships != null)
        {
            ships.SetMainShips(mainShips, isMaxStar, equDatas);
        }
    }

    public void UpdateCurTroopPos(int pos)
    {
        this.m_troopPos = pos;
    }

    public Vector3 GetTroopLastPos()
    {
        return this.m_lastTroopPos;
    }

    public FVChapterBattleField GetCurPointBattleField()
    {
        GameObject point = null;
        // Returns null when no point sits at the troop's position key or the point has no
        // battle-field component.
        if (this.m_points.TryGetValue(this.m_troopPos, out point))
        {
            return point.GetComponent<FVChapterBattleField>();
        }
        return null;
    }

    public void SetMainShipVisable(bool b)
    {
        if (m_mainShip != null)
        {
            Common.SetObjectVisible(m_mainShip.transform, b);
        }
    }

    public void SetShipPos(int pos)
    {
        var ships = this.m_mainShip.GetComponent<BattleChapterShips>();
        if (ships != null)
        {
            ships.SetSrcPos(pos);
        }
    }

    public void SetChapterGroup(ChapterGroup group)
    {
        this.m_chapterGroup = group;
    }

    public void SetAttackMonsterState(bool isAlive, int pointPos)
    {
        // Only a dead monster changes anything; a live result is ignored.
        if (isAlive)
        {
            return;
        }
        GameObject item = null;
        if (this.m_points.TryGetValue(pointPos, out item))
        {
            var monster = item.GetComponent<ChapterMonsterPoint>();
            if (monster != null)
            {
                monster.SetMonsterDead();
            }
        }
    }

    public void OpenBox(int pos)
    {
        GameObject item = null;
        if (this.m_points.TryGetValue(pos, out item))
        {
            var monster = item.GetComponent<ChapterBoxPoint>();
            if (monster != null)
            {
                monster.OpenBox();
            }
        }
    }

    public void DestoryPoint(int pointPos)
    {
        GameObject item = null;
        if (this.m_points.TryGetValue(pointPos, out item))
        {
            // The entry is removed from the map before the object is despawned, so later lookups
            // at this key find nothing.
            this.m_points.Remove(pointPos);
            PoolManager.Despawn(item);
        }
    }

    public void EventFinishShow(int pointPos, int buffState)
    {
        GameObject item = null;
        if (this.m_points.TryGetValue(pointPos, out item))
        {
            var script = item.GetComponent<ChapterPointBase>();
            if (script != null)
            {
                script.PlayEventEffect(buffState);
            }
        }
    }

    public void SetChapterPointState(int pointPos, bool isFinish)
    {
        GameObject item = null;
        if (this.m_points.TryGetValue(pointPos, out item))
        {
            var script = item.GetComponent<ChapterPointBase>();
            if (script != null)
            {
                // The finish state is set first, and then the point's display is updated from it.
                script.SetPointState(isFinish);
                script.UpdatePointInfo();
            }
        }
    }

    public Transform GetChapterMainShip()
    {
        // Needs the ship created by SetChapterScene; ExitChapter nulls it.
        return this.m_mainShip.transform;
    }

    public void FocusChapterShip()
    {
        if (m_mainShip != null)
        {
            var shippos = m_mainShip.transform.position;
            // Converts the ship's world x and z to a map coordinate, truncates it to ints and
            // converts back, so the camera focuses on the position of that truncated coordinate
            // rather than the exact ship position.
            var cPos = WorldMapConfig.PosToCoordinate(shippos.x, m_mainShip.transform.position.z);
            var focusPos = WorldMapConfig.CoordinateToPos((int)cPos.x, (int)cPos.y);
            CameraUtils.Instance.FocusPos(focusPos, false, 0.5f, 0.5f);
        }
    }
}
