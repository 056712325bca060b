/*
 * Keeps the world minimap's point icons in step with map data. Points arrive from Lua through
 * mapDataInfo and tmpMapInfo and are stored per tile in mapInfo, and each shown entry is backed by
 * a pooled GameObject registered under a generated name in pointsDict and pointsCom.
 * MoveOceanBuffer watches the camera; once the camera has drifted far enough from the stored
 * center of its LOD layer, RefreshOceanObj asks Lua for a new view. UpdateOceanPointsEnd then
 * prunes distant tiles and merges the staged points in, spawning or updating a few icons per
 * frame, while Update fades a shared list of icon materials and static tables map Lua types,
 * owners and resources to prefabs, thresholds, UV indexes and colors.
 */
using XLuaStruct;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Object = UnityEngine.Object;
using UnityEngine.UI;

/// <summary>
/// Every static table below is filled from InvokeLua constants when the type is first used, so the
/// Lua constant table must be loaded by then; two point types sharing one constant value would make
/// a collection initializer throw on the duplicate key.
/// </summary>
public class MiniMapMgr : Singleton<MiniMapMgr>
{
	/// <summary>
	/// Owner slots 0 to 6 index resStateMaterials, realMiniMapMemberMaterials and onwerColor;
	/// GetIconUVIndexByOwner maps Lua owner constants onto them and folds unoccupied and neutral
	/// into slot 0.
	/// </summary>
	public static int PointOwnerUnoccupiedOrNeutral = 0;
	public static int PointOwnerMine = 1;
	public static int PointOwnerFriendly = 2;
    public static int PointOwnerEnemy = 3;
	public static int PointOwnerUnoccupiedLock = 4;
	public static int PointOwnerFriendlyBySetting = 5;
	public static int PointOwnerEnemyBySetting = 6;
	/// <summary>
	/// LOD (flod) thresholds from highest to lowest: they bound the layers in InitLayerList and the
	/// tile radius in GetSizeViewTileByFlod; 176 is where icon materials start visible in
	/// AddAlphaMaterial and the top of the icon scale range.
	/// </summary>
	public const float k_ShowMiniMapBaseLodRreUpdate = 180f;
	public const float k_ShowMiniMapBaseLodMin = 176f;	
	public const float k_ShowMiniMapBaseLodMinLevel2 = 170f;
	public const float k_ShowMiniMapBaseLodMinLevel3 = 160f;
	public const float k_ShowMiniMapBaseLodMinLevel4 = 105f;
	public const float k_ShowMiniMapBaseLodMinLevel5 = 10f;
    /// <summary>
    /// One center per LOD layer index 0..2, the snapped grid center at which that layer last
    /// requested a view; centerPointShow keeps the unsnapped tile point of the last reload.
    /// </summary>
    public Vector2[] centerPointData;
	public Vector2 centerPointShow = new Vector2();
	/// <summary>
	/// False until the first MoveOceanBuffer call, which then forces one refresh even without
	/// camera drift.
	/// </summary>
	public bool isInitDone = false;
	public MiniMapMgr()
	{
		InitOnRestart();
	}

	/// <summary>
	/// Staging slot read by OnOceanMiniMapPointAdded and OnOceanMiniMapPointChanged; it must be set
	/// before either is called.
	/// </summary>
	public MiniMapIconData mapDataInfo;
	/// <summary>
	/// Staged points keyed by tileKey and then position, merged into mapInfo and cleared by
	/// UpdateOceanPointsEnd.
	/// </summary>
	public Dictionary<int, Dictionary<int,MiniMapIconData>> tmpMapInfo;
	/// <summary>
	/// Live points keyed by tileKey, then by packed position; an entry's gameObjectName, when set,
	/// is its icon's key in pointsDict and pointsCom.
	/// </summary>
	public Dictionary<int, Dictionary<int,MiniMapIconData>> mapInfo;
	/// <summary>
	/// Both dictionaries are keyed by the name generated in SetOceanPointByInfo, and DestroyPoint
	/// removes an icon from both.
	/// </summary>
	public Dictionary<string,GameObject> pointsDict;
	public Dictionary<string, MiniMapBaseIcon> pointsCom;
	public Vector2 myCPos;
	/// <summary>
	/// Pooled icon reused for the player's own city; DestroyPoint clears it when its position is
	/// despawned.
	/// </summary>
	public GameObject m_myCity = null;
	public int m_myCityPos = 0;
	/// <summary>
	/// Raised by RefreshOceanObj and lowered at the end of UpdateOceanPointsEnd.
	/// </summary>
	public int isLoadOceanTile = 0;
	private int m_viewTileKey = 0;

	/// <summary>
	/// Suffix counter that keeps generated icon names unique even when the same position is spawned
	/// again.
	/// </summary>
	private int gameObjectNextIndex = 0;

	private GameObject m_pointRootAll;
	private GameObject m_pointRoot;
	private GameObject m_pointRootAlwaysShow;
	public GameObject pointRootAll
	{
		get
		{
			return ContainerMgr.Instance.MiniMapResRoot;
		}
	}
	/// <summary>
	/// Created inactive under the shared minimap root, so regular icons stay hidden until ShowIcon
	/// activates it; SetIconAlpha deactivates it again once a fade-out drops below 0.01.
	/// </summary>
	public GameObject pointRoot
	{
		get
		{
			if (m_pointRoot == null)
			{
				m_pointRoot = new GameObject("pointRootNeedHide");

				m_pointRoot.transform.parent = pointRootAll.transform;
				m_pointRoot.SetActive(false);
			}
			return m_pointRoot;
		}
	}
	/// <summary>
	/// Stays active, so the real-map, ally and top-icon parents below it are unaffected when
	/// pointRoot is hidden.
	/// </summary>
	public GameObject pointRootAlwaysShow
	{
		get
		{
			if (m_pointRootAlwaysShow == null)
			{
				m_pointRootAlwaysShow = new GameObject("pointRootAlwaysShow");
				m_pointRootAlwaysShow.transform.parent = pointRootAll.transform;
			}
			return m_pointRootAlwaysShow;
		}
	}

	public GameObject m_realMapCityParent;
	/// <summary>
	/// Lazily created under pointRootAlwaysShow; SetActiveOnEnterMap shows it only on the player's
	/// own map, like the ally mark and mask parents below.
	/// </summary>
	public GameObject realMapCityParent
	{
		get
		{
			if (m_realMapCityParent == null)
			{
				GameObject parent = new GameObject("RealMapCity");
				parent.transform.parent = pointRootAlwaysShow.transform;
				m_realMapCityParent = parent;
			}
			return m_realMapCityParent;
		}
	}

	public GameObject m_realMapAllyMarkParent;
	public GameObject realMapAllyMarkParent
	{
		get
		{
			if (m_realMapAllyMarkParent == null)
			{
				GameObject parent = new GameObject("RealMapAllyMark");
				parent.transform.parent = pointRootAlwaysShow.transform;
				m_realMapAllyMarkParent = parent;
			}
			return m_realMapAllyMarkParent;
		}
	}

	public GameObject m_mapAllyMaskParent;
	public GameObject mapAllyMaskParent
	{
		get
		{
			if (m_mapAllyMaskParent == null)
			{
				GameObject parent = new GameObject("MapAllyMask");
				parent.transform.parent = pointRootAlwaysShow.transform;
				m_mapAllyMaskParent = parent;
			}
			return m_mapAllyMaskParent;
		}
	}
	
    public bool needRefreshTerrain = false;
    public bool isTouchSwitchLayer = false;
	public bool isTouchBtnTranslate = false;
	public bool isTouchArrowButton = false;
	public UIMapAllyMarkDescriptionPop BtnTranslateCom = null;

	public GameObject m_miniMapIconTroopParent;
	/// <summary>
	/// Troop icons sit under pointRoot, so they hide and show together with the regular icons.
	/// </summary>
	public GameObject miniMapIconTroopParent
	{
		get
		{
			if (m_miniMapIconTroopParent == null)
			{
				GameObject dic = new GameObject("Troop");
				dic.transform.parent = pointRoot.transform;
				m_miniMapIconTroopParent = dic;
			}
			return m_miniMapIconTroopParent;
		}
	}

