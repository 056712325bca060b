// What the main ships' equipment pieces carry (the project ships no art): each piece's weapon model
// and the parts it holds (shooters, movers, delay timers, facing), and the shots, shields and
// bursts they make, as the host registers them with the engine stand-in's PrefabContents; the
// flight tracks their missiles name go into TrackMgr, as the project's track assets would. The
// pieces, their shots and effects are blank files in data/Resources (the pools fall back to
// Resources).
using UnityEngine;

namespace Example
{
    public static class EquipmentPrefabs
    {
        // How many volleys a missile launcher fires a round: its tracks are named by the volleys left.
        const int k_volleys = 2;

        public static void Register()
        {
            PrefabContents.Register("EQT_Emma_Att_O_1", FillEmmaAttO);
            PrefabContents.Register("EQT_Emma_Ctl_B_1", FillEmmaCtlB);
            PrefabContents.Register("EQT_Emma_Ctl_B_1_Shield", FillEmmaShield);
            PrefabContents.Register("EQT_Emma_Def_B_1", root => Diver<FVEQT_Emma_Def_B_1>(root, EquRace.Emma).backKeepTime = 1f);
            PrefabContents.Register("EQT_Garbage_Att_O_1", root => Diver<FVEQT_Garbage_Att_O_1>(root, EquRace.Garbage));
            PrefabContents.Register("EQT_Garbage_Ctl_B_1", root => Launcher<FVEQT_Garbage_Ctl_B_1, FVWeaponManAttack01>(root, EquRace.Garbage, "EQT_Garbage_Ctl_B_1_Missile"));
            PrefabContents.Register("EQT_Garbage_Ctl_B_1_Missile", Missile<FVEQT_Garbage_Ctl_B_1_Missile>);
            PrefabContents.Register("EQT_Garbage_Def_O_1", FillGarbageDefO);
            PrefabContents.Register("EQT_Garbage_Def_P_1", FillGarbageDefP);
            PrefabContents.Register("EQT_Human_Att_B_1", root => Launcher<FVEQT_Human_Att_B_1, FVWeaponManAttack01>(root, EquRace.Human, "WeaponManAttackMissile"));
            PrefabContents.Register("EQT_Human_Att_O_1", root => Launcher<FVEQT_Human_Att_O_1, FVWeaponManAttack01>(root, EquRace.Human, "WeaponManAttackMissile"));
            PrefabContents.Register("EQT_Human_Ctl_P_1", FillHumanCtlP);
            PrefabContents.Register("EQT_Human_Def_B_1", root => Diver<FVEQT_Human_Def_B_1>(root, EquRace.Human));
            PrefabContents.Register("GodAttack", FillGodAttack);
            PrefabContents.Register("GodControl", FillGodControl);
            PrefabContents.Register("GodShield", FillGodShield);
            PrefabContents.Register("HumanAttack", root => Launcher<FVHumanAttack, FVWeaponManAttack>(root, EquRace.Human, "WeaponManAttackMissile"));
            PrefabContents.Register("HumanAttack2", root => Launcher<FVHumanAttack2, FVMSWeaponNormalMissile>(root, EquRace.Human, "WeaponManAttackMissile"));
            PrefabContents.Register("HumanControl", root => Launcher<FVHumanControl, FVWeaponManControl>(root, EquRace.Human, "WeaponManControlMissile"));
            PrefabContents.Register("HumanShipShield", FillHumanShipShield);
            PrefabContents.Register("FVHumanShield", FillHumanShield);
            PrefabContents.Register("MechanicsAttack", root => Diver<FVMechanicsAttack>(root, EquRace.Garbage));
            PrefabContents.Register("MechanicsControl", FillMechanicsControl);
            PrefabContents.Register("MechanicsDefend", FillMechanicsDefend);
            PrefabContents.Register("WeaponManAttackMissile", Missile<FVWeaponManAttackMissile>);
            PrefabContents.Register("WeaponManControlMissile", Missile<FVWeaponManControlMissile>);
            PrefabContents.Register("EquipmentShield", FillShield);
            Tracks();
        }

