/*
 * Exposes three island GameObject references as serialized component fields.
 */
using UnityEngine;

public class CameraIsland : MonoBehaviour 
{
	public GameObject island_5P;
	public GameObject island_8P;
	public GameObject island_12P;
}
