/*
 * Holds a battle map's anchor points both as Transforms and as Vector3 positions set on the
 * component; the getters hand back the Vector3 fields plus the attack and defence transforms.
 */
using UnityEngine;

public class FVMapBasePointPosition : MonoBehaviour
{
	public Transform[] allPoint;
	public Transform centerPoint;	
	public Transform pointReinforce;

	public Vector3[] allPos;
	public Vector3 centerPos;	
	public Vector3 posReinforce;

	public Vector3 troopCenterPos;	
	public Vector3 proLPos;
	public Vector3 proRPos;

	[SerializeField]
	float rdW = 0.05f;	
	[SerializeField]
	float rdH = 0.05f;
	
	public Transform atkTrans;	
	public Transform defTrans;	
	public Transform troopCenter;

	public Transform proLeft;
	public Transform proRight;
		
	public int GetPosLength()
	{
		return allPos.Length;
	}
		
	public Vector3[] GetAllPos()
	{
		return allPos;
	}
	
	/// <summary>
	/// Returns troopCenterPos, not centerPos.
	/// </summary>
	public Vector3 GetCenterPos()
	{
		return troopCenterPos;
	}
		
	public Vector3 GetReinforcePos()
	{		
		return posReinforce;
	}

	public Transform GetAtkTrans()
	{
		return atkTrans;
	}
	
	public Transform GetDefTrans()
	{
		return defTrans;
	}	

	/// <summary>
	/// Left and right positions come from the stored proLPos and proRPos, not from the proLeft and
	/// proRight transforms.
	/// </summary>
	public Vector3 GetProLPos()
	{	
		return proLPos;
	}
	public Vector3 GetProRPos()
	{
		return proRPos;
	}
}
