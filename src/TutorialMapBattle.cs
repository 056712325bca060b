/*
 * Drives a scripted tutorial on the world map. It spawns the player's city and a level-1 monster,
 * and later an elite monster. Battles are played round by round from fixed damage tables in
 * TutorialConfig. Update runs the battle-2 path (scripted skills, reinforcements and timed pauses)
 * when m_battleIndex is 2 and the ship creator's camera is Normal, and runs the battle-1 path
 * otherwise; spy flights are checked every frame. Pauses are reported to Lua with "SetCSNextStep"
 * and lifted through SetResumeFromPause and SetResumePauseRound. m_shipCreator is the shared
 * handle to the current monster's BattleObjCreator, and CreateEliteMonster replaces it.
 */
using UnityEngine;

public class TutorialMapBattle : MonoBehaviour
{


    public GameObject m_MonsterNormal;
    public GameObject m_MonsterElite;
    public GameObject m_MyCity;
    public string m_myName;

    public BattleObjCreator m_shipCreator;

    /// <summary>
    /// Gates both round timers. TutorialEnterBattleCS sets it, and a battle end or
    /// TutorialQuitBattleCS clears it.
    /// </summary>
    public bool isInBattle = false;
    /// <summary>
    /// Set when a scripted round pause is reached, when a time-based pause is applied, or when
    /// battle 1 ends with m_battleIndex 1. Only SetResumeFromPause clears it.
    /// </summary>
    public bool needPause = false;
    /// <summary>
    /// A time-based pause request from BattlePauseTime or SetPauseRound. While it is true, battle 2
    /// cannot start a round until SetResumePauseRound clears it.
    /// </summary>
    public bool needPauseRound = false;
    /// <summary>
    /// Index of the next entry in BattlePauseRound to wait for.
    /// </summary>
    public int tutorialPauseIndex = 0;


    /// <summary>
    /// m_t is the seconds since the last round. m_tCount is battle 2's elapsed-time clock, which is
    /// resynced to m_damageRound times the interval at each round.
    /// </summary>
    public float m_t = 0f;
    public float m_tCount = 0f;
    /// <summary>
    /// Incremented before each round is played, so the first round reads entry 1 of the damage
    /// tables and entry 0 is never played.
    /// </summary>
    public int m_damageRound = 0;
    /// <summary>
    /// Index of the next reinforcement, shared by reinforceEnterTime and reinforces.
    /// </summary>
    public int m_reinforceIndex = 0;

    public GameObject m_troop = null;
    public GameObject m_spy = null;
    /// <summary>
    /// When true, a spy that reaches its target starts the return flight instead of advancing the
    /// Lua step.
    /// </summary>
    public bool m_spyBack = false;

    public int m_pauseroundIndex = 0;

    public bool needPauseTroop = false;
    /// <summary>
    /// Value 2 selects the battle-2 update. Value 1 turns the end of battle 1 into a pause.
    /// </summary>
    public int m_battleIndex=0;

    /// <summary>
    /// Camera pose saved by StartCameraFollowReinforce and restored by SetCameraStopFollow.
    /// </summary>
    public Vector3 m_initCameraPos;
    public Vector3 m_initCameraEuler;

    void Awake()
    {
        isInBattle = false;
        m_t = 0f;
        tutorialPauseIndex = 0;
        needPause = false;
        needPauseRound = false;
        // StartBattleRound reads both tables with the same round index, so their lengths must
        // match. A mismatch is only logged.
        if (TutorialConfig.AttackerDamages.Length != TutorialConfig.DefenderDamages.Length)
        {
            Debug.LogError("Tutorial config damage package mistake");
        }
        // Registers this instance with TutorialMgr. SetTutorialMapEnd clears the registration.
        TutorialMgr.getInstance().setInTutorialMapBattle(true,this);
        needPauseTroop = true;

        MapCreator.UpdatePostEffectSetting();
    }

