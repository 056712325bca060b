/*
 * A singleton that builds a fixed table of three skills, keyed by index 101, 201 and 1, each with
 * an ordered list of particle prefabs fetched by name from TerrainManager. Callers look prefabs up
 * by skill index and list position. The class also holds the single and group skill type constants
 * that SkillComponent compares against.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillConfig:MonoBehaviour {
	public class Skill{
		public int m_skillIndex;
		public List<GameObject> m_skillParticlePrefab;
	}
	
	public List<Skill> m_allSkill;
	public static SkillConfig Instance{get; private set;}
	
	public const int skillTypeSingle = 0;
	public const int skillTypeGroup = 1;
	
	void Awake () {
		// TerrainManager must already be set up, since every prefab comes from it. Instance points
		// at the most recent SkillConfig to wake, and OnDestroy clears it.
		Instance = this;
		m_allSkill = new List<Skill>();
		Skill FangwulingShield = new Skill();
		Skill MoshuSucck = new Skill();
		Skill huiseshandian = new Skill();
		FangwulingShield.m_skillIndex = 101;
		FangwulingShield.m_skillParticlePrefab
		= new List<GameObject>();
		FangwulingShield.m_skillParticlePrefab.Add
		(TerrainManager.getInstance().GetMapParticlePrefabByName("buff01_loop"));
		FangwulingShield.m_skillParticlePrefab.Add
		(TerrainManager.getInstance().GetMapParticlePrefabByName("buff01"));
		MoshuSucck.m_skillIndex = 201;
		MoshuSucck.m_skillParticlePrefab = new List<GameObject>();
		MoshuSucck.m_skillParticlePrefab.Add
		(TerrainManager.getInstance().GetMapParticlePrefabByName("buff02_loop"));
		MoshuSucck.m_skillParticlePrefab.Add
		(TerrainManager.getInstance().GetMapParticlePrefabByName("buff02"));
		
		huiseshandian.m_skillIndex = 1;
		huiseshandian.m_skillParticlePrefab = new List<GameObject>();
		huiseshandian.m_skillParticlePrefab.Add
		(TerrainManager.getInstance().GetMapParticlePrefabByName("FX_fhz_01"));
		huiseshandian.m_skillParticlePrefab.Add
		(TerrainManager.getInstance().GetMapParticlePrefabByName("FX_fhz_002"));
		huiseshandian.m_skillParticlePrefab.Add
		(TerrainManager.getInstance().GetMapParticlePrefabByName("FX_fhz_003"));
		m_allSkill.Add(FangwulingShield);
		m_allSkill.Add(MoshuSucck);
		m_allSkill.Add(huiseshandian);
	}
	
	void OnDestroy (){
		Instance = null;
	}
	
	public GameObject getSkillParticlePrefab(int skillindex,int type){
		
		// Returns from the first skill with a matching index, and type is the position in its
		// prefab list, so (101, 1) gives the second prefab added for 101. An unknown index returns
		// null, while a type past the end of the list throws ArgumentOutOfRangeException.
		for (int i = 0; i < m_allSkill.Count; i++) {
			if(skillindex == m_allSkill[i].m_skillIndex){
				return m_allSkill[i].m_skillParticlePrefab[type];
			}
		}
		return null;
	}
}
