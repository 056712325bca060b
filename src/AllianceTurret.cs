/*
 * Plays short muzzle flashes at indexed fire points on an alliance turret.
 */
using UnityEngine;

public class AllianceTurret : MonoBehaviour
{
	public GameObject fireObj;

	public GameObject[] fire = new GameObject[4];

	public void SetPlayOpenFire(int id)
	{
		// Each flash is parented to fire[id], copies its pose, and is destroyed after half a
		// second.
		GameObject flash = Object.Instantiate(fireObj) as GameObject;
		flash.transform.parent = fire[id].transform;
		flash.transform.position = fire[id].transform.position;
		flash.transform.rotation = fire[id].transform.rotation;
		Object.Destroy(flash, 0.5f);
	}

	public void SetStopOpenFire(int id)
	{
	}

	public void SetAllStopOpenFire()
	{
	}
}