    void Start()
    {
        // citys[0] is the player's city, citys[1] is the normal monster's tile, and citys[2] is
        // the elite monster's tile.
        var city = TutorialConfig.citys[0];
        GameObject mine = WorldMapMgr.getInstance().CreateCityForTutorial(city.t_name);
        mine.transform.position = GameUtils.ParseVector2ToVector3(WorldMapConfig.CoordinateToPos(city.t_pos));
        mine.transform.parent = this.transform;
        ForDemoFakeHeadQuaters headQuater = mine.GetComponent<ForDemoFakeHeadQuaters>();
        headQuater.SetLevelNumber(city.t_level, "Resource_Lv_Point");
        headQuater.SetDefenceGun(0);
        m_MyCity = mine;
        SetName(headQuater, city.t_name, true);

        GameObject monster = WorldMapMgr.getInstance().CreateMonsterForTutorial("LV.1 Scylla");
        Debug.Log(WorldMapConfig.CoordinateToPos(TutorialConfig.citys[1].t_pos));
        monster.transform.position = GameUtils.ParseVector2ToVector3(WorldMapConfig.CoordinateToPos(TutorialConfig.citys[1].t_pos));
        SetMonsterName(monster, "LV.1 Scylla");

        Base monsterbase = monster.transform.Find("Base").GetComponent<Base>();
        m_MonsterNormal = monster;
        // Battle-1 rounds go through the BattleObjCreator on the normal monster's "Base" child
        // until CreateEliteMonster swaps it.
        m_shipCreator = m_MonsterNormal.transform.FindChild("Base").GetComponent<BattleObjCreator>();
        LuaMessageMgr.SendMessage("SetInTutorialMap", string.Empty);
    }

    private void SetMonsterName(GameObject monster, string name)
    {
        TxtBtn txt = monster.GetComponent<MonsterPoint>().txt.GetComponent<TxtBtn>();
        txt.SetText(string.Empty, name);
    }

    /// <summary>
    /// When isMyself is true, the name is also kept in m_myName, which TutorialCreateReinforce uses
    /// as the reinforcement troop's name.
    /// </summary>
    private void SetName(ForDemoFakeHeadQuaters component, string name, bool isMyself)
    {
        TxtBtn txt = component.txt.GetComponent<TxtBtn>();
        txt.m_name = name;
        txt.m_unionName = string.Empty;
        txt.SetText(txt.m_unionName, txt.m_name);
        if (isMyself)
        {
            txt.SetColor(ForDemoFakeHeadQuaters.myColor);
            m_myName = name;
        }
        else
        {
            txt.SetColor(ForDemoFakeHeadQuaters.enemyColor);
        }
    }

    /// <summary>
    /// A battleindex of 1 creates one ally boat and one enemy boat with fixed type ids. Any other
    /// value creates four of each from the first four entries of attackTroopTypes and
    /// defendTroopTypes, so both arrays need at least four entries.
    /// </summary>
    public void CreateBoatsForTutorialBattle(int battleindex)
    {
        if(battleindex == 1)
        {
            m_shipCreator.EnterBattleCreateBoat(1, "Ally", 4001001, 0, 200, 200, 1, 1, false, false, 0);
            m_shipCreator.EnterBattleCreateBoat(2, "Enemy", 4004001, 0, 200, 200, 0, 0, false, false, 1);
        }else
        {
            for(int i=0;i<4;i++)
            {
                m_shipCreator.EnterBattleCreateBoat(1, "Ally", TutorialConfig.attackTroopTypes[i], 0, 200, 200, 1, 0, false, false, 0);
            }
            for(int i=0;i<4;i++)
            {
                m_shipCreator.EnterBattleCreateBoat(2, "Enemy", TutorialConfig.defendTroopTypes[i], 0, 200, 200, 0, 0, false, false, 1);
            }
        }
        
    }

    public void TutorialEnterBattleCS()
    {
        m_damageRound = 0;
        isInBattle = true;
        // Priming m_t at 4 makes the first round start as soon as 4 exceeds battleIntervalTime.
        // For example, an interval of 3 fires on the first frame, and an interval of 5 fires after
        // about one more second.
        m_t = 4f;
        m_shipCreator.EnterBattleCreatBoatsEnd();
        isInBattle = true;
    }

