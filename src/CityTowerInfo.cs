/*
 * Per-tower data holder: ids, durability, per-exterior material arrays, a damage material, show
 * and attack UV animation settings, and a normal-state effect instance whose children are chosen
 * by exterior index.
 */
using UnityEngine;

public class CityTowerInfo : MonoBehaviour {
	public int m_assetID;				// 城防
	public long m_dbID;					// 数据库ID
	public bool m_isBattleTower;		// 是否是战场上的城防
	public int m_allDurable;			// 防守为耐久
	public Material[] m_TowerNoZTests;	// 无视深度遮挡的建筑材质
	public Material[] m_TowerSelectEffects;	// 建筑选择材质
	public Material m_TowerDamage;		// 损坏的材质

	public GameObject m_buildingNormalEfx;				// 普通状态下特效
	public GameObject[] m_buildingNormalEfxs;
	public UVAnimStruct m_towerShow;
	public UVAnimStruct m_towerAttack;

	public void SetTowerShowAnim(UVAnimStruct uVAnim){
		m_towerShow = uVAnim;
	}

	public void SetTowerAttackAnim(UVAnimStruct uVAnim){
		m_towerAttack = uVAnim;
	}

	public void CopyComponentData(GameObject objPrefab){
		CityTowerInfo buildingInfo = objPrefab.GetComponent<CityTowerInfo>();
		if(null == buildingInfo){
			return;
		}

		// Material arrays are shared by reference with the prefab's component, not cloned; a
		// prefab without CityTowerInfo leaves everything unchanged.
		this.m_TowerNoZTests = buildingInfo.m_TowerNoZTests;
		this.m_TowerSelectEffects = buildingInfo.m_TowerSelectEffects;
		this.m_TowerDamage = buildingInfo.m_TowerDamage;

		if(buildingInfo.m_buildingNormalEfx)
		{
			// Each call makes a new effect instance; its direct children, in hierarchy order, fill
			// m_buildingNormalEfxs so an exterior index selects one of them.
			GameObject efx = Instantiate(buildingInfo.m_buildingNormalEfx) as GameObject;
			m_buildingNormalEfx = efx;
			
			int npcCount = m_buildingNormalEfx.transform.childCount;
			m_buildingNormalEfxs = new GameObject[npcCount];
			for (int i = 0; i < npcCount; ++i)
			{
				m_buildingNormalEfxs[i] = m_buildingNormalEfx.transform.GetChild(i).gameObject;
			}
		}
	}
}
