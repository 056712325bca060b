/*
 * Holds preset layout data for attackers and defenders around a base point: position arrays, one
 * rotation per side, a reinforcement position per side and anchor transforms. The values are
 * serialized so they can be set on the prefab. The class computes nothing and only exposes them
 * through getters.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasePointPostion : MonoBehaviour
{
    public List<Transform> AttackPosPoint;
    public List<Transform> DefendPosPoint;
    public Transform atkPosReinforcePoint;
    public Transform defPosReinforcePoint;

    public Transform atkTrans;
    public Transform defTrans;

    [SerializeField] Vector3[] AttackPos;       //预设用
    [SerializeField] Quaternion AttackPosRotion;       //预设用
    [SerializeField] Vector3[] DefendPos;       //预设用
    [SerializeField] Quaternion DefendPosRotion;       //预设用
    [SerializeField] Vector3 atkPosReinforce;       //预设用
    [SerializeField] Vector3 defPosReinforce;       //预设用

    [SerializeField] float rdW = 0.05f;
    [SerializeField] float rdH = 0.05f;

    /// <summary>
    /// 攻击预设点array大小
    /// </summary>
    /// <returns></returns>
    public int GetAtkLength()
    {
        return AttackPos.Length;
    }

    /// <summary>
    /// 获得攻击预设点位置
    /// </summary>
    /// <returns></returns>
    public Vector3[] GetAtkPos()
    {
        // Returns the stored array itself, not a copy, so a caller that writes into it changes the
        // preset for every later caller; GetDefPos behaves the same way.
        return AttackPos;
    }

    /// <summary>
    /// 防守预设点array大小
    /// </summary>
    /// <returns></returns>
    public int GetDefLength()
    {
        return DefendPos.Length;
    }

    /// <summary>
    /// 获得防守预设点位置
    /// </summary>
    /// <returns></returns>
    public Vector3[] GetDefPos()
    {
        return DefendPos;
    }
    /// <summary>
    /// 获得攻击预设部队增援位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetAtkPosReinforce()
    {
        return atkPosReinforce;
    }

     /// <summary>
    /// 获得防守预设部队增援位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetDefPosReinforce()
    {
        return defPosReinforce;
    }

    public Quaternion GetAtkRotation()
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
}
