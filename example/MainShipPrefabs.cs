// What the main ships of every type carry in battle (the project ships no art): each type's hull with
// its shot and skills (FVMotherShip<N>Shoot, FVMotherShip<N>Skill and its second skill), the shots'
// prefabs, and the wake every ship draws, as the host registers them with the engine stand-in's
// PrefabContents. The example's Lua names a ship "FVMotherShip_" .. msID: ids 2 to 22 are the
// main-ship types of that number (id 1 is the example's first ship, with the generic lasers); the
// ids of types without classes of their own carry the shared ones: 11 the Scylla3 skill, 15 the
// Scylla5 skill, 18 no skill (FVMotherShipEmptySkill), 20 the generic missile pair, and 21 type 1's
// own shot and skills (id 1 keeps the generic lasers). All of them sit in data/Resources.
using UnityEngine;

namespace Example
{
    public static class MainShipPrefabs
    {
        public const string k_prefix = "FVMotherShip_";

        public static void Register()
        {
            PrefabContents.Register(k_prefix + 2, FillShip2);
            PrefabContents.Register(k_prefix + 3, FillShip3);
            PrefabContents.Register(k_prefix + 4, FillShip4);
            PrefabContents.Register(k_prefix + 5, FillShip5);
            PrefabContents.Register(k_prefix + 6, FillShip6);
            PrefabContents.Register(k_prefix + 7, FillShip7);
            PrefabContents.Register(k_prefix + 8, root => FillShip8or9<FVMotherShip8Shoot, FVMotherShip8Skill>(root));
            PrefabContents.Register(k_prefix + 9, root => FillShip8or9<FVMotherShip9Shoot, FVMotherShip9Skill>(root));
            PrefabContents.Register(k_prefix + 10, FillShip10);
            PrefabContents.Register(k_prefix + 11, FillScylla3);
            PrefabContents.Register(k_prefix + 12, FillShip12);
            PrefabContents.Register(k_prefix + 13, FillShip13);
            PrefabContents.Register(k_prefix + 14, FillShip14);
            PrefabContents.Register(k_prefix + 15, FillScylla5);
            PrefabContents.Register(k_prefix + 16, FillShip16);
            PrefabContents.Register(k_prefix + 17, FillShip17);
            PrefabContents.Register(k_prefix + 18, FillNoSkill);
            PrefabContents.Register(k_prefix + 19, FillShip19);
            PrefabContents.Register(k_prefix + 20, FillMissileShip);
            PrefabContents.Register(k_prefix + 21, FillShip1);
            PrefabContents.Register(k_prefix + 22, FillShip22);
            PrefabContents.Register("MSMissile", root => Missile<FVMotherShipShootObjBase>(root));
            PrefabContents.Register("MSMissile1", root => Missile<FVMotherShip1_SkillMissile>(root).rotateSpeed = 360f);
            PrefabContents.Register("MSMissile4", root => Missile<FVMotherShip4_SkillMissile>(root));
            // Type 22's skill names no track: its missile carries its own, straight to the target.
            PrefabContents.Register("MSMissile22", root => Missile<FVMotherShipShootObjBase>(root).m_track = ScriptableObject.CreateInstance<TrackInfo>());
            PrefabContents.Register("MSBomber", FillBomber);
            PrefabContents.Register("ThrowBomb", FillBomb);
            PrefabContents.Register("MSMoreLaser", FillMoreLaser);
            PrefabContents.Register("MSBullet", FillBullet);
            PrefabContents.Register("MSWake", root => root.AddComponent<ParticleSystem>());
        }

        static GameObject Child(GameObject parent, string name, Vector3 localPos)
        {
            return BattlePrefabs.Child(parent, name, localPos);
        }

        static GameObject Prefab(string name)
        {
            return BattlePrefabs.Prefab(name);
        }

        /// <summary>
        /// A main ship's hull (BattlePrefabs.MainShipHull) and the wake it draws under it.
        /// </summary>
        static FVMotherShipHandle Hull(GameObject root)
        {
            FVMotherShipHandle handle = BattlePrefabs.MainShipHull(root);
            FVMotherShipWave wake = Child(root, "Wake", Vector3.zero).AddComponent<FVMotherShipWave>();
            wake.m_prefab = Prefab("MSWake");
            wake.m_scale = 0.5f;
            return handle;
        }

