/*
 * Plain holder of three Vector3 fields with no behaviour.
 */
using UnityEngine;

public class MyMoveInfo
{
	public Vector3 nowPos;
	public Vector3 nowDir;
	public Vector3 tarDir;
}
