// What the world map's purpose prefabs and clips carry (the project ships no art): the tutorial's blink clip, the
// FTE point's disappear effect, the repair titan by the own city's harbour with its repair works and pops, and an NPC
// raid's bombers and bombs, and the world boss's show stage with its boss models, as the host registers them with the
// engine stand-in's PrefabContents.
using UnityEngine;

namespace Example
{
    public static class PurposePrefabs
    {
        // Length of the tutorial's blink clip (WorldMapUI/FTEZooming) and of the FTE point's disappear state (seconds).
        public const float k_fteZoomingLength = 1f;
        public const float k_disappearLength = 0.5f;

        public static void Register()
        {
            PrefabContents.RegisterAsset("FTEZooming", () => new AnimationClip { length = k_fteZoomingLength, wrapMode = WrapMode.Once });
            PrefabContents.Register("RepairTitan", FillRepairTitan);
            PrefabContents.Register("repair_alliance_building_01", FillRepairWorks);
            PrefabContents.Register("UICityRepairTitanPop", root => root.AddComponent<UICityPopBase>());
            PrefabContents.Register("UICityRepairTitanProgressPop", FillRepairProgressPop);
            PrefabContents.Register("NpcAttackGroup", FillNpcAttackGroup);
            PrefabContents.Register("MonsterPlane", FillMonsterPlane);
            PrefabContents.Register("ThrowNpcAttackBomb", FillNpcAttackBomb);
            // A challenge's blast at the city, gone after its 3 s.
            PrefabContents.Register("BoomChallenge", root => root.AddComponent<BoomChallenge>());
            PrefabContents.Register("WorldBossShowStage", root => root.AddComponent<WorldBossShowStage>());
            PrefabContents.Register("WorldBossStagePoint", FillWorldBossStagePoint);
            foreach (int type in k_worldBossTypes)
            {
                PrefabContents.Register(k_worldBossModel + type, FillWorldBossModel);
                int bossType = type;
                PrefabContents.Register(k_worldBossBattle + type, root => FillWorldBossBattle(root, bossType));
            }
            PrefabContents.Register("WorldBossShowMissile", FillWorldBossMissile);
            PrefabContents.Register("WorldBossLaser", FillWorldBossLaser);
        }

        // The world boss types the stage shows, the names Lua gives their models (LuaGetWorldBossPrefabName,
        // LuaGetWorldBossBattlePrefabName: the name and the type), and the length of the stage's show clip (seconds),
        // which covers the longest show.
        public static readonly int[] k_worldBossTypes = { 2, 3 };
        public const string k_worldBossModel = "WorldBossShow";
        public const string k_worldBossBattle = "WorldBossShowBattle";
        public const float k_worldBossShowLength = 30f;

        /// <summary>
        /// The world boss's show stage point: the root the boss models stand under, its energize burst, and its show
        /// clip, which plays as the stage shows and ends with WorldBossStageControl.EndShow.
        /// </summary>
        static void FillWorldBossStagePoint(GameObject root)
        {
            WorldBossStageControl stage = root.AddComponent<WorldBossStageControl>();
            stage.worldBossRoot = PrefabContents.AddChild(root, "BossRoot").transform;
            stage.energizeEffectPrefab = Resources.Load("FVShellMuzzle") as GameObject;
            AnimationClip show = new AnimationClip { name = "WorldBossShow", length = k_worldBossShowLength, wrapMode = WrapMode.Once };
            show.AddEvent(new UnityEngine.AnimationEvent { time = k_worldBossShowLength, functionName = "EndShow" });
            Animation anim = root.AddComponent<Animation>();
            anim.AddClip(show, show.name);
            anim.clip = show;
        }