        /// <summary>
        /// A main ship's equipment mounts: the middle part carries a pair of pieces (left and
        /// right), the other parts one piece on the mount; the transformed (temporary) equipment's
        /// mount takes the same places and reports to the ship's own mount.
        /// </summary>
        internal static void FillMounts(GameObject root, FVMotherShipHandle handle)
        {
            MainShipWeaponBase.PartPos pair = new MainShipWeaponBase.PartPos();
            pair.pos = new Vector3[] { new Vector3(-0.12f, 0.1f, 0), new Vector3(0.12f, 0.1f, 0) };
            handle.m_weapon.partPos = new MainShipWeaponBase.PartPos[] { null, pair };
            FVMotherShipWeaponTemp temp = BattlePrefabs.Child(root, "TempWeapons", Vector3.zero).AddComponent<FVMotherShipWeaponTemp>();
            temp.m_handle = handle;
            temp.m_curShipWeapon = handle.m_weapon;
            temp.m_weapon = new FVMothershipWeaponBase[0];
            temp.m_targetBuffs = new int[0];
            temp.m_selfBuffs = new int[0];
            handle.m_weaponTemp = temp;
        }

        // The arcs the launchers' missiles fly: one per volley count left, as the launchers name them.
        static void Tracks()
        {
            for (int left = 0; left < k_volleys; left++)
            {
                TrackMgr.TrackInfoMap["WeaponManAttack_trajectory01_0" + (left + 5)] = Arc(0.5f + 0.25f * left);
            }
            TrackMgr.TrackInfoMap["FVShipWeaponManControl_01"] = Arc(0.3f);
            TrackMgr.TrackInfoMap["FVMotherShip4_C_Shoot1"] = Arc(1f);
        }

