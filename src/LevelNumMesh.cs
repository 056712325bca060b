/*
 * Asset that stores an array of meshes as a ScriptableObject.
 */
using UnityEngine;

public class LevelNumMesh : ScriptableObject
{
	public Mesh[] numMesh;
}
