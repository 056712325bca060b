/*
 * Drives one building on the city tile grid: it works out the building's footprint tiles in world
 * space, turns them into grid cells, records which cells it occupies with CityBuildingMgr, and
 * lets a held building be dragged one whole tile at a time, colouring the cells to show whether
 * the spot is legal. A snapshot taken by CopyTilesToOriginal lets a move be undone with
 * RecoverTilesToOriginal or committed with SetEffectAllTiles. The same component runs the
 * building's visuals: a hover bob, a scale pulse, a blink before removal, material swaps for
 * selection, hover and festival skins, per-type UV animation setup, and the online reward box,
 * farm and pet animations. Most geometry reads the manager's shared m_baseDir rotation, and Update
 * does nothing until InitBuildingTile has set m_isInit.
 */
using UnityEngine;
using System.Collections;

public class CityTileComponent : MonoBehaviour
{
	//CityTowerCreatePos
	private enum CityTowerCreatePos
	{
		POS1 = 1,
		POS2 = 2,
		POS3 = 3,
		POS4 = 4
	};

	//HeadQuaterSkinType
	private enum HeadQuaterSkinType
	{
		Normal = 0,
		Easter = 1,
		WorldBoss = 2,
		Halloween = 3,
		ThanksGiving = 4,
		Christmas_HQ = 5,
		Christmas_Island = 6,
		Christmas_All = 7,
	};

	/// <summary>
	/// Steps of the online reward box drop; UpdateOnlineBoxAir advances through them once per
	/// frame.
	/// </summary>
	public enum OnlineBoxState
	{
		state_none = 0,
		state_appear = 1,
		state_in_air = 2,
		state_onland = 3,
		state_idle = 4,
	};

	/// <summary>
	/// Phases of the scale pulse run by UpdateScaleEffect: none means idle, init records the base
	/// scale, update grows and then shrinks the model.
	/// </summary>
	public enum ScaleEffectState
	{
		scale_state_none = -1,
		scale_state_init = 0,
		scale_state_update = 1,
	};

	/// <summary>
	/// Farm drop animation state; state_scale means UpdateFarmPigAnim keeps polling until the
	/// animation stops.
	/// </summary>
	public enum FarmPigState
	{
		state_none = 0,
		state_scale = 1,
	};

	/// <summary>
	/// SetUVAnim reads this value and skips the whole headquarters setup when it equals the Lua
	/// constant SA_ZVZRelation.EnemyServer.
	/// </summary>
	public void SetZVZRelation(int relation)
	{
		m_ZVZRelation = relation;
	}

	/// <summary>
	/// Tower slot 1 to 4 matched against CityTowerCreatePos; -1 and any other value give a zero
	/// click offset.
	/// </summary>
	public int m_cityDefenseCreatePos = -1;
	public int m_ZVZRelation = 2;
	/// <summary>
	/// Highest material slot count a headquarters renderer may already have before a festival skin
	/// is applied; above it an error is logged and the slots are left alone.
	/// </summary>
	private int MAX_SKIN_MATERIAL_NUM = 3;

	/// <summary>
	/// Footprint size in tiles before rotation; m_width and m_height are the same sizes in world
	/// units (tiles times CityTileSide).
	/// </summary>
	public int tile_width;
	public int tile_height;
	public float m_width;
	public float m_height;

	/// <summary>
	/// One entry per footprint tile, indexed y * tile_width + x in unrotated building space;
	/// posX/posY hold the tile centre in world X/Z.
	/// </summary>
	public CityTileConfig.citytilestruct[] m_tiles;
	/// <summary>
	/// Snapshot of m_tiles taken by CopyTilesToOriginal, so a drag can be rolled back or the old
	/// cells released when the move is committed.
	/// </summary>
	CityTileConfig.citytilestruct[] m_tilesOriginal;

	/// <summary>
	/// Set once a drag has shifted the building by at least one tile; SetEffectAllTiles releases
	/// the snapshot cells only when this is true.
	/// </summary>
	public bool m_hasMove;
	/// <summary>
	/// Result of the last RefreshTileDisplay: false when any footprint cell is off the grid or
	/// owned by another building.
	/// </summary>
	public bool m_MovePosLegal;
	public bool m_needRecover;
	public bool m_isRecycled;
	public bool m_hasProgressBar;
	public bool m_hasOnlineBoxProgressBar;
	public bool m_progressBarIsBuilding;
	private bool m_isPauseAnim;
	public bool m_hasCollectResPop;
	public bool m_hasCollectShipPop;

	/// <summary>
	/// World position saved by CopyTilesToOriginal and put back by RecoverTilesToOriginal.
	/// </summary>
	private Vector3 m_originalPos;

	private int tiles_count;

	public long m_dbID;
	public int m_assetID;
	public int m_tileX;
	public int m_tileY;
	public int m_state;
	public int m_flag;

	/// <summary>
	/// Index into m_tiles of the tile under the finger; -1 means none, and CheckMove does nothing
	/// while it is negative.
	/// </summary>
	public int tilehold_index;

	public bool m_canMove;
	public bool m_isInit;
	public bool m_isNewCreate;
	public bool isNewbuilding;

	public bool m_isUpdateRemoveObstacleEffect = false;

	// city Tower
	Vector2 cityTowerOffsetPos1 = new Vector2(0f, 0f);
	Vector2 cityTowerOffsetPos2 = new Vector2(0.1f, -0.1f);
	Vector2 cityTowerOffsetPos3 = new Vector2(0.1f, -0.1f);
	Vector2 cityTowerOffsetPos4 = new Vector2(0.03f, 0.0f);

	private bool m_isHold;
	private bool m_isDragBuilding;
	public bool m_isScoutBuilding;
	private float m_touchX;
	private float m_touchY;

	Material m_myMaterial;

	/// <summary>
	/// World bounds of the rotated footprint: left X, top Z, right X, bottom Z, set by
	/// CalcAllTilePos and read by hit testing, arrows and particle placement.
	/// </summary>
	private float m_posLX;
	private float m_posTY;
	private float m_posRX;
	private float m_posDY;

	private GameObject m_arrowLeft;
	private GameObject m_arrowFront;
	private GameObject m_arrowDown;
	private GameObject m_arrowRight;

	private GameObject m_levelUpObj;
	public GameObject m_buildingParent;
	public GameObject m_buildingRes;
	/// <summary>
	/// Headquarters model variants, one per upgrade stage; SetUVAnim activates one of them and
	/// makes it m_buildingRes.
	/// </summary>
	public System.Collections.Generic.List<GameObject> m_buildingResList;
	/// <summary>
	/// Headquarters model used for festival skins in place of the stage variants.
	/// </summary>
	public GameObject m_buildingRes_SkinNoZoom;

	/// <summary>
	/// Festival materials indexed by m_skinIndex - 1 when a headquarters skin is applied.
	/// </summary>
	public Material[] m_FestivalMats;
	public int m_skinIndex;

	public GameObject m_buildingBase;
	public GameObject m_buildingBase_snow;
	GameObject m_buildingAnim;

	public GameObject m_collectResMenuAnchor;

	public ParticleSystem m_selectFX;
	/// <summary>
	/// Countdown for UpdatePlayFX; Awake starts it at a random 0 to 3 seconds and PlaySelectFX
	/// resets it to FX_IDLE_THRESHOLD_TIME.
	/// </summary>
	private float fx_idle_time = 0f;

	public Material m_base_buildingNoZTest;
	public Material m_base_buildingSelectEffect;
	public Material m_base_buildingSelectEffectHover;
	public Material m_base_buildingOrnamentNoZTest;
	public Material m_base_buildingOrnamentSelectEffect;
	public Material m_base_buildingOrnamentSelectEffectHover;

	public Material m_Halloween_buildingOrnamentNoZTest;
	public Material m_Halloween_buildingOrnamentSelectEffect;
	public Material m_Halloween_buildingOrnamentSelectEffectHover;

	public Material m_ThanksGiving_buildingOrnamentNoZTest;
	public Material m_ThanksGiving_buildingOrnamentSelectEffect;
	public Material m_ThanksGiving_buildingOrnamentSelectEffectHover;

	public Material m_Christmas_buildingOrnamentNoZTest;
	public Material m_Christmas_buildingOrnamentSelectEffect;
	public Material m_Christmas_buildingOrnamentSelectEffectHover;

	/// <summary>
	/// Static, so every instance shares them: the plain base material is captured from the first
	/// building with a base that runs SetMaterial, and the hover copy is built from it once.
	/// </summary>
	public static Material m_buildingBase_Mat = null;
	public static Material m_buildingBase_MatHover = null;
	public Texture2D m_buildingGround;
	public Texture2D m_buildingGround_Snow;

	GameObject m_cityDog;

	public FoundationControl m_foundationControl;

	public GameObject m_BuildingHQRedRes;


	Transform _cachedTrans;
	/// <summary>
	/// Returns the transform, filling the cache on first use in case it is read before Awake has
	/// run.
	/// </summary>
	public Transform cachedTrans
	{
		get
		{
			if (_cachedTrans == null)
			{
				_cachedTrans = transform;
			}
			return _cachedTrans;
		}
	}

	/// <summary>
	/// Puts the drag and move flags back to their idle values and finds the BuildingParent child,
	/// which arrows, the level-up marker and the hover bob depend on. The level-up marker and build
	/// animation objects are only created while the manager is building the player's own city, so
	/// in other cities they stay null and the null-guarded helpers leave them alone.
	/// </summary>
	void Awake()
	{
		m_isHold = false;
		m_isInit = false;

		_cachedTrans = transform;

		tilehold_index = -1;
		SetHasMove(false);
		m_isNewCreate = false;
		m_isDragBuilding = false;
		m_isScoutBuilding = false;
		m_isRecycled = false;
		m_MovePosLegal = true;
		m_needRecover = false;

		Transform tempBuilding = transform.FindChild("BuildingParent");
		if (tempBuilding != null)
		{
			m_buildingParent = tempBuilding.gameObject;
		}

		if (CityBuildingMgr.getInstance().m_is_creating_my_city)
		{
			InitLevelUp();
			SetLevelUpActive(false);
		}

		if (CityBuildingMgr.getInstance().m_is_creating_my_city)
		{
			InitBuildingAnim();
			SetBuildingAnimActive(false);
		}

		// Random start so idle effects on different buildings do not all fire on the same frame.
		fx_idle_time = Random.Range(0f, 3f);

		InitMineSkinIndex();
	}

	/// <summary>
	/// Takes the skin index from a ForDemoFakeHeadQuaters component two levels up the hierarchy,
	/// only when that index is above 0, and reapplies the ground texture. A value of 0 there never
	/// clears a skin that is already set.
	/// </summary>
	private void InitMineSkinIndex()
	{
		if (transform.parent == null || transform.parent.parent == null)
		{
			return;
		}
		ForDemoFakeHeadQuaters fdfhq = transform.parent.parent.GetComponent<ForDemoFakeHeadQuaters>();
		if (fdfhq != null && fdfhq.m_skinIndex > 0)
		{
			m_skinIndex = fdfhq.m_skinIndex;
			SetBuildingBackground();
		}
	}

