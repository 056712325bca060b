/*
 * Scene component that exposes map size and shared prefabs for world map points through a static
 * instance. The instance is set in Awake and cleared on destroy, so GetInstance returns null
 * before Awake or after the object is gone. Awake loads most mesh prefabs from the terrain
 * manager's pool and the map UI from a bundle; the other public fields are not set here.
 */
using UnityEngine;

public class SeaMapConfig : MonoBehaviour
{
	private static SeaMapConfig s_Instance = null;
	public static SeaMapConfig GetInstance()
	{
		return s_Instance;
	}

	void Awake()
	{
		s_Instance = this;

		treasureMesh = TerrainManager.getInstance().GetMapPoolPrefabByName("Treasure");
        monsterMesh = TerrainManager.getInstance().GetMapPoolPrefabByName("Monster");
        resEnergyMesh = TerrainManager.getInstance().GetMapPoolPrefabByName("ResEnergyFactory");
        resOilMesh = TerrainManager.getInstance().GetMapPoolPrefabByName("ResOilfield");
        resSteelMesh = TerrainManager.getInstance().GetMapPoolPrefabByName("ResSteelWorks");
        resVillaMesh = TerrainManager.getInstance().GetMapPoolPrefabByName("ResVilla");
        uiMap = BundleManager.Instance.GetObject("WorldMapUI", "UIMap", true) as GameObject;

	}

    void OnDestroy()
    {
        s_Instance = null;
    }

	public int mapWidth = 1024;
	public int mapHeight = 512;

	public GameObject monsterMesh;
	public GameObject treasureMesh;
    public GameObject treasureMapMesh;
	public GameObject resEnergyMesh;
	public GameObject resFisheryMesh;
	public GameObject resOilMesh;
	public GameObject resSteelMesh;
	public GameObject resVillaMesh;
	public GameObject uiMap;
    public GameObject atkHalo;
    public GameObject defHalo;
    
	/*
    化身出征动作 动画库
    */
    public AnimationClip[] m_sendTroopAnims;
}