        /// <summary>
        /// A world boss's model on the stage: its Animator (idling; the state Lua's show sets; a shot's and a skill's
        /// triggers enter the clips whose events fire the shot and release the skill) and the points its shots
        /// and each skill's shots and effects leave from.
        /// </summary>
        static void FillWorldBossModel(GameObject root)
        {
            root.AddComponent<PoolObject>();
            GameObject model = OverlayPrefabs.Art(root, "Model");
            AddBossBase(root, model);
            WorldBossPointAnimCallBack callBack = AddBossAnimator(root);
            WorldBossAnimaterController anim = root.AddComponent<WorldBossAnimaterController>();
            anim.m_callBack = callBack;
            anim.particlePrefabs = new System.Collections.Generic.List<GameObject>();
        }

        /// <summary>
        /// A world boss's Animator (idling; a shot's and a skill's triggers enter the clips whose events fire the shot
        /// and release the skill) and, beside it, the callback those events reach.
        /// </summary>
        internal static WorldBossPointAnimCallBack AddBossAnimator(GameObject root)
        {
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            AnimationClip shoot = new AnimationClip { name = "shoot", length = k_worldBossCastLength, wrapMode = WrapMode.Once };
            shoot.AddEvent(new UnityEngine.AnimationEvent { time = k_worldBossCastLength, functionName = "PlayShoot" });
            controller.anyStateTriggers["playShoot"] = shoot.name;
            AnimationClip[] clips = new AnimationClip[k_worldBossSkills + 2];
            clips[0] = new AnimationClip { name = "idle", length = 1f, wrapMode = WrapMode.Loop };
            clips[1] = shoot;
            for (int i = 0; i < k_worldBossSkills; i++)
            {
                AnimationClip skill = new AnimationClip { name = "skill" + i, length = k_worldBossCastLength, wrapMode = WrapMode.Once };
                skill.AddEvent(new UnityEngine.AnimationEvent { time = k_worldBossCastLength, functionName = "ReleaseSkill", intParameter = i });
                controller.anyStateTriggers["releaseSkill" + i] = skill.name;
                clips[i + 2] = skill;
            }
            controller.animationClips = clips;
            root.AddComponent<Animator>().runtimeAnimatorController = controller;
            return root.AddComponent<WorldBossPointAnimCallBack>();
        }

        /// <summary>
        /// A world boss's model's base (on the stage or on its map point): the points its shots and each skill's
        /// shots and effects leave from, which turn with its model.
        /// </summary>
        internal static void AddBossBase(GameObject root, GameObject model)
        {
            WorldBossBase boss = root.AddComponent<WorldBossBase>();
            boss.rotateRoot = model.transform;
            boss.shootPoints = new GameObject[] { PrefabContents.AddChild(model, "Shoot0") };
            boss.skillPoints = new WorldBossBase.SkillPoints[k_worldBossSkills];
            for (int i = 0; i < k_worldBossSkills; i++)
            {
                boss.skillPoints[i] = new WorldBossBase.SkillPoints
                {
                    points = new GameObject[] { PrefabContents.AddChild(model, "Skill" + i + "_0"), PrefabContents.AddChild(model, "Skill" + i + "_1") }
                };
            }
        }

        // The skills a world boss casts (0 to 3), the seconds of its cast clips, and where its simulated shots
        // aim (from the boss).
        public const int k_worldBossSkills = 4;
        public const float k_worldBossCastLength = 0.5f;
        static readonly Vector3 k_worldBossTarget = new Vector3(0, 0, 4);
        // When a volley's shots leave (seconds into the volley).
        static readonly float[] k_worldBossShots = { 0.05f, 0.15f };