	/// <summary>
	/// Per-frame work runs only after InitBuildingTile; the skin check repeats every frame, so a
	/// skin set later on the grandparent is picked up.
	/// </summary>
	void Update()
	{
		if (m_isInit)
		{
			CheckMove();
			UpdateHoverEffect();
			UpdateScaleEffect();
			UpdateRemoveObstacleEffect();
			UpdateOnlineBoxAir();
			UpdateFarmPigAnim();

			InitMineSkinIndex();
		}
	}

	/// <summary>
	/// The order matters: the tile arrays must exist before CalcAllTilePos fills them, and the move
	/// arrows and level-up marker are placed from the m_posLX/m_posTY/m_posRX/m_posDY bounds that
	/// CalcAllTilePos computes. Example: a 2 x 3 building with CityTileSide 0.1 gets m_width 0.2,
	/// m_height 0.3 and six tiles.
	/// </summary>
	public void InitBuildingTile(int tileWidth, int tileHeight, bool canMove = true)
	{
		tile_width = tileWidth;
		tile_height = tileHeight;
		m_width = tileWidth * CityTileConfig.CityTileSide;
		m_height = tileHeight * CityTileConfig.CityTileSide;
		m_canMove = canMove;
		tiles_count = tile_width * tile_height;
		m_tiles = new CityTileConfig.citytilestruct[tiles_count];
		m_tilesOriginal = new CityTileConfig.citytilestruct[tiles_count];
		CalcAllTilePos();
		
		InitMoveArrow();
		
		SetMoveArrowActive(false);

		SetLevelUpPos();

		m_isInit = true;

		SetBuildingBackground();
	}

	/// <summary>
	/// Destroys the four move arrows and the level-up marker and clears their references.
	/// </summary>
	public void Remove()
	{
		Destroy(m_arrowLeft);
		Destroy(m_arrowFront);
		Destroy(m_arrowDown);
		Destroy(m_arrowRight);

		Destroy(m_levelUpObj);

		m_arrowLeft = null;
		m_arrowFront = null;
		m_arrowDown = null;
		m_arrowRight = null;

		m_levelUpObj = null;
	}

	/// <summary>
	/// Lays every footprint tile centre out in world space around the transform's position, taking
	/// the manager's base rotation into account. With needRecoverOld, the cells the tiles covered
	/// before are first painted free, so a moved building leaves no coloured cells behind.
	/// </summary>
	public void CalcAllTilePos(bool needRecoverOld = false)
	{
		int i, j, buildingTilesIndex;
		int iTransformedWidth = tile_width, iTransformedHeight = tile_height;
		if (needRecoverOld)
		{
			for (i = 0; i < m_tiles.Length; i++)
			{
				m_tiles[i].ConvertPosToCoord();
				CityBuildingMgr.getInstance().SetTileDisplayByIndex(m_tiles[i].GetAllTileIndex(), CityTileConfig.cityTileStatus.state_free);
			}
		}

		// Rotations 1 and 3 turn the building a quarter turn, so its width and height on the
		// ground swap; rotations 0 and 2 keep them.
		if (CityBuildingMgr.getInstance().m_baseDir == 0 || CityBuildingMgr.getInstance().m_baseDir == 2)
		{
			iTransformedWidth = tile_width;
			iTransformedHeight = tile_height;
		}
		else if (CityBuildingMgr.getInstance().m_baseDir == 1 || CityBuildingMgr.getInstance().m_baseDir == 3)
		{
			iTransformedWidth = tile_height;
			iTransformedHeight = tile_width;
		}

		Vector2 offsetPos = GetCityTowerClickOffset();
		// The footprint is centred on the transform. Example: width 3 tiles, side 0.1, centre x
		// 5.0, no tower offset gives m_posLX = 5.0 - 1.5 * 0.1 = 4.85 and m_posRX = 5.15.
		m_posLX = cachedTrans.position.x - (float)iTransformedWidth / 2f * CityTileConfig.CityTileSide + offsetPos.x;
		m_posTY = cachedTrans.position.z - (float)iTransformedHeight  / 2f * CityTileConfig.CityTileSide + offsetPos.y;

		m_posRX = m_posLX + iTransformedWidth * CityTileConfig.CityTileSide;
		m_posDY = m_posTY + iTransformedHeight * CityTileConfig.CityTileSide;

		// i and j walk the rotated grid; the rotation helper maps each cell back to its unrotated
		// slot in m_tiles, so each slot keeps the same part of the building whatever the rotation.
		for (i = 0; i < iTransformedWidth; i++)
		{
			for (j = 0; j < iTransformedHeight; j++)
			{
				buildingTilesIndex = GetBuildingTileIndexTransByDir(i, j, iTransformedWidth, iTransformedHeight);

				m_tiles[buildingTilesIndex].posX = m_posLX + (i + 0.5f) * CityTileConfig.CityTileSide;
				m_tiles[buildingTilesIndex].posY = m_posTY + (j + 0.5f) * CityTileConfig.CityTileSide;
			}
		}
	}

	/// <summary>
	/// Gives a zero offset for every building that is not a city tower, and for a tower whose slot
	/// is outside 1 to 4.
	/// </summary>
	private Vector2 GetCityTowerClickOffset()
	{
		int createPos = m_cityDefenseCreatePos;
		Vector2 posOffset = Vector2.zero;

		if (CityBuildingMgr.getInstance().IsCityTowerBuilding(m_assetID) == false)
		{
			return posOffset;
		}

		switch (createPos)
		{
			case (int)CityTowerCreatePos.POS1:
				posOffset = cityTowerOffsetPos1;
				break;

			case (int)CityTowerCreatePos.POS2:
				posOffset = cityTowerOffsetPos2;
				break;

			case (int)CityTowerCreatePos.POS3:
				posOffset = cityTowerOffsetPos3;
				break;

            case (int)CityTowerCreatePos.POS4:
                posOffset = cityTowerOffsetPos4;
                break;
        }

		return posOffset;
	}

	/// <summary>
	/// Maps a cell (tileX, tileY) of the rotated footprint to its index in the unrotated m_tiles
	/// array, which is laid out with tile_width per row. Example with tile_width 2, tile_height 3
	/// and rotation 1: cell (0,0) gives x = 2 - 1 - 0 = 1, y = 0, index 1; cell (2,1) gives x = 0,
	/// y = 2, index 4.
	/// </summary>
	public int GetBuildingTileIndexTransByDir(int tileX, int tileY, int width, int height)
	{
		int x = tileX, y = tileY;

		switch (CityBuildingMgr.getInstance().m_baseDir)
		{
			case 0:
				break;
			case 1:
				x = tile_width - 1 - tileY;
				y = tileX;
				break;
			case 2:
				x = tile_width - 1 - tileX;
				y = tile_height - 1 - tileY;
				break;
			case 3:
				x = tileY;
				y = tile_height - 1 - tileX;
				break;
			default:
				break;
		}

		return y * tile_width + x;
	}

	/// <summary>
	/// Paints the grid cells under the current tiles free, the same step CalcAllTilePos(true) runs
	/// before it moves the tiles.
	/// </summary>
	public void RecoverTileDisplay()
	{
		for (int i = 0; i < m_tiles.Length; i++)
		{
			m_tiles[i].ConvertPosToCoord();
			CityBuildingMgr.getInstance().SetTileDisplayByIndex(m_tiles[i].GetAllTileIndex(), CityTileConfig.cityTileStatus.state_free);
		}
	}

	/// <summary>
	/// Saves the tiles and the position before a drag starts; ResetHeight runs first so the saved
	/// position has the resting height and not a hover offset.
	/// </summary>
	public void CopyTilesToOriginal()
	{	
		for (int i = 0; i < m_tiles.Length; i++)
		{
			m_tilesOriginal[i] = m_tiles[i];
		}

		ResetHeight();
		
		m_originalPos = cachedTrans.position;
	}

	/// <summary>
	/// Rolls back a drag: the first CalcAllTilePos(true) frees the cells the dragged tiles cover,
	/// then the position and tiles are put back and the centres are recomputed from the restored
	/// position.
	/// </summary>
	public void RecoverTilesToOriginal()
	{
		CalcAllTilePos(true);
		cachedTrans.position = m_originalPos;
		for (int i = 0; i < m_tiles.Length; i++)
		{
			m_tiles[i] = m_tilesOriginal[i];
		}

		CalcAllTilePos();
	}

	/// <summary>
	/// Commits the current footprint to the manager's cell ownership table. Old cells are cleared
	/// before the new ones are written, so a cell shared by the old and new footprints ends up
	/// owned by this building. Buildings with m_dbID -1 change nothing in the table.
	/// </summary>
	public void SetEffectAllTiles()
	{
		//need delete when not in tile
		if (m_hasMove)
		{
			for (int i = 0; i < m_tiles.Length; i++)
			{
				m_tilesOriginal[i].ConvertPosToCoord();
				if (m_dbID != -1)
				{
					CityBuildingMgr.getInstance().SetTileInfoByIndex(m_tilesOriginal[i].GetAllTileIndex(), null);
				}
			}
		}

		for (int i = 0; i < m_tiles.Length; i++)
		{
			m_tiles[i].ConvertPosToCoord();
			if (m_dbID != -1)
			{
				CityBuildingMgr.getInstance().SetTileInfoByIndex(m_tiles[i].GetAllTileIndex(), this);
			}
		}
	}

