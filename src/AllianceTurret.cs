using UnityEngine;

public class AllianceTurret : MonoBehaviour
{
	public GameObject fireObj;

	public GameObject[] fire = new GameObject[4];

	/// <summary>
	/// id indexes fire (4 muzzles by default); each flash is parented to the muzzle and removed
	/// after 0.5 seconds.
	/// </summary>
	public void SetPlayOpenFire(int id)
	{
		GameObject gameObject = Object.Instantiate(fireObj) as GameObject;
		gameObject.transform.parent = fire[id].transform;
		gameObject.transform.position = fire[id].transform.position;
		gameObject.transform.rotation = fire[id].transform.rotation;
		Object.Destroy(gameObject, 0.5f);
	}

	public void SetStopOpenFire(int id)
	{
	}

	public void SetAllStopOpenFire()
	{
	}
}
