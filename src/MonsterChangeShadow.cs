/*
 * Activates the attack shadow when isattack is 1 and the defence shadow otherwise; neither is ever
 * deactivated here.
 */
using UnityEngine;

public class MonsterChangeShadow : MonoBehaviour {
	
	public Transform m_atkShadow;
	public Transform m_defShadow;
	
	public void ShowMonsterShadow(int isattack)
	{
		if(isattack==1)
		{
			m_atkShadow.gameObject.SetActive(true);
		}
		else
		{
			m_defShadow.gameObject.SetActive(true);
		}
	}
}