        /// <summary>
        /// A world boss's battle model: its main-ship handle with the boss's handle, and the skills and shot the
        /// show simulates: boss type 2's first skill (lasers) hands skills 1 to 3 (missiles, missiles, the
        /// protective cover) to its others; type 3's first skill (missiles) hands on to its blast, its burst and
        /// missiles, and its rage effects, and its shot fires bullets that splash at the target.
        /// </summary>
        static void FillWorldBossBattle(GameObject root, int type)
        {
            FVWorldBossDefendHandle boss = BossHandle(root);
            FVMotherShipHandle handle = boss.m_handle;
            if (type == 2)
            {
                FVWorldBossBigDefendSkill1 lasers = AddBossSkill<FVWorldBossBigDefendSkill1>(root, handle, "Laser");
                lasers.m_sonIntervals = k_worldBossShots;
                lasers.debugShootObjPrefab = Resources.Load("WorldBossLaser") as GameObject;
                lasers.laserKeepTime = 1f;
                lasers.m_shootObjName = "WorldBossLaser";
                lasers.m_allShootObj = new FVMotherShipShootObjBase[0];
                lasers.m_skill2 = AddBossSkill<FVWorldBossBigDefendSkill2>(root, handle, "Missiles");
                lasers.m_skill2.m_sonIntervals = k_worldBossShots;
                lasers.m_skill3 = AddBossSkill<FVWorldBossBigDefendSkill3>(root, handle, "Volley");
                lasers.m_skill3.m_sonIntervals = k_worldBossShots;
                lasers.m_skill3.m_shootPoint = new Transform[] { lasers.m_skill3.transform };
                lasers.m_skill3.m_shootParticlePrefab = Resources.Load("FVShellMuzzle") as GameObject;
                lasers.m_skill4 = AddBossSkill<FVWorldBossBigDefendSkill4>(root, handle, "Cover");
                lasers.m_skill4.proCover_WorldBoss = Resources.Load("FVProCoverIdle") as GameObject;
                handle.m_skill = lasers;
                // Its shot in a map battle: a volley of missiles from its two guns on the boss's skill tracks.
                FVWorldBossBigDefendShoot shoot = AddBossSkill<FVWorldBossBigDefendShoot>(root, handle, "Shoot");
                shoot.m_sonIntervals = k_worldBossShots;
                shoot.m_shootPoint = new Transform[] { PrefabContents.AddChild(shoot.gameObject, "Gun0").transform, PrefabContents.AddChild(shoot.gameObject, "Gun1").transform };
                handle.m_shoot = shoot;
                boss.m_shoot = shoot;
            }
            else
            {
                FVWorldBossBig2DefendSkill1 missiles = AddBossSkill<FVWorldBossBig2DefendSkill1>(root, handle, "Missiles");
                missiles.m_sonIntervals = k_worldBossShots;
                missiles.m_skill2 = AddBossSkill<FVWorldBossBig2DefendSkill2>(root, handle, "Blast");
                missiles.m_skill2.m_attackBoomPrefab = Resources.Load("FVShellHit") as GameObject;
                missiles.m_skill3 = AddBossSkill<FVWorldBossBig2DefendSkill3>(root, handle, "Volley");
                missiles.m_skill3.m_sonIntervals = k_worldBossShots;
                missiles.m_skill3.m_effectPrefab = Resources.Load("FVShellMuzzle") as GameObject;
                missiles.m_skill4 = AddBossSkill<FVWorldBossBig2DefendSkill4>(root, handle, "Rage");
                missiles.m_skill4.m_effect2Prefab = Resources.Load("FVProCoverIdle") as GameObject;
                missiles.m_skill4.m_effect3Prefab = Resources.Load("FVProCoverShow") as GameObject;
                handle.m_skill = missiles;
                boss.m_skill = missiles;
                FVWorldBossBig2DefendShoot shoot = AddBossSkill<FVWorldBossBig2DefendShoot>(root, handle, "Shoot");
                shoot.m_sonIntervals = k_worldBossShots;
                shoot.m_shootPoint = new Transform[] { shoot.transform };
                shoot.m_shootObjPrefab = Resources.Load("FVShellMuzzle") as GameObject;
                shoot.m_waterObjPrefab = Resources.Load("FVShellMiss") as GameObject;
                shoot.m_waterNum = 2;
                shoot.m_waterShowTimes = 2;
                shoot.EXPLODE_TIME = 1f;
                handle.m_shoot = shoot;
                boss.m_shoot = shoot;
            }
        }

