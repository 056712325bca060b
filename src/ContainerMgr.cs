/*
 * Lazily creates and caches the named scene roots under which map, minimap, troop, island, reef,
 * cloud, dark-sea and effect objects are parented, and hands them out through one shared instance.
 * Each getter builds its root on first access, and most mark it with DontDestroyOnLoad so it
 * survives scene loads; MyBuilding and FightFXRoot are not marked. A destroyed Unity object
 * compares equal to null, so a getter also rebuilds a root that was destroyed elsewhere. OnRestart
 * tears the roots down and clears the fields, so the next access after it creates fresh, empty
 * roots.
 */
using UnityEngine;
public class ContainerMgr
{
	/// <summary>
	/// Shared instance, created by the Instance getter on first use.
	/// </summary>
	private static ContainerMgr m_containerMgr = null;
	private GameObject m_miniMapResRoot;
	private GameObject m_resRoot;
	private GameObject m_darkSeaRoot;
	private GameObject m_rectAreaRoot;
	private GameObject m_territory;
	/// <summary>
	/// Holds the three territory parents built by the Territory getter: index 0 is MapTerritory, 1
	/// is MiniMapTerritoryMy and 2 is MiniMapTerritoryOther. Whether this array is null, not
	/// whether m_territory is, decides if Territory rebuilds them.
	/// </summary>
	private Transform[] m_territoryList;
	private GameObject m_troopLine;
	private GameObject m_troop;
	private GameObject m_Island;
	private GameObject m_Reef;
	//回收处理
	private GameObject m_IslandPool;
	private GameObject m_Ornament;
	private GameObject m_Border;
	private GameObject m_myBuilding;
	/// <summary>
	/// Cached transform of m_fightFXRoot; OnRestart clears it along with the root.
	/// </summary>
	private Transform m_fightFX;
	private GameObject m_fightFXRoot;
	private GameObject m_Cloud;
	public ContainerMgr ()
	{
	}
	/// <summary>
	/// Init runs once, right after the instance is created and before it is returned.
	/// </summary>
	public static ContainerMgr Instance {
		get {
			if (m_containerMgr == null) {
				m_containerMgr = new ContainerMgr ();
				m_containerMgr.Init ();
			}
			return m_containerMgr;
		}
		
	}
	private void Init ()
	{
		
	}
	private void TryDestroy (GameObject obj)
	{
		if (obj != null) {
			Object.Destroy (obj);
		}
	}
	/// <summary>
	/// Object.Destroy takes effect at frame end, so the fields are cleared here as well; a getter
	/// called later in the same frame then creates a fresh root.
	/// </summary>
	public void OnRestart ()
	{
		TryDestroy (m_miniMapResRoot);
		m_miniMapResRoot = null;
		TryDestroy (m_territory);
		// Only the array is cleared here, because the Territory getter tests the array. The next
		// call to Territory therefore builds a new Territory root and three new children.
		m_territoryList = null;
		
		TryDestroy (m_resRoot);
		m_resRoot = null;
		TryDestroy (m_troopLine);
		m_troopLine = null;
		TryDestroy (m_troop);
		m_troop = null;
		TryDestroy (m_Island);
		m_Island = null;
		TryDestroy (m_Reef);
		m_Reef = null;
		TryDestroy (m_IslandPool);
		m_IslandPool = null;
		TryDestroy (m_Ornament);
		m_Ornament = null;
		TryDestroy (m_Border);
		m_Border = null;
		TryDestroy (m_myBuilding);
		m_myBuilding = null;
		TryDestroy (m_fightFXRoot);
		m_fightFXRoot = null;
		m_fightFX = null;
		TryDestroy (m_Cloud);
		m_Cloud = null;
		TryDestroy (m_territory);
		m_territory = null;
		
		TryDestroy (m_darkSeaRoot);
		m_darkSeaRoot = null;
		TryDestroy (m_rectAreaRoot);
		m_rectAreaRoot = null;
		
	}
	public GameObject MiniMapResRoot {
		get {
			if (m_miniMapResRoot == null) {
				m_miniMapResRoot = new GameObject ("MiniMapResRoot");
				Object.DontDestroyOnLoad (m_miniMapResRoot);
			}
			return m_miniMapResRoot;
		}
		
	}
	public GameObject ResRoot {
		get {
			if (m_resRoot == null) {
				m_resRoot = new GameObject ("ResRoot");
				Object.DontDestroyOnLoad (m_resRoot);
			}
			return m_resRoot;
		}
		
	}
	public GameObject DarkSeaRoot {
		get {
			// Builds the DarkSea root with a LodDarkSea component and two child objects, mask and
			// fx, which are wired into its maskRoot and effectRoot. DontDestroyOnLoad is applied
			// to the root last; the children are parented beneath it, so they persist with it.
			if (m_darkSeaRoot == null) {
				m_darkSeaRoot = new GameObject ("DarkSea");
				LodDarkSea lod = m_darkSeaRoot.AddComponent<LodDarkSea> ();
				lod.m_alwaysUpdateLod = true;
				Transform darkSeaRootTransform = m_darkSeaRoot.transform;
				GameObject mask = new GameObject ("mask");
				lod.maskRoot = mask.transform;
				lod.maskRoot.parent = darkSeaRootTransform;
				GameObject effectRoot = new GameObject ("fx");
				lod.effectRoot = effectRoot.transform;
				lod.effectRoot.parent = darkSeaRootTransform;
				Object.DontDestroyOnLoad (m_darkSeaRoot);
			}
			return m_darkSeaRoot;
		}
	}
	public GameObject RectAreaRoot {
		get {
			if (m_rectAreaRoot == null) {
				m_rectAreaRoot = new GameObject ("RectArea");
				Object.DontDestroyOnLoad (m_rectAreaRoot);
			}
			return m_rectAreaRoot;
		}
	}
	
