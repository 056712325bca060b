// What the monsters' main ships and the small world boss's battle model carry (the project ships no art), as the
// host registers them with the engine stand-in's PrefabContents. The example's Lua names a monster's main ship
// "FVMonsterMotherShip_" .. msID: each of the three monster kinds (1 to 3) comes as an attack, a control and a
// defence ship (ids 4, 5, 6 of kind 1, 10, 11, 12 of kind 2, 16, 17, 18 of kind 3), each with its kind's shot and
// the skill of its own (FVMonsterMotherShip<kind>AtkSkill, CotSkill, DefSkill; kind 3's hand on to their second), the
// one its skill id (1100000 + 200 x msID) casts. All of them are pooled: blank files in data/Resources.
using UnityEngine;

namespace Example
{
    public static class MonsterShipPrefabs
    {
        public const string k_monsterPrefix = "FVMonsterMotherShip_";

        public static void Register()
        {
            PrefabContents.Register(PurposePrefabs.k_worldBossBattle + (int)BossType.Small, FillSmallBossBattle);
            PrefabContents.Register(k_monsterPrefix + 4, root => FillMonster1(root, Skill1<FVMonsterMotherShip1AtkSkill>));
            PrefabContents.Register(k_monsterPrefix + 5, root => FillMonster1(root, Skill1<FVMonsterMotherShip1CotSkill>));
            PrefabContents.Register(k_monsterPrefix + 6, root => FillMonster1(root, Glow<FVMonsterMotherShip1DefSkill>));
            PrefabContents.Register(k_monsterPrefix + 10, root => FillMonster2(root, Skill2<FVMonsterMotherShip2AtkSkill>));
            PrefabContents.Register(k_monsterPrefix + 11, root => FillMonster2(root, Skill2<FVMonsterMotherShip2CotSkill>));
            PrefabContents.Register(k_monsterPrefix + 12, root => FillMonster2(root, PlainSkill<FVMonsterMotherShip2DefSkill>));
            PrefabContents.Register(k_monsterPrefix + 16, root => FillMonster3(root, Skill3Atk));
            PrefabContents.Register(k_monsterPrefix + 17, root => FillMonster3(root, Skill3Cot));
            PrefabContents.Register(k_monsterPrefix + 18, root => FillMonster3(root, Skill3Def));
        }

        /// <summary>
        /// A monster's main ship: a main ship's hull with the monster's control on it, its shot (made by shoot) and its
        /// skill (made by skill) under its skills' control at cast 1, the cast its skill id gives (cast 0 casts nothing).
        /// </summary>
        static void FillMonster(GameObject root, System.Func<GameObject, FVMotherShipHandle, FVMotherShipShootBase> shoot,
            System.Func<GameObject, FVMotherShipHandle, FVMotherShipSkillBase> skill)
        {
            FVMotherShipHandle handle = BattlePrefabs.MainShipHull(root);
            FVMonsterMotherShipControl monster = root.AddComponent<FVMonsterMotherShipControl>();
            monster.m_pool = handle.m_pool;
            monster.m_handle = handle;
            monster.m_mesh = root.transform.FindChild("Hull").gameObject;
            handle.m_shoot = shoot(root, handle);
            FVMotherShipSkillsControl skills = MainShipPrefabs.Weapon<FVMotherShipSkillsControl>(root, handle, null, 0, 1f, 1, "");
            skills.m_skills = new FVMotherShipSkillBase[]
            {
                MainShipPrefabs.Weapon<FVMotherShipEmptySkill>(root, handle, "NoSkill", 0, 1f, 1, ""),
                skill(root, handle),
            };
            handle.m_skill = skills;
        }

        // Kind 1: a salvo of three missiles a round from one of its two rows of launchers in turn.
        static void FillMonster1(GameObject root, System.Func<GameObject, FVMotherShipHandle, FVMotherShipSkillBase> skill)
        {
            FillMonster(root, (ship, handle) => MainShipPrefabs.Son(
                MainShipPrefabs.Weapon<FVMonsterMotherShip1Shoot>(ship, handle, null, 6, 1f, 2, "MSMissile"), MainShipPrefabs.Sons(3)), skill);
        }