	private Material[] m_resStateMaterials;
	/// <summary>
	/// Four slots indexed by owner slot and loaded from BundleManager on first access; slot 0 stays
	/// null and ResetAlphaMaterials skips it.
	/// </summary>
	public Material[] resStateMaterials
	{
		get
		{
			if(m_resStateMaterials == null)
			{
				m_resStateMaterials = new Material[4];
				m_resStateMaterials[PointOwnerMine] = BundleManager.Instance.GetObject("MapResGatherIcon") as Material;
				m_resStateMaterials[PointOwnerFriendly] = BundleManager.Instance.GetObject("MapResGatherIconFriend") as Material;
				m_resStateMaterials[PointOwnerEnemy] = BundleManager.Instance.GetObject("MapResGatherIconEnemy") as Material;
			}
			return m_resStateMaterials;
		}
	}

	private Material[] m_swirlMaterials;
	public Material[] swirlMaterials
	{
		get
		{
			if(m_swirlMaterials == null)
			{
				m_swirlMaterials = new Material[2];
				m_swirlMaterials[0] = BundleManager.Instance.GetObject("MiniMapSwirlIcon2") as Material;
				m_swirlMaterials[1] = BundleManager.Instance.GetObject("MiniMapSwirlIcon") as Material;
			}
			return m_swirlMaterials;
		}
	}

	private Material[] m_towerMaterials;
	public Material[] towerMaterials
	{
		get
		{
			if(m_towerMaterials == null)
			{
				m_towerMaterials = new Material[2];
				m_towerMaterials[0] = BundleManager.Instance.GetObject("MiniMapTowerIcon") as Material;
				m_towerMaterials[1] = BundleManager.Instance.GetObject("MiniMapCenterTowerIcon") as Material;
			}
			return m_towerMaterials;
		}
	}

	private Material[] m_realMiniMapMemberMaterials;
	/// <summary>
	/// Only the Mine and Friendly slots get a material; slots 0 and 3 stay null.
	/// </summary>
	public Material[] realMiniMapMemberMaterials
	{
		get
		{
			if(m_realMiniMapMemberMaterials == null)
			{
				m_realMiniMapMemberMaterials = new Material[4];
				m_realMiniMapMemberMaterials[PointOwnerMine] = BundleManager.Instance.GetObject("MiniRealMapCityIconMine") as Material;
				m_realMiniMapMemberMaterials[PointOwnerFriendly] = BundleManager.Instance.GetObject("MiniRealMapCityIconFriend") as Material;
			}
			return m_realMiniMapMemberMaterials;
		}
	}

	private Material[] m_monsterMaterials;
	public Material[] monsterMaterials
	{
		get
		{
			if(m_monsterMaterials == null)
			{
				m_monsterMaterials  = new Material[2];
				m_monsterMaterials[0] = BundleManager.Instance.GetObject("MiniMapOtherElementIcon") as Material;
				m_monsterMaterials[1] = BundleManager.Instance.GetObject("MiniMapcRelicNPC") as Material;
			}
			return m_monsterMaterials;
		}
	}

	private Material[] m_troopStateMaterials;
	/// <summary>
	/// Slots 0 to 3 load MapElementTroopStatus0 to 3, and the values in stateList choose among
	/// them.
	/// </summary>
	public Material[] troopStateMaterials
	{
		get
		{
			if (m_troopStateMaterials == null)
			{
				m_troopStateMaterials = new Material[4];
				for (int i = 0; i < 4; i++){
					m_troopStateMaterials[i] = BundleManager.Instance.GetObject("MapElementTroopStatus"+i) as Material;
				}
			}
			return m_troopStateMaterials;
		}
	}

    private Material[] m_ABuildStateIconMaterials;
    /// <summary>
    /// Five slots indexed by Lua display-state constants, so each of those constants must be below
    /// 5; only Build, Noactive and Burn get a material and the other slots stay null.
    /// </summary>
    public Material[] ABuildStateIconMaterials
	{
		get
		{
            if (m_ABuildStateIconMaterials == null)
			{
                m_ABuildStateIconMaterials = new Material[5];
                m_ABuildStateIconMaterials[InvokeLua.Instance.GetLuaConst("SA_MiniMapABuildShowState.Build")] = BundleManager.Instance.GetObject("MiniMapABuildStateIconBuild") as Material;
				m_ABuildStateIconMaterials[InvokeLua.Instance.GetLuaConst("SA_MiniMapABuildShowState.Noactive")] = BundleManager.Instance.GetObject("MiniMapABuildStateIconDisconnect") as Material;
                m_ABuildStateIconMaterials[InvokeLua.Instance.GetLuaConst("SA_MiniMapABuildShowState.Burn")] = BundleManager.Instance.GetObject("MiniMapABuildStateIconFire") as Material;
			}
            return m_ABuildStateIconMaterials;
		}
	}

	/// <summary>
	/// Lua constant for the display state that gets no material above.
	/// </summary>
	public static int ABuildShowStateOther = InvokeLua.Instance.GetLuaConst("SA_MiniMapABuildShowState.Other");

	private MiniRealMapRect m_miniRealMapCameraView;
	/// <summary>
	/// Created on first access from the MiniRealMapRect prefab and parented to the NewMiniMapMgr
	/// UI; its line widths are 0 and 10 times changeScale, e.g. a changeScale of 1.5 gives 15.
	/// </summary>
	private MiniRealMapRect miniRealMapCameraView
	{
		get
		{
			if (m_miniRealMapCameraView == null)
			{
				var newObj = Object.Instantiate(BundleManager.Instance.GetObject("MiniMap", "MiniRealMapRect", true)) as GameObject;
				var script = newObj.GetComponent<MiniRealMapRect>();
				script.k_lineWidthArr = new float[] { 0f, k_ShowMiniMapBaseLodMinLevel5 * NewMiniMapMgr.Instance.changeScale };
				newObj.transform.parent = NewMiniMapMgr.Instance.m_miniMapUI.transform;
				m_miniRealMapCameraView = script;
			}
			return m_miniRealMapCameraView;
		}
	}

	/// <summary>
	/// Favorites type to mark color.
	/// </summary>
	public static Dictionary<int, Color> allyMarkColor = new Dictionary<int, Color>()
	{
		{InvokeLua.Instance.GetLuaConst("SA_FavoritesType.STOW_U_ATTACK"), new Color(0.8901961f, 0.21960784f, 0.22352941f,1.0f)},
		{InvokeLua.Instance.GetLuaConst("SA_FavoritesType.STOW_U_PROTECT"), new Color(0.56078434f, 0.93333334f, 0.20784314f,1.0f)},
		{InvokeLua.Instance.GetLuaConst("SA_FavoritesType.STOW_U_RESOURCE"), new Color(0.23529412f, 0.6901961f, 0.92156863f,1.0f)},
		{InvokeLua.Instance.GetLuaConst("SA_FavoritesType.STOW_U_OTHER"), new Color(0.9882353f, 0.827451f, 0.0627451f,1.0f)}
	};