	/// <summary>
	/// True when this building's footprint lies wholly inside ctc's footprint, comparing the grid
	/// coordinates of tile 0 of each plus their unrotated sizes.
	/// </summary>
	private bool CheckInBuilding(CityTileComponent ctc)
	{
		int targetX = ctc.m_tiles[0].coordX;
		int targetY = ctc.m_tiles[0].coordY;
		int targetTileWidth = ctc.tile_width;
		int targetTileHeight = ctc.tile_height;
		int thisX = m_tiles[0].coordX;
		int thisY = m_tiles[0].coordY;

		if (thisX >= targetX && thisX + tile_width <= targetX + targetTileWidth
			&& thisY >= targetY && thisY + tile_height <= targetY + targetTileHeight)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the footprint, anchored at tile 0's grid coordinates, fits wholly inside the given
	/// zone. Example: tile 0 at (4,4), size 2 x 2, zone (3,3) 4 x 4 gives 4 &gt;= 3, 6 &lt;= 7 on
	/// both axes, so true.
	/// </summary>
	private bool CheckInZone(int zoneTileX, int zoneTileY, int zoneTileWidth, int zoneTileHeight)
	{
		int thisX = m_tiles[0].coordX;
		int thisY = m_tiles[0].coordY;

		if (thisX >= zoneTileX && thisX + tile_width <= zoneTileX + zoneTileWidth
			&& thisY >= zoneTileY && thisY + tile_height <= zoneTileY + zoneTileHeight)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The reverse of CheckInZone: true when the given zone fits wholly inside this building's
	/// footprint.
	/// </summary>
	private bool CheckIncludeZone(int zoneTileX, int zoneTileY, int zoneTileWidth, int zoneTileHeight)
	{
		int thisX = m_tiles[0].coordX;
		int thisY = m_tiles[0].coordY;

		if (zoneTileX >= thisX && zoneTileX + zoneTileWidth <= thisX + tile_width
			&& zoneTileY >= thisY && zoneTileY + zoneTileHeight <= thisY + tile_height)
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// False when the start cell is invalid or when any cell in the rectangle is outside the
	/// ownership table or owned by a different building; cells owned by this building count as
	/// free.
	/// </summary>
	private bool CheckZoneFree(int tileX, int tileY, int tileWidth, int tileHeight)
	{
		if (CityBuildingMgr.getInstance().CheckTileValid(tileX, tileY) == false)
		{
			return false;
		}

		//need check tiles before add database
		for (int y = tileY; y < tileY + tileHeight; ++y)
		{
			for (int x = tileX; x < tileX + tileWidth; ++x)
			{
				// Flattens the cell with 40 as the row stride; for example x 3, y 2 gives 2 * 40 +
				// 3 = 83.
				int index = y * 40 + x;
				if (CityBuildingMgr.getInstance().CheckTileInfoIndexLegal(index))
				{
					CityTileComponent tempComponent = CityBuildingMgr.getInstance().GetTileInfoByIndex(index);

					if (tempComponent != null
						&& tempComponent != this)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Snaps a held building to the finger one whole tile at a time. The offset between the touch
	/// point and the held tile's centre is used up in CityTileSide steps until it is within the
	/// threshold, and the transform moves by the same steps. Example with CityTileSide 1 and
	/// MoveThreshold 0.5: difX 1.7 drops to 0.7 and then -0.3, so the building moves 2 tiles in X.
	/// </summary>
	private void CheckMove()
	{
		if (MainCameraController.Instance != null && MainCameraController.Instance.m_isHoldBuilding == false)
		{
			return;
		}
		// While the manager reports a drag with no tile picked yet, tile 0 is used as the grab
		// point.
		if (CityBuildingMgr.getInstance().IsDragBuilding() && tilehold_index == -1)
		{
			tilehold_index = 0;
		}

		// Without a hold, a picked tile or permission to move there is nothing to do; a drag left
		// open is closed so the Lua side is told it ended.
		if (!m_isHold || tilehold_index < 0 || !m_canMove)
		{
			if (m_isDragBuilding)
			{
				SetIsDragBuilding(false);
			}
			return;
		}

		float difX = m_touchX - m_tiles[tilehold_index].posX;
		float difY = m_touchY - m_tiles[tilehold_index].posY;
		float stepDis = CityTileConfig.CityTileSide * CityTileConfig.MoveThreshold;

		float newX, newZ;
		bool changed;
		CityBuildingMgr cm;

		newX = cachedTrans.position.x;
		newZ = cachedTrans.position.z;

		changed = false;

		if (difX > stepDis)
		{
			changed = true;
			while (difX > stepDis)
			{
				difX -= CityTileConfig.CityTileSide;
				newX += CityTileConfig.CityTileSide;
			}
		}
		else if (difX < -stepDis)
		{
			changed = true;
			while (difX < -stepDis)
			{
				difX += CityTileConfig.CityTileSide;
				newX -= CityTileConfig.CityTileSide;
			}
		}

		if (difY > stepDis)
		{
			changed = true;
			while (difY > stepDis)
			{
				difY -= CityTileConfig.CityTileSide;
				newZ += CityTileConfig.CityTileSide;
			}

		}
		else if (difY < -stepDis)
		{
			changed = true;
			while (difY < -stepDis)
			{
				difY += CityTileConfig.CityTileSide;
				newZ -= CityTileConfig.CityTileSide;
			}
		}

		if (changed)
		{
			// On the first step of a drag: mark the drag, show the whole grid, and close the open
			// menu for existing buildings. A newly created building keeps its build menu.
			if (!m_hasMove)
			{
				SetIsDragBuilding(true);
				SetHasMove(true);
				CityBuildingMgr.getInstance().SetAllTileVisible(true);

				if (!m_isNewCreate)
				{
					CityBuildingMgr.getInstance().CloseMenu(false);
				}
			}

			cachedTrans.position = new Vector3(newX, cachedTrans.position.y, newZ);

			// Recompute the tiles at the new position, freeing the old cells, then repaint the new
			// cells as hold or conflict.
			CalcAllTilePos(true);

			RefreshTileDisplay();

			cm = CityBuildingMgr.getInstance();
			cm.SetPopMenuPos(cachedTrans.position);

			if (m_isNewCreate)
			{
				// For a new building, tells the Lua side whether the build confirm button should
				// be enabled at this spot.
				LuaMessageMgr.SendMessage("SetBuildConfirmBtn", m_MovePosLegal ? "true" : "false");
			}

			UpdateProgressBarPos();
		}
	}

	/// <summary>
	/// Two passes: the first decides whether the spot is legal (every cell inside the table and
	/// none owned by another building), the second paints every cell with the one result, so one
	/// bad cell turns the whole footprint to the conflict state.
	/// </summary>
	public void RefreshTileDisplay()
	{
		CityTileConfig.cityTileStatus cts = CityTileConfig.cityTileStatus.state_conflict;
		m_MovePosLegal = true;
		bool disableTween = false;
		for (int i = 0; i < m_tiles.Length; i++)
		{
			m_tiles[i].ConvertPosToCoord();
			if (!CityBuildingMgr.getInstance().CheckTileInfoIndexLegal(m_tiles[i].GetAllTileIndex()))
			{
				disableTween = true;
				m_MovePosLegal = false;
				continue;
			}

			CityTileComponent tempComponent = CityBuildingMgr.getInstance().GetTileInfoByIndex(m_tiles[i].GetAllTileIndex());
			if (tempComponent != null && tempComponent != this)
			{
				m_MovePosLegal = false;
				continue;
			}
		}

		if (m_MovePosLegal)
		{
			cts = CityTileConfig.cityTileStatus.state_hold;
		}

		for (int i = 0; i < m_tiles.Length; i++)
		{
			CityBuildingMgr.getInstance().SetTileDisplayByIndex(m_tiles[i].GetAllTileIndex(), cts);
		}
	}

	/// <summary>
	/// Registers the building with the manager, then reapplies any skin index taken from the
	/// grandparent.
	/// </summary>
	public void AddToAllBuildingList()
	{
		CityBuildingMgr.getInstance().AddBuilding(this);

		InitMineSkinIndex();
	}

	/// <summary>
	/// Hit test: returns the footprint tile under a world X/Z point, or -1 when the point is
	/// outside the rotated bounds, and stores the result in tilehold_index as the grab point for
	/// CheckMove. Example: side 0.1, m_posLX 4.85, touch x 5.02 gives difX 0.17 and column
	/// floor(1.7) = 1.
	/// </summary>
	public int GetTileIndexByPos(float touchX, float touchY)
	{
		float difX = touchX - m_posLX;
		float difY = touchY - m_posTY;

		int tempWidth = tile_width;
		int tempHeight = tile_height;

		if (difX < 0.0f || difY < 0.0f)
		{
			return -1;
		}
		if (CityBuildingMgr.getInstance().m_baseDir == 0 || CityBuildingMgr.getInstance().m_baseDir == 2)
		{
			if (difX >= m_width || difY >= m_height)
			{
				return -1;
			}
		}
		else if (CityBuildingMgr.getInstance().m_baseDir == 1 || CityBuildingMgr.getInstance().m_baseDir == 3)
		{
			tempWidth = tile_height;
			tempHeight = tile_width;
			// With a quarter turn the X extent is m_height and the Z extent is m_width.
			if (difX >= m_height || difY >= m_width)
			{
				return -1;
			}
		}

		int deltaWidth = Mathf.FloorToInt(difX / CityTileConfig.CityTileSide);
		int deltaHeight = Mathf.FloorToInt(difY / CityTileConfig.CityTileSide);
		tilehold_index = GetBuildingTileIndexTransByDir(deltaWidth, deltaHeight, tempWidth, tempHeight);
		return tilehold_index;
	}

	/// <summary>
	/// Sends the Lua side "true|" or "false|" followed by the database id, e.g. "true|42".
	/// </summary>
	public void SetIsHold(bool b)
	{
		m_isHold = b;

		string str = (b ? "true" : "false") + "|" + m_dbID;
		LuaMessageMgr.SendMessage("SetSelectBuildingFlag", str);
	}

	public void SetIsDragBuilding(bool b)
	{
		m_isDragBuilding = b;
		LuaMessageMgr.SendMessage("SetDragBuilding", b ? "true" : "false");
	}

	public void SetIsScoutBuilding(bool b)
	{
		m_isScoutBuilding = b;
	}

	public void SetNeedRecover(bool b)
	{
		m_needRecover = b;
	}

	/// <summary>
	/// Clears the moved flag and legality and drops the building back to its resting height.
	/// </summary>
	public void SetMoveDefault()
	{
		SetHasMove(false);
		m_MovePosLegal = true;
		ResetHeight();
	}

	public void SetHasMove(bool hasMove)
	{
		m_hasMove = hasMove;
	}

	Vector3 cityTowerBuildingPos = Vector3.zero;
	Vector3 towerBuildingOffset = new Vector3(0f, 0.07f, 0f);
	/// <summary>
	/// City towers rest 0.07 above the position they had when first reset, and that spot is cached;
	/// a zero vector stands for no cached spot, and isForce clears the cache so the next call takes
	/// it from the current position again. Other buildings snap to CityTileHeight +
	/// CityTileBaseHeight in Y. Both reset the hover lift and m_startDragHover, so the next hover
	/// applies the hover materials again.
	/// </summary>
	public void ResetHeight(bool isForce = false)
	{
		int tmpAssetType = m_assetID / 1000;
		if (CityBuildingMgr.getInstance().IsCityTowerBuilding(m_assetID))
		{
			if (isForce == true)
			{
				cityTowerBuildingPos = Vector3.zero;
			}

			if (cityTowerBuildingPos == Vector3.zero)
			{
				cityTowerBuildingPos = cachedTrans.position + towerBuildingOffset;
			}

			cachedTrans.position = cityTowerBuildingPos;
		}
		else
		{
			cachedTrans.position = new Vector3(cachedTrans.position.x,
			                                   CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight,
			                                   cachedTrans.position.z);
		}
		m_buildingParent.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_startDragHover = false;
	}

	/// <summary>
	/// Hover bob: the offset moves 0.0005 per frame and turns around at about +/-0.01, around a
	/// base lift of 0.015; from 0 to 0.01 takes about 20 frames.
	/// </summary>
	const float hoverStep = 0.0005f;
	const float hoverOffMax = 0.01f;
	const float hoverDefaultHei = 0.015f;
	float m_hoverOffY;
	float m_hoverStepDir = 1.0f;
	bool m_startDragHover = false;

	/// <summary>
	/// A building counts as hovering while it has been dragged or is waiting to be recovered.
	/// </summary>
	public bool IsBuildingHover()
	{
		return m_hasMove || m_needRecover;
	}

	public bool IsHalloween()
	{
		return m_skinIndex > 0 && m_skinIndex == 3;
	}

	public bool IsThanksGiving()
	{
		return m_skinIndex > 0 && m_skinIndex == 4;
	}

	public bool IsChristmas()
	{
		bool bResult = false;
		// Skin values 5, 6 and 7 all count as Christmas.
		if (m_skinIndex == 5 || m_skinIndex == 6 || m_skinIndex == 7)
		{
			bResult = true;
		}
		return m_skinIndex > 0 && bResult;
	}

	/// <summary>
	/// Only skin values 6 and 7 use the snow ground texture.
	/// </summary>
	public bool IsSnow()
	{
		bool bResult = false;
		if (m_skinIndex == 6 || m_skinIndex == 7)
		{
			bResult = true;
		}
		return m_skinIndex > 0 && bResult;
	}

	/// <summary>
	/// Sets the base's ground texture to the snow or normal texture to match the skin, writing both
	/// the instance material and the shared material, and only when the texture differs.
	/// </summary>
	public void SetBuildingBackground()
	{
		if (m_buildingBase == null)
		{
			return;
		}

		bool bSnow = IsSnow();

		if (bSnow == true && m_buildingBase.renderer.material.mainTexture != m_buildingGround_Snow)
		{
			m_buildingBase.renderer.material.mainTexture = m_buildingGround_Snow;
			m_buildingBase.renderer.sharedMaterial.mainTexture = m_buildingGround_Snow;
		}
		else if (bSnow == false && m_buildingBase.renderer.material.mainTexture != m_buildingGround)
		{
			m_buildingBase.renderer.material.mainTexture = m_buildingGround;
			m_buildingBase.renderer.sharedMaterial.mainTexture = m_buildingGround;
		}
	}

	/// <summary>
	/// Runs only for the building the manager currently holds. The first hovering frame switches to
	/// hover materials and hides the level-up marker; after that BuildingParent is raised to (0.015
	/// + offset) * m_scale. Once the building stops hovering, ResetHeight drops it back every
	/// frame.
	/// </summary>
	public void UpdateHoverEffect()
	{
		if (CityBuildingMgr.getInstance().m_buildingHold != this)
		{
			return;
		}

		if (IsBuildingHover())
		{
			if (m_startDragHover == false)
			{
				m_startDragHover = true;
				SetMaterial(true);
				SetLevelUpActive(false);
			}

			float tempHeight = (hoverDefaultHei + m_hoverOffY) * CityBuildingMgr.getInstance().m_scale;
			m_buildingParent.transform.localPosition = new Vector3(0.0f, tempHeight, 0.0f);

			if (m_hoverOffY >= hoverOffMax)
			{
				m_hoverStepDir = -1.0f;
			}
			else if (m_hoverOffY <= -hoverOffMax)
			{
				m_hoverStepDir = 1.0f;
			}
			
			m_hoverOffY += hoverStep * m_hoverStepDir;
		}
		else
		{
			ResetHeight();
		}
	}

	private ScaleEffectState m_scaleEffectState = ScaleEffectState.scale_state_none;
	const float scaleStep = 0.05f;
	const float scaleOffMax = 0.2f;
	float m_scaleOff;
	float m_scaleStepDir = 1.0f;
	Vector3 m_originalScale;
	bool m_bIsInitOriginalScale = false;

	const float obstacleEffectMaxTime = 1.5f;
	float m_obstacleEffectTime = 0;
	Material m_oriTreeMaterial;

	// Online box
	OnlineBoxState m_onlineBoxState = OnlineBoxState.state_none;
	bool m_isOnlineBoxAnimPlay = false;
	FarmPigState m_farmPigState = FarmPigState.state_none;

	/// <summary>
	/// Arms the pulse; the next UpdateScaleEffect records the base scale and starts growing.
	/// </summary>
	public void StartScaleEffect()
	{
		m_scaleEffectState = ScaleEffectState.scale_state_init;
	}

	/// <summary>
	/// Grows the model by 0.05 per frame until the offset reaches 0.2, then shrinks it back; at 0
	/// or below the effect ends and the exact base scale is restored, about four frames each way.
	/// The base scale is captured only once, so restarting mid-pulse never adds to the size.
	/// </summary>
	public void UpdateScaleEffect()
	{
		if (m_buildingRes == null)
		{
			return;
		}

		switch (m_scaleEffectState)
		{
			case ScaleEffectState.scale_state_init:
				{
					if (m_bIsInitOriginalScale == false)
					{
						m_bIsInitOriginalScale = true;
						m_originalScale = m_buildingRes.transform.localScale;
					}
					m_scaleOff = 0.0f;
					m_scaleStepDir = 1.0f;
					m_scaleEffectState = ScaleEffectState.scale_state_update;
				}
				break;

			case ScaleEffectState.scale_state_update:
				{
					Transform tempTrans = m_buildingRes.transform;
					m_scaleOff += scaleStep * m_scaleStepDir;
					tempTrans.localScale = new Vector3(m_originalScale.x + m_scaleOff, m_originalScale.y + m_scaleOff, m_originalScale.z + m_scaleOff);
					if (m_scaleOff >= scaleOffMax)
					{
						m_scaleStepDir = -1.0f;
					}
					else if (m_scaleOff <= 0.0f)
					{
						m_scaleEffectState = ScaleEffectState.scale_state_none;
						tempTrans.localScale = m_originalScale;
					}
				}
				break;
		}
	}

	/// <summary>
	/// Blinks the building for 1.5 seconds of frame time, then asks the manager to remove it by
	/// database id. The blink reads server time: visible when ms mod 400 is 200 or more, so it
	/// toggles every 200 ms (e.g. 1250 mod 400 = 50, hidden).
	/// </summary>
	public void UpdateRemoveObstacleEffect()
	{
		if (m_isUpdateRemoveObstacleEffect == true)
		{
			m_obstacleEffectTime += Time.deltaTime;
			if (m_obstacleEffectTime >= obstacleEffectMaxTime)
			{
				m_isUpdateRemoveObstacleEffect = false;

				CityBuildingMgr.getInstance().RemoveBuilding(m_dbID);
			}

			double ms = GameUtils.ServerTimeMSec;
			if (ms % 400 >= 200)
			{
				Common.SetObjectVisible(transform, true);
			}
			else
			{
				Common.SetObjectVisible(transform, false);
			}
		}
	}

	/// <summary>
	/// Stores the latest touch point in world X/Z for CheckMove to read next frame.
	/// </summary>
	public void UpdateTouch(float touchX, float touchY)
	{
		m_touchX = touchX;
		m_touchY = touchY;
	}

	bool IsOverLap(CityTileComponent building)
	{
		if (((building.m_posLX > m_posRX) && (building.m_posTY > m_posDY))
			|| ((building.m_posRX < m_posLX) && (building.m_posDY < m_posTY)))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Spawns the four move arrows at the middle of each footprint edge, scaled to 0.25 of the
	/// manager scale and parented to BuildingParent so they rise and fall with the hover bob. Each
	/// is lifted by BuildingArrowHeight and then nudged a little along X/Z; scaleStep's 0.05 is
	/// reused as one of those nudges. Needs the bounds from CalcAllTilePos.
	/// </summary>
	void InitMoveArrow()
	{
		if (!m_canMove || m_buildingParent == null)
		{
			return;
		}
		float scale = scaleStep;
		float height = CityTileConfig.BuildingArrowHeight;

		GameObject tempObj = TerrainManager.getInstance().GetCityRelatedPrefabByName("select_arrow02");
		float baseScale = 0.25f * CityBuildingMgr.getInstance().m_scale;
		m_arrowLeft = Instantiate(tempObj) as GameObject;
		m_arrowLeft.transform.position = new Vector3(m_posLX, cachedTrans.position.y, (m_posTY + m_posDY) / 2);
		m_arrowLeft.transform.localScale = new Vector3(baseScale, baseScale, baseScale);
		m_arrowLeft.transform.parent = m_buildingParent.transform;
		m_arrowLeft.transform.localPosition = GameUtils.GetVector3AssinHeight(m_arrowLeft.transform.localPosition, m_arrowLeft.transform.localPosition.y + height);
		Vector3 temp = m_arrowLeft.transform.localPosition;
		m_arrowLeft.transform.localPosition = new Vector3(temp.x - scale, temp.y, temp.z + 0.04f);

		tempObj = TerrainManager.getInstance().GetCityRelatedPrefabByName("select_arrow04");
		m_arrowRight = Instantiate(tempObj) as GameObject;
		m_arrowRight.transform.position = new Vector3(m_posRX, cachedTrans.position.y, (m_posTY + m_posDY) / 2);
		m_arrowRight.transform.localScale = new Vector3(baseScale, baseScale, baseScale);
		m_arrowRight.transform.parent = m_buildingParent.transform;
		m_arrowRight.transform.localPosition = GameUtils.GetVector3AssinHeight(m_arrowRight.transform.localPosition, m_arrowRight.transform.localPosition.y + height);
		temp = m_arrowRight.transform.localPosition;
		m_arrowRight.transform.localPosition = new Vector3(temp.x, temp.y, temp.z + 0.02f);

		tempObj = TerrainManager.getInstance().GetCityRelatedPrefabByName("select_arrow01");
		m_arrowFront = Instantiate(tempObj) as GameObject;
		m_arrowFront.transform.position = new Vector3((m_posLX + m_posRX) / 2, cachedTrans.position.y, m_posTY);
		m_arrowFront.transform.localScale = new Vector3(baseScale, baseScale, baseScale);
		m_arrowFront.transform.parent = m_buildingParent.transform;
		m_arrowFront.transform.localPosition = GameUtils.GetVector3AssinHeight(m_arrowFront.transform.localPosition, m_arrowFront.transform.localPosition.y + height);
		temp = m_arrowFront.transform.localPosition;
		m_arrowFront.transform.localPosition = new Vector3(temp.x - 0.02f, temp.y, temp.z);

		tempObj = TerrainManager.getInstance().GetCityRelatedPrefabByName("select_arrow03");
		m_arrowDown = Instantiate(tempObj) as GameObject;
		m_arrowDown.transform.position = new Vector3((m_posLX + m_posRX) / 2, cachedTrans.position.y, m_posDY);
		m_arrowDown.transform.localScale = new Vector3(baseScale, baseScale, baseScale);
		m_arrowDown.transform.parent = m_buildingParent.transform;
		m_arrowDown.transform.localPosition = GameUtils.GetVector3AssinHeight(m_arrowDown.transform.localPosition, m_arrowDown.transform.localPosition.y + height);
		temp = m_arrowDown.transform.localPosition;
		m_arrowDown.transform.localPosition = new Vector3(temp.x - 0.03f, temp.y, temp.z + scale);
	}

	/// <summary>
	/// Turning the arrows on is refused while the manager has arrows disabled; turning them off is
	/// always passed through for a building that can move.
	/// </summary>
	public void SetMoveArrowActive(bool b)
	{
		if(b && !CityBuildingMgr.getInstance().m_enableBuildingArrow)
		{
			return;
		}

		if (!m_canMove)
		{
			return;
		}
		
		m_arrowLeft.SetActive(b);
		m_arrowRight.SetActive(b);
		m_arrowFront.SetActive(b);
		m_arrowDown.SetActive(b);
	}

	/// <summary>
	/// Creates the level-up marker from the position scaled by 1/4 plus one tile of offset, parents
	/// it to BuildingParent and lowers it 0.1; SetLevelUpPos later moves it to the footprint
	/// corner.
	/// </summary>
	void InitLevelUp()
	{
		if (m_buildingParent == null)
		{
			return;
		}

		GameObject tempObj = TerrainManager.getInstance().GetCityRelatedPrefabByName("level_up_new");
		m_levelUpObj = Instantiate(tempObj) as GameObject;
		m_levelUpObj.transform.position = cachedTrans.position;
		m_levelUpObj.transform.position = m_levelUpObj.transform.position / 4 + new Vector3(-CityTileConfig.CityTileSide, 0, CityTileConfig.CityTileSide);
		m_levelUpObj.transform.parent = m_buildingParent.transform;
		m_levelUpObj.transform.localPosition = m_levelUpObj.transform.localPosition + new Vector3(0.0f, -0.1f, 0.0f);
	}

	/// <summary>
	/// Puts the marker at the footprint's left X and bottom Z, at world height 0.
	/// </summary>
	void SetLevelUpPos()
	{
		if (m_buildingParent == null)
		{
			return;
		}

		m_levelUpObj.transform.position = new Vector3(m_posLX, 0, m_posDY);
	}

	public bool CanLevelUp()
	{
		// The Lua constant SA_BuildingFlag.CanUp is a bit mask tested against m_flag.
		return (m_flag & InvokeLua.Instance.GetLuaConst("SA_BuildingFlag.CanUp")) != 0;
	}

	public void SetLevelUpActive(bool b)
	{
		if (m_levelUpObj != null)
		{
			m_levelUpObj.SetActive(b);
		}
	}

	/// <summary>
	/// The marker shows only when the building can level up and the camera controller reports every
	/// menu closed.
	/// </summary>
	public void CheckLevelUpActive()
	{
		if (CanLevelUp() && MainCameraController.Instance.menuState == MainCameraController.MenuState.CloseAll)
		{
			SetLevelUpActive(true);
		}
		else
		{
			SetLevelUpActive(false);
		}
	}

	/// <summary>
	/// Spawns the build animation object at the building position under BuildingParent; Awake hides
	/// it straight away.
	/// </summary>
	void InitBuildingAnim()
	{
		if (m_buildingParent == null)
		{
			return;
		}

		GameObject tempObj = TerrainManager.getInstance().GetCityRelatedPrefabByName("building_am");
		m_buildingAnim = Instantiate(tempObj) as GameObject;
		m_buildingAnim.transform.position = cachedTrans.position;

		m_buildingAnim.transform.parent = m_buildingParent.transform;
	}

	/// <summary>
	/// Headquarters get a build animation scaled 2 times.
	/// </summary>
	void SetHQBuildingAnimScale()
	{
		if (IsHQBuilding() && m_buildingAnim != null)
		{
			float scale = 2.0f;
			m_buildingAnim.transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	/// <summary>
	/// For a city tower at level 1 or below (assetID mod 1000, e.g. 14001 gives 1), turning the
	/// animation off plays the tower show animation on the foundation. Either way the research
	/// center's UV animation is paused while the build animation is on and resumed when it is off.
	/// </summary>
	public void SetBuildingAnimActive(bool isActive)
	{
		if (m_buildingAnim != null)
		{
			if (isActive)
			{
				SetHQBuildingAnimScale();
			}

			if (CityBuildingMgr.getInstance().IsCityTowerBuilding(m_assetID) == true)
			{
				int tmpNewLevel = 0;
				tmpNewLevel = m_assetID % 1000;
				if (tmpNewLevel <= 1 && isActive == false)
				{
					m_foundationControl.playCityTowerShowAnim();
				}
			}
			m_buildingAnim.SetActive(isActive);
		}

		if (m_buildingRes != null)
		{
			SetResearchCenterPause(isActive);
		}
	}

	/// <summary>
	/// Reconfigures the build animation's UV playback but jumps back to its current frame, so a
	/// material change does not restart it.
	/// </summary>
	public void SetBuildingAnimUVAnim()
	{
		MapBattleBoatUVAnim boatUVAnim = m_buildingAnim.transform.GetChild(0).GetChild(0).GetComponent<MapBattleBoatUVAnim>();
		int frame = boatUVAnim.m_uvAnim;
		boatUVAnim.SetPlayUVAnim(UVAnimConfig.Building_Anim, false, false);
		boatUVAnim.GotoFrame(frame);
	}

	/// <summary>
	/// The anim child gets the select, hover-select or plain material held by its BuildingAnim
	/// script. Festival headquarters branches write to m_buildingRes instead, and they are taken
	/// only when the Christmas hover material is assigned (the local named halloween).
	/// </summary>
	public void SetBuildingAnimMaterial(bool isSelected)
	{
		bool halloween = m_Christmas_buildingOrnamentSelectEffectHover != null;

		if (m_buildingAnim != null)
		{
			GameObject child = m_buildingAnim.transform.GetChild(0).gameObject;
			BuildingAnim animScript = m_buildingAnim.GetComponent<BuildingAnim>();
			if (isSelected == true)
			{
				if (IsBuildingHover())
				{
					if (IsHalloween() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentSelectEffectHover;
					}
					else if (IsThanksGiving() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentSelectEffectHover;
					}
					else if (IsChristmas() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentSelectEffectHover;
					}
					else
					{
						child.renderer.sharedMaterial = animScript.m_buildingSelectEffectHover;
					}
				}
				else
				{
					if (IsHalloween() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentSelectEffect;
					}
					else if (IsThanksGiving() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentSelectEffect;
					}
					else if (IsChristmas() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentSelectEffect;
					}
					else
					{
						child.renderer.sharedMaterial = animScript.m_buildingSelectEffect;
					}
				}
			}
			else
			{
				child.renderer.sharedMaterial = animScript.m_buildingNoZTest;
			}

			SetBuildingAnimUVAnim();
		}
	}

	/// <summary>
	/// Moves the screen elements tied to this building (progress bar, treasure timer, pop menu when
	/// it is the held building, pet progress bar) to its position; nothing happens without a main
	/// camera.
	/// </summary>
	public void UpdatePopMenuPos()
	{
		CityBuildingMgr cm = CityBuildingMgr.getInstance();

		if (Camera.main != null)
		{
			if (m_hasProgressBar)
			{
				cm.SetPopProgressBarPos(cachedTrans.position, m_dbID);
			}

			if(m_hasOnlineBoxProgressBar)
			{
				cm.SetTreasureCDTimePos(cachedTrans.position);
			}

			if (this == cm.m_buildingHold)
			{
				cm.SetPopMenuPos(cachedTrans.position);
			}

			if(cm.m_isPopPetBuildProgressBar == true)
			{
				cm.SetPetBuildingProgressBarPos(cachedTrans.position);
			}
		}
	}

	/// <summary>
	/// Same as UpdatePopMenuPos but never moves the pop menu; CheckMove calls it after each step.
	/// </summary>
	public void UpdateProgressBarPos()
	{
		CityBuildingMgr cm = CityBuildingMgr.getInstance();
		
		if (Camera.main != null)
		{
			if (m_hasProgressBar)
			{
				cm.SetPopProgressBarPos(cachedTrans.position, m_dbID);
			}

			if(m_hasOnlineBoxProgressBar)
			{
				cm.SetTreasureCDTimePos(cachedTrans.position);
			}
			
			if (cm.m_isPopPetBuildProgressBar == true)
			{
				cm.SetPetBuildingProgressBarPos(cachedTrans.position);
			}
		}
	}

	#region CityBuildingFunc
	public bool IsBuildingObstacle()
	{
		return IsBuildingObstacle(m_assetID);
	}

	public static bool IsBuildingObstacle(int assetID)
	{
		return false;
	}

	public bool IsBuildingRoad()
	{
		return IsBuildingRoad(m_assetID);
	}
	public static bool IsBuildingRoad(int assetID)
	{
		return false;
	}
	/// <summary>
	/// 用来设置城内可点击的建筑
	/// </summary>
	/// <returns><c>true</c> if this instance check has building click event the specified assetID; otherwise, <c>false</c>.</returns>
	public bool CheckHasBuildingClickEvent()
	{
		// The asset type is the asset ID divided by 1000, checked against a Lua constant.
		int assetType = m_assetID / 1000;

		return (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.SupportPoint"));
	}

	public bool IsBuildingHarbor()
	{
		int assetType = m_assetID / 1000;
		return (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.DefenceWall"));
	}

	/// <summary>
	/// Static form for callers that have only an asset ID.
	/// </summary>
	public static bool IsBuildingHarbor(int assetID)
	{
		int assetType = assetID / 1000;
		return (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.DefenceWall"));
	}
	/// <summary>
	/// 摆饰（亮点）
	/// </summary>
	/// <returns><c>true</c> if this instance is city ornament the specified assetID; otherwise, <c>false</c>.</returns>
	public bool IsCityOrnament()
	{
		// Ornament types are 2300 to 2399 inclusive, e.g. asset 2305012 gives type 2305, so true.
		int assetType = m_assetID / 1000;
		return (assetType >= 2300 && assetType <= 2399);
	}

	public bool IsHQBuilding()
	{
		int assetType = m_assetID / 1000;
		return (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters"));
	}

	/// <summary>
	/// True unless the asset is a city tower or has one of the listed asset types; the obstacle and
	/// road checks return false for every ID.
	/// </summary>
	public static bool HasbuildingBase(int assetID)
	{
		int assetType = assetID / 1000;

		return
			!IsBuildingObstacle(assetID) &&
			!CityBuildingMgr.getInstance().IsCityTowerBuilding(assetID) &&
			!IsBuildingRoad(assetID) &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory1") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory2") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory3") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory4") &&
		    assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.DefenceWall") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Plant1") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Plant2") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Plant3") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Ornament_Palis") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Ornament_Gerrard") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Ornament_Catarina") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Ornament_Matilda") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Ornament_Andrew") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Nest_Dog") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.ThanksGiving1") &&
			assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.ThanksGiving2");
	}

	/// <summary>
	/// Chooses the model's material for the current selection and hover state. Festival
	/// headquarters get the matching festival material, city towers take theirs from
	/// FoundationControl, and other buildings have only the slots that hold a known building
	/// material replaced. The base switches between its plain and hover material. Finally the
	/// ornament children, UV animations and build animation are refreshed to match.
	/// </summary>
	public void SetMaterial(bool isSelected = false)
	{
		bool halloween = m_Christmas_buildingOrnamentSelectEffectHover != null;

		if (m_buildingRes == null)
		{
			return;
		}

		if (IsBuildingRoad(m_assetID))
		{
			return;
		}

		int assetType = m_assetID / 1000;

		if (IsBuildingObstacle())
		{
			if (isSelected == true)
			{
				if (IsHalloween() && halloween && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentSelectEffect;
				}
				else if (IsThanksGiving() && halloween && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentSelectEffect;
				}
				else if (IsChristmas() && halloween && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentSelectEffect;
				}
				else
				{
					m_buildingRes.renderer.sharedMaterial = m_base_buildingSelectEffect;
				}
			}
			else
			{
				// The first unselected call remembers the model's own material so later calls can
				// put it back.
				if (m_oriTreeMaterial == null)
				{
					m_oriTreeMaterial = m_buildingRes.renderer.sharedMaterial;
				}
				m_buildingRes.renderer.sharedMaterial = m_oriTreeMaterial;
			}
		}
		else
		{
			if (m_buildingBase != null)
			{
				// Captured from the first instance that gets here and shared by every instance
				// after it.
				if (m_buildingBase_Mat == null)
				{
					m_buildingBase_Mat = m_buildingBase.renderer.sharedMaterial;
				}
				if (m_buildingBase_MatHover == null)
				{
					// Hover base uses a copy of the plain base material with this shader, built
					// once and shared.
					Shader shader = Shader.Find("Custom/Transparent/+69_city_tile_below");
					m_buildingBase_MatHover = new Material(m_buildingBase_Mat);
					m_buildingBase_MatHover.shader = shader;
				}

				SetBuildingBackground();
			}

			if (isSelected == true)
			{
				if (IsBuildingHover())
				{
					if (IsHalloween() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentSelectEffectHover;
					}
					else if (IsThanksGiving() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentSelectEffectHover;
					}
					else if (IsChristmas() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentSelectEffectHover;
					}
					else
					{
						ChangeBuildingMaterial(m_buildingRes.renderer, m_base_buildingSelectEffectHover);
					}

					if (m_buildingBase != null)
					{
						m_buildingBase.renderer.sharedMaterial = m_buildingBase_MatHover;

						SetBuildingBackground();
					}
				}
				else
				{
					if (CityBuildingMgr.getInstance().IsCityTowerBuilding(m_assetID) == true && m_foundationControl != null)
					{
						ChangeBuildingMaterial(m_foundationControl.GetBuildingRes().renderer , m_foundationControl.GetTargetMaterial(true));
					}
					else if (IsHalloween() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentSelectEffect;
					}
					else if (IsThanksGiving() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentSelectEffect;
					}
					else if (IsChristmas() && halloween && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentSelectEffect;
					}
					else
					{
						ChangeBuildingMaterial(m_buildingRes.renderer, m_base_buildingSelectEffect);
					}

					if (m_buildingBase != null)
					{
						m_buildingBase.renderer.sharedMaterial = m_buildingBase_Mat;

						SetBuildingBackground();
					}
				}

				// Every selection restarts the sparkle particles.
				PlaySelectFX();

			}
			else
			{

				if (CityBuildingMgr.getInstance().IsCityTowerBuilding(m_assetID) == true && m_foundationControl != null)
				{
					ChangeBuildingMaterial(m_foundationControl.GetBuildingRes().renderer , m_foundationControl.GetTargetMaterial(false));
				}
				else if (IsHalloween() && halloween && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentNoZTest;
				}
				else if (IsThanksGiving() && halloween && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentNoZTest;
				}
				else if (IsChristmas() && halloween && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentNoZTest;
				}
				else
				{
					ChangeBuildingMaterial(m_buildingRes.renderer, m_base_buildingNoZTest);
				}

				if (m_buildingBase != null)
				{
					m_buildingBase.renderer.sharedMaterial = m_buildingBase_Mat;

					SetBuildingBackground();
				}
			}

			// Remembers the material now on the model before the child and animation updates
			// below.
			m_myMaterial = m_buildingRes.renderer.sharedMaterial;
			SetBuildingOrnamentMaterial(isSelected);
			SetUVAnim();

			SetBuildingAnimMaterial(isSelected);
		}
	}

	/// <summary>
	/// Pushes the idle sparkle countdown back to 5 seconds and restarts the particle coroutine;
	/// stopping it by name first keeps two bursts from overlapping.
	/// </summary>
	public void PlaySelectFX()
	{
		fx_idle_time = FX_IDLE_THRESHOLD_TIME;
		if (m_selectFX == null)
		{
			return;
		}
		StopCoroutine("EmitParticles");
		StartCoroutine("EmitParticles");
	}

	public const float FX_IDLE_THRESHOLD_TIME = 5.0f;

	/// <summary>
	/// Prewarms the system 0.3 seconds so particles appear at once, loops for 1.5 seconds (the
	/// obstacle effect time), then stops.
	/// </summary>
	IEnumerator EmitParticles()
	{
		m_selectFX.loop = true;
		m_selectFX.Simulate(0.3f);
		m_selectFX.Play();
		yield return YieldHelper.GetWaitForSeconds(obstacleEffectMaxTime);
		m_selectFX.loop = false;
		m_selectFX.Stop();
	}

	/// <summary>
	/// A festival material set counts only while that festival's skin is active; the base set
	/// counts for every building.
	/// </summary>
	bool IsBuildingMaterial(Material mat)
	{
		if (mat == null)
		{
			return false;
		}

		if(IsHalloween())
		{
			if (mat == m_Halloween_buildingOrnamentNoZTest || mat == m_Halloween_buildingOrnamentSelectEffect || mat == m_Halloween_buildingOrnamentSelectEffectHover)
			{
				return true;
			}
		}

		if(IsThanksGiving())
		{
			if (mat == m_ThanksGiving_buildingOrnamentNoZTest || mat == m_ThanksGiving_buildingOrnamentSelectEffect || mat == m_ThanksGiving_buildingOrnamentSelectEffectHover)
			{
				return true;
			}
		}

		if(IsChristmas())
		{
			if(mat == m_Christmas_buildingOrnamentNoZTest || mat == m_Christmas_buildingOrnamentSelectEffect || mat == m_Christmas_buildingOrnamentSelectEffectHover)
			{
				return true;
			}
		}

		if (mat == m_base_buildingNoZTest || mat == m_base_buildingSelectEffect || mat == m_base_buildingSelectEffectHover)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only slots holding a recognised building material are replaced, so extra materials on the
	/// renderer stay as they are; the array is assigned back so the renderer takes the change.
	/// </summary>
	void ChangeBuildingMaterial(Renderer ren, Material targetMat)
	{
		if (ren == null || targetMat == null)
		{
			return;
		}

		Material[] materials = ren.sharedMaterials;
		int matLen = materials.Length;

		for (int i = 0; i < matLen; i++)
		{
			Material mat = materials[i];
			bool isMatch = IsBuildingMaterial(mat);
			if (!isMatch)
			{
				continue;
			}

			materials[i] = targetMat;
		}

		ren.sharedMaterials = materials;
	}

	/// <summary>
	/// For the listed building types only child 0 gets the ornament material. When unselected, a
	/// festive headquarters also gets its main festival material, and child 0 gets the base
	/// ornament material in every case.
	/// </summary>
	public void SetBuildingOrnamentMaterial(bool isSelected)
	{
		int assetType = m_assetID / 1000;
		if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.ResearchCenter")
			|| assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Fishery")
			|| assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Gymnos")
			|| assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Embassy")
			|| assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.EventCenter")
			|| assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Rader")
			|| assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.DockWorkshop")
			)
		{
			int numOfChildren = 1;

			for (int i = 0; i < numOfChildren; i++)
			{
				GameObject child = m_buildingRes.transform.GetChild(i).gameObject;
				if (isSelected == true)
				{
					if (IsBuildingHover())
					{
						if (IsHalloween() && IsHQBuilding())
						{
							m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentSelectEffectHover;
						}
						else if (IsThanksGiving() && IsHQBuilding())
						{
							m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentSelectEffectHover;
						}
						else if (IsChristmas() && IsHQBuilding())
						{
							m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentSelectEffectHover;
						}
						else
						{
							child.renderer.sharedMaterial = m_base_buildingOrnamentSelectEffectHover;
						}
					}
					else
					{
						if (IsHalloween() && IsHQBuilding())
						{
							m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentSelectEffect;
						}
						else if (IsThanksGiving() && IsHQBuilding())
						{
							m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentSelectEffect;
						}
						else if (IsChristmas() && IsHQBuilding())
						{
							m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentSelectEffect;
						}
						else
						{
							child.renderer.sharedMaterial = m_base_buildingOrnamentSelectEffect;
						}
					}
				}
				else
				{
					if (IsHalloween() && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentNoZTest;
					}
					else if (IsThanksGiving() && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentNoZTest;
					}
					else if (IsChristmas() && IsHQBuilding())
					{
						m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentNoZTest;
					}
					child.renderer.sharedMaterial = m_base_buildingOrnamentNoZTest;
				}
			}
		}
	}

	/// <summary>
	/// Sets up the UV animation for the building type, keeping the current frame where the code
	/// reads it back. Some types copy the pause state in m_isPauseAnim, and Radar and Research
	/// Center hide their animated child while the build animation is active.
	/// </summary>
	public void SetUVAnim()
	{
		int assetType = m_assetID / 1000;
		if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Rader"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.gameObject.SetActive(!m_buildingAnim.activeSelf);
				boat.RefreshMaterial(null);
				int frame = boat.m_uvAnim;
				boat.SetPlayUVAnim(UVAnimConfig.Building_Rader, true, false);
				boat.GotoFrame(frame);
				boat.SetPausePlay(m_isPauseAnim);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Refinery"))
		{
			MapBattleBoatUVAnim boat = m_buildingRes.GetComponent<MapBattleBoatUVAnim>();
			boat.RefreshMaterial(null);
			int frame = boat.m_uvAnim;
			boat.SetPlayUVAnim(UVAnimConfig.Building_Refinery, false, false);
			boat.GotoFrame(frame);
			boat.SetPausePlay(m_isPauseAnim);
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Fishery"))
		{
			// Each active child gets the farm UV animation; a child still on frame 0 starts on a
			// random frame inside its range so neighbouring farms do not play in step.
			for (int i = 0, len = 1; i < len; i++)
			{
				Transform child = m_buildingRes.transform.GetChild(i);
				if (child != null)
				{
					GameObject childObj = child.gameObject;
					if (childObj.activeSelf)
					{
						MapBattleBoatUVAnim boat = childObj.GetComponent<MapBattleBoatUVAnim>();
						boat.RefreshMaterial(null);
						boat.SetPlayUVAnim(UVAnimConfig.Building_FarmPig, false, false);

						int randomFrame = UnityEngine.Random.Range(boat.m_uvAnimStart, boat.m_uvAnimEnd);
						int frame = boat.m_uvAnim;
						if (frame != 0)
						{
							boat.GotoFrame(frame);
						}
						else
						{
							boat.GotoFrame(randomFrame);
						}
					}
				}
			}

			// During the farm drop tutorial in the player's own city the animated children stay
			// hidden until EndPlayFarmPigScaleAnim shows them.
			if (CityBuildingMgr.getInstance().m_is_creating_my_city && CityBuildingMgr.getInstance().m_isInFarmPigTriggerTutorial)
			{
				SetChildUVAnimVisible(false);
			}
			else
			{
				SetChildUVAnimVisible(true);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory1"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.RefreshMaterial(null);
				boat.SetPlayUVAnim(UVAnimConfig.Building_Factory1, false, false);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory2"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.RefreshMaterial(null);
				boat.SetPlayUVAnim(UVAnimConfig.Building_Factory2, false, false);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.EquipmentCenter"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.RefreshMaterial(null);
				boat.SetPlayUVAnim(UVAnimConfig.Building_EquipmentCenter, false, false);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Embassy"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.RefreshMaterial(null);
				boat.SetPlayUVAnim(UVAnimConfig.Building_Embassy1, false, false);
			}

			child = m_buildingRes.transform.GetChild(1);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.RefreshMaterial(null);
				boat.SetPlayUVAnim(UVAnimConfig.Building_Embassy2, false, false);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Steelworks"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.SetPlayUVAnim(UVAnimConfig.Building_Steelworks, false, false);
				boat.SetPausePlay(m_isPauseAnim);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Gymnos"))
		{
			// Even children play the first flag animation and odd children the second.
			int childCount = m_buildingRes.transform.childCount;
			for (int i = 0; i < childCount; i += 2)
			{
				Transform child = m_buildingRes.transform.GetChild(i);
				if (child != null)
				{
					MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
					if (boat != null)
					{
						boat.RefreshMaterial(null);
						boat.SetPlayUVAnim(UVAnimConfig.Building_AcademyFlag1, false, false);
					}
				}
			}
			for (int i = 1; i < childCount; i += 2)
			{
				Transform child = m_buildingRes.transform.GetChild(i);
				if (child != null)
				{
					MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
					if (boat != null)
					{
						boat.RefreshMaterial(null);
						boat.SetPlayUVAnim(UVAnimConfig.Building_AcademyFlag2, false, false);
					}
				}
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.RepairFactory"))
		{
			MapBattleBoatUVAnim boat = m_buildingRes.GetComponent<MapBattleBoatUVAnim>();
			boat.RefreshMaterial(null);
			boat.SetPlayUVAnim(UVAnimConfig.Building_RepairFactory, true, false);
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.DockWorkshop"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.RefreshMaterial(null);
				boat.SetPlayUVAnim(UVAnimConfig.Building_DockWorkshop, false, false);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.ResearchCenter"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			if (child != null)
			{
				MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
				boat.RefreshMaterial(null);
				int frame = boat.m_uvAnim;
				boat.gameObject.SetActive(!m_buildingAnim.activeSelf);
				boat.SetPlayUVAnim(UVAnimConfig.Building_ResearchCenter, true, false);
				boat.SetPausePlay(m_isPauseAnim);
			}
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Nest_Dog"))
		{
			// The dog is taken from the pool once and faced at 0 or 270 degrees at random; later
			// calls only put it back in place.
			if (m_cityDog == null)
			{
				m_cityDog = PoolManager.Spawn("CityDog");
				m_cityDog.transform.parent = this.transform;
				int rotateRand = Random.Range(0, 2) * 270;
				m_cityDog.transform.localRotation = Quaternion.Euler(0, rotateRand, 0);
			}
			m_cityDog.transform.localPosition = new Vector3(-0.0632f, 0.068f, 0.0614f);
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters"))
		{
			// Headquarters of a building in an enemy relation are left unchanged.
			if (m_ZVZRelation == InvokeLua.Instance.GetLuaConst("SA_ZVZRelation.EnemyServer"))
				return;
			MapBattleBoatUVAnim headQuarter = m_buildingRes.gameObject.GetComponent<MapBattleBoatUVAnim>();


			// Festival skins replace the model with m_buildingRes_SkinNoZoom and give it the
			// festival material; without one, that model is hidden.
			if (IsHalloween() || IsThanksGiving() || IsChristmas())
			{
				m_buildingRes.SetActive(false);
				m_buildingRes = m_buildingRes_SkinNoZoom;

				if (IsHalloween() && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentNoZTest;
				}
				else if (IsThanksGiving() && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentNoZTest;
				}
				else if (IsChristmas() && IsHQBuilding())
				{
					m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentNoZTest;
				}
				m_buildingRes.SetActive(true);
			}
			else
			{
				m_buildingRes_SkinNoZoom.SetActive(false);
			}

			// When the current model has no UV animation component, the stage model is selected
			// first so the setup below has one to work on.
			if (headQuarter == null && !IsHalloween() && !IsThanksGiving() && !IsChristmas())
			{
				// Stage is level / 5, with one level taken off while upgrading, clamped to the
				// headquarters UV range. Example: level 12 upgrading gives 11 and stage 2.
				int level = m_assetID % 1000;
				if (m_state == InvokeLua.Instance.GetLuaConst("SA_BuildingUpgradeMenuType.Upgrading"))
				{
					level -= 1;
				}

				int stage = level / 5;
				stage = Mathf.Clamp(stage, UVAnimConfig.Building_Headquarters.UVstart, UVAnimConfig.Building_Headquarters.UVend);

				m_buildingRes = m_buildingResList[stage];
				headQuarter = m_buildingRes.gameObject.GetComponent<MapBattleBoatUVAnim>();
			}

			if (headQuarter != null && !IsHalloween() && !IsThanksGiving() && !IsChristmas())
			{
				headQuarter.RefreshMaterial(null);
				headQuarter.SetPlayUVAnim(UVAnimConfig.Building_Headquarters, false, false);

				int level = m_assetID % 1000;
				if (m_state == InvokeLua.Instance.GetLuaConst("SA_BuildingUpgradeMenuType.Upgrading"))
				{
					level -= 1;
				}

				int stage = level / 5;
				stage = Mathf.Clamp(stage, UVAnimConfig.Building_Headquarters.UVstart, UVAnimConfig.Building_Headquarters.UVend);

				// Shows only the stage model and makes it m_buildingRes. With a skin, its
				// materials become the first slot plus m_FestivalMats[skin - 1]; without one, a
				// second slot is dropped. Bad slot counts or skin indexes are logged and change
				// nothing.
				for (int i = 0; i < m_buildingResList.Count; i++)
				{
					bool active = i == stage;
					m_buildingResList[i].SetActive(active);
					if (i == stage)
					{
						m_buildingRes = m_buildingResList[i];

						headQuarter = m_buildingRes.gameObject.GetComponent<MapBattleBoatUVAnim>();

						Material[] mms = headQuarter.renderer.sharedMaterials;
						if (m_skinIndex > 0)
						{
							if (m_skinIndex <= m_FestivalMats.Length)
							{
								if (mms.Length <= MAX_SKIN_MATERIAL_NUM)
								{
									Material[] newmats = new Material[2];
									newmats[0] = headQuarter.renderer.sharedMaterials[0];
									newmats[1] = m_FestivalMats[m_skinIndex - 1];
									headQuarter.renderer.sharedMaterials = newmats;
								}
								else
								{
									Debug.LogError("mistake headquater mat length: " + mms.Length);
								}
							}
							else
							{
								Debug.LogError("mistake festival index: " + m_skinIndex);
							}
						}
						else
						{
							if (mms.Length == 1)
							{
							}
							else if (mms.Length == 2)
							{
								Material[] newmats = new Material[1];
								newmats[0] = mms[0] as Material;
								headQuarter.renderer.sharedMaterials = newmats;
							}
							else
							{
								Debug.LogError("mistake headquater mat length: " + mms.Length);
							}
						}
					}
				}

				// Shows the stage frame and holds it paused.
				headQuarter.SetAnimByIndex(stage);
				headQuarter.SetPausePlay(true);
			}
		}
	}

	public void UpdateHQAppearance()
	{
		SetUVAnim();
	}

	/// <summary>
	/// Pausing hides the research center's animated child, pauses it and records the pause;
	/// resuming shows it again and restarts its looping UV animation.
	/// </summary>
	public void SetResearchCenterPause(bool pause)
	{
		int assetType = m_assetID / 1000;
		if (assetType != InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.ResearchCenter"))
		{
			return;
		}

		Transform child = m_buildingRes.transform.GetChild(0);
		MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
		if (pause)
		{
			boat.gameObject.SetActive(false);
			boat.SetPausePlay(pause);
			m_isPauseAnim = pause;
		}
		else
		{
			boat.RefreshMaterial(null);
			int frame = boat.m_uvAnim;
			boat.gameObject.SetActive(true);
			boat.SetPlayUVAnim(UVAnimConfig.Building_ResearchCenter, true, false);
		}
	}

	/// <summary>
	/// Pauses or resumes the UV animation for the types that have one and records the state so
	/// SetUVAnim can reapply it; the research center is left to SetResearchCenterPause.
	/// </summary>
	public void SetPauseAnim(bool pause)
	{
		int assetType = m_assetID / 1000;
		if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Rader"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
			boat.gameObject.SetActive(!m_buildingAnim.activeSelf);
			boat.SetPausePlay(pause);
			m_isPauseAnim = pause;
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.ResearchCenter"))
		{
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Refinery"))
		{
			MapBattleBoatUVAnim boat = m_buildingRes.GetComponent<MapBattleBoatUVAnim>();
			boat.SetPausePlay(pause);
			m_isPauseAnim = pause;
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory1"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
			boat.SetPausePlay(pause);
			m_isPauseAnim = pause;
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Factory2"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
			boat.SetPausePlay(pause);
			m_isPauseAnim = pause;
		}
		else if (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Steelworks"))
		{
			Transform child = m_buildingRes.transform.GetChild(0);
			MapBattleBoatUVAnim boat = child.gameObject.GetComponent<MapBattleBoatUVAnim>();
			boat.SetPausePlay(pause);
			m_isPauseAnim = pause;
		}
	}

	/// <summary>
	/// Turns the renderer of every direct child of the model on or off; the objects stay active.
	/// </summary>
	public void SetChildUVAnimVisible(bool bVisible)
	{
		for (int i = 0, len = m_buildingRes.transform.childCount; i < len; i++)
		{
			Transform child = m_buildingRes.transform.GetChild(i);
			if (child != null)
			{
				GameObject childObj = child.gameObject;
				childObj.renderer.enabled = bVisible;
			}
		}
	}

	/// <summary>
	/// Ornaments are hidden while their tile coordinates are -1 and shown once they have a cell.
	/// </summary>
	public void SetBuildingRecycle()
	{
		if (IsCityOrnament())
		{
			gameObject.SetActive(m_tileX != -1 && m_tileY != -1);
		}
	}

	/// <summary>
	/// Flow: StartOnlineBox moves none to appear; appear plays the falling box and moves to in_air;
	/// OnOnlineBoxAirAnimationEnd sets onland; onland hides the falling box, shows the box, asks
	/// Lua to show the reward and goes back to none.
	/// </summary>
	public void UpdateOnlineBoxAir()
	{
		switch(m_onlineBoxState)
		{
			case OnlineBoxState.state_none:
				{

				}
				break;

			case OnlineBoxState.state_appear:
				{
					SetOnlineBoxAirAppear();
					m_onlineBoxState = OnlineBoxState.state_in_air;
				}
				break;

			case OnlineBoxState.state_in_air:
				{
				}
				break;

			case OnlineBoxState.state_onland:
				{
					SetOnlineBoxAnimPlay(false);
					SetOnlineBoxAirVisible(false);
					SetOnlineBoxVisible(true);
					m_onlineBoxState = OnlineBoxState.state_none;

					LuaMessageMgr.SendMessage("PopOnlineReward", string.Empty);
				}
				break;

			case OnlineBoxState.state_idle:
				{

				}
				break;
		}
	}

	public bool IsOnlineBoxAnimPlay()
	{
		return m_isOnlineBoxAnimPlay;
	}

	public void SetOnlineBoxAnimPlay(bool isPlay)
	{
		m_isOnlineBoxAnimPlay = isPlay;
	}

	/// <summary>
	/// Starts only when idle, so a box already falling is not restarted.
	/// </summary>
	public void StartOnlineBox()
	{
		if (m_onlineBoxState == OnlineBoxState.state_none)
		{
			m_onlineBoxState = OnlineBoxState.state_appear;
		}
	}

	/// <summary>
	/// Hides the box and resets the drop at any point.
	/// </summary>
	public void EndOnlineBox()
	{
		SetOnlineBoxAirVisible(false);
		SetOnlineBoxVisible(false);
		SetOnlineBoxAnimPlay(false);
		m_onlineBoxState = OnlineBoxState.state_none;
	}

	public bool IsOnlineRewards()
	{
		int assetType = m_assetID / 1000;
		return (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.OnlineRewards"));
	}

	public void SetOnlineBoxVisible(bool bVisible)
	{
	}

	/// <summary>
	/// Shows or hides the falling box child; only reward buildings have one.
	/// </summary>
	public void SetOnlineBoxAirVisible(bool bVisible)
	{
		if (IsOnlineRewards())
		{
			Transform airTrans = m_buildingParent.transform.FindChild("onlineRewardsBox_air");
			if (airTrans != null)
			{
				airTrans.gameObject.SetActive(bVisible);
			}
		}
	}

	/// <summary>
	/// Shows the falling box, plays its animator clip and marks the animation as playing.
	/// </summary>
	public void SetOnlineBoxAirAppear()
	{
		if (IsOnlineRewards())
		{
			Transform airTrans = m_buildingParent.transform.FindChild("onlineRewardsBox_air");
			if (airTrans != null)
			{
				
				SetOnlineBoxAirVisible(true);
				Animator animator = airTrans.GetComponent<Animator>();
				animator.Play("onlineRewardsBox_air");
				SetOnlineBoxAnimPlay(true);
			}
		}
	}

	/// <summary>
	/// Lets the next UpdateOnlineBoxAir land the box.
	/// </summary>
	public void OnOnlineBoxAirAnimationEnd()
	{
		m_onlineBoxState = OnlineBoxState.state_onland;
	}

	public bool IsBuildingFarm()
	{
		int assetType = m_assetID / 1000;
		return (assetType == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Fishery"));
	}

	/// <summary>
	/// When the countdown ends there is a 6 in 10 chance (values 0 to 5 of 0 to 9) of waiting 2
	/// more seconds; otherwise the sparkles play and the countdown goes back to 5 seconds.
	/// </summary>
	private void UpdatePlayFX()
	{
		if (m_selectFX == null)
		{
			return;
		}

		fx_idle_time -= Time.deltaTime;

		if (fx_idle_time < 0f)
		{
			int value = Random.Range(0, 10);

			if (value < 6)
			{
				fx_idle_time = 2f;
				return;
			}

			PlaySelectFX();
		}
	}

	/// <summary>
	/// While the drop animation runs, this polls it each frame and tidies up once it has stopped.
	/// </summary>
	public void UpdateFarmPigAnim()
	{
		if (!IsBuildingFarm())
		{
			return;
		}

		switch(m_farmPigState)
		{
			case FarmPigState.state_none:
			{

			}
			break;

			case FarmPigState.state_scale:
			{
				if (IsFarmPigScaleAnimPlaying() == false)
				{
					EndPlayFarmPigScaleAnim();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Shows and plays the farm drop animation and enters the state that UpdateFarmPigAnim polls.
	/// </summary>
	public void StartPlayFarmPigScaleAnim()
	{
		if (!IsBuildingFarm())
		{
			return;
		}
		
		GameObject farmPigDropAnimObj = m_buildingParent.transform.FindChild("Farm_PigDropAnim").gameObject;
		if (farmPigDropAnimObj != null)
		{
			farmPigDropAnimObj.SetActive(true);
			Animation anim = farmPigDropAnimObj.GetComponent<Animation>();
			anim.Play("Farm_PigDropAnim");
			m_farmPigState = FarmPigState.state_scale;
		}
	}

	/// <summary>
	/// Shows the animated children again and hides the drop animation object.
	/// </summary>
	public void EndPlayFarmPigScaleAnim()
	{
		if (!IsBuildingFarm())
		{
			return;
		}

		SetChildUVAnimVisible(true);

		Transform farmPigDropAnim = m_buildingParent.transform.FindChild("Farm_PigDropAnim");
		farmPigDropAnim.gameObject.SetActive(false);

		m_farmPigState = FarmPigState.state_none;
	}

	/// <summary>
	/// False for non-farm buildings and when the drop animation child is missing.
	/// </summary>
	public bool IsFarmPigScaleAnimPlaying()
	{
		if (!IsBuildingFarm())
		{
			return false;
		}
		
		Transform farmPigDropAnim = m_buildingParent.transform.FindChild("Farm_PigDropAnim");
		if (farmPigDropAnim != null)
		{
			Animation anim = farmPigDropAnim.GetComponent<Animation>();
			return anim.isPlaying;
		}
		return false;
	}

	#endregion  

	/// <summary>
	/// Headquarters look for a transfer view at a given level: same stage pick (level / 5,
	/// clamped), festival model swap and material slot handling as the headquarters branch of
	/// SetUVAnim, but starting from the first variant and with no upgrade adjustment.
	/// </summary>
	public void SetHeadquarterShowInTransfer(int level)
	{
		m_buildingRes = m_buildingResList[0];
		MapBattleBoatUVAnim headQuarter = m_buildingRes.gameObject.GetComponent<MapBattleBoatUVAnim>();

		if (IsHalloween() || IsThanksGiving() || IsChristmas())
		{
			m_buildingRes.SetActive(false);
			m_buildingRes = m_buildingRes_SkinNoZoom;
			if (IsHalloween() && IsHQBuilding())
			{
				m_buildingRes.renderer.sharedMaterial = m_Halloween_buildingOrnamentNoZTest;
			}
			else if (IsThanksGiving() && IsHQBuilding())
			{
				m_buildingRes.renderer.sharedMaterial = m_ThanksGiving_buildingOrnamentNoZTest;
			}
			else if (IsChristmas() && IsHQBuilding())
			{
				m_buildingRes.renderer.sharedMaterial = m_Christmas_buildingOrnamentNoZTest;
			}
			m_buildingRes.SetActive(true);
		}
		else
		{
			m_buildingRes_SkinNoZoom.SetActive(false);
		}

		if (headQuarter != null && !IsHalloween() && !IsThanksGiving() && !IsChristmas())
		{
			headQuarter.RefreshMaterial(null);
			headQuarter.SetPlayUVAnim(UVAnimConfig.Building_Headquarters, false, false);

			int stage = level / 5;
			stage = Mathf.Clamp(stage, UVAnimConfig.Building_Headquarters.UVstart, UVAnimConfig.Building_Headquarters.UVend);

			for (int i = 0; i < m_buildingResList.Count; i++)
			{
				bool active = i == stage;
				m_buildingResList[i].SetActive(active);
				if (i == stage)
				{
					m_buildingRes = m_buildingResList[i];

					headQuarter = m_buildingRes.gameObject.GetComponent<MapBattleBoatUVAnim>();

					Material[] mms = headQuarter.renderer.sharedMaterials;
					if (m_skinIndex > 0)
					{
						if (m_skinIndex <= m_FestivalMats.Length)
						{
							if (mms.Length <= MAX_SKIN_MATERIAL_NUM)
							{
								Material[] newmats = new Material[2];
								newmats[0] = headQuarter.renderer.sharedMaterials[0];
								newmats[1] = m_FestivalMats[m_skinIndex - 1];
								headQuarter.renderer.sharedMaterials = newmats;
							}
							else
							{
								Debug.LogError("mistake headquater mat length: " + mms.Length);
							}
						}
						else
						{
							Debug.LogError("mistake festival index: " + m_skinIndex);
						}
					}
					else
					{
						if (mms.Length == 1)
						{
						}
						else if (mms.Length == 2)
						{
							Material[] newmats = new Material[1];
							newmats[0] = mms[0] as Material;
							headQuarter.renderer.sharedMaterials = newmats;
						}
						else
						{
							Debug.LogError("mistake headquater mat length: " + mms.Length);
						}
					}
				}
			}

			headQuarter.SetAnimByIndex(stage);
			headQuarter.SetPausePlay(true);
		}
	}

	//==================================

	public const int PET_STATE_INIT_POS = 0;
	public const int PET_STATE_IDLE = 1;
	public const int PET_STATE_MOVE = 2;

	int m_petState = PET_STATE_IDLE;
	
	public const float PET_IDLE_TIME_MIN = 3.0f;
	public const float PET_IDLE_TIME_MAX = 5.0f;
	public const float PET_IDLE_ANIM_INTERVAL_TIME = 2.0f;
	float m_idleTime;
	float m_idleAnimIntervalTime;

	public const float PET_MOVE_SPEED = 0.2f;
	Vector2 m_destPoint;
	/// <summary>
	/// Distance to move this frame: 0.2 units per second times the frame time, e.g. about 0.0033 at
	/// 60 frames per second.
	/// </summary>
	public float Pet_GetSpeed()
	{
		return PET_MOVE_SPEED * Time.deltaTime / 1;
	}

	/// <summary>
	/// An empty name asks whether any clip is playing; otherwise only the named clip is checked.
	/// </summary>
	public bool Pet_IsAnimPlay(string name = "")
	{		
		Animation anim = m_buildingRes.GetComponent<Animation>();
		if (name == string.Empty) {
			return anim.isPlaying;
		} else {
			return anim.IsPlaying(name);
		}
	}

	/// <summary>
	/// The move clip loops; the idle states set the wrap mode to play once after Play is called and
	/// restart the 2 second idle interval.
	/// </summary>
	public void Pet_SetAnim(int state)
	{		
		Animation anim = m_buildingRes.GetComponent<Animation>();
		anim.wrapMode = WrapMode.Loop;
		switch (state) {
		case	PET_STATE_INIT_POS:
			anim.Play("idle");
			anim.wrapMode = WrapMode.Once;
			m_idleAnimIntervalTime = PET_IDLE_ANIM_INTERVAL_TIME;
			break;
		case	PET_STATE_IDLE:
			anim.Play("idle");
			anim.wrapMode = WrapMode.Once;
			m_idleAnimIntervalTime = PET_IDLE_ANIM_INTERVAL_TIME;
			break;
		case	PET_STATE_MOVE:
			anim.Play("move");
			break;
		}
	}

	void OnDestroy()
	{

	}

	/// <summary>
	/// Plays the landing smoke at the centre of the footprint bounds and at the building's height,
	/// destroyed after one second.
	/// </summary>
	public void PlayStopMoveParticle()
	{
		GameObject tempObj = TerrainManager.getInstance().GetMapParticlePrefabByName("luodi_smoker_00");
		GameObject obj = Instantiate(tempObj) as GameObject;
		obj.transform.position = new Vector3((m_posRX + m_posLX) / 2, transform.position.y, (m_posTY + m_posDY) / 2);
		Destroy(obj, 1.0f);		
	}
}
