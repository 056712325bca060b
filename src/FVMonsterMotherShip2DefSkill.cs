/*
 * Declares an empty skill type; all of its behavior comes from FVMotherShipSkillBase.
 */
using UnityEngine;

public class FVMonsterMotherShip2DefSkill : FVMotherShipSkillBase {

}