    public void TutorialQuitBattleCS()
    {
        isInBattle = false;
        m_t = 0;
        ForDemoFakeHeadQuaters component = m_MonsterNormal.GetComponent<ForDemoFakeHeadQuaters>();
        component.SetDefenceGun(0);
    }

    /// <summary>
    /// Saves the main camera's pose, then snaps the camera to the elite monster's nearCamera and
    /// parents it there so it follows that transform. m_MonsterElite must exist, which means
    /// CreateEliteMonster must have run. Only (1, true) plays "youjun" and only (0, false) plays
    /// "dijun"; other pairs move the camera without playing either.
    /// </summary>
    public void StartCameraFollowReinforce(int index,bool isattacker)
    {
        GameObject camera = Camera.main.gameObject;
        m_initCameraPos = Camera.main.transform.position;
        m_initCameraEuler = Camera.main.transform.eulerAngles;
        Camera.main.transform.position = m_MonsterElite.GetComponentInChildren<BattleObjCreator>().nearCamera.transform.position;
        Camera.main.transform.eulerAngles = m_MonsterElite.GetComponentInChildren<BattleObjCreator>().nearCamera.transform.eulerAngles;
        Camera.main.transform.parent = m_MonsterElite.GetComponentInChildren<BattleObjCreator>().nearCamera.transform;
        if (isattacker && index == 1)
        {
            m_shipCreator.m_FTEBattleCamera.Play("youjun");
        }
        else if (!isattacker && index == 0)
        {
            m_shipCreator.m_FTEBattleCamera.Play("dijun");
        }
    }

    public void SetCameraStopFollow()
    {
        // The pose is restored before re-parenting. Setting Transform.parent keeps the world pose,
        // so the camera ends exactly at its saved position.
        Camera.main.transform.position = m_initCameraPos;
        Camera.main.transform.eulerAngles = m_initCameraEuler;
        Camera.main.transform.parent = GameObject.Find("CameraGroup").transform;
    }

    public void TutorialEnterBattleLua(int battleindex)
    {
        DebugUtils.Assert(false, "TODO TutorialEnterBattleLua");
    }

    void Update()
    {
        if(m_battleIndex==2)
        {
            // Battle 2 advances only while the creator's camera is Normal, so camera transitions
            // freeze the round timer, the reinforcements and the time-based pause checks.
            if(m_shipCreator.m_cameraState == BattleObjCreator.CameraState.Normal)
            {
                UpdateTutorialBattle2();
                // A pause flag set by CheckNeedPauseRound in this frame takes effect at the next
                // round boundary inside UpdateTutorialBattle2.
                UpdateBattle2Reinforce();
                CheckNeedPauseRound();
                
            }
        }
        else
        {
            UpdateTutorialBattle();
        }
        UpdateTutorialSpy();
    }

    /// <summary>
    /// When the spy reaches its target it is hidden and destroyed. Then either the return flight
    /// starts or Lua is told to advance. For example, the outbound flight from TutorialCreateSpy
    /// arrives and the return flight is created with m_spyBack false. When that flight arrives,
    /// "SetCSNextStep" is sent.
    /// </summary>
    private void UpdateTutorialSpy()
    {
        if (m_spy == null)
        {
            return;
        }
        var spy = m_spy.GetComponent<SpyPlane>();
        if (spy.isReachTarget)
        {
            spy.HideSelf();
            Destroy(m_spy);
            m_spy = null;
            if (m_spyBack)
            {
                TutorialCreateSpyBack();
            }
            else
            {
                LuaMessageMgr.SendMessage("SetCSNextStep", string.Empty);
            }
        }
    }

