/*
 * Destroys its own GameObject three seconds after DestroyDelay is called, through a coroutine that
 * waits and then destroys it.
 */
using UnityEngine;
using System.Collections;

public class CityBuildingAnimController : MonoBehaviour
{
	public void DestroyDelay()
	{
		StartCoroutine(DestroyBuildingParticle(3));
	}
	
	IEnumerator DestroyBuildingParticle(float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy(this.gameObject);
	}
}