        // count shoot points in a row across the bow, on a child of their own.
        static Transform[] Points(GameObject root, string name, int count)
        {
            Transform[] points = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = Child(root, name + (i + 1), new Vector3((i - (count - 1) / 2f) * 0.08f, 0.1f, 0.2f)).transform;
            }
            return points;
        }

        /// <summary>
        /// A weapon of type T on the ship (on its own child when part is given, as a second skill
        /// is): count shoot points, a round every interval seconds, times rounds, its shots shot.
        /// </summary>
        internal static T Weapon<T>(GameObject root, FVMotherShipHandle handle, string part, int count, float interval, int times, string shot) where T : FVMotherShipShootBase
        {
            GameObject holder = part == null ? root : Child(root, part, Vector3.zero);
            T weapon = BattlePrefabs.Beams<T>(holder, handle, Points(holder, "Point", count), interval, times);
            weapon.m_shootObjName = shot;
            // No shot is alive yet: the serialized buffer stands empty, as Unity keeps it.
            weapon.m_allShootObj = new FVMotherShipShootObjBase[0];
            return weapon;
        }

        // A volley's sub-shots, this many seconds into the round (each type's own field).
        internal static T Son<T>(T weapon, params float[] intervals)
        {
            typeof(T).GetField("m_sonIntervals").SetValue(weapon, intervals);
            return weapon;
        }

        internal static float[] Sons(int count)
        {
            float[] sons = new float[count];
            for (int i = 0; i < count; i++)
            {
                sons[i] = 0.15f * i;
            }
            return sons;
        }

        // The volley of count missiles a round (type T) that types 2 to 7, 14, 17 and 19 fire.
        static T Volley<T>(GameObject root, FVMotherShipHandle handle, string part, int count) where T : FVMotherShipShootBase
        {
            return Son(Weapon<T>(root, handle, part, count, 1f, 1, "MSMissile"), Sons(count));
        }

        // A battery of two guns firing a beam a round from each in turn (type T).
        static T Lasers<T>(GameObject root, FVMotherShipHandle handle) where T : FVMotherShipShootBase
        {
            T lasers = Weapon<T>(root, handle, null, 2, 0.5f, 2, "MSLaser");
            typeof(T).GetField("m_delayShoot").SetValue(lasers, 0.1f);
            return lasers;
        }

