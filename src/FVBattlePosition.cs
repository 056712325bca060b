/*
 * Holds battle layout data set in the inspector: position arrays, a rotation and a reinforcement
 * offset for each side, plus scene Transform lists and anchors. The getters return the stored
 * values directly, so the arrays callers get are the component's own instances, and writing to
 * their elements changes this component's data.
 */
using UnityEngine;
using System.Collections.Generic;

public class FVBattlePosition : MonoBehaviour
{
	[SerializeField]
	private Vector3[] AttackPos;
	[SerializeField]
	private Vector3[] AttackMFrontPos;
	[SerializeField]
	private Vector3[] AttackMBackPos;
	[SerializeField]
	private Quaternion AttackPosRotion;
	[SerializeField]
	private Vector3[] DefendPos;
	[SerializeField]
	private Vector3[] DefendMFrontPos;
	[SerializeField]
	private Vector3[] DefendMBackPos;
	[SerializeField]
	private Quaternion DefendPosRotion;
	[SerializeField]
	private float rdW = 0.05f;
	[SerializeField]
	private float rdH = 0.05f;
	[SerializeField]
	private Vector3 atkPosReinforce;
	[SerializeField]
	private Vector3 defPosReinforce;
	/// <summary>
	/// These Transform lists are public and set from outside; no getter here reads them.
	/// </summary>
	public List<Transform> AttackPosPoint;
	public List<Transform> AttackMFrontPoint;
	public List<Transform> AttackMBackPoint;

	public List<Transform> DefendPosPoint;
	public List<Transform> DefendMFrontPoint;
	public List<Transform> DefendMBackPoint;
	public Transform atkPosReinforcePoint;
	public Transform defPosReinforcePoint;
	public Transform atkTrans;
	public Transform defTrans;

	public int GetAtkLength()
	{
		// Gives the element count of the same array GetAtkPos returns, so loops over that array
		// can use it as their bound.
		return AttackPos.Length;
	}
	public Vector3[] GetAtkPos()
	{
		return AttackPos;
	}
	public int GetDefLength()
	{
		return DefendPos.Length;
	}
	public Vector3[] GetDefPos()
	{
		return DefendPos;
	}
	public Vector3 GetAtkPosReinforce()
	{
		return atkPosReinforce;
	}
	public Vector3 GetDefPosReinforce()
	{
		return	defPosReinforce;
	}
	public Quaternion GetAtkRotation()
	{
		return AttackPosRotion;
	}
	public Quaternion GetDefRotation()
	{
		return DefendPosRotion;
	}
	/// <summary>
	/// atkTrans and defTrans are also public fields, so these getters return the same references
	/// that direct field access would.
	/// </summary>
	public Transform GetAtkTrans()
	{
		return atkTrans;
	}
	public Transform GetDefTrans()
	{
		return defTrans;
	}
}