        /// <summary>
        /// A world boss's battle model's main-ship handle and the boss's handle beside it.
        /// </summary>
        internal static FVWorldBossDefendHandle BossHandle(GameObject root)
        {
            FVMotherShipHandle handle = root.AddComponent<FVMotherShipHandle>();
            handle.m_pool = root.AddComponent<PoolObject>();
            handle.cacheTrans = root.transform;
            handle.showBuffs = new GameObject[FVBattleConfig.groupBuffMax];
            handle.curBuffs = new int[FVBattleConfig.groupBuffMax];
            FVWorldBossDefendHandle boss = root.AddComponent<FVWorldBossDefendHandle>();
            boss.m_pool = handle.m_pool;
            boss.m_handle = handle;
            handle.m_worldBossHandle = boss;
            return boss;
        }

        /// <summary>
        /// One of a world boss's skills (or its shot) on its own child: two volleys (of two shots, k_worldBossShots) at the
        /// show's target, its missiles (WorldBossShowMissile, simulated on the stage, pooled in a map battle), and no muzzle
        /// particles of its own.
        /// </summary>
        internal static T AddBossSkill<T>(GameObject root, FVMotherShipHandle handle, string name) where T : FVMotherShipShootBase
        {
            T skill = PrefabContents.AddChild(root, name).AddComponent<T>();
            skill.m_handle = handle;
            skill.m_attackTimes = 2;
            skill.m_interval = 0.3f;
            skill.debugTargets = new System.Collections.Generic.List<Vector3> { k_worldBossTarget };
            skill.debugShootObjPrefab = Resources.Load("WorldBossShowMissile") as GameObject;
            skill.m_shootObjName = "WorldBossShowMissile";
            // No shoot sound: the serialized name stands empty, as Unity keeps an unset string.
            skill.m_shootSoundName = "";
            skill.m_shootParticle = new GameObject[0];
            return skill;
        }

        /// <summary>
        /// A boss's simulated missile: its mesh and its hit burst.
        /// </summary>
        static void FillWorldBossMissile(GameObject root)
        {
            MainShipPrefabs.Missile<FVMotherShipShootObjBase>(root);
        }

        /// <summary>
        /// Boss type 2's laser: its charge, beam and blast, each for its part of the laser's second.
        /// </summary>
        static void FillWorldBossLaser(GameObject root)
        {
            root.AddComponent<PoolObject>();
            FVWorldBossLaserControl laser = root.AddComponent<FVWorldBossLaserControl>();
            laser.showTime = 0.2f;
            laser.keepTime = 0.7f;
            laser.hideTime = 1f;
            laser.m_laserShowObjPrefab = Resources.Load("FVShellMuzzle") as GameObject;
            laser.m_laserObjPrefab = Resources.Load("FVShellTrail") as GameObject;
            laser.m_LaserExplodeObjPrefab = Resources.Load("FVShellHit") as GameObject;
        }

        // Height the raid's bombers fly at and the seconds their run takes.
        public const float k_raidPlaneHeight = 0.8f;
        public const float k_raidTime = 3f;
        public const int k_raidPlanes = 3;

        /// <summary>
        /// A city's NPC raid: the control that sends the bombers over it.
        /// </summary>
        public static NpcAttackCityControl AddNpcAttack(GameObject city)
        {
            NpcAttackCityControl raid = city.AddComponent<NpcAttackCityControl>();
            raid.effectPoses = new Vector3[0];
            raid.m_planeHeight = k_raidPlaneHeight;
            raid.tCount = k_raidTime;
            return raid;
        }

        static void FillNpcAttackGroup(GameObject root)
        {
            root.AddComponent<PoolObject>();
            root.AddComponent<BomberNpcAttackComponent>();
        }