        /// <summary>
        /// The recoil a missile salvo kicks the ship back by: a short shove astern along its heading.
        /// </summary>
        static void Recoil(GameObject root, FVMotherShipHandle handle)
        {
            FVMotherShipRecoil recoil = root.AddComponent<FVMotherShipRecoil>();
            recoil.m_handle = handle;
            recoil.tCount = 0.3f;
            recoil.m_track = ScriptableObject.CreateInstance<TrackInfoTest>();
            recoil.m_track.ZMoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.3f, -0.004f), new Keyframe(1, 0));
            handle.m_recoil = recoil;
        }

        // Type 1 (id 21): a cannon whose shell bursts at the target and throws up water, a volley of
        // three spinning missiles, and a second skill's beam from the bow.
        static void FillShip1(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            FVMotherShip1Shoot shoot = Weapon<FVMotherShip1Shoot>(root, handle, null, 1, 0.5f, 2, "");
            shoot.m_shootObjPrefab = Prefab("FVShellMuzzle");
            shoot.m_explodePrefab = Prefab("FVShellHit");
            shoot.m_waterObjPrefab = Prefab("FVShellMiss");
            shoot.EXPLODE_TIME = 1.2f;
            shoot.m_waterShowTimes = 4;
            shoot.m_waterNum = 2;
            handle.m_shoot = shoot;
            FVMotherShip1Skill skill = Son(Weapon<FVMotherShip1Skill>(root, handle, "Skill", 3, 1f, 1, "MSMissile1"), Sons(3));
            skill.m_skill2 = Weapon<FVMotherShip1Skill_2>(root, handle, "Skill2", 1, 0.5f, 1, "");
            skill.m_skill2.debugShootObjPrefab = Prefab("MSBullet");
            handle.m_skill = skill;
        }

        // Type 2: four missiles a round (the ship recoiling) and a bomber run over the target.
        static void FillShip2(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Volley<FVMotherShip2Shoot>(root, handle, null, 4);
            handle.m_skill = Weapon<FVMotherShip2Skill>(root, handle, "Skill", 1, 0.2f, 1, "MSBomber");
            Recoil(root, handle);
        }

        // Type 3: four missiles a round; the skill fires two missiles a round for two rounds.
        static void FillShip3(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Volley<FVMotherShip3Shoot>(root, handle, null, 4);
            handle.m_skill = Weapon<FVMotherShip3Skill>(root, handle, "Skill", 2, 0.3f, 2, "MSMissile");
        }

        // Type 4: four missiles a round; the skill marks the target and a missile drops on it.
        static void FillShip4(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Volley<FVMotherShip4Shoot>(root, handle, null, 4);
            FVMotherShip4Skill skill = Weapon<FVMotherShip4Skill>(root, handle, "Skill", 1, 0.5f, 1, "MSMissile4");
            skill.m_aimParticlePrefab = Prefab("FVShellMuzzle");
            skill.m_delayShoot = 0.3f;
            handle.m_skill = skill;
        }

        // Type 5: a missile from each of two launchers a round (the ship recoiling); its skill holds
        // its support aircraft (none out).
        static void FillShip5(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            FVMotherShip5Shoot shoot = Weapon<FVMotherShip5Shoot>(root, handle, null, 2, 1f, 1, "MSMissile");
            shoot.m_delayShoot = 0.2f;
            handle.m_shoot = shoot;
            FVMotherShip5Skill skill = Weapon<FVMotherShip5Skill>(root, handle, "Skill", 1, 1f, 1, "");
            skill.m_allAirPlanes = new FVMotherShip4_SkillAir[0];
            handle.m_skill = skill;
            Recoil(root, handle);
        }

        // Type 6: four missiles a round; the skill's beam burns the target.
        static void FillShip6(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Volley<FVMotherShip6Shoot>(root, handle, null, 4);
            handle.m_skill = Weapon<FVMotherShip6Skill>(root, handle, "Skill", 1, 0.5f, 1, "MSLaser");
        }

        // Type 7: four missiles a round, and two skills of four missiles each.
        static void FillShip7(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Volley<FVMotherShip7Shoot>(root, handle, null, 4);
            FVMotherShip7Skill skill = Volley<FVMotherShip7Skill>(root, handle, "Skill", 4);
            skill.m_skill2 = Volley<FVMotherShip7Skill_2>(root, handle, "Skill2", 4);
            handle.m_skill = skill;
        }

        // Types 8 and 9: a beam from each gun in turn, and a skill of three missiles (type 8's
        // second skill: a beam from the bow that heals the ship by Lua's share).
        static void FillShip8or9<TShoot, TSkill>(GameObject root) where TShoot : FVMotherShipShootBase where TSkill : FVMotherShipSkillBase
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Lasers<TShoot>(root, handle);
            TSkill skill = Son(Weapon<TSkill>(root, handle, "Skill", 3, 1f, 1, "MSMissile"), Sons(3));
            FVMotherShip8Skill skill8 = skill as FVMotherShip8Skill;
            if (skill8 != null)
            {
                skill8.m_skill2 = Weapon<FVMotherShip8Skill_2>(root, handle, "Skill2", 1, 0.5f, 1, "");
                skill8.m_skill2.debugShootObjPrefab = Prefab("MSLaser");
            }
            handle.m_skill = skill;
        }

        // Type 10: a beam from each gun in turn; the skill's beam, and a second skill marking the
        // target and striking it from above.
        static void FillShip10(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Lasers<FVMotherShip10Shoot>(root, handle);
            FVMotherShip10Skill skill = Weapon<FVMotherShip10Skill>(root, handle, "Skill", 1, 0.5f, 2, "MSLaser");
            skill.m_delayShoot = 0.1f;
            skill.m_skill2 = Weapon<FVMotherShip10Skill_2>(root, handle, "Skill2", 1, 0.5f, 1, "MSLaser");
            skill.m_skill2.m_aimParticlePrefab = Prefab("FVShellMuzzle");
            skill.m_skill2.m_delayShoot = 0.3f;
            handle.m_skill = skill;
        }

        // Id 11: beams, and the Scylla3 skill's three missiles.
        static void FillScylla3(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Lasers<FVMSShootNormalLaser>(root, handle);
            handle.m_skill = Son(Weapon<FVMotherShipScylla3Skill>(root, handle, "Skill", 3, 1f, 1, "MSMissile"), Sons(3));
        }

        /// <summary>
        /// Type 12: a shell whose trail reaches the target and bursts there; its two skills sit
        /// under FVMotherShipSkillsControl: three missiles, and a beam from the bow.
        /// </summary>
        static void FillShip12(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            FVMotherShip12Shoot shoot = Weapon<FVMotherShip12Shoot>(root, handle, null, 1, 1f, 1, "");
            shoot.m_explodePrefab = Prefab("FVShellHit");
            shoot.debugShootObjPrefab = Prefab("MSBullet");
            shoot.m_delayShoot = 0.1f;
            shoot.m_attackT = 2f;
            handle.m_shoot = shoot;
            FVMotherShipSkillsControl skills = Weapon<FVMotherShipSkillsControl>(root, handle, null, 0, 1f, 1, "");
            FVMotherShip12Skill first = Son(Weapon<FVMotherShip12Skill>(root, handle, "Skill", 3, 1f, 1, "MSMissile"), Sons(3));
            FVMotherShip12Skill_2 second = Weapon<FVMotherShip12Skill_2>(root, handle, "Skill2", 1, 0.5f, 1, "");
            second.debugShootObjPrefab = Prefab("MSBullet");
            skills.m_skills = new FVMotherShipSkillBase[] { first, second };
            handle.m_skill = skills;
        }

        // Type 13: a beam from each gun in turn, and a skill of three missiles.
        static void FillShip13(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Lasers<FVMotherShip13Shoot>(root, handle);
            handle.m_skill = Son(Weapon<FVMotherShip13Skill>(root, handle, "Skill", 3, 1f, 1, "MSMissile"), Sons(3));
        }

        // Type 14: four shells a round that throw up water at the target, and four missiles.
        static void FillShip14(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            FVMotherShip14Shoot shoot = Volley<FVMotherShip14Shoot>(root, handle, null, 4);
            shoot.m_shootObjPrefab = Prefab("FVShellMuzzle");
            shoot.m_waterObjPrefab = Prefab("FVShellMiss");
            shoot.m_waterShowTimes = 2;
            shoot.m_waterNum = 2;
            handle.m_shoot = shoot;
            handle.m_skill = Volley<FVMotherShip14Skill>(root, handle, "Skill", 4);
        }

        // Id 15: beams, and the Scylla5 skill's beam that heals the ship by Lua's share.
        static void FillScylla5(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Lasers<FVMSShootNormalLaser>(root, handle);
            FVMotherShipScylla5Skill skill = Weapon<FVMotherShipScylla5Skill>(root, handle, "Skill", 1, 0.5f, 1, "");
            skill.debugShootObjPrefab = Prefab("MSLaser");
            handle.m_skill = skill;
        }

        // Type 16 (no shot of its own: the generic beams) and its skill's beams, one of which shows
        // by the skill's state (FVMotherShipMoreLaserControl).
        static void FillShip16(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Lasers<FVMSShootNormalLaser>(root, handle);
            FVMotherShip16Skill skill = Weapon<FVMotherShip16Skill>(root, handle, "Skill", 1, 0.5f, 1, "MSMoreLaser");
            skill.m_delayShoot = 0.1f;
            handle.m_skill = skill;
        }

        // Type 17: four missiles a round; the skill rings the ship (its mark round the ship, its
        // number over it).
        static void FillShip17(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Volley<FVMotherShip17Shoot>(root, handle, null, 4);
            FVMotherShip17Skill skill = Weapon<FVMotherShip17Skill>(root, handle, "Skill", 1, 0.5f, 1, "");
            skill.m_aimParticlePrefab = Prefab("FVShellMuzzle");
            skill.m_delayShoot = 0.3f;
            handle.m_skill = skill;
        }

        // Id 18: beams and no skill.
        static void FillNoSkill(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Lasers<FVMSShootNormalLaser>(root, handle);
            handle.m_skill = Weapon<FVMotherShipEmptySkill>(root, handle, null, 0, 1f, 1, "");
        }

        // Type 19: shells that throw up water, and two skills of four missiles each.
        static void FillShip19(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            FVMotherShip19Shoot shoot = Volley<FVMotherShip19Shoot>(root, handle, null, 4);
            shoot.m_shootObjPrefab = Prefab("FVShellMuzzle");
            shoot.m_waterObjPrefab = Prefab("FVShellMiss");
            shoot.m_waterShowTimes = 2;
            shoot.m_waterNum = 2;
            handle.m_shoot = shoot;
            FVMotherShip19Skill skill = Volley<FVMotherShip19Skill>(root, handle, "Skill", 4);
            skill.m_skill2 = Volley<FVMotherShip19Skill_2>(root, handle, "Skill2", 4);
            handle.m_skill = skill;
        }

        // Id 20: the generic missile pair (FVMSShootNormalMissile, FVMSSkillNormalMissile) on
        // MSMissileTrack, the ship recoiling from each missile.
        static void FillMissileShip(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            FVMSShootNormalMissile shoot = Weapon<FVMSShootNormalMissile>(root, handle, null, 2, 1f, 1, "MSMissile");
            shoot.m_delayShoot = 0.2f;
            shoot.m_track_name = "MSMissileTrack";
            handle.m_shoot = shoot;
            FVMSSkillNormalMissile skill = Son(Weapon<FVMSSkillNormalMissile>(root, handle, "Skill", 3, 1f, 1, "MSMissile"), Sons(3));
            skill.m_track_name = "MSMissileTrack";
            handle.m_skill = skill;
            Recoil(root, handle);
        }

        // Type 22: a beam from each gun in turn, and three missiles sent at the target.
        static void FillShip22(GameObject root)
        {
            FVMotherShipHandle handle = Hull(root);
            handle.m_shoot = Lasers<FVMotherShip22Shoot>(root, handle);
            handle.m_skill = Son(Weapon<FVMotherShip22Skill>(root, handle, "Skill", 3, 1f, 1, "MSMissile22"), Sons(3));
        }

        // A missile (T): its mesh and its hit burst; it flies a track in half a second per two units.
        internal static T Missile<T>(GameObject root) where T : FVMotherShipShootObjBase
        {
            root.AddComponent<PoolObject>();
            BattlePrefabs.Art(root, "Missile", Vector3.zero);
            T missile = root.AddComponent<T>();
            // No sounds: the serialized names stand empty, as Unity keeps unset strings.
            missile.m_flySoundName = missile.m_explodeSoundName = "";
            missile.m_explodeObjPrefab = Prefab("FVShellHit");
            missile.tCount = 0.5f;
            missile.tails = new TrailRenderer[0];
            missile.pTails = new ParticleSystem[0];
            return missile;
        }

        /// <summary>
        /// Type 2's bombers: three in a wedge (BomberGroup, each a pooled Bomber) that fly over the
        /// target and drop their bombs (ThrowBomb) on it.
        /// </summary>
        static void FillBomber(GameObject root)
        {
            root.AddComponent<PoolObject>();
            BomberAttackComponent bomber = root.AddComponent<BomberAttackComponent>();
            bomber.tails = new TrailRenderer[0];
            bomber.pTails = new ParticleSystem[0];
            GameObject group = Child(root, "Group", Vector3.zero);
            bomber.m_group = group.AddComponent<BomberGroup>();
            bomber.m_group.m_slot = new Transform[]
            {
                Child(group, "Slot0", new Vector3(0, 0, 0.1f)).transform,
                Child(group, "Slot1", new Vector3(-0.15f, 0, 0)).transform,
                Child(group, "Slot2", new Vector3(0.15f, 0, 0)).transform,
            };
            bomber.m_group.m_scale = 0.5f;
        }

        // A bomb: its mesh (hongzha_05) and its hit and miss bursts.
        static void FillBomb(GameObject root)
        {
            root.AddComponent<PoolObject>();
            BattlePrefabs.Art(root, "hongzha_05", Vector3.zero);
            ThrowBomb bomb = root.AddComponent<ThrowBomb>();
            bomb.miss_p_prefab = Prefab("FVShellMiss");
            bomb.hit_p_prefab = Prefab("FVShellHit");
            bomb.tails = new TrailRenderer[0];
            bomb.pTails = new ParticleSystem[0];
            bomb.m_buffIDs = new int[0];
        }

        // Type 16's beams: a beam of each of three kinds, one shown at a time.
        static void FillMoreLaser(GameObject root)
        {
            FVMotherShipMoreLaserControl laser = BattlePrefabs.FillLaser<FVMotherShipMoreLaserControl>(root);
            laser.lasers = new GameObject[] { Child(root, "Laser0", Vector3.zero), Child(root, "Laser1", Vector3.zero), Child(root, "Laser2", Vector3.zero) };
        }

        // A shell's trail (types 1 and 12): its particles, whose lifetime the shot sets by the range.
        static void FillBullet(GameObject root)
        {
            root.AddComponent<Particledelegate>().particle = root.AddComponent<ParticleSystem>();
        }
    }
}
