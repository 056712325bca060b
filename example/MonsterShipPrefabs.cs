// What the small world boss's battle model carries (the project ships no art), as the host registers it with the
// engine stand-in's PrefabContents. It is pooled: a blank file in data/Resources.
using UnityEngine;

namespace Example
{
    public static class MonsterShipPrefabs
    {
        public static void Register()
        {
            PrefabContents.Register(PurposePrefabs.k_worldBossBattle + (int)BossType.Small, FillSmallBossBattle);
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
