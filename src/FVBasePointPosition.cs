/*
 * Holds a battlefield's queueing layout: serialized attack and defend positions and rotations,
 * attack reinforcement and centre positions, a single defend reinforcement position, and a
 * Transform anchor for each side. The getters return the stored arrays themselves, so callers who
 * write into them change this component's data.
 */
using System.Collections.Generic;
using UnityEngine;


public class FVBasePointPosition : MonoBehaviour
{
    //攻击排队位置
    public List<Transform> AttackPosPoint;
    // 防守排队位置
    public List<Transform> DefendPosPoint;
    //攻击增援位置
    public List<Transform> atkPosReinforcePoint;
    //攻击中心点
    public List<Transform> atkCenterObj;
    //防守增援位置
    public Transform defPosReinforcePoint;

    //攻击方位置
    public Transform atkTrans;
    //防守方位置
    public Transform defTrans;

    [SerializeField]
    public Vector3[] AttackPos;

    [SerializeField]
    private Quaternion[] AttackPosRotion;

    [SerializeField]
    private Vector3[] AttackCenterPos;

    //for test
    [SerializeField]
    private Vector3[] atkPosTest;
    [SerializeField]
    private Vector3[] DefendPos;

    [SerializeField]
    private Quaternion DefendPosRotion;

    [SerializeField]
    private Vector3[] atkPosReinforce;

    [SerializeField]
    private Vector3 defPosReinforce;

    [SerializeField]
    private float rdW = 0.05f;

    [SerializeField]
    private float rdH = 0.05f;


    /// <summary>
    /// Replaces the three Transform queue lists with new empty lists at startup, which discards any
    /// entries the inspector gave them; atkCenterObj is not reset.
    /// </summary>
    private void Awake()
    {
        AttackPosPoint = new List<Transform>();
        atkPosReinforcePoint = new List<Transform>();
        DefendPosPoint = new List<Transform>();
    }

    /// <summary>
    /// Lengths come from the serialized position arrays, not from the Transform lists.
    /// </summary>
    public int GetAtkLength()
    {
        return AttackPos.Length;
    }

    public Vector3[] GetAllAtkPos()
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

    public Vector3[] GetAtkPosReinforce()
    {
        return atkPosReinforce;
    }

    public Vector3 GetDefPosReinforce()
    {
        return defPosReinforce;
    }

    public Quaternion[] GetAtkRotation()
    {
        return AttackPosRotion;
    }

    public Quaternion GetDefRotation()
    {
        return DefendPosRotion;
    }

    public Transform GetAtkTrans()
    {
        return atkTrans;
    }

    public Transform GetDefTrans()
    {
        return defTrans;
    }

    public Vector3[] GetAtkCenterPos()
    {
        return AttackCenterPos;
    }
}
