/*
 * Swaps the material on every listed object between default, monster and shield variants. Awake
 * replaces any inspector default with the first object's shared material. Assigning
 * renderer.material gives each renderer its own material instance.
 */
using UnityEngine;

public class MonsterChangeMat : MonoBehaviour {
	
	public Material m_defaultMaterial;
	public Material m_monsterMaterial;
	public Material m_defaultShieldMt;
	public Material m_monsterShieldMt;
	
	public GameObject[] m_needChangeObj;
	private bool isDefault;
	
	private void Awake()
	{
		isDefault = true;
		
		// Requires at least one entry in m_needChangeObj.
		m_defaultMaterial = m_needChangeObj[0].renderer.sharedMaterial;
		
	}
	
	public void ChangeToDefaultMat()
	{
		
		if(m_defaultMaterial == null || m_needChangeObj == null)
		{
			return;
		}
		
		foreach(GameObject obj in m_needChangeObj)
		{
			obj.renderer.material = m_defaultMaterial;
		}
		
		isDefault = true;
	}
	
	
	
	public void ChangeToMonsterMat()
	{
		if(m_needChangeObj == null || m_monsterMaterial == null)
		{
			return;
		}
		
		foreach(GameObject obj in m_needChangeObj)
		{
			obj.renderer.material = m_monsterMaterial;
		}
		
		isDefault = false;
	}
	
	
	/// <summary>
	/// Unlike the other two swaps, the shield swaps leave isDefault unchanged.
	/// </summary>
	public void ChangeToDefaultShield()
	{
		if(m_needChangeObj == null || m_defaultShieldMt == null)
		{
			return;
		}
		
		foreach(GameObject obj in m_needChangeObj)
		{
			obj.renderer.material = m_defaultShieldMt;
		}
	}
	
	public void ChangeToMonsterShield()
	{
		if(m_needChangeObj == null || m_monsterShieldMt == null)
		{
			return;
		}
		
		foreach(GameObject obj in m_needChangeObj)
		{
			obj.renderer.material = m_monsterShieldMt;
		}
	}
}