        static TrackInfo Arc(float height)
        {
            TrackInfo arc = ScriptableObject.CreateInstance<TrackInfo>();
            arc.YMoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, height), new Keyframe(1, 0));
            return arc;
        }

        // A piece: its pool hook, its race (whose shield it raises) and its weapon model; no sounds are set.
        static T Piece<T>(GameObject root, EquRace race) where T : FVMothershipWeaponBase
        {
            T piece = root.AddComponent<T>();
            piece.m_pool = root.AddComponent<PoolObject>();
            piece.m_equRace = race;
            piece.m_playAttackSound = "";
            piece.m_explodeSound = "";
            return piece;
        }

        static Material Mat(string name)
        {
            Material mat = new Material(Shader.Find("Unlit/Transparent"));
            mat.name = name;
            return mat;
        }

        // The weapon model with its outer and inner material, which the left and right pieces take theirs into.
        static GameObject Model(GameObject root)
        {
            GameObject model = BattlePrefabs.Art(root, "Weapon", Vector3.zero);
            model.GetComponent<MeshRenderer>().sharedMaterials = new Material[] { Mat("Weapon"), Mat("WeaponInside") };
            return model;
        }

        // A mover: it speeds up to its top speed and slows down over the last fifth of the way.
        static FVWeaponMove Mover(GameObject root)
        {
            FVWeaponMove move = root.AddComponent<FVWeaponMove>();
            move.moveSpeedMax = 4f;
            move.moveSpeedMin = 0.5f;
            move.moveAcc = 0.2f;
            return move;
        }

        /// <summary>
        /// A piece that flies itself at its target (or its own troop's group, for a repairing
        /// one), bursts there, waits and flies back to its place on the ship.
        /// </summary>
        static T Diver<T>(GameObject root, EquRace race) where T : FVMothershipWeaponBase
        {
            T piece = Piece<T>(root, race);
            BattlePrefabs.Art(root, "Weapon", Vector3.zero);
            typeof(T).GetField("m_moveCom").SetValue(piece, Mover(root));
            typeof(T).GetField("fireObjPrefab").SetValue(piece, BattlePrefabs.Prefab("FVShellHit"));
            return piece;
        }

        /// <summary>
        /// A piece whose launcher (L) fires a missile (shot) a volley from its muzzle at each
        /// target in turn, with its trail shown while it moves.
        /// </summary>
        static L Launcher<T, L>(GameObject root, EquRace race, string shot) where T : FVMothershipWeaponBase where L : FVMotherShipShootBase
        {
            T piece = Piece<T>(root, race);
            // Two barrels: the missiles leave from the first, each volley flashes its own.
            Transform[] muzzles =
            {
                BattlePrefabs.Child(root, "Muzzle1", new Vector3(0, 0.05f, 0.05f)).transform,
                BattlePrefabs.Child(root, "Muzzle2", new Vector3(0.02f, 0.05f, 0.05f)).transform,
            };
            L launcher = BattlePrefabs.Beams<L>(root, null, muzzles, 0.2f, k_volleys);
            launcher.m_shootObjName = shot;
            typeof(L).GetField("m_delayShoot").SetValue(launcher, 0.1f);
            // The trail shown while the piece moves, for the launchers that have one.
            System.Reflection.FieldInfo trail = typeof(L).GetField("m_moveObjPrefab");
            if (trail != null)
            {
                trail.SetValue(launcher, BattlePrefabs.Prefab("FVShellTrail"));
            }
            typeof(L).GetField("m_weaponCom").SetValue(launcher, piece);
            // Unity gives an unset serialized list an empty one.
            typeof(L).GetField("m_targetBuffs").SetValue(launcher, new int[0]);
            typeof(T).GetField("m_attack").SetValue(piece, launcher);
            return launcher;
        }

        // A launcher's missile: it bursts where it lands (or where a shield stops it).
        static void Missile<T>(GameObject root) where T : FVMotherShipShootObjBase
        {
            root.AddComponent<PoolObject>();
            BattlePrefabs.Art(root, "Missile", Vector3.zero);
            T shot = root.AddComponent<T>();
            shot.m_explodeObjPrefab = BattlePrefabs.Prefab("FVShellHit");
            shot.m_specialExplodeObjPrefab = BattlePrefabs.Prefab("FVShellMiss");
            shot.tails = new TrailRenderer[0];
            shot.pTails = new ParticleSystem[0];
            shot.tCount = 0.5f;
            shot.m_flySoundName = "";
            shot.m_explodeSoundName = "";
        }

        // The shield the shield pieces raise over their troop.
        static void FillShield(GameObject root)
        {
            BattlePrefabs.Art(root, "Shield", Vector3.zero);
        }

        // The charge and fire effects a piece shows on itself.
        static GameObject Effect(GameObject root, string name)
        {
            GameObject fx = BattlePrefabs.Child(root, name, Vector3.zero);
            fx.AddComponent<ParticleSystem>();
            return fx;
        }

        // A sprite sheet the piece turns to its facing (eight facings).
        static void Facing(GameObject root, out MapBattleBoatUVAnim anim, out FVShipWeaponDirComponent dir)
        {
            anim = BattlePrefabs.Art(BattlePrefabs.Child(root, "Model", Vector3.zero), "UV", Vector3.zero).AddComponent<MapBattleBoatUVAnim>();
            dir = root.AddComponent<FVShipWeaponDirComponent>();
            dir.m_plane = anim;
        }

        /// <summary>
        /// A laser pair firing at every target it is given: a beam at the first target each
        /// volley, and on the last a beam from each target to the next.
        /// </summary>
        static void FillEmmaAttO(GameObject root)
        {
            FVEQT_Emma_Att_O_1 piece = Piece<FVEQT_Emma_Att_O_1>(root, EquRace.Emma);
            piece.m_weapon = Model(root);
            piece.m_matL = Mat("WeaponL");
            piece.m_matR = Mat("WeaponR");
            Transform[] muzzle = { BattlePrefabs.Child(root, "Muzzle", new Vector3(0, 0.05f, 0.05f)).transform };
            FVWeaponMechanicsMoreTargets laser = BattlePrefabs.Beams<FVWeaponMechanicsMoreTargets>(root, null, muzzle, 0.2f, 2);
            laser.m_delayShoot = 0.1f;
            laser.m_weaponCom = piece;
            piece.m_attack = laser;
        }

        // A shield pair: the left one raises the energy shield over its troop at once.
        static void FillEmmaCtlB(GameObject root)
        {
            FVEQT_Emma_Ctl_B_1 piece = Piece<FVEQT_Emma_Ctl_B_1>(root, EquRace.Emma);
            piece.m_weapon = BattlePrefabs.Art(root, "Weapon", Vector3.zero);
            Facing(root, out piece.m_anim, out piece.m_dir);
            piece.m_shieldObjPrefab = BattlePrefabs.Prefab("EQT_Emma_Ctl_B_1_Shield");
            piece.m_shieldBrokenObjPrefab = BattlePrefabs.Prefab("FVProCoverBoom");
            piece.m_shieldSound = "";
            piece.m_shieldType = ShieldType.Energy;
        }

        // The energy shield and the part that bounces damage back when the piece is fully charged.
        static void FillEmmaShield(GameObject root)
        {
            FVEQT_Emma_Ctl_B_1_Shield shield = root.AddComponent<FVEQT_Emma_Ctl_B_1_Shield>();
            shield.m_shield = BattlePrefabs.Art(root, "Shield", Vector3.zero);
            shield.m_bounceDamage = Effect(root, "BounceDamage");
        }

        /// <summary>
        /// A charged cannon pair: both charge (the right one's special glow too), then the right
        /// one fires its salvo of bullets and the glow goes.
        /// </summary>
        static void FillGarbageDefO(GameObject root)
        {
            FVWeaponManAttack01 launcher = Launcher<FVEQT_Garbage_Def_O_1, FVWeaponManAttack01>(root, EquRace.Garbage, "WeaponManAttackMissile");
            FVEQT_Garbage_Def_O_1 piece = root.GetComponent<FVEQT_Garbage_Def_O_1>();
            piece.m_weapon = Model(root);
            piece.m_matL = Mat("WeaponL");
            piece.m_matR = Mat("WeaponR");
            piece.m_moveCom = Mover(root);
            piece.m_delyCom = root.AddComponent<FVWeaponDelyTime>();
            piece.m_delyTime = 1f;
            piece.m_delyTime2 = 1f;
            piece.FX_R = Effect(root, "FX_R");
            piece.FX_Spec_R = Effect(root, "FX_Spec_R");
            piece.FX_L = Effect(root, "FX_L");
            piece.FX_Spec_L = Effect(root, "FX_Spec_L");
        }

        // A shield pair: each flies to its side of the troop, and a solid shield stands between them.
        static void FillGarbageDefP(GameObject root)
        {
            FVEQT_Garbage_Def_P_1 piece = Piece<FVEQT_Garbage_Def_P_1>(root, EquRace.Garbage);
            piece.m_weapon = BattlePrefabs.Art(root, "Weapon", Vector3.zero);
            piece.m_matL = Mat("WeaponL");
            piece.m_matR = Mat("WeaponR");
            Facing(root, out piece.m_anim, out piece.m_dir);
            piece.m_moveCom = Mover(root);
            piece.m_shieldObjPrefab = BattlePrefabs.Prefab("EquipmentShield");
            piece.m_shieldSound = "";
            piece.m_shieldType = ShieldType.Solid;
        }

        // A control pair: both flash as they fire, the right one lays a field over its troop for a while.
        static void FillHumanCtlP(GameObject root)
        {
            FVEQT_Human_Ctl_P_1 piece = Piece<FVEQT_Human_Ctl_P_1>(root, EquRace.Human);
            piece.m_weapon = BattlePrefabs.Art(root, "Weapon", Vector3.zero);
            Facing(root, out piece.m_anim, out piece.m_dir);
            piece.m_shieldObjPrefab = BattlePrefabs.Prefab("EquipmentShield");
            piece.m_shootParticlePrefab = BattlePrefabs.Prefab("FVShellMuzzle");
            piece.keepTime = 2f;
            piece.m_shieldSound = "";
        }

        /// <summary>
        /// A missile pair: each launches its own missile (it rides on the piece) at its first
        /// target, which bursts there and flies back to the piece.
        /// </summary>
        static void FillGodAttack(GameObject root)
        {
            FVGodAttack piece = Piece<FVGodAttack>(root, EquRace.Emma);
            BattlePrefabs.Art(root, "Weapon", Vector3.zero);
            FVWeaponGodAttack launcher = root.AddComponent<FVWeaponGodAttack>();
            launcher.m_interval = 0.2f;
            launcher.m_attackTimes = 1;
            launcher.m_delayShoot = 0.1f;
            launcher.m_shootSoundName = "";
            GameObject missileObj = BattlePrefabs.Child(root, "Missile", Vector3.zero);
            missileObj.AddComponent<PoolObject>();
            BattlePrefabs.Art(missileObj, "Missile", Vector3.zero);
            FVWeaponGodAttackMissile missile = missileObj.AddComponent<FVWeaponGodAttackMissile>();
            missile.m_moveObjPrefab = BattlePrefabs.Prefab("FVShellTrail");
            missile.m_explodeObjPrefab = BattlePrefabs.Prefab("FVShellHit");
            missile.m_specialExplodeObjPrefab = BattlePrefabs.Prefab("FVShellMiss");
            missile.tails = new TrailRenderer[0];
            missile.pTails = new ParticleSystem[0];
            missile.tCount = 0.5f;
            missile.m_flySoundName = "";
            missile.m_explodeSoundName = "";
            missile.m_weaponCom = piece;
            launcher.m_missile = missile;
            piece.m_attack = launcher;
            piece.m_missile = missile;
        }

        // A piece that flies itself at the enemy troop's centre, bursts there and flies back.
        static void FillGodControl(GameObject root)
        {
            FVGodControl piece = Piece<FVGodControl>(root, EquRace.Emma);
            BattlePrefabs.Art(root, "Weapon", Vector3.zero);
            piece.m_moveCom = Mover(root);
            piece.m_hitObj = BattlePrefabs.Prefab("FVShellHit");
            piece.m_hitSpecialObj = BattlePrefabs.Prefab("FVShellMiss");
            piece.m_missileType = MissileType.SmallMissile;
        }

        // A shield pair: each flies to its side of the troop, the right one raises the shield between them.
        static void FillGodShield(GameObject root)
        {
            FVGodShield piece = Piece<FVGodShield>(root, EquRace.Emma);
            piece.m_weapon = BattlePrefabs.Art(root, "Weapon", Vector3.zero);
            piece.m_matL = Mat("WeaponL");
            piece.m_matR = Mat("WeaponR");
            Facing(root, out piece.m_anim, out piece.m_dir);
            piece.m_moveCom = Mover(root);
            piece.m_shieldObjPrefab = BattlePrefabs.Prefab("EquipmentShield");
            piece.m_shieldSound = "";
            piece.m_shieldType = ShieldType.Energy;
        }

        // A shield generator: its lamp turns while the big shield (FVHumanShield) stands behind the ship.
        static void FillHumanShipShield(GameObject root)
        {
            FVHumanShipShield piece = Piece<FVHumanShipShield>(root, EquRace.Human);
            piece.m_shield = BattlePrefabs.Art(root, "Lamp", Vector3.zero);
            piece.m_showShield = Mat("LampOn");
            piece.m_missShield = Mat("LampOff");
            piece.shieldNeedShow = BattlePrefabs.Prefab("FVProCoverIdle");
            piece.shieldNeedMiss = BattlePrefabs.Prefab("FVProCoverBoom");
            piece.m_specialSound = "";
            piece.m_shieldType = ShieldType.Solid;
        }

        /// <summary>
        /// The big shield: it rises playing one of its two birth clips, and breaks up a piece at
        /// a time (each with a burst) when it goes.
        /// </summary>
        static void FillHumanShield(GameObject root)
        {
            FVHumanShipShieldControl control = root.AddComponent<FVHumanShipShieldControl>();
            control.m_pool = root.AddComponent<PoolObject>();
            control.m_shield = new GameObject[] { BattlePrefabs.Art(root, "Piece1", new Vector3(-0.005f, 0, 0)), BattlePrefabs.Art(root, "Piece2", new Vector3(0.005f, 0, 0)) };
            control.m_deadParticle = BattlePrefabs.Prefab("FVProCoverBoom");
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new AnimationClip[] { new AnimationClip { name = "born1", length = 1f }, new AnimationClip { name = "born2", length = 1f } };
            root.AddComponent<Animator>().runtimeAnimatorController = controller;
        }

        // A laser pair firing one beam a volley at each of its targets in turn.
        static void FillMechanicsControl(GameObject root)
        {
            FVMechanicsControl piece = Piece<FVMechanicsControl>(root, EquRace.Garbage);
            piece.m_weapon = Model(root);
            piece.m_matL = Mat("WeaponL");
            piece.m_matLInside = Mat("WeaponLInside");
            piece.m_matR = Mat("WeaponR");
            piece.m_matRInside = Mat("WeaponRInside");
            Transform[] muzzle = { BattlePrefabs.Child(root, "Muzzle", new Vector3(0, 0.05f, 0.05f)).transform };
            FVWeaponMechanicsControl laser = BattlePrefabs.Beams<FVWeaponMechanicsControl>(root, null, muzzle, 0.2f, 1);
            laser.m_delayShoot = 0.1f;
            laser.m_weaponCom = piece;
            piece.m_attack = laser;
        }

        // A shield pair: each shows its own shield, the left one raises the shield over the troop.
        static void FillMechanicsDefend(GameObject root)
        {
            FVMechanicsDefend piece = Piece<FVMechanicsDefend>(root, EquRace.Garbage);
            piece.m_weapon = BattlePrefabs.Art(root, "Weapon", Vector3.zero).transform;
            piece.m_defObjPrefab = BattlePrefabs.Prefab("FVProCoverIdle");
            piece.m_defTroopObjPrefab = BattlePrefabs.Prefab("EquipmentShield");
            piece.m_shieldType = ShieldType.Solid;
        }
    }
}
