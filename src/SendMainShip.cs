/*
 * Forces the object's local scale to one on Awake.
 */
using UnityEngine;

public class SendMainShip:MonoBehaviour
{
	public int assestID=0;
	public Vector3 scale = Vector3.one;
	void Awake()
	{
		this.transform.localScale= Vector3.one;
	}
}