    public void UpdateTutorialBattle()
    {
        if (!isInBattle) return;
        if (needPause) return;
        m_t += Time.deltaTime;
        // When a round fires, m_t is set back to 0 rather than reduced by the interval, so time
        // beyond the interval is dropped.
        if (m_t > TutorialConfig.battleIntervalTime)
        {
            m_damageRound++;
            // With AttackerDamages.Length 5, rounds 1 to 4 are played, and the increment to 5 ends
            // the battle.
            if (CheckBattleEnd())
            {
                return;
            }
            StartBattleRound();
            m_t = 0;
        }
    }
    public void UpdateTutorialBattle2()
    {
        if (!isInBattle) return;
        if (needPause) return;
        m_t += Time.deltaTime;
        m_tCount += Time.deltaTime;
        if (m_t > TutorialConfig.battleIntervalTime)
        {
            m_damageRound++;
            if (CheckBattleEnd2())
            {
                return;
            }
            // CheckNeedPause runs first, so a scheduled round pause is consumed even when
            // needPauseRound is already set.
            if (CheckNeedPause()||needPauseRound)
            {
                // Rolls back this frame's time and round increment. m_t then holds its value from
                // before this frame, and on resume the same round number fires on the next frame.
                // needPause is set for both kinds of pause, so SetResumeFromPause is always
                // needed. A time-based pause also needs SetResumePauseRound, or the check repeats.
                m_t -= Time.deltaTime;
                m_tCount -= Time.deltaTime;
                m_damageRound--;
                needPause = true;
                return;
            }
            StartBattleRound2();
            m_t = 0;
            // For example, round 3 with a 2-second interval sets m_tCount to 6, so reinforcement
            // and pause times are measured on this round-based clock.
            m_tCount = m_damageRound * TutorialConfig.battleIntervalTime;
        }
    }

    private void StartBattleRound()
    {
        HeroIconMgr.getInstance().SetInBattle(true);
        m_shipCreator.StartRefreshDamage();
        m_shipCreator.RefreshDefendByPos(TutorialConfig.DefenderDamages[m_damageRound].posIndex,
            TutorialConfig.DefenderDamages[m_damageRound].damageCount);
        m_shipCreator.RefreshAttackByPos(TutorialConfig.AttackerDamages[m_damageRound].posIndex,
            TutorialConfig.AttackerDamages[m_damageRound].damageCount);
        m_shipCreator.DistributeDamage();
        m_shipCreator.StartBoatFightRound();
    }

    /// <summary>
    /// Scripted skills for this round are cast before the round's damage from the battle-2 tables
    /// is applied.
    /// </summary>
    private void StartBattleRound2()
    {
        CheckCastSkill();
        HeroIconMgr.getInstance().SetInBattle(true);
        m_shipCreator.StartRefreshDamage();
        m_shipCreator.RefreshDefendByPos(TutorialConfig.DefenderDamages2[m_damageRound].posIndex,
            TutorialConfig.DefenderDamages2[m_damageRound].damageCount);
        m_shipCreator.RefreshAttackByPos(TutorialConfig.AttackerDamages2[m_damageRound].posIndex,
            TutorialConfig.AttackerDamages2[m_damageRound].damageCount);
        m_shipCreator.DistributeDamage();
        m_shipCreator.StartBoatFightRound();
    }

    /// <summary>
    /// The round numbers are the already-incremented m_damageRound. Round 2 casts an enemy skill,
    /// round 4 casts a second enemy skill plus friendly shields, and round 6 casts a friendly
    /// skill. Other rounds cast nothing.
    /// </summary>
    private void CheckCastSkill()
    {
        if(m_damageRound == 2)
        {
            EnemyCastSkill();
        }
        if(m_damageRound == 4)
        {
            EnemyCastSkillUseless();
            friendCastShield();
        }
        if (m_damageRound == 6)
        {
            friendCastSkill();
        }
    }

    private void friendCastShield()
    {
        // The shield is cast on six fixed troop ids in turn, each with the same second argument.
        m_shipCreator.CastSkillShield(1, 5000);
        m_shipCreator.CastSkillShield(1000, 5000);
        m_shipCreator.CastSkillShield(1005, 5000);
        m_shipCreator.CastSkillShield(1006, 5000);
        m_shipCreator.CastSkillShield(1007, 5000);
        m_shipCreator.CastSkillShield(1008, 5000);
        m_shipCreator.CreateDialog(1, 3002000, ConstLoader.SA_BattleDialog["SKILL"]);
    }