        // Kind 2: a beam from its bow that bursts at the target and throws up water while it burns.
        static void FillMonster2(GameObject root, System.Func<GameObject, FVMotherShipHandle, FVMotherShipSkillBase> skill)
        {
            FillMonster(root, (ship, handle) =>
            {
                FVMonsterMotherShip2Shoot shoot = MainShipPrefabs.Weapon<FVMonsterMotherShip2Shoot>(ship, handle, null, 1, 1f, 1, "");
                shoot.m_shootObjPrefab = BattlePrefabs.Prefab("FVShellTrail");
                shoot.m_explodePrefab = BattlePrefabs.Prefab("FVShellHit");
                shoot.m_waterObjPrefab = BattlePrefabs.Prefab("FVShellMiss");
                shoot.m_explodeSoundName = "";
                shoot.EXPLODE_TIME = 1.5f;
                shoot.m_waterShowTimes = 3;
                shoot.m_waterNum = 2;
                return shoot;
            }, skill);
        }

        // Kind 3: a beam a round from each of its two guns in turn.
        static void FillMonster3(GameObject root, System.Func<GameObject, FVMotherShipHandle, FVMotherShipSkillBase> skill)
        {
            FillMonster(root, (ship, handle) => MainShipPrefabs.Weapon<FVMonsterMotherShip3Shoot>(ship, handle, null, 2, 0.5f, 2, "MSLaser"), skill);
        }

        // A skill of kind 1's: two beams at the target from the bow, one every half second.
        static FVMotherShipSkillBase Skill1<T>(GameObject root, FVMotherShipHandle handle) where T : FVMotherShipSkillBase
        {
            return MainShipPrefabs.Weapon<T>(root, handle, "Skill", 1, 0.5f, 2, "MSLaser");
        }

        // A skill of kind 2's: two salvoes of two missiles, each salvo from its own pair of launchers.
        static FVMotherShipSkillBase Skill2<T>(GameObject root, FVMotherShipHandle handle) where T : FVMotherShipSkillBase
        {
            return Salvoes<T>(root, handle, "Skill");
        }

        static T Salvoes<T>(GameObject root, FVMotherShipHandle handle, string part) where T : FVMotherShipSkillBase
        {
            return MainShipPrefabs.Son(MainShipPrefabs.Weapon<T>(root, handle, part, 4, 0.5f, 2, "MSMissile"), MainShipPrefabs.Sons(2));
        }

        // A skill with nothing of its own to show (kind 2's defence skill).
        static FVMotherShipSkillBase PlainSkill<T>(GameObject root, FVMotherShipHandle handle) where T : FVMotherShipSkillBase
        {
            return MainShipPrefabs.Weapon<T>(root, handle, "Skill", 0, 1f, 1, "");
        }

        /// <summary>
        /// A defence skill (T, kind 1's or kind 3's first): its glow over the monster's hull (a copy of the hull's
        /// material whose colours fade in) and its cover over the bow for two seconds.
        /// </summary>
        static T Glow<T>(GameObject root, FVMotherShipHandle handle) where T : FVMotherShipSkillBase
        {
            T glow = MainShipPrefabs.Weapon<T>(root, handle, "Skill", 1, 1f, 1, "");
            GameObject hull = root.transform.FindChild("Hull").gameObject;
            typeof(T).GetField("m_Monster").SetValue(glow, new GameObject[] { hull });
            typeof(T).GetField("m_mat").SetValue(glow, hull.GetComponent<MeshRenderer>().sharedMaterial);
            typeof(T).GetField("m_skillShowObjPrefab").SetValue(glow, BattlePrefabs.Prefab("FVProCoverIdle"));
            typeof(T).GetField("SHOW_TIME").SetValue(glow, 2f);
            return glow;
        }

        // Kind 3's skills: the first hands cast 1 on to its second (on a child of its own).
        static FVMotherShipSkillBase Skill3Atk(GameObject root, FVMotherShipHandle handle)
        {
            FVMonsterMotherShip3AtkSkill1 first = Salvoes<FVMonsterMotherShip3AtkSkill1>(root, handle, "Skill");
            first.m_atkSkill2 = Salvoes<FVMonsterMotherShip3AtkSkill2>(root, handle, "Skill2");
            return first;
        }

