/*
 * Hides this GameObject when CloseAnim is invoked, rather than destroying it.
 */
using UnityEngine;

public class MapUIShipSkillActiveAnim:MonoBehaviour
{
	//startpanel 的animationEvent
	public void CloseAnim()
	{
		this.transform.gameObject.SetActive(false);
	}
}