    /// <summary>
    /// Follows the same sequence as EnemyCastSkill: prepare, load per-position damage, cast, then
    /// show a dialog. It uses the EnemySkillDamagesUseless table instead.
    /// </summary>
    private void EnemyCastSkillUseless()
    {
        m_shipCreator.PrePareSkill(1);
        for (int i=0;i<TutorialConfig.EnemySkillDamagesUseless.Length;i++)
        {
            m_shipCreator.RefreshSkillDamageByPos(TutorialConfig.EnemySkillDamagesUseless[i].posIndex,
            TutorialConfig.EnemySkillDamagesUseless[i].damageCount);
        }
        m_shipCreator.CastSkill(2, ConstLoader.SA_SkillEffect["EFFECT_DAMAGE_3BOMB"], ConstLoader.SA_BattleRange["RANGE_ENEMY_HP_MOST"], true);
        m_shipCreator.CreateDialog(2, 3005000, ConstLoader.SA_BattleDialog["SKILL"]);
    }

    private void EnemyCastSkill()
    {
        m_shipCreator.PrePareSkill(1);
        for (int i = 0; i < TutorialConfig.EnemySkillDamages.Length; i++)
        {
            m_shipCreator.RefreshSkillDamageByPos(TutorialConfig.EnemySkillDamages[i].posIndex,
            TutorialConfig.EnemySkillDamages[i].damageCount);
        }
        m_shipCreator.CastSkill(2, ConstLoader.SA_SkillEffect["EFFECT_DAMAGE_3BOMB"], ConstLoader.SA_BattleRange["RANGE_ENEMY_HP_MOST"],true);
        m_shipCreator.CreateDialog(2, 3005000, ConstLoader.SA_BattleDialog["SKILL"]);
    }

    /// <summary>
    /// The same sequence cast by side 1 with the missile effect. The dialog is attached to troop
    /// 1007.
    /// </summary>
    private void friendCastSkill()
    {
        m_shipCreator.PrePareSkill(1);
        for (int i=0;i<TutorialConfig.MySkillDamages.Length;i++)
        {
            m_shipCreator.RefreshSkillDamageByPos(TutorialConfig.MySkillDamages[i].posIndex,
            TutorialConfig.MySkillDamages[i].damageCount);
        }
        m_shipCreator.CastSkill(1, ConstLoader.SA_SkillEffect["EFFECT_DAMAGE_3MISSILE"], ConstLoader.SA_BattleRange["RANGE_ENEMY_HP_MOST"],true);
        m_shipCreator.CreateDialog(1007, 3003000, ConstLoader.SA_BattleDialog["SKILL"]);
    }