	/// <summary>
	/// Troop state to troopStateMaterials index: collecting uses 0, battle uses 3 and every other
	/// listed state uses 1.
	/// </summary>
	public static Dictionary <int, int> stateList = new Dictionary<int, int>()
	{
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_MARCH_STATE"), 1},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_COLLECT_STATE"), 0},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_STAY_STATE"), 1},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_PROBE_STATE"), 1},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_TREAS_STATE"), 1},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_BATTLE_STATE"), 3},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_OUT_BATTLE_STATE"), 1},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_SUPPORT_STATE"),1},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_DIALOGUE_NPC_STATE"),1},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_TRADE_STATE"),1},
		{InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_CHALLENGE_STATE"),1},
        {InvokeLua.Instance.GetLuaConst("SA_TroopState.TROOP_UB_BUILD"),1},
	};

	public Color[] onwerColor;
	public Color[] allianceCSWarColor;
    /// <summary>
    /// Clones both arrays, so later edits by the caller do not change icon colors; onwerColor needs
    /// at least seven entries because GetIconUVIndexByOwner returns up to 6.
    /// </summary>
    public void SetColor(Color[] colors, Color[] ACSWarColors)
	{
		onwerColor = (Color[]) colors.Clone();
		allianceCSWarColor = (Color[]) ACSWarColors.Clone();
	}
	
	
	/// <summary>
	/// Built by InitLayerList; GetLodLayer scans it in list order.
	/// </summary>
	public List<LodLayer> lodLayerList;

	//the gameObject must place under which node
	Dictionary<string, Transform> pointNodes;

	/// <summary>
	/// Always-shown parents per top-icon type, keyed by the second name in topIconList.
	/// </summary>
	Dictionary<string, Transform> topPointNodes;
	/// <summary>
	/// Fade state: m_startPlayAni marks a running fade, m_playAniType is true when fading in, time
	/// is the fade length in seconds and m_t the elapsed time.
	/// </summary>
	private bool m_startPlayAni = false;
	private bool m_playAniType = false;

	/// <summary>
	/// Materials whose alpha property the fade writes; most are shared materials, so one write
	/// changes every renderer that uses them.
	/// </summary>
	public List<Material> m_alphaMaterials;
	private float m_alpha = 1f;
	private float time = 0.5f;
	private float m_t;
    
	/// <summary>
	/// Point type to {pool prefab name, name prefix and parent node name}; a type missing here
	/// makes SetOceanPointByInfo and DestroyPoint throw KeyNotFoundException.
	/// </summary>
	private static Dictionary<int,string[]> iconList = new Dictionary<int, string[]>()
	{
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.City"),new string[]{"MiniMapIconCity","City"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.Resource"),new string[]{"MiniMapIconRes","Resource"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.Monster"),new string[]{"MiniMapIconMonster","Monster"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.STowerM"),new string[]{"MiniMapIconTower","STowerM"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceBoss"),new string[]{"MiniMapIconMonster","AllianceBoss"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.GveBoss"),new string[]{"MiniMapIconGveBoss","GveBoss"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFortress"),new string[]{"MiniMapIconAFortress","AllianceFortress"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFlag"),new string[]{"MiniMapIconAFlag","AllianceFlag"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceDepot"),new string[]{"MiniMapIconADepot","AllianceDepot"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceRes"),new string[]{ "MiniMapIconARes", "AllianceRes" } },
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceTurret"),new string[]{ "MiniMapIconATurret", "AllianceTurret" } },
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.Swirl"),new string[]{"MiniMapIconSwirl","Swirl"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.SwirlMonster"),new string[]{"MiniMapIconMonster","SwirlMonster"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.PetTrade"),new string[]{"MiniMapIconPetTrade","PetTrade"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.RelicCenter"),new string[]{"MiniMapIconRelicCenter","RelicCenter"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.RelicNPC"),new string[]{"MiniMapIconRelicNPC","RelicNPC"}},
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotM"),new string[]{"MiniMapIconNPCDepotM","NPCDepotM"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB"),new string[]{"MiniMapIconNPCDepotB","NPCDepotB"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceCSWar"),new string[]{"MiniMapIconACSWar","AllianceCSWar"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AirDrop"),new string[]{"MiniMapIconACSWar","AirDrop"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.Invader"),new string[]{"MiniMapIconMonster","Invader"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.ResMonster"),new string[]{"MiniMapIconResMonster","ResMonster"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.PumpkinMonster"),new string[]{"MiniMapIconPumpkinMonster","PumpkinMonster"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceDock"),new string[]{"MiniMapIconADock","AllianceDock"}},
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.WorldBoss"),new string[]{ "MiniMapIconWorldBoss","WorldBoss" } },
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceEliteBoss"),new string[]{ "MiniMapIconAEBoss","AllianceEliteBoss" } },
			{ InvokeLua.Instance.GetLuaConst("SA_PositionState.BossDare"),new string[]{ "MiniMapIconWorldBoss","BossDare" } },
            { InvokeLua.Instance.GetLuaConst("SA_PositionState.ThanksGivingMonster"),new string[]{"MiniMapIconThanksGivingMonster","ThanksGivingMonster"}},
		};
    
    /// <summary>
    /// Point types that also get an always-shown icon; only these four may be passed to
    /// GetTopPointParent.
    /// </summary>
    public static Dictionary<int, string[]> topIconList = new Dictionary<int, string[]>()
	{
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotM"), new string[]{"MiniRealMapHydraHoard","NPCDepotM"} },
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceCSWar"), new string[]{"MiniRealMapACSWar","AllianceCSWar"} },
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.WorldBoss"), new string[]{ "MiniRealMapWorldBoss","WorldBoss" } },
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.BossDare"), new string[]{"MiniRealMapWorldBoss","BossDare"} },
	};
    /// <summary>
    /// Point type to the flod threshold returned by GetShowFlodByPointType; unlisted types fall
    /// back to 10.
    /// </summary>
    static Dictionary<int,float> iconShowFlod = new Dictionary<int, float>()
            {
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.City"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.Resource"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.Monster"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.STowerM"), k_ShowMiniMapBaseLodMinLevel5},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceBoss"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.GveBoss"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFortress"), k_ShowMiniMapBaseLodMinLevel5},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFlag"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceDepot"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceRes"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceTurret"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.Swirl"), k_ShowMiniMapBaseLodMinLevel5},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.SwirlMonster"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.PetTrade"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.RelicCenter"), k_ShowMiniMapBaseLodMinLevel5},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.RelicNPC"), k_ShowMiniMapBaseLodMinLevel3},
                { InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotM"), k_ShowMiniMapBaseLodMinLevel5},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceCSWar"), k_ShowMiniMapBaseLodMinLevel5},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AirDrop"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.Invader"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.ResMonster"), k_ShowMiniMapBaseLodMinLevel5},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceDock"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.WorldBoss"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.PumpkinMonster"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceEliteBoss"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.BossDare"), k_ShowMiniMapBaseLodMinLevel3},
				{ InvokeLua.Instance.GetLuaConst("SA_PositionState.ThanksGivingMonster"), k_ShowMiniMapBaseLodMinLevel3},
            };

	/// <summary>
	/// Icon UV index per point type; unlisted types get 4 from GetIconUVIndexByPointTypeType.
	/// </summary>
	static Dictionary<int, int> IconUVIndex = new Dictionary<int, int>()
	{
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.Monster"),4},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceBoss"),5},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.SwirlMonster"),5},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.GveBoss"),4},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceDepot"),5},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceTurret"),4},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB"),7},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.Invader"),8},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.ResMonster"),7},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.PumpkinMonster"),6},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.WorldBoss"),6},
		{ InvokeLua.Instance.GetLuaConst("SA_PositionState.ThanksGivingMonster"),7},
	};

    /// <summary>
    /// Runs from the constructor and on restart: reads the role position, builds the LOD layer
    /// table, and replaces every point dictionary, the alpha list and the layer centers with new
    /// empty ones.
    /// </summary>
    public void InitOnRestart()
	{
		Init();
		InitLayerList();
		InitOceanPointResources();
	}
	
	
	/// <summary>
	/// Returns the index of the first layer whose half-open range [minLod, maxLod) holds flod, e.g.
	/// 150 lies in [105, 160) and gives 1; a flod below 10 or at 180 and above logs an error and
	/// falls back to layer 0.
	/// </summary>
	public int GetLodLayer(float flod)
	{
		for (int i = 0; i < lodLayerList.Count; i++)
		{
			LodLayer config = lodLayerList[i];
			if (flod >= config.minLod && flod < config.maxLod)
			{
				return config.index;
			}
		}
		Debug.LogError("curLod out of range minimap lod " + flod);
        return 0;
	}
	
	/// <summary>
	/// Three contiguous ranges: [10, 105) is layer 2, [105, 160) is layer 1 and [160, 180) is layer
	/// 0, so a higher flod gives a lower index.
	/// </summary>
	void InitLayerList()
	{
		lodLayerList = new List<LodLayer>
		{
			new LodLayer
			{
				minLod = k_ShowMiniMapBaseLodMinLevel5,
				maxLod = k_ShowMiniMapBaseLodMinLevel4,
				index = 2
			},
			new LodLayer
			{
				minLod = k_ShowMiniMapBaseLodMinLevel4,
				maxLod = k_ShowMiniMapBaseLodMinLevel3,
				index = 1
			},
			new LodLayer
			{
				minLod = k_ShowMiniMapBaseLodMinLevel3,
				maxLod = k_ShowMiniMapBaseLodRreUpdate,
				index = 0
			}
		};
	}

	public void Init()
	{
		// The role position packs x * 10000 + y, e.g. 1230456 gives x 123 and y 456; this decoding
		// holds only while y stays below 10000.
		int xy = RoleMgr.CurrentRole.pos;
		int x = xy / 10000;
		int y = xy % 10000;
		myCPos = new Vector2(x, y);
		m_myCityPos = 0;
	}

	private void InitOceanPointResources()
	{
		mapInfo = new Dictionary<int, Dictionary<int,MiniMapIconData>>();
		tmpMapInfo = new Dictionary<int, Dictionary<int,MiniMapIconData>>();
		pointsDict = new Dictionary<string, GameObject>();
		pointsCom = new Dictionary<string, MiniMapBaseIcon>();
		pointNodes = new Dictionary<string, Transform>();
		topPointNodes = new Dictionary<string, Transform>();
        m_alphaMaterials = new List<Material>();
		// Three zero centers, one per LOD layer index.
		centerPointData = new Vector2[] {Vector2.zero, Vector2.zero, Vector2.zero};
    }

	/// <summary>
	/// Clears the layer centers and despawns tile-bound icons; the own city and friendly cities
	/// survive.
	/// </summary>
	public void OnMapChanged()
	{
		ReSetCenterPointData();
		DeleteAllPos();
	}

	public void ReSetCenterPointData()
	{
		centerPointData = new Vector2[] {Vector2.zero, Vector2.zero, Vector2.zero};
	}

	/// <summary>
	/// Walks every tile and despawns each icon that has a name and a live object, except the own
	/// city and friendly-owned cities. Removed keys are gathered in dels and deleted after the
	/// inner loop, because a Dictionary cannot change while it is being enumerated. Entries without
	/// a name or object stay in mapInfo.
	/// </summary>
	public void DeleteAllPos()
	{
		ArrayList dels = new ArrayList();
		Dictionary<int,Dictionary<int,MiniMapIconData>>.Enumerator iter = mapInfo.GetEnumerator();
		while (iter.MoveNext())
		{
			KeyValuePair<int,Dictionary<int,MiniMapIconData>> current = iter.Current;
			int tileKey = current.Key;
			Dictionary<int,MiniMapIconData> infos = iter.Current.Value;
			int tileX = 0;
			int tileY = 0;
			WorldMapConfig.DecMapKey(tileKey, out tileX, out tileY);
			dels.Clear();
			Dictionary<int,MiniMapIconData>.Enumerator infoIter = infos.GetEnumerator();
			while (infoIter.MoveNext())
			{
				KeyValuePair<int,MiniMapIconData> kvp = infoIter.Current;
				int posKey = kvp.Key;
				MiniMapIconData info = infoIter.Current.Value;
				string objName = info.gameObjectName;
				if (objName == null || objName == string.Empty) continue;
				GameObject obj = FindPointObject(objName);
				if (IsSelfUnion(info) || IsSelf(info))//联盟主城以及自身不会与地图分块绑定
					continue;
				if (obj != null)
				{
					DestroyPoint(info, obj);
					dels.Add(posKey);
				}
			}
			foreach (int posKey in dels)
			{
				mapInfo[tileKey].Remove(posKey);
			}
		}
	}

	public void MoveOceanBuffer(float x, float y, MainCameraController curCamera)
	{
		// Each layer keeps its own center, so after a zoom into another layer the drift is
		// measured against that layer's last center.
		int layerIndex = GetLodLayer(curCamera.curLodInfo.flod);
		TerrainManager.getInstance().tileCenter = new Vector2(x, y);
		var needReload = false;
		//写入基础数据
        var tilePoint = WorldMapConfig.PosToCoordinate(x,y);

	    float dx = tilePoint.x - centerPointData[layerIndex].x;
	    float dy = tilePoint.y - centerPointData[layerIndex].y;
	    // A reload is considered only after drifting more than 0.7 of a grid cell on either axis
	    // from the stored center, e.g. a dx of 0.8 GridWidth qualifies and 0.5 does not.
	    if (Mathf.Abs(dx / WorldMapConfig.GridWidth) > 0.7f ||
	        Mathf.Abs(dy / WorldMapConfig.GridHeight) > 0.7f)
	    {
	        if (curCamera != null)
	        {
	            // Set on any large drift, even when the camera is still moving and no reload
	            // happens in this call.
	            needRefreshTerrain = true;
	            // Free camera: recenter only once the hand-drag speed is below 0.5 and the camera
	            // is neither moving nor following a troop, so no view request is sent each frame
	            // of a drag.
	            if ((curCamera.m_CameraHandMovingCurSpeed < 0.5f) && 
	                (!curCamera.m_isMoving) &&
	                (!curCamera.m_isFollowingTroop))
	            {
	                if (curCamera.m_curCamMoveSpeed < 0.1f || curCamera.m_isZooming || (curCamera.curMenuState == EMenuState.MiniMap) || !curCamera.m_isMoving)
	                {
						needReload = true;
						centerPointData[layerIndex] = WorldMapConfig.CalcGridViewCenter(tilePoint);	
						centerPointShow = tilePoint;
	                }
	            }
	            
	            // Troop follow: recenter only after the current follow speed and the three
	            // previous ones are all below 0.05, so the followed view has settled.
	            if (
	                (curCamera.m_CameraFollowingCurSpeed < 0.05f) &&
	                (curCamera.m_CameraFollowingLastSpeed < 0.05f) &&
	                (curCamera.m_CameraFollowingLastSpeed1 < 0.05f) &&
	                (curCamera.m_CameraFollowingLastSpeed2 < 0.05f) &&
	                
	                (!curCamera.m_isMoving) &&
	                (curCamera.m_isFollowingTroop))
	            {
	                needReload = true;
	                centerPointData[layerIndex] = WorldMapConfig.CalcGridViewCenter(tilePoint);
	                
	                centerPointShow = tilePoint;

	            }

	        }
	    }
		// The first call always refreshes, even without drift, so the initial view is requested.
		if (needReload || !isInitDone)
		{
			isInitDone = true;
			RefreshOceanObj(layerIndex);
		}
		
	}

	/// <summary>
	/// On first entry into the map the request uses the role's own position; otherwise the layer
	/// center is clamped one tile inside the map limits. The counter rises before the Lua call, and
	/// the request with x, y and the current flod goes out only when Lua has registered
	/// UpdateMiniMapView.
	/// </summary>
	void RefreshOceanObj(int layerIndex)
	{
		Vector2 center = centerPointData[layerIndex];
        int x;
        int y; 
        if(WorldMapMgr.getInstance().isFirstInMap)
        {
            x = RoleMgr.CurrentRole.pos / 10000;
			y = RoleMgr.CurrentRole.pos % 10000;
        }else{
            center = CheckViewReqPos(center);
			x = (int)center.x;
			y = (int) center.y;
        }
		isLoadOceanTile++;
        LuaUpdateMiniMapView UpdateMiniMapView = LuaMessageWrapper.Instance.GetLuaFunction<LuaUpdateMiniMapView>(LuaMessageID.UpdateMiniMapView);
		if (UpdateMiniMapView != null)
		{
			float flod = MainCameraController.Instance.curLodInfo.flod;
			UpdateMiniMapView(x, y, flod);
		}
		needRefreshTerrain = true;
	}
	/// <summary>
	/// Clamps each axis into [limitMin + 1, limitMax - 1], e.g. with an xLimitMin of 0 an x of 0
	/// becomes 1; a coordinate already inside comes back unchanged.
	/// </summary>
	Vector2 CheckViewReqPos(Vector2 tileCoord)
	{
		Vector2 tileCoordNew = tileCoord;
        if (tileCoord.x < WorldMapConfig.xLimitMin + 1)
		{
			tileCoordNew.x = WorldMapConfig.xLimitMin + 1;
		}
		if (tileCoord.x > WorldMapConfig.xLimitMax - 1)
		{
			tileCoordNew.x = WorldMapConfig.xLimitMax - 1;
		}
		if (tileCoord.y < WorldMapConfig.yLimitMin + 1)
		{
			tileCoordNew.y = WorldMapConfig.yLimitMin + 1;
		}
		if (tileCoord.y > WorldMapConfig.yLimitMax - 1)
		{
			tileCoordNew.y = WorldMapConfig.yLimitMax - 1;
		}
		return tileCoordNew;
	}
	/// <summary>
	/// Dispatches Lua callbacks by name; the added and changed names both go to
	/// OnOceanMiniMapPointChanged, which handles new and existing positions alike, and unknown
	/// names do nothing.
	/// </summary>
	public void HandleMapDataFunctionByType(string funType)
	{
		if (funType == "UpdateOceanPoint")
		{
			CoroutineMgr.GetInstance().UpdateMiniMapOceanPoint();
		}
		else if (funType == "OnOceanPointAdded")
		{
			Singleton<MiniMapMgr>.getInstance().OnOceanMiniMapPointChanged();
		}
		else if (funType == "OnOceanPointChanged")
		{
			Singleton<MiniMapMgr>.getInstance().OnOceanMiniMapPointChanged();
		}
	}

    public int GetCurViewTileKey()
	{
		return m_viewTileKey;
	}
    /// <summary>
    /// Coroutine that applies staged points for the view tile viewTileKey. It first despawns icons
    /// in tiles that lie beyond the tile radius on either axis, then merges every staged tile into
    /// mapInfo, creating or updating icons and notifying Lua per point, and finally clears
    /// tmpMapInfo and lowers isLoadOceanTile. tmpMapInfo must not gain or lose entries while this
    /// coroutine is suspended, since its enumerator would then throw on the next MoveNext.
    /// </summary>
    public IEnumerator UpdateOceanPointsEnd(int viewTileKey)
	{
		// Tile radius from the current flod: 2 above 160, 5 above 105, else 15.
		int sizeViewTile = GetSizeViewTileByFlod();

		m_viewTileKey = viewTileKey;

		int viewTileX = 0;
		int viewTileY = 0;
		WorldMapConfig.DecMapKey(viewTileKey, out viewTileX, out viewTileY);

		//移除小于viewTileKey临近范围之外的pos
		ArrayList toRemovePos = new ArrayList();
		Dictionary<int, Dictionary<int,MiniMapIconData>>.Enumerator iter = mapInfo.GetEnumerator();
		while (iter.MoveNext())
		{
			KeyValuePair<int,Dictionary<int,MiniMapIconData>> current = iter.Current;
			var tileKey = current.Key;
			Dictionary<int,MiniMapIconData> infos = iter.Current.Value;
			int tileX = 0;
			int tileY = 0;
			WorldMapConfig.DecMapKey(tileKey, out tileX, out tileY);
			//超出范围把tileKey里面的pos对象删除掉
			if (Mathf.Abs(viewTileX - tileX) > sizeViewTile || Mathf.Abs(viewTileY - tileY) > sizeViewTile)
			{
				toRemovePos.Clear();
				Dictionary<int,MiniMapIconData>.Enumerator infoIter = infos.GetEnumerator();
				while (infoIter.MoveNext())
				{
					KeyValuePair<int,MiniMapIconData> entry = infoIter.Current;
					var posKey = entry.Key;
					MiniMapIconData info = entry.Value;
					var objName = info.gameObjectName;
					if (objName == null || objName == string.Empty)
						continue;
					var obj = FindPointObject(objName);
         
					// The own city and friendly cities are kept when their tile leaves the range.
					if (IsSelfUnion(info) || IsSelf(info))
						continue;
					if (obj != null)
					{
						DestroyPoint(info, obj);
						toRemovePos.Add(posKey);
					}
				}
				// Removed only after the inner loop, because that inner dictionary is being
				// enumerated.
				foreach (int posKey in toRemovePos)
				{
					mapInfo[tileKey].Remove(posKey);
				}
			}
		}
		
		Dictionary<int,Dictionary<int,MiniMapIconData>>.Enumerator tmpIter = tmpMapInfo.GetEnumerator();
		
		ArrayList toRemove = new ArrayList();
		while (tmpIter.MoveNext())
		{
			KeyValuePair<int,Dictionary<int,MiniMapIconData>> current = tmpIter.Current;
			var tileKey = current.Key;
			Dictionary<int,MiniMapIconData> infos = tmpIter.Current.Value;

			Dictionary<int,MiniMapIconData> infoVal;
			if (mapInfo.TryGetValue(tileKey, out infoVal))
			{
				toRemove.Clear();
				Dictionary<int,MiniMapIconData>.Enumerator infoIter = infoVal.GetEnumerator();
				while (infoIter.MoveNext())
				{
					KeyValuePair<int,MiniMapIconData> entry = infoIter.Current;
					var posKey = entry.Key;
					MiniMapIconData info = entry.Value;
					if (!infos.ContainsKey(posKey))
					{
						var objName = info.gameObjectName;
						if (objName == null || objName == string.Empty)
							continue;
						var obj = FindPointObject(objName);
            
						if (obj != null && !IsSelfUnion(info) && !IsSelf(info))
						{
						}
					}
				}

                foreach (int posKey in toRemove)
				{
					infoVal.Remove(posKey);
				}
			}
			else
			{
				// A staged tile with no live entry yet gets an empty dictionary.
				mapInfo[tileKey] = new Dictionary<int,MiniMapIconData>();
			}

			// Toggles per point, so the coroutine yields after every second point of a tile: point
			// 1 sets it to 1, point 2 yields and resets it, point 3 sets it again; the count
			// restarts for each tile.
			int returnFlag = 0;
			Dictionary<int,MiniMapIconData>.Enumerator infosIter = infos.GetEnumerator();
			while (infosIter.MoveNext())
			{
				KeyValuePair<int,MiniMapIconData> currentPoint = infosIter.Current;
				var posKey = currentPoint.Key;
				MiniMapIconData info = infosIter.Current.Value;
				if (!mapInfo.ContainsKey(tileKey)) {
                    mapInfo[tileKey] = new Dictionary<int,MiniMapIconData>();
                }

				// An existing entry hands its gameObjectName to the staged data, so the icon
				// already spawned is updated instead of a second one being spawned.
				if (mapInfo[tileKey].ContainsKey(posKey))
				{
					var objName = mapInfo[tileKey][posKey].gameObjectName;
					info.gameObjectName = objName;
					mapInfo[tileKey][posKey] = info;
				}
				else
				{
					mapInfo[tileKey][posKey] = info;
				}

				// Icons are only touched while the map scene is loaded; otherwise the data is
				// stored without a name, so a later merge or change for it spawns the icon.
				if (Loading.IsMap && !Loading.IsLoading && IsNeedShow(info))
				{
					
					if(info.gameObjectName !=null)
					{
						var obj = FindPointObject(info.gameObjectName);
						if(obj != null)
						{
							// A name without a registered object is only logged, and no icon is
							// spawned for it.
							UpdateOceanPointByInfo(obj, info);
						}else{
							Debug.Log("obj is null "+ info.pos+" "+info.gameObjectName);
						}		
					}
					else
					{
						// Spawns the icon and writes the record back so the stored entry carries
						// the new name.
						string objName;
						SetOceanPointByInfo(info, out objName);
						info.gameObjectName = objName;
						mapInfo[tileKey][posKey] = info;
					}
				}

				// Lua is told about every merged point, whether or not an icon was touched.
				LuaOnMapPointAddOK func = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnMapPointAddOK>(LuaMessageID.OnMapPointAddOK);
				if (func != null)
				{
					func((int)posKey);
				}
				if (returnFlag == 0)
				{
					returnFlag++;
				}
				else
				{
					yield return null;
					returnFlag = 0;
				}
			}
		}
		// Staging is emptied and the request counter lowered only after every tile is merged.
		tmpMapInfo.Clear();
		isLoadOceanTile--;
	}

	public bool IsNeedShow(MiniMapIconData info)
	{
			return true;
	}
	
	/// <summary>
	/// Unregisters the icon by its current name, restores the prefab name it was spawned under,
	/// lets MiniMapBaseIcon release its state and returns the object to the pool; despawning the
	/// own city's position also clears m_myCity. The caller removes the mapInfo entry.
	/// </summary>
	public void DestroyPoint(MiniMapIconData info, GameObject obj, bool needDestroyMesh = false)
	{
		string name = obj.name;
		pointsDict.Remove(name);
		pointsCom.Remove(name);
		string prefName = GetPrefByPointInfo(info.pointType);
		obj.name = prefName;
		if (m_myCityPos == info.pos)
		{
			m_myCity = null;
			m_myCityPos = 0;
		}
		
		MiniMapBaseIcon m = obj.GetComponent<MiniMapBaseIcon>();
		if (m != null)
		{
			m.OnDespawn();
		}
		PoolManager.Despawn(obj);
	}

	//隐藏显示Icon
	//建议外面调用用PlayerShowAni 
	public void HideIcon(bool immediate = false)
	{
		PlayerShowAni(false, immediate);
	}
	
	/// <summary>
	/// pointRoot is activated first because the fade alone never reactivates it.
	/// </summary>
	public void ShowIcon(bool immediate = false)
	{		
		pointRoot.SetActive(true);
		PlayerShowAni(true, immediate);
	}

	/// <summary>
	/// A fade-out that has dropped below 0.01 also deactivates pointRoot, while the always-show
	/// nodes stay visible.
	/// </summary>
	public void SetIconAlpha(float alpha)
	{
		SetMaterialsAlpha(alpha);
		if (m_playAniType == false && alpha < 0.01f)
		{
			pointRoot.SetActive(false);
		}
	}

	/// <summary>
	/// Scales every registered icon; a null component, stored when an icon lacks MiniMapBaseIcon,
	/// is only logged.
	/// </summary>
	public void SetIconScale(float scale)
	{
		foreach (var value in pointsCom.Values)
		{
			if (value != null)
			{
				value.SetScale(scale);
			}
			else
			{
				Debug.LogError("MiniMapBaseIcon SetIconScale obj is null");
			}
			
		}
	}
	/// <summary>
	/// Non-immediate: starts a 0.5 s fade from the far end (0 when showing, 1 when hiding) that
	/// Update advances. Immediate: stops any fade and jumps straight to 1 or 0.
	/// </summary>
	public void PlayerShowAni(bool show, bool immediate = false)
	{
		if (!immediate)
		{
			m_startPlayAni = true;
			m_playAniType = show;
			m_alpha = show ? 0 : 1;
			SetIconAlpha(m_alpha);
		}
		else
		{
			m_t = 0;
			m_startPlayAni = false;
			m_alpha = show ? 1 : 0;
			SetIconAlpha(m_alpha);
		}
	}
	//透明度动画
	public void Update()
	{
		// Each call moves alpha by deltaTime / 0.5 in the fade direction, e.g. 0.2 per 0.1 s
		// frame; once the elapsed time passes 0.5 s it snaps alpha exactly to 0 or 1 and ends the
		// fade. Nothing happens when no fade runs.
		if (!m_startPlayAni)
			return;
		if (m_t > time)
		{
			m_alpha = m_playAniType ? 1 : 0;
			m_startPlayAni = false;
			m_t = 0;
		}
		else
		{
			float addSpeed = Time.deltaTime / time;
			m_alpha = m_alpha + (m_playAniType ? addSpeed : -addSpeed);
			m_t += Time.deltaTime;
		}
		SetIconAlpha(m_alpha);
	}


	public GameObject GetMyCity()
	{
		return m_myCity;
	}
	
	public bool IsSelf(MiniMapIconData data)
	{
		// Compares packed positions, so any point on the role's own position counts as self.
		return data.pos == RoleMgr.CurrentRole.pos;
	}
	
	public bool IsSelfUnion(MiniMapIconData data)
	{
		// A City owned by Friendly; like the own city, these survive tile pruning.
		return data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.City") && data.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly");
	}


	/// <summary>
	/// Returns null when the name is not registered.
	/// </summary>
	public GameObject FindPointObject(string gameObjectName)
	{
		GameObject val;
		if (pointsDict.TryGetValue(gameObjectName, out val))
		{
			return val;
		}
		return val;
	}

    public MiniMapBaseIcon FindPointCom(string gameObjectName)
	{
        MiniMapBaseIcon val;
		if (pointsCom.TryGetValue(gameObjectName, out val))
		{
			return val;
		}
		return val;
	}

	/// <summary>
	/// Stores mapDataInfo under its tile and position, overwriting any prior entry together with
	/// its gameObjectName, so an icon recorded there earlier is not reused; then spawns or updates
	/// the icon while the map scene is loaded.
	/// </summary>
	public void OnOceanMiniMapPointAdded()
	{
		MiniMapIconData info = Singleton<MiniMapMgr>.getInstance().mapDataInfo;
		int type = info.pointType;
		var tileKey = info.tileKey;

		var pos = info.pos;
		Dictionary<int,MiniMapIconData> infos;
		if (!mapInfo.TryGetValue(tileKey, out infos) || infos == null)
		{
			infos = new Dictionary<int,MiniMapIconData>();
			mapInfo[tileKey] = infos;
		}
		
		infos[pos] = info;
		if (Loading.IsMap && !Loading.IsLoading && IsNeedShow(info))
		{
			if(info.gameObjectName !=null)
			{
				GameObject obj = FindPointObject(info.gameObjectName);
				UpdateOceanPointByInfo(obj, info);
			}else{
				string objName;
				SetOceanPointByInfo(info, out objName);
				info.gameObjectName = objName;
				mapInfo[tileKey][pos] = info;
			}
		}
	}

	/// <summary>
	/// Removes the entry at pos in tile viewTileKey; its icon is despawned only while the map scene
	/// is loaded, but the data entry is dropped either way. A missing tile or position is ignored.
	/// </summary>
	public void OnOceanMiniMapPointDeleted(string pointType, int viewTileKey, int pos, long battleID)
	{
		Dictionary<int,MiniMapIconData> infos;
		if (mapInfo.TryGetValue(viewTileKey, out infos))
		{
			if (infos == null)
			{
				Debug.LogError("OnOceanPointDeleted tileInfo is nil");
				return;
			}
			MiniMapIconData info;
			if (infos.TryGetValue(pos, out info))
			{
				string objName = info.gameObjectName;
				if (!string.IsNullOrEmpty(objName) && Loading.IsMap && !Loading.IsLoading)
				{
					GameObject obj = FindPointObject(objName);
					if (obj != null)
					{
						DestroyPoint(info, obj);
					}
				}
				infos.Remove(pos);
			}
		}
	}

	/// <summary>
	/// Upserts mapDataInfo like the merge in UpdateOceanPointsEnd: a prior entry's gameObjectName
	/// is carried over so its icon is updated, otherwise a new icon is spawned while the map scene
	/// is loaded.
	/// </summary>
	public void OnOceanMiniMapPointChanged()
	{
		MiniMapIconData info = mapDataInfo;
		int type = info.pointType;
		int tileKey = info.tileKey;

		int pos = info.pos;
		if (!mapInfo.ContainsKey(tileKey)) {
			mapInfo[tileKey] = new Dictionary<int,MiniMapIconData>();
		}
		if (mapInfo[tileKey].ContainsKey(pos))
		{
			string objName = mapInfo[tileKey][pos].gameObjectName;
			info.gameObjectName = objName;
			mapInfo[tileKey][pos] = info;
		}
		else
		{
			mapInfo[tileKey][pos] = info;
		}

		if (Loading.IsMap && !Loading.IsLoading && IsNeedShow(info))
		{
			if(info.gameObjectName !=null)
			{
				GameObject obj = FindPointObject(info.gameObjectName);
				UpdateOceanPointByInfo(obj, info);
			}else{
				string objName;
				SetOceanPointByInfo(info, out objName);
				info.gameObjectName = objName;
				mapInfo[tileKey][pos] = info;
			}
		}
	}
	public static float GetShowFlodByPointType(int pointType)
	{
		if (iconShowFlod.ContainsKey(pointType))
		{
			return iconShowFlod[pointType];
		}
        return k_ShowMiniMapBaseLodMinLevel5;
    }

    /// <summary>
    /// Returns the always-show parent for a top-icon type, creating and caching it under
    /// pointRootAlwaysShow on first use; a type missing from topIconList throws
    /// KeyNotFoundException.
    /// </summary>
    public Transform GetTopPointParent(int pointType)
	{
		string iconShowType = GetTopPointTypeStrByType(pointType);
		Transform columnParent;
		if (!topPointNodes.TryGetValue(iconShowType, out columnParent))
		{
			GameObject node = new GameObject(iconShowType);
			columnParent = node.transform;
			columnParent.parent = pointRootAlwaysShow.transform;
			topPointNodes.Add(iconShowType, columnParent);
		}
		return topPointNodes[iconShowType];
	}

	public static string GetTopPointTypeStrByType (int pointType)
	{
		return topIconList[pointType][1];
	}

	string GetPointTypeStrByType (int pointType)
	{
		return iconList[pointType][1];
	}	
	
	string GetPrefByPointInfo(int pointType)
	{
		return iconList[pointType][0];
	}

	/// <summary>
	/// Spawns and registers the icon for info. Its name is prefix_pos_counter, e.g. prefix City,
	/// pos 1230456 and counter 7 give City_1230456_7, and the counter advances on every call past
	/// the SeaMapConfig check. The method returns null; the new name comes back through
	/// gameObjectName, which stays null when SeaMapConfig is missing or the pool returns no object.
	/// </summary>
	public string SetOceanPointByInfo(MiniMapIconData info, out string gameObjectName, bool isFromChange = false, bool needUpdatePoint = true)
	{
		gameObjectName = null;

		if (SeaMapConfig.GetInstance() == null)
		{
			return null;
		}

		GameObject obj = null;
		string gameObjectNameTmp = info.gameObjectName;

        int xCoord = 0;
        int yCoord = 0;
        WorldMapConfig.DecMapKey(info.pos, out xCoord, out yCoord);
        
        Vector2 pos = WorldMapConfig.CoordinateToPos(xCoord, yCoord);
		
		string error = null;

		string prefName =  GetPrefByPointInfo(info.pointType);
		string prefixStr = GetPointTypeStrByType(info.pointType);
		string name = string.Format("{0}_{1}_{2}", prefixStr, info.pos, gameObjectNextIndex);

		info.gameObjectName = name;

		gameObjectNextIndex++;
		if (prefName != null && name != null && name != string.Empty)
		{
			// The own city keeps one pooled object across spawns, recorded in m_myCity and
			// m_myCityPos.
			if (IsSelf(info))
			{
				if (GetMyCity() != null)
				{
					obj = GetMyCity();
				}
				else
				{
					obj = PoolManager.Spawn(prefName, false);
					m_myCity = obj;
					m_myCityPos = info.pos;
				}
			}
			else
			{
				obj = PoolManager.Spawn(prefName,false);
			}
			if (obj == null)
			{
				Debug.LogError("pref " + prefName + " is null ");
				return null;
			}	
			
			obj.SetActive(true);
			obj.name = name;

			Transform trans = obj.transform;
			// Icons lie on the ground plane: map x becomes world x and map y becomes world z.
			trans.position = new Vector3(pos.x, 0, pos.y);

			if (pointRoot != null)
			{
				Transform topNode;
				if (!pointNodes.TryGetValue(prefixStr, out topNode))
				{
					GameObject node = new GameObject(prefixStr);
					topNode = node.transform;
					topNode.parent = pointRoot.transform;
					pointNodes.Add(prefixStr, topNode);
				}

				//把自身挂到根节点下
				if (IsSelf(info))
				{
					trans.parent = pointRoot.transform;
				}
				else
				{
					trans.parent = topNode;
				}

				MiniMapBaseIcon mmb = obj.GetComponent<MiniMapBaseIcon>();

				// Dictionary.Add throws on a duplicate name; the counter suffix keeps names
				// distinct.
				pointsDict.Add(name, obj);
				pointsCom.Add(name, mmb);
				
				// Registers the icon's materials with the fade list so it follows the current
				// alpha.
				AddAlphaMaterials(mmb);
			}
		}
		// With needUpdatePoint false, the caller must call UpdateOceanPointByInfo itself.
		if (needUpdatePoint)
		{
			UpdateOceanPointByInfo(obj, info);
		}
		gameObjectName = info.gameObjectName;
		return null;
	}
	
	/// <summary>
	/// Copies info into the icon's MiniMapBaseIcon and rebuilds its look; a null object is only
	/// logged, and the object must carry MiniMapBaseIcon.
	/// </summary>
	public static void UpdateOceanPointByInfo(GameObject obj, MiniMapIconData info)
	{
		if (obj != null)
		{
			MiniMapBaseIcon data = obj.GetComponent<MiniMapBaseIcon>();
			data.SetShowData(info);
			data.SetIcon();
		}
		else
		{
			Debug.Log("UpdateOceanPointByInfo obj is null pos = " + info.pos + " pointType =" + info.pointType);
		}
	}


	/// <summary>
	/// Cash 0, Oil 1, Steel 2, Energy 3; any other type falls back to 0, the same as Cash.
	/// </summary>
	public static int GetIconUVIndexByResType(int resType)
	{
		if (resType == InvokeLua.Instance.GetLuaConst("SA_Asset.Cash"))
		{
			return 0;
		}else if (resType == InvokeLua.Instance.GetLuaConst("SA_Asset.Oil"))
		{
			return 1;
		}else if (resType == InvokeLua.Instance.GetLuaConst("SA_Asset.Energy"))
		{
			return 3;
		}
		else if(resType == InvokeLua.Instance.GetLuaConst("SA_Asset.Steel")){
			return 2;
		}
		return 0;
	}

	/// <summary>
	/// The level is shown for every point type except the four listed.
	/// </summary>
	public static bool GetIconLevelShowByPointTypeType(int pointType)
	{
		if (pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB"))
		{
			return false;
		}
		if (pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.ResMonster"))
		{
			return false;
		}
		if (pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.PumpkinMonster"))
		{
			return false;
		}
		if (pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.ThanksGivingMonster"))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns the listed UV index, or 4 for unlisted types.
	/// </summary>
	public static int GetIconUVIndexByPointTypeType(int pointType)
	{
		if (IconUVIndex.ContainsKey(pointType))
		{
			return IconUVIndex[pointType];
		}
        return 4;
	}

	/// <summary>
	/// The player's own points map to Mine (1) whatever the side; otherwise the Blue camp maps to
	/// Friendly (2) and Red or any other side to Enemy (3).
	/// </summary>
	public static int GetResIconUVIndexByACSWarSide(int side, int owner = -1)
	{
		if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
		{
			return MiniMapMgr.PointOwnerMine;
		}

		if (side == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarCamp.Blue"))
		{
			return MiniMapMgr.PointOwnerFriendly;
		}
		if (side == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarCamp.Red"))
		{
			return MiniMapMgr.PointOwnerEnemy;
		}

		return MiniMapMgr.PointOwnerEnemy;
	}

    /// <summary>
    /// unionSide must be a valid index into the array passed to SetColor.
    /// </summary>
    public Color GetACSWarIconColor(int unionSide)
	{
        Color color  = allianceCSWarColor[unionSide];
		return color;
	}

	/// <summary>
	/// Unoccupied and Neutral both give 0; Mine 1, Friendly 2, Enemy 3, FriendlyBySetting 5,
	/// EnemyBySetting 6; unknown owners fall back to 0, and slot 4 is never returned.
	/// </summary>
	public static int GetIconUVIndexByOwner(int owner)
	{
		if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Unoccupied"))
		{
			return MiniMapMgr.PointOwnerUnoccupiedOrNeutral;
		}
		if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
		{
			return MiniMapMgr.PointOwnerMine;
		}
		if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))
		{
			return MiniMapMgr.PointOwnerFriendly;
		}
		if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Enemy"))
		{
			return MiniMapMgr.PointOwnerEnemy;
		}
		if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Neutral"))
		{
			return MiniMapMgr.PointOwnerUnoccupiedOrNeutral;
		}
		if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.FriendlyBySetting"))
		{
			return MiniMapMgr.PointOwnerFriendlyBySetting;
		}
		if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.EnemyBySetting"))
		{
			return MiniMapMgr.PointOwnerEnemyBySetting;
		}
		return MiniMapMgr.PointOwnerUnoccupiedOrNeutral;
	}

	/// <summary>
	/// On an alliance CS war map, a point flagged isAboutACSWar that is not the player's own takes
	/// its camp color; every other case uses onwerColor at the owner's slot.
	/// </summary>
	public static Color GetIconColorByOwner(int owner, bool isAboutACSWar = false, int unionSide = - 1)
    {
		if(isAboutACSWar)
		{			
			if (WorldMapMgr.getInstance().CheckIsAllianceCSWarMap() && owner != InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
			{
				return Singleton<MiniMapMgr>.Instance.GetACSWarIconColor(unionSide);
			}
		}
        int colorindex = GetIconUVIndexByOwner(owner);
		return Singleton<MiniMapMgr>.Instance.onwerColor[colorindex];
	}

	/// <summary>
	/// Same war-map override as the icon color; otherwise Friendly, Mine and the two by-setting
	/// owners get their own text colors, and every other owner, including unoccupied and neutral,
	/// gets the enemy text color.
	/// </summary>
	public static Color GetTxtColorByOwner(int owner, bool isAboutACSWar = false, int unionSide = - 1)
    {		
		if(isAboutACSWar)
		{			
			if (WorldMapMgr.getInstance().CheckIsAllianceCSWarMap() && owner != InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
			{
				return Singleton<MiniMapMgr>.Instance.GetACSWarIconColor(unionSide);
			}
		}
		Color color = WorldMapMgr.enemyTxtColor;
		if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))
        {
            color = WorldMapMgr.friendTxtColor;
        }
        else if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            color = WorldMapMgr.myTxtColor;
        }
		else if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.EnemyBySetting"))
		{
			color = WorldMapMgr.enemyTxtBySetting;
		}
		else if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.FriendlyBySetting"))
		{
			color = WorldMapMgr.friendTxtBySetting;
		}
		return color;
   }

	/// <summary>
	/// Tile radius kept around the view tile: 2 above 160 (flods above 180 also give 2), 5 above
	/// 105, else 15, so a zoomed-out view keeps far more tiles.
	/// </summary>
	public static int GetSizeViewTileByFlod() {
		float curFlod = MainCameraController.Instance.curLodInfo.flod;
		if(curFlod > k_ShowMiniMapBaseLodRreUpdate) {
			return 2;
		} else if (curFlod > k_ShowMiniMapBaseLodMinLevel3) {
            return 2;
        } else if (curFlod > k_ShowMiniMapBaseLodMinLevel4) {
            return 5;
        }
		return 15;
	}

	/// <summary>
	/// Reading the getter builds the view rect on first use; the rect then redraws its border mesh.
	/// </summary>
	public void DrawCameraView() {
		miniRealMapCameraView.UpdateBorderMesh();
	}

	/// <summary>
	/// Toggles the per-type parents named AllianceFortress and City when they exist; the own city
	/// hangs directly under pointRoot and stays visible.
	/// </summary>
	public void SetShowAlliance(bool show)
	{
		if(pointNodes.ContainsKey("AllianceFortress"))
		{
			pointNodes["AllianceFortress"].gameObject.SetActive(show);
		}
		if(pointNodes.ContainsKey("City"))
		{
			pointNodes["City"].gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// Rebuilds the fade list from the cached material arrays alone, skipping null slots, so
	/// materials added earlier from icons drop out of the list; each array getter loads its
	/// materials on first use.
	/// </summary>
	public void ResetAlphaMaterials()
	{						
		m_alphaMaterials.Clear();
		for (int i = 0; i < resStateMaterials.Length; i++) {
			if(resStateMaterials[i] != null)
			{
				m_alphaMaterials.Add(resStateMaterials[i]);
			}
		}
		for (int i = 0; i < realMiniMapMemberMaterials.Length; i++) {
			if(realMiniMapMemberMaterials[i] != null)
			{
				m_alphaMaterials.Add(realMiniMapMemberMaterials[i]);
			}
		}
		for (int i = 0; i < troopStateMaterials.Length; i++) {
			if(troopStateMaterials[i] != null)
			{
				m_alphaMaterials.Add(troopStateMaterials[i]);
			}
		}
		for (int i = 0; i < towerMaterials.Length; i++) {
			if(towerMaterials[i] != null)
			{
				m_alphaMaterials.Add(towerMaterials[i]);
			}
		}		
		for (int i = 0; i < swirlMaterials.Length; i++) {
			if(swirlMaterials[i] != null)
			{
				m_alphaMaterials.Add(swirlMaterials[i]);
			}
		}		
		for (int i = 0; i < ABuildStateIconMaterials.Length; i++) {
			if(ABuildStateIconMaterials[i] != null)
			{
				m_alphaMaterials.Add(ABuildStateIconMaterials[i]);
			}
		}		
	}

    /// <summary>
    /// Adds each renderer's shared material once, plus the logo's; a null icon is ignored, and
    /// icon.m_needSetAlphaObjects must be non-null.
    /// </summary>
    public void AddAlphaMaterials(MiniMapBaseIcon icon)
    {
		if(icon != null)
		{
            int faceCount =  icon.m_needSetAlphaObjects.Length;
            for (int i = 0; i < faceCount; i++)
            {
                var mat = icon.m_needSetAlphaObjects[i].sharedMaterial;
                if (!m_alphaMaterials.Contains(mat))
                {
                    AddAlphaMaterial(mat);
                }
            }

			if(icon.logo != null)
			{
				AddAlphaMaterial(icon.logo.GetComponent<Renderer>().sharedMaterial);
			}
		}
    }
    /// <summary>
    /// Adds the shared material of every renderer in the array; a null array is ignored.
    /// </summary>
    public void AddAlphaMaterial(Renderer [] mats)
    {
        if(mats!=null){
            int faceCount = mats.Length;
            for (int i = 0; i < faceCount; ++i)
            {
                AddAlphaMaterial(mats[i].sharedMaterial);
            }
        }
    }

    /// <summary>
    /// Outside a running fade, the material is set to match the current zoom: alpha 1 when flod is
    /// below 176, else 0, e.g. a flod of 150 gives 1. The alpha is written even when the material
    /// is already listed, but it enters the list only once.
    /// </summary>
    public void AddAlphaMaterial(Material mat)
	{
        if(mat != null)
		{
            if(!m_startPlayAni){
                var isUnderflod = CameraUtils.Instance.CameraCtr.curLodInfo.flod < k_ShowMiniMapBaseLodMin;
                float alpha = isUnderflod?1:0;
                mat.SetFloat(PropertyToId.Property_ID_ALPHA, alpha);
            }

			if(!m_alphaMaterials.Contains(mat))
			{
				m_alphaMaterials.Add(mat);
			}
        }
	}

	/// <summary>
	/// Null entries, such as destroyed materials, are skipped.
	/// </summary>
	public void SetMaterialsAlpha(float alpha)
	{
        for (int i = 0, imax = m_alphaMaterials.Count; i < imax; ++i)
		{
            if( m_alphaMaterials[i] != null){
                m_alphaMaterials[i].SetFloat(PropertyToId.Property_ID_ALPHA, alpha);
            }
		}
	}

	

	/// <summary>
	/// Closes any pending translate popup, then clears the translate-touch flag.
	/// </summary>
	public void HandleClickTrans()
	{
		HandleClickUIMap();
		isTouchBtnTranslate = false;
	}

	/// <summary>
	/// Restores the pending popup's text and drops the reference; returns true only when a popup
	/// was pending.
	/// </summary>
	public bool HandleClickUIMap()//处理点击其它地方，这里应该进行的工作
	{
		if(null != BtnTranslateCom)
		{
			BtnTranslateCom.SetTransText();//音译文本显示正常
			BtnTranslateCom = null;
			return true;
		}
		return false;
	}

	//获取当前脚本应该显示的拉平
	public static float GetNewIconScale(LodInfo newInfo)
	{
		//只做从0.1 ～ 0.6 的变化，从 50～176
        float newScale = Mathf.Lerp(0.1f, 0.6f, 1.0f - CameraUtils.Instance.Limit01(newInfo.flod, 50, k_ShowMiniMapBaseLodMin));
        // Mathf.Lerp clamps its t to 0..1, so the scale stays between 0.1 and 0.6; a Limit01
        // result of 0 gives 0.6 and a result of 1 gives 0.1.
        return newScale;
	}
	//获取缩放百分比
	public static float GetNewIconScaleAddPercent(float scale)
	{
		// Inverts the 0.1 to 0.6 scale range, and Lerp clamps the result: 0.35 gives 0.5, 0.6
		// gives 1 and 0.05 gives 0.
		var addPer =  (scale - 0.1f) / 0.5f;
		return Mathf.Lerp(0, 1, addPer);
	}

    //进入地图重置状态
    public void SetActiveOnEnterMap()
	{
		// The real-map city, ally mask and ally mark parents show only on the player's own map;
		// tower icons hide on an alliance CS war map.
		var worldMapMgr = WorldMapMgr.getInstance();
        bool isInMyMap = worldMapMgr.isInMyMap();
        realMapCityParent.SetActive(isInMyMap);
        mapAllyMaskParent.SetActive(isInMyMap);
        realMapAllyMarkParent.SetActive(isInMyMap);

		bool unionCSWarIsNoOpen = worldMapMgr.CheckIsAllianceCSWarMap();
		NewMiniMapMgr.Instance.m_towersIconParent.SetActive(!unionCSWarIsNoOpen);
	}

	public void ResetMiniRealMapCameraView()
	{
		// Reading the getter creates the rect when it is absent; the line width pair is then
		// recomputed from the current changeScale.
		if (miniRealMapCameraView != null)
		{
			m_miniRealMapCameraView.k_lineWidthArr = new float[] { 0f, k_ShowMiniMapBaseLodMinLevel5 * NewMiniMapMgr.Instance.changeScale };
		}		
	}

}
