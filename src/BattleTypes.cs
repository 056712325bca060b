/*
 * Declares the enums and small value types the battle code shares, covering equipment slots,
 * missiles, monsters, movement, rally, relics, shields, buffs, troops and animation kinds. Two of
 * the structs are [Serializable], so Unity can show them and save them in the inspector. An
 * internal struct holds movement ratios. There is no logic here: all behaviour comes from code
 * that switches on these values or stores them.
 */
using System;
using UnityEngine;

public enum MSEquipPart
{
    /// <summary>
    /// Numbering starts at 1, so default(MSEquipPart) is 0, which matches no member. Max is 7, one
    /// past Above, so a loop from Front while below Max visits all six slots.
    /// </summary>
    Front = 1,
    Middle = 2,
    Rear = 3,
    Ahead = 4,
    Back = 5,
    Above = 6,
    Max = 7,
}

public enum MissileType
{
    Normal = 0,
    Bullet = 1,
    Laser = 2,
    /// <summary>
    /// None is 3, not 0, so a zeroed field reads as Normal rather than None.
    /// </summary>
    None = 3,
    SmallMissile = 4,
}

public enum MonsterState
{
    Null = 0,
    Idle = 1,
    Attack = 2,
    Die = 3,
}

public enum MoveDirection
{
    None = 0,
    To = 1,
    Back = 2,
}

public enum MoveMode
{
    None = 0,
    Travel = 1,
    Straight = 2,
}

public enum RallyState
{
    Near = 0,
    Normal = 1,
    Far = 2,
    Near_Normal = 3,
    Normal_Far = 4,
}

public enum Relics
{
    addHp = 0,
    decDmg = 1,
    addAtk = 2,
    addSpeed = 3,
}

public enum ShieldType
{
    None = 0,
    Energy = 1,
    Solid = 2,
}

public enum ShipGroupBuffs
{
    /// <summary>
    /// Values run without gaps from 0 to 31, 32 members in all.
    /// </summary>
    fire = 0,
    dizziness = 1,
    ridicule = 2,
    freeDamage = 3,
    contDamage = 4,
    upDamage = 5,
    addHp = 6,
    relicAddHp = 7,
    equAvoidControl = 8,
    equRemoveDizz = 9,
    equSlience = 10,
    humanShield = 11,
    humanTempShield = 12,
    godShield = 13,
    godTempShield = 14,
    machineShield = 15,
    machineTempShield = 16,
    equContBurn = 17,
    lockAttack = 18,
    removeDizz = 19,
    avoidControl = 20,
    slience = 21,
    upDefend = 22,
    contBuff = 23,
    consumedBuff = 24,
    curseDamaged = 25,
    blessAssist = 26,
    equAddhp = 27,
    equFreeNextDamage = 28,
    equLockAttack = 29,
    addOverLoadRound = 30,
    equDizziness = 31,
}

[Serializable]
public struct ShipGroupControl
{
    public float smallScale;
    public float bigScale;
    public int[] displayIndexs;
}

[Serializable]
public struct SkillPoints
{
    public GameObject[] points;
}

public enum TroopType
{
    Alliance = 0,
    Enemy = 1,
    Self = 2,
    Enmey_NIA = 3,
}

public enum UVAnimBoatType
{
    /// <summary>
    /// none is -1, so a zeroed field reads as destroyer rather than none.
    /// </summary>
    none = -1,
    destroyer = 0,
    submarine = 1,
    gunboat = 2,
    aircraft = 3,
    octopus = 4,
    aircraftPlane = 5,
    swirlMonster = 6,
    motherShip = 7,
}

public enum UVAnimUseType
{
    Normal = 0,
    Shipyard = 1,
    ShipyardMove = 2,
}

public enum WorldBossBuffType
{
    violent = 0,
}

public enum eOctMonster
{
    Octopus = 0,
    Crab = 1,
}

internal struct moveLenAndTimePer
{
    public float timePer;
    public float lenPer;
    public float speed;
    public bool isNormalSpeed;
}