    /// <summary>
    /// Only the entry at tutorialPauseIndex is compared, so BattlePauseRound must be ascending.
    /// With [3, 5], pauses happen at rounds 3 and 5. With [5, 3], the 3 is never matched, because
    /// rounds only increase after 5.
    /// </summary>
    private bool CheckNeedPause()
    {
        if (tutorialPauseIndex >= TutorialConfig.BattlePauseRound.Length)
        {
            return false;
        }
        if (m_damageRound == TutorialConfig.BattlePauseRound[tutorialPauseIndex])
        {
            needPause = true;
            LuaMessageMgr.SendMessage("SetCSNextStep", string.Empty);
            tutorialPauseIndex++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// For example, with BattlePauseTime[0] = 5 and a 2-second interval, m_tCount is 4 after round
    /// 2 and passes 5 during the wait. The flag is set then, and the next round boundary is held
    /// back. Each entry fires once.
    /// </summary>
    private void CheckNeedPauseRound()
    {
        if(m_pauseroundIndex >= TutorialConfig.BattlePauseTime.Length)
        {
            return;
        }
        if(m_tCount> TutorialConfig.BattlePauseTime[m_pauseroundIndex])
        {
            needPauseRound = true;
            LuaMessageMgr.SendMessage("SetCSNextStep", string.Empty);
            m_pauseroundIndex++;
        }
    }

    /// <summary>
    /// StartBattleRound2 indexes DefenderDamages2 with the same round as AttackerDamages2, so it
    /// must be at least as long. Awake checks only the battle-1 tables.
    /// </summary>
    private bool CheckBattleEnd2()
    {
        if (m_damageRound >= TutorialConfig.AttackerDamages2.Length)
        {
            m_t = 0;
            m_damageRound = 0;
            isInBattle = false;

            m_shipCreator.startTransCamera();
            Base monsterHeadQuaters = m_MonsterElite.transform.Find("Base").GetComponent<Base>();
            monsterHeadQuaters.setState(Base.State.BEENOCCUPIED);
            LuaMessageMgr.SendMessage("EndTutorialBattle", string.Empty);
            return true;
        }
        return false;
    }

    /// <summary>
    /// With m_battleIndex 1, reaching the end becomes a pause. isInBattle stays true and m_t is not
    /// reset, so after SetResumeFromPause the next frame increments past the length again and takes
    /// the full end path with m_battleIndex 0.
    /// </summary>
    private bool CheckBattleEnd()
    {
        if(m_damageRound >=TutorialConfig.AttackerDamages.Length)
        {
            if (m_battleIndex == 1)
            {
                needPause = true;
                m_battleIndex = 0;
                LuaMessageMgr.SendMessage("SetCSNextStep", string.Empty);
                return true;
            }
            m_t = 0;
            m_damageRound = 0;
            isInBattle = false;
            
            m_shipCreator.startTransCamera();
            Base monsterHeadQuaters = m_MonsterNormal.transform.Find("Base").GetComponent<Base>();
            monsterHeadQuaters.setState(Base.State.BEENOCCUPIED);
            LuaMessageMgr.SendMessage("EndTutorialBattle", string.Empty);
            return true;
        }
        return false;
    }

    public void TutorialCastNewSkill()
    {
        m_shipCreator.CastSkill(3, ConstLoader.SA_SkillEffect["EFFECT_DAMAGE_HP"], 5000);
    }

    /// <summary>
    /// Uses troop 3 as the caster and dialog owner, which is the id TutorialCreateReinforce gives
    /// the player's reinforcement.
    /// </summary>
    public void TutorialCastSkill()
    {
        m_shipCreator.PrePareSkill(1);
        for (int i = 0; i < TutorialConfig.SkillDamages.Length; i++)
        {
            m_shipCreator.RefreshSkillDamageByPos(TutorialConfig.SkillDamages[i].posIndex,
            TutorialConfig.SkillDamages[i].damageCount);
        }
        m_shipCreator.CastSkill(3, ConstLoader.SA_SkillEffect["EFFECT_DAMAGE_3MISSILE"], ConstLoader.SA_BattleRange["RANGE_ENEMY_HP_MOST"],true);
        m_shipCreator.CreateDialog(3, 3002000, ConstLoader.SA_BattleDialog["SKILL"]);
    }

    /// <summary>
    /// Creates reinforcement troop 3 under the player's name and moves the camera with (1, true),
    /// which plays "youjun". m_MonsterElite must exist because the camera follow reads it.
    /// </summary>
    public void TutorialCreateReinforce()
    {
        m_shipCreator.EnterBattleCreateBoat(3, m_myName, 4001001, 5, 200, 200, 1, 1, true, true,0);
        m_shipCreator.StartReinforce(3, 0, 4);
        StartCameraFollowReinforce(1, true);
        m_shipCreator.CreateDialog(3, 3002000, ConstLoader.SA_BattleDialog["ENTER"]);
        TutorialMgr.getInstance().addTroopInfo(1);
    }

    /// <summary>
    /// At most one reinforcement enters per frame, and reinforceEnterTime must be ascending for the
    /// same reason as the pause tables. reinforces is read before the time check, so it must be at
    /// least as long as reinforceEnterTime.
    /// </summary>
    public void UpdateBattle2Reinforce()
    {
        if(m_reinforceIndex>= TutorialConfig.reinforceEnterTime.Length)
        {
            return;
        }
        TutorialConfig.ReinforceData data = TutorialConfig.reinforces[m_reinforceIndex];
        if(m_tCount> TutorialConfig.reinforceEnterTime[m_reinforceIndex])
        {
            m_shipCreator.EnterBattleCreateBoat(data.m_troopid,
                data.m_troopname,
                data.m_soldiertype,
                data.m_pos,
                200, 200,
                data.m_isattacker,
                data.m_istroopmine,
                true, true,
                data.m_ismonster);
            TutorialMgr.getInstance().addTroopInfo(data.m_isattacker);
            m_shipCreator.StartReinforce(data.m_troopid, 0, 4);
            // A m_followcamera of 0 follows with the own-side animation and 1 with the enemy-side
            // one. Any other value leaves the camera alone.
            if (data.m_followcamera == 0)
            {
                StartCameraFollowReinforce(1, true);
            }else if(data.m_followcamera == 1)
            {
                StartCameraFollowReinforce(0, false);
            }
            m_reinforceIndex++;
        }
    }

    public void ShowMayDay2DPos()
    {
        var pos = Camera.main.WorldToScreenPoint(m_MonsterNormal.transform.position);
        int x = GameUtils.TransTo2DFlashX((int)pos.x);
        int y = GameUtils.TransTo2DFlashY((int)pos.y);
        // The two coordinates are joined with char 1 as the separator.
        LuaMessageMgr.SendMessage("ShowMayDayPos", x.ToString() + (char)1 + y.ToString());
    }

    public void ShowFlag2DPos()
    {
        var pos = Camera.main.WorldToScreenPoint(m_MonsterNormal.transform.position);
        // The elite monster's position is used instead whenever it exists.
        if(m_MonsterElite!=null)
        {
            pos = Camera.main.WorldToScreenPoint(m_MonsterElite.transform.position);
        }
        int x = GameUtils.TransTo2DFlashX((int)pos.x);
        int y = GameUtils.TransTo2DFlashY((int)pos.y);
        LuaMessageMgr.SendMessage("ShowFlagPos", x.ToString() + (char)1 + y.ToString());
    }

    public void TutorialCreateTroop()
    {
        Vector2 start = TutorialConfig.citys[0].t_pos;
        Vector2 end = TutorialConfig.citys[1].t_pos;
        if(m_MonsterElite!=null)
        {
            end = TutorialConfig.citys[2].t_pos;
        }

        float v = Vector2.Distance(start, end) / 12000f;
        // m_troop must already be assigned before this call, because here it is only re-parented
        // under this object.
        m_troop.transform.parent = this.transform;
    }
    public void TutorialCreateSpy()
    {
        Vector2 start = TutorialConfig.citys[0].t_pos;
        Vector2 end = TutorialConfig.citys[1].t_pos;
        // For example, a distance of 4000 between the two tiles gives v = 2, which is passed on to
        // SpyOn.
        float v = Vector2.Distance(start, end) / 2000f;
        m_spy = WorldMapMgr.getInstance().SpyOn(2,
            start, end, 2000f, 0, 2, v);
        m_spy.transform.parent = this.transform;
        // Setting m_spyBack makes UpdateTutorialSpy start TutorialCreateSpyBack on arrival.
        m_spyBack = true;
    }
    public void TutorialCreateSpyBack()
    {
        Vector2 start = TutorialConfig.citys[1].t_pos;
        Vector2 end = TutorialConfig.citys[0].t_pos;
        float v = Vector2.Distance(start, end) / 2000f;
        m_spy = WorldMapMgr.getInstance().SpyOn(2,
            start, end, 2000f, 0, 2, v);
        m_spy.transform.parent = this.transform;
        // With m_spyBack false, this flight's arrival sends "SetCSNextStep" instead of starting
        // another flight.
        m_spyBack = false;
    }

    public void SetResumeFromPause()
    {
        needPause = false;
    }

    public void SetPauseRound()
    {
        needPauseRound = true;
    }
    public void SetResumePauseRound()
    {
        needPauseRound = false;
    }

    /// <summary>
    /// All three bases are despawned, so the elite monster must have been created before this is
    /// called.
    /// </summary>
    public void SetTutorialMapEnd()
    {
        Base cityBase = m_MyCity.transform.Find("Base").GetComponent<Base>();
        cityBase.OnDespawn();
        Base monsterBase = m_MonsterNormal.transform.Find("Base").GetComponent<Base>();
        monsterBase.OnDespawn();
        Base monsterBase1 = m_MonsterElite.transform.Find("Base").GetComponent<Base>();
        monsterBase1.OnDespawn();

        TutorialMgr.getInstance().setInTutorialMapBattle(false, null);
    }

    public void SetMonsterDead()
    {
        int key = 0;
        // Packs the normal monster's tile coordinates into the map key under which the explosion
        // particle runs.
        WorldMapConfig.GenMapKey((int)TutorialConfig.citys[1].t_pos.x, 
            (int)TutorialConfig.citys[1].t_pos.y, out key);
        var effect = WorldMapMgr.getInstance().RunParticle(key, "CityBoom", Vector3.zero);
        SoundManager.getInstance().Play3DSound("sfx_map_base_explosion", effect, false);

        // Once the monster is deactivated, SetMonsterInBattle returns early for it.
        m_MonsterNormal.SetActive(false);
        Vector2 start = TutorialConfig.citys[1].t_pos;
        Vector2 end = TutorialConfig.citys[0].t_pos;

        float v = Vector2.Distance(start, end) / 3000f;
        m_troop.transform.parent = this.transform;
    }

    public void SetEliteDead()
    {
        int key = 0;
        WorldMapConfig.GenMapKey((int)TutorialConfig.citys[2].t_pos.x,
            (int)TutorialConfig.citys[2].t_pos.y, out key);
        var effect = WorldMapMgr.getInstance().RunParticle(key, "CityBoom", Vector3.zero);
        SoundManager.getInstance().Play3DSound("sfx_map_base_explosion", effect, false);

        m_MonsterElite.SetActive(false);
        Vector2 start = TutorialConfig.citys[2].t_pos;
        Vector2 end = TutorialConfig.citys[0].t_pos;

        float v = Vector2.Distance(start, end) / 3000f;
        m_troop.transform.parent = this.transform;
    }

    public void CreateEliteMonster()
    {
        GameObject monster = WorldMapMgr.getInstance().CreateEliteMonsterForTutorial("LV.3 Cyclops");
        Debug.Log(WorldMapConfig.CoordinateToPos(TutorialConfig.citys[2].t_pos));
        monster.transform.position = GameUtils.ParseVector2ToVector3(WorldMapConfig.CoordinateToPos(TutorialConfig.citys[2].t_pos));
        SetMonsterName(monster, "LV.3 Cyclops");
        Base monsterBase = monster.transform.Find("Base").GetComponent<Base>();
        monsterBase.StartFighting();
        // From here on, rounds, skills and reinforcements go to the elite monster's
        // BattleObjCreator.
        m_shipCreator = monsterBase.GetComponent<BattleObjCreator>();
        monster.GetComponent<ForDemoFakeBase>().ShowIconWarEnemy("Monster");
        monster.GetComponent<ForDemoFakeBase>().battleID = 2;
        m_MonsterElite = monster;
    }

    public void SetMonsterInBattle()
    {
        // Does nothing once the normal monster is missing or has been deactivated by
        // SetMonsterDead.
        if(m_MonsterNormal == null || !m_MonsterNormal.activeSelf)
        {
            return;
        }
        Base monsterBase = m_MonsterNormal.transform.Find("Base").GetComponent<Base>();
        monsterBase.StartFighting();
        m_MonsterNormal.GetComponent<ForDemoFakeBase>().ShowIconWarEnemy("Monster");
        m_MonsterNormal.GetComponent<ForDemoFakeBase>().battleID = 1;
    }

    public int GetBattleIndex()
    {
        return m_battleIndex;
    }

}
