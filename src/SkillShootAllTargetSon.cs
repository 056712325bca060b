/*
 * A plain helper, not a component, that starts one of two area skill effects, gas bomb or thunder,
 * for one side of a battle. InitShoot records the troop id and effect code, then spawns the
 * matching pooled effect. It fills that effect's target and damage lists by looking up each of the
 * ship creator's SkillTargetIndexs among the opposing side's ships. Effect codes are compared
 * against constants fetched from Lua on every check. A non-zero m_troopid marks an active effect,
 * and OnDespawn, which the gas bomb calls when it is despawned, resets it.
 */
using UnityEngine;

//技能 全部目标射击的种类中，再分为多个不同形式的技能特效
public class SkillShootAllTargetSon {
  public bool isAttacker;
  BattleObjCreator shipCreator;

  public int m_skilleffect;//技能效果
  public long m_troopid;//出棋技能的id
  public int m_trooppos;//出棋技能的位置

  public Transform parentTransform;

  public GameObject m_skillObj;

  public SkillShootAllTargetSon() {
  }

  public void Init(BattleObjCreator boc, bool isattacker, Transform parent) {
    shipCreator = boc;
    isAttacker = isattacker;
    m_troopid = 0;
    parentTransform = parent;
  }

  public void CheckHideSkillObj() {
    // Zero means no effect is active, so there is nothing to hide.
    if (m_troopid == 0) {
      return;
    }

    if (m_skilleffect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_GASBOMB") ||
        m_skilleffect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_THUNDER")) {
      //将技能特效隐藏后，会提前将m_troopid置为0
      PoolManager.Despawn(m_skillObj);
    }
  }

  public void OnDespawn() {
    m_troopid = 0;
    m_skillObj = null;
  }

  /// <summary>
  /// Returns true only when it spawned an effect.
  /// </summary>
  bool CheckInitNewSkill(int skilleffect, Transform thunderpoint) {
    if (skilleffect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_GASBOMB")) {
      GameObject gasbombRoot = PoolManager.Spawn("SkillGasBombs", false);
      gasbombRoot.GetComponent<SkillShootGasBomb>().StartGasBomb(shipCreator.transform.position, isAttacker, this);
      gasbombRoot.GetComponent<SkillShootGasBomb>().m_target.Clear();
      gasbombRoot.GetComponent<SkillShootGasBomb>().m_damage.Clear();
      // SkillTargetIndexs and SkillTargetDamages are read by the same index, and an index with no
      // matching ship is skipped. The effect's two lists therefore stay aligned with each other
      // but may be shorter than the creator's lists.
      for (int i = 0; i < shipCreator.SkillTargetIndexs.Count; i++) {
        if (GetBoatByPos(shipCreator.SkillTargetIndexs[i], isAttacker) != null) {
          Transform bo = GetBoatByPos(shipCreator.SkillTargetIndexs[i], isAttacker).transform;
          gasbombRoot.GetComponent<SkillShootGasBomb>().m_target.Add(bo);
          gasbombRoot.GetComponent<SkillShootGasBomb>().m_damage.Add(shipCreator.SkillTargetDamages[i]);
        }
      }
      m_skillObj = gasbombRoot;
      return true;
    }
    else if (skilleffect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_THUNDER")) {
      GameObject thunderRoot = PoolManager.Spawn("SkillThunder", false);
      thunderRoot.GetComponent<SkillShootThunder>().StartThunder(thunderpoint, isAttacker, this, shipCreator);
      thunderRoot.GetComponent<SkillShootThunder>().m_target.Clear();
      thunderRoot.GetComponent<SkillShootThunder>().m_damage.Clear();
      for (int i = 0; i < shipCreator.SkillTargetIndexs.Count; i++) {
        if (GetBoatByPos(shipCreator.SkillTargetIndexs[i], isAttacker) != null) {
          Transform bo = GetBoatByPos(shipCreator.SkillTargetIndexs[i], isAttacker).transform;
          thunderRoot.GetComponent<SkillShootThunder>().m_target.Add(bo);
          thunderRoot.GetComponent<SkillShootThunder>().m_damage.Add(shipCreator.SkillTargetDamages[i]);
        }
      }
      m_skillObj = thunderRoot;
      return true;
    }
    // Any other effect code spawns nothing and leaves m_skillObj unchanged.
    return false;
  }

  public void InitShoot(long troopid, int trooppos, int skilleffect, Transform thunderpoint) {
    m_troopid = troopid;
    m_skilleffect = skilleffect;
    CheckInitNewSkill(skilleffect, thunderpoint);
  }

  /// <summary>
  /// Returns the first ship whose m_posIndex equals pos, searching DefendList when isattacker is
  /// true and AttackList otherwise, or null when none matches. Every listed ship must carry a
  /// CombatComponent.
  /// </summary>
  GameObject GetBoatByPos(int pos, bool isattacker) {
    if (isattacker) {
      for (int i = 0; i < shipCreator.DefendList.Count; i++) {
        if (shipCreator.DefendList[i].GetComponent<CombatComponent>().m_posIndex == pos) {
          return shipCreator.DefendList[i];
        }
      }
    }
    else {
      for (int i = 0; i < shipCreator.AttackList.Count; i++) {
        if (shipCreator.AttackList[i].GetComponent<CombatComponent>().m_posIndex == pos) {
          return shipCreator.AttackList[i];
        }
      }
    }
    return null;
  }
}