        // The bombers flying in a row.
        static void FillMonsterPlane(GameObject root)
        {
            root.AddComponent<PoolObject>();
            GameObject[] planes = new GameObject[k_raidPlanes];
            for (int i = 0; i < planes.Length; i++)
            {
                planes[i] = OverlayPrefabs.Art(root, "Plane" + i);
                planes[i].transform.localPosition = new Vector3((i - 1) * 0.2f, 0, 0);
            }
            root.AddComponent<MonsterPlaneControl>().m_planes = planes;
            root.AddComponent<LodMonsterPlane>();
        }

        // A falling bomb: its mesh and its hit and miss bursts.
        static void FillNpcAttackBomb(GameObject root)
        {
            root.AddComponent<PoolObject>();
            OverlayPrefabs.Art(root, "Bomb");
            ThrowNpcAttackBomb bomb = root.AddComponent<ThrowNpcAttackBomb>();
            bomb.miss_p_prefab = Resources.Load("FVShellMiss") as GameObject;
            bomb.hit_p_prefab = Resources.Load("FVShellHit") as GameObject;
        }

        /// <summary>
        /// The repair titan by the own city's harbour: the node its ship model and repair works hang under
        /// (Base/Mesh), its LOD, and its two tips (0: the mission, 1: the repair progress).
        /// </summary>
        static void FillRepairTitan(GameObject root)
        {
            root.AddComponent<PoolObject>();
            PrefabContents.AddChild(PrefabContents.AddChild(root, "Base"), "Mesh");
            root.AddComponent<RepairTitan>();
            root.AddComponent<LodRepairTitan>();
            root.AddComponent<TipPos>();
            root.AddComponent<TipPos>();
        }

        // Length of the repair works' clip (seconds).
        public const float k_repairLength = 2f;

        /// <summary>
        /// The repair works round a building being built or repaired: two railings and two cranes, whose clip
        /// BuildingEffectAnim plays.
        /// </summary>
        internal static void FillRepairWorks(GameObject root)
        {
            BuildingEffectAnim works = root.AddComponent<BuildingEffectAnim>();
            works.railings = new GameObject[] { OverlayPrefabs.Art(root, "Railing0"), OverlayPrefabs.Art(root, "Railing1") };
            works.cranes = new GameObject[] { OverlayPrefabs.Art(root, "Crane0"), OverlayPrefabs.Art(root, "Crane1") };
            Animation anim = root.AddComponent<Animation>();
            AnimationClip clip = new AnimationClip { name = "repair", length = k_repairLength };
            anim.AddClip(clip, clip.name);
            anim.clip = clip;
            works.anims = new Animation[] { anim };
        }

        /// <summary>
        /// The repair progress pop: its fill bar and its number.
        /// </summary>
        static void FillRepairProgressPop(GameObject root)
        {
            UICityRepairTitan pop = root.AddComponent<UICityRepairTitan>();
            pop.bg = PrefabContents.AddChild(root, "Bg").AddComponent<UnityEngine.UI.Image>();
            pop.numText = PrefabContents.AddChild(root, "Num").AddComponent<UnityEngine.UI.Text>();
        }

        /// <summary>
        /// The effect a map NPC's mesh carries first: its Animator idles, and its "disappear" state ends with
        /// NPCEvent.OnFTEAnimEnd, which resets the effect's alpha on its material.
        /// </summary>
        public static void FillNPCEffect(GameObject mesh)
        {
            GameObject effect = PrefabContents.AddChild(mesh, "Effect");
            effect.AddComponent<MeshFilter>();
            effect.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
            effect.AddComponent<NPCEvent>();
            AnimationClip idle = new AnimationClip { name = "idle", length = 1f, wrapMode = WrapMode.Loop };
            AnimationClip disappear = new AnimationClip { name = "disappear", length = k_disappearLength, wrapMode = WrapMode.Once };
            disappear.AddEvent(new UnityEngine.AnimationEvent { time = k_disappearLength, functionName = "OnFTEAnimEnd" });
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new AnimationClip[] { idle, disappear };
            effect.AddComponent<Animator>().runtimeAnimatorController = controller;
        }
    }
}
