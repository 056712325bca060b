using System;
using UnityEngine;

/// <summary>
/// Mount of a main ship's equipment weapons: where the weapons of each equipment part stand
/// (local to the mount), and the weapons made for the equipment set on it.
/// </summary>
public class MainShipWeaponBase : MonoBehaviour
{
    [Serializable]
    public class PartPos
    {
        public Vector3[] pos;
    }

    public FVMothershipWeaponBase[] m_weapon;
    public int m_group;
    public int m_type;
    public MSEquipPart part;

    /// <summary>
    /// One entry per MSEquipPart value from Front (1): partPos[(int)part - 1].
    /// </summary>
    public PartPos[] partPos;

    /// <summary>
    /// A part with no positions given has one weapon, at the mount itself.
    /// </summary>
    public Vector3[] GetWeaponPos(MSEquipPart equipPart)
    {
        int index = (int)equipPart - 1;
        if (partPos != null && index >= 0 && index < partPos.Length && partPos[index] != null
            && partPos[index].pos != null && partPos[index].pos.Length > 0)
        {
            return partPos[index].pos;
        }
        return new Vector3[] { Vector3.zero };
    }

    /// <summary>
    /// Where weapon number id of the part stands; an id past the last position wraps round.
    /// </summary>
    public Vector3 GetWeaponPos(MSEquipPart equipPart, int id)
    {
        Vector3[] pos = GetWeaponPos(equipPart);
        return pos[Mathf.Abs(id) % pos.Length];
    }

    /// <summary>
    /// Makes the weapons for the equipment: each mount kind places them its own way.
    /// </summary>
    public virtual void creatWeaponByType(MainShipEquData equData)
    {
        part = (MSEquipPart)equData.part;
        m_group = equData.group;
        m_type = equData.type;
    }

    public void CreatWeapon(MainShipEquData equData)
    {
        creatWeaponByType(equData);
    }
}
