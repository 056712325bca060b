/*
 * Adds no members of its own to FVMotherShipSkillBase.
 */
using UnityEngine;

public class FVMonsterMotherShip3DefSkill2 : FVMotherShipSkillBase
{
}
