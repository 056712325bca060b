/*
 * Spawns a copy of cityDownParticle at this object's position. It then destroys the copy and this
 * object one second after the particle system's duration.
 */
using UnityEngine;
using System.Collections;

public class CityTransDown : MonoBehaviour {

	public GameObject cityDownParticle;

	private GameObject cityDown;
	
	void Start () 
	{
		cityDown = Object.Instantiate(cityDownParticle) as GameObject;
		cityDown.transform.position = transform.position;
		cityDown.SetActive(true);
		StartCoroutine("DestroySelf");
	}

	IEnumerator DestroySelf()
	{
		// The prefab's root must carry a ParticleSystem.
		yield return new WaitForSeconds(cityDown.particleSystem.duration + 1.0f);
		Destroy(cityDown);
		Destroy(gameObject);
	}
}