        static FVMotherShipSkillBase Skill3Cot(GameObject root, FVMotherShipHandle handle)
        {
            FVMonsterMotherShip3CotSkill1 first = Salvoes<FVMonsterMotherShip3CotSkill1>(root, handle, "Skill");
            first.m_skill2 = Salvoes<FVMonsterMotherShip3CotSkill2>(root, handle, "Skill2");
            return first;
        }

        static FVMotherShipSkillBase Skill3Def(GameObject root, FVMotherShipHandle handle)
        {
            FVMonsterMotherShip3DefSkill1 first = Glow<FVMonsterMotherShip3DefSkill1>(root, handle);
            first.m_skill2 = MainShipPrefabs.Weapon<FVMonsterMotherShip3DefSkill2>(root, handle, "Skill2", 0, 1f, 1, "");
            return first;
        }

        // When a small boss's volleys' shots leave (seconds into the volley): three lasers, two missiles.
        static readonly float[] k_smallBossLasers = { 0.05f, 0.15f, 0.25f };
        static readonly float[] k_smallBossMissiles = { 0.05f, 0.15f };

        // The tracks the small boss's first skill's missiles fly (Lua puts them into TrackMgr).
        public static readonly string[] k_smallBossTracks = { "WorldBossSmall_skill1_01", "WorldBossSmall_skill1_02" };

        // Points round a model's crown, one every (360 / count) degrees.
        static Transform[] Crown(GameObject root, string name, int count, float radius, float height)
        {
            Transform[] points = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = PrefabContents.AddChild(root, name + i).transform;
                points[i].localPosition = Quaternion.Euler(0, 360f * i / count, 0) * new Vector3(radius, height, 0);
            }
            return points;
        }

        /// <summary>
        /// The small world boss's (type 1) battle model: its main-ship handle with the boss's handle (a small model),
        /// its shot (a volley of three lasers from the guns round its crown, its world-boss shot, which the battle
        /// turns to its target's quarter) and its first skill (missiles from its two launchers on their own tracks),
        /// which hands its second (missiles on the boss's skill tracks) on.
        /// </summary>
        static void FillSmallBossBattle(GameObject root)
        {
            FVWorldBossDefendHandle boss = PurposePrefabs.BossHandle(root);
            FVMotherShipHandle handle = boss.m_handle;
            boss.m_BossModleType = BossType.Small;
            boss.m_beAttackRadius = 0.5f;
            FVWorldBossDefendShoot shoot = BattlePrefabs.Beams<FVWorldBossDefendShoot>(root, handle,
                Crown(root, "Gun", k_smallBossLasers.Length, 0.3f, 0.5f), 1f, 1);
            shoot.m_sonIntervals = k_smallBossLasers;
            handle.m_shoot = shoot;
            handle.m_worldBossShoot = shoot;
            boss.m_shoot = shoot;
            FVWorldBossDefendSkill1 missiles = PurposePrefabs.AddBossSkill<FVWorldBossDefendSkill1>(root, handle, "Missiles");
            missiles.m_sonIntervals = k_smallBossMissiles;
            missiles.m_shootPoint = Crown(missiles.gameObject, "Launcher", k_smallBossMissiles.Length, 0.2f, 0.6f);
            missiles.m_shootObjNameList = new string[] { missiles.m_shootObjName, missiles.m_shootObjName };
            missiles.m_trackNameList = k_smallBossTracks;
            missiles.m_skill2 = PurposePrefabs.AddBossSkill<FVWorldBossDefendSkill2>(root, handle, "Volley");
            missiles.m_skill2.m_sonIntervals = k_smallBossMissiles;
            missiles.m_skill2.m_shootPoint = missiles.m_shootPoint;
            missiles.m_shootParticlePrefab = shoot.m_shootParticlePrefab;
            missiles.m_skill2.m_shootParticlePrefab = shoot.m_shootParticlePrefab;
            handle.m_skill = missiles;
        }
    }
}