	public Transform[] Territory {
		get {
			
			if (m_territoryList == null) {
				GameObject territory = new GameObject ("Territory");
				m_territory = territory;
				
				Object.DontDestroyOnLoad (m_territory);
				// Three fixed slots, filled in the order below; callers index the returned array
				// by position.
				m_territoryList = new Transform[]{null,null,null};
				
				GameObject mapTerritory = new GameObject ("MapTerritory");
				Transform transMapTerritory = mapTerritory.transform;
				transMapTerritory.parent = territory.transform;
				m_territoryList [0] = transMapTerritory;
				
				
				GameObject minimapTerritoryMy = new GameObject ("MiniMapTerritoryMy");
				Transform transMiniMapTerritoryMy = minimapTerritoryMy.transform;
				transMiniMapTerritoryMy.parent = territory.transform;
				m_territoryList [1] = transMiniMapTerritoryMy;
				
				GameObject minimapTerritoryOther = new GameObject ("MiniMapTerritoryOther");
				Transform transMiniMapTerritoryOther = minimapTerritoryOther.transform;
				transMiniMapTerritoryOther.parent = territory.transform;
				m_territoryList [2] = transMiniMapTerritoryOther;
				
			}
			return m_territoryList;
		}
		
	}
	public GameObject TroopLine {
		get {
			if (m_troopLine == null) {
				m_troopLine = new GameObject ("AllTroopLines");
				
				Object.DontDestroyOnLoad (m_troopLine);
			}
			return m_troopLine;
		}
		
	}
	public GameObject Troop {
		get {
			
			if (m_troop == null) {
				m_troop = new GameObject ("AllTroops");
				Object.DontDestroyOnLoad (m_troop);
				// TroopMgr is attached only when the root is built, so a rebuilt root gets a new
				// TroopMgr.
				m_troop.AddComponent<TroopMgr> ();
			}
			return m_troop;
		}
		
	}
	public GameObject Island {
		get {
			if (m_Island == null) {
				m_Island = new GameObject ("AllIsland");
				Object.DontDestroyOnLoad (m_Island);
			}
			return m_Island;
		}
		
	}
	public GameObject Reef {
		get {
			if (m_Reef == null) {
				m_Reef = new GameObject ("AllReefs");
				m_Reef.AddComponent<LodReef> ();
				// GetComponent fetches the LodReef that was just added, so its m_alwaysUpdateLod
				// flag is set before the root is returned.
				m_Reef.GetComponent<LodReef> ().m_alwaysUpdateLod = true;
				Object.DontDestroyOnLoad (m_Reef);
			}
			return m_Reef;
		}
		
	}
	public GameObject IslandPool {
		get {
			if (m_IslandPool == null) {
				m_IslandPool = new GameObject ("IslandPool");
				Object.DontDestroyOnLoad (m_IslandPool);
			}
			return m_IslandPool;
		}
		
	}
	public GameObject Ornament {
		get {
			if (m_Ornament == null) {
				m_Ornament = new GameObject ("AllOrnaments");
				Object.DontDestroyOnLoad (m_Ornament);
			}
			return m_Ornament;
		}
		
	}
	public GameObject Border {
		get {
			if (m_Border == null) {
				// Reading Reef here creates the reef root if it does not exist yet. An existing
				// child named Border is reused rather than duplicated; otherwise a new one is
				// parented under the reef, so it shares the reef's lifetime and is destroyed with
				// it.
				Transform transBorder = Reef.transform.FindChild("Border");
				if(transBorder==null){
					m_Border = new GameObject ("Border");
					m_Border.transform.parent = Reef.transform;
				}else{
					m_Border = transBorder.gameObject;
				}

			}
			return m_Border;
		}
		
	}
	public GameObject MyBuilding {
		get {
			// buildingParent is not marked DontDestroyOnLoad. The setter lets a caller substitute
			// its own object, which OnRestart then destroys like any other root.
			if (m_myBuilding == null) {
				m_myBuilding = new GameObject ("buildingParent");
				return m_myBuilding;
			}
			return m_myBuilding;
		}
		set {
			m_myBuilding = value;
		}
	}
	public Transform FightFX {
		get {
			if (m_fightFX == null) {
				// Reading FightFXRoot creates the AllFightFX root if needed; its transform is
				// cached and returned on later calls.
				GameObject fightFX = FightFXRoot;
				m_fightFX = fightFX.transform;
			}
			return m_fightFX;
		}
		
	}
	public GameObject FightFXRoot {
		get {
			
			if (m_fightFXRoot == null) {
				m_fightFXRoot = new GameObject ("AllFightFX");
				
			}
			return m_fightFXRoot;
		}
	}
	public GameObject Cloud{
		get{
			if(m_Cloud==null){
				m_Cloud = new GameObject("AllClouds");
				Object.DontDestroyOnLoad(m_Cloud);
			}
			return m_Cloud;
		}
	}
}
