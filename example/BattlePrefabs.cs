// What the map battle's prefabs carry (the project ships no art): the battle point's layout, the
// troop and ship groups, the gunboats with their shells, the battle bars and numbers, as the
// host registers them with the engine stand-in's PrefabContents. The pooled ones are blank files
// in data/Resources (the pools fall back to Resources), the bars and numbers sit in WorldMapUI.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class BattlePrefabs
    {
        // Ship tiers 1..5 (levels 1..10 halved) of the escort types the example fights with.
        public const int k_tierCount = 5;

        // The city tower the example's rival city has (SA_AssetNoLevel.MagnTower).
        public const int k_magnTower = 1017;

        // The other city tower kinds (SA_AssetNoLevel.EnergyTower, MachineGunTower, ThumpTower).
        public const int k_energyTower = 1006;
        public const int k_machineGunTower = 1016;
        public const int k_thumpTower = 1039;

        public static void Register()
        {
            PrefabContents.Register("AllianceBoss", FillAllianceBoss);
            PrefabContents.Register("Base_FVPosition_Map", FillBasePosition);
            PrefabContents.Register("Base_FVPosition_Chapter", FillBasePosition);
            PrefabContents.Register("BattlePoint", FillBattlePoint);
            PrefabContents.Register("BattlePoint_Chapter", FillBattlePoint);
            // The special points keep the ring their layouts were authored with: a city's round
            // its island, a world boss's round the small or the big boss.
            PrefabContents.Register("BattlePoint_City", root => FillBattlePoint(root, 3.5f));
            PrefabContents.Register("BattlePoint_WorldbossSmall", root => FillBattlePoint(root, 3f));
            PrefabContents.Register("BattlePoint_WorldbossBig", root => FillBattlePoint(root, 4f));
            PrefabContents.Register("FVTroopGroup", FillTroopGroup);
            PrefabContents.Register("FVEmptyTroopGroup", FillEmptyTroopGroup);
            PrefabContents.Register("FVShipGroupGunboat", root => FillShipGroup(root, UVAnimBoatType.gunboat));
            PrefabContents.Register("FV_E_gunboat", root => FillShip(root, UVAnimBoatType.gunboat));
            for (int tier = 1; tier <= k_tierCount; tier++)
            {
                PrefabContents.Register("FV_gunboatT" + tier, root => FillShip(root, UVAnimBoatType.gunboat));
                PrefabContents.Register("FV_destroyerT" + tier, root => FillSpineShip(root, UVAnimBoatType.destroyer));
                PrefabContents.Register("FV_submarineT" + tier, root => FillSpineShip(root, UVAnimBoatType.submarine));
            }
            // The tutorial battle's scripted fleets: destroyers (levels 1, the monster's too),
            // submarines (3) and aircraft carriers (7) beside the gunboats (5).
            PrefabContents.Register("FVShipGroupDestroyer", root => FillShipGroup(root, UVAnimBoatType.destroyer));
            PrefabContents.Register("FVShipGroupSubmarine", root => FillShipGroup(root, UVAnimBoatType.submarine));
            PrefabContents.Register("FVShipGroupAircraft", root => FillShipGroup(root, UVAnimBoatType.aircraft));
            PrefabContents.Register("FV_E_destroyer", root => FillSpineShip(root, UVAnimBoatType.destroyer));
            PrefabContents.Register("FV_E_submarine", root => FillSpineShip(root, UVAnimBoatType.submarine));
            PrefabContents.Register("FVDestroyerMissile", root => FillShot<FVDestroyerMissile>(root, "UVShell").m_hAcc = 1f);
            PrefabContents.Register("FVSubmarineTorpedo", root => FillShot<FVSubmarineTorpedo>(root, "UVtorpedo"));
            // The octopus (soldier type 5xxx, always the monster's model) and the shells it throws.
            PrefabContents.Register("FVShipGroupOctopus", FillOctopusGroup);
            PrefabContents.Register("FV_E_octopus", FillOctopus);
            PrefabContents.Register("FVOctopusShell", FillOctopusShell);
            PrefabContents.Register("FV_aircraftT4", FillCarrier<FVShootPlane>);
            PrefabContents.Register("FV_defend_aircraft", FillDefendCarrier);
            PrefabContents.Register("FVAirPlane", FillPlane);
            PrefabContents.Register("FVPlaneShell", FillShell);
            PrefabContents.Register("FVMotherShip_1", FillMainShip);
            // A rival city's towers in battle (magnetic towers, asset 1017xxx): the tower building
            // (its materials by exterior), the foundation it rises from and the turret that fires.
            PrefabContents.Register("Building" + k_magnTower + "_new", FillTowerBuilding);
            PrefabContents.Register("Foundation3D", FillFoundation);
            PrefabContents.Register("FVDefendBuilding" + k_magnTower, FillTowerDefend);
            // The other tower kinds (SA_AssetNoLevel): the energy tower's missiles, the machine-gun
            // tower's salvo and the thump tower's bombard, each on its building's clips.
            foreach (int kind in new[] { k_energyTower, k_machineGunTower, k_thumpTower })
            {
                PrefabContents.Register("Building" + kind + "_new", FillTowerBuilding);
            }
            PrefabContents.Register("FVDefendBuilding" + k_energyTower, FillMissileTowerDefend);
            PrefabContents.Register("FVDefendBuilding" + k_machineGunTower, FillSalvoTowerDefend);
            PrefabContents.Register("FVDefendBuilding" + k_thumpTower, FillBombardTowerDefend);
            PrefabContents.Register("FVCityTowerDefendShoot2Missile", root => MainShipPrefabs.Missile<FVCityTowerDefendShoot2Missile>(root));
            PrefabContents.Register("FVCityTowerBullet", root => MainShipPrefabs.Missile<FVMotherShipShootObjBase>(root));
            PrefabContents.Register("FVCityTowerShell", root => MainShipPrefabs.Missile<FVMotherShipShootObjBase>(root));
            // A relic centre's and a relic guardian's (NPC's) defence, and the label shown when a
            // guardian wakes.
            PrefabContents.Register("FVRelicsDefend", root => FillRelicsDefend(root, false));
            PrefabContents.Register("FVRelicsNPCDefend", root => FillRelicsDefend(root, true));
            PrefabContents.Register("RelicUINpcWakeActive", FillSkillBanner);
            PrefabContents.Register("MSLaser", root => FillLaser<FVMotherShipLaserControl>(root));
            PrefabContents.Register("EQT_Emma_Att_P_1", FillEquipmentLaser);
            PrefabContents.Register("laser_effect_01hit01", FillParticle);
            PrefabContents.Register("MapUIShipSkillActive", FillSkillBanner);
            PrefabContents.Register("FVShell", FillShell);
            PrefabContents.Register("FVShellMuzzle", FillParticle);
            PrefabContents.Register("FVShellHit", FillParticle);
            PrefabContents.Register("FVShellMiss", FillParticle);
            PrefabContents.Register("FVShellTrail", FillParticle);
            PrefabContents.Register("FVShipDead", FillParticle);
            PrefabContents.Register("FVProCoverShow", FillParticle);
            PrefabContents.Register("FVProCoverIdle", FillParticle);
            PrefabContents.Register("FVProCoverBoom", FillParticle);
            PrefabContents.Register("MiniMapIconTroop", FillMiniMapIconTroop);
            PrefabContents.Register("FVMapBattleBuffs", FillBattleBuffs);
            PrefabContents.Register("MapShipHealthBar", FillHealthBar);
            PrefabContents.Register("MapBattleMeasture", FillMeasture);
            PrefabContents.Register("MapBattleMeastureSkill", FillMeastureSkill);
            PrefabContents.Register("MapBattleMiss", FillMeastureSkill);
            PrefabContents.Register("MapBattleRepairing", FillMeastureSkill);
            FleetPrefabs.Register();
            MonsterShipPrefabs.Register();
            MainShipPrefabs.Register();
        }

        internal static GameObject Child(GameObject parent, string name, Vector3 localPos)
        {
            GameObject child = PrefabContents.AddChild(parent, name);
            child.transform.localPosition = localPos;
            return child;
        }

        internal static GameObject Prefab(string name)
        {
            return Resources.Load(name) as GameObject;
        }

        // A blank quad's art: the renderer the sprite sheets and shells draw with.
        internal static GameObject Art(GameObject parent, string name, Vector3 localPos)
        {
            GameObject art = Child(parent, name, localPos);
            art.AddComponent<MeshFilter>().sharedMesh = new Mesh();
            MeshRenderer r = art.AddComponent<MeshRenderer>();
            r.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
            r.sharedMaterial.name = name;
            return art;
        }

        /// <summary>
        /// An alliance boss point: what stages its battle (the battle field, or the older creator)
        /// sits on the "Base" child, as the map's battle points carry it; defenders' ships are
        /// shown at this kind of point. Its octopus model hangs three levels under the point, where
        /// the model's death callback finds the point again.
        /// </summary>
        internal static void FillAllianceBossPoint<T>(GameObject root) where T : Component
        {
            GameObject model = Child(Child(Child(root, "Mesh", Vector3.zero), "Model", Vector3.zero), "Octopus", Vector3.zero);
            model.AddComponent<OctopusBase>();
            root.AddComponent<AllianceBossPoint>().mesh = model;
            BattleBase<T>(root);
        }

        // The "Base" child of a map point, on which what stages the point's battle sits.
        internal static T BattleBase<T>(GameObject point) where T : Component
        {
            GameObject baseObj = Child(point, "Base", Vector3.zero);
            baseObj.AddComponent<Base>();
            return baseObj.AddComponent<T>();
        }

        // The point's layout: seven slots around the point (the fifth is the main-ship centre, the
        // sixth and seventh hold a troop's further main ships).
        static void FillBasePosition(GameObject root)
        {
            FVMapBasePointPosition pos = root.AddComponent<FVMapBasePointPosition>();
            pos.allPos = new Vector3[] { new Vector3(-0.6f, 0, 0), new Vector3(0.6f, 0, 0), new Vector3(0, 0, -0.6f), new Vector3(0, 0, 0.6f), Vector3.zero, new Vector3(0.6f, 0, 0.6f), new Vector3(-0.6f, 0, 0.6f) };
            pos.proLPos = new Vector3(-0.8f, 0, 0);
            pos.proRPos = new Vector3(0.8f, 0, 0);
        }

        // The attackers' slots: four places on one circle around the point.
        static void FillBattlePoint(GameObject root)
        {
            FillBattlePoint(root, 2.5f);
        }

        static void FillBattlePoint(GameObject root, float radius)
        {
            FVBatllePosAutoCalc calc = root.AddComponent<FVBatllePosAutoCalc>();
            calc.m_firstCirclePosCount = 4;
            calc.m_circleCount = 1;
            calc.m_radius = new float[] { radius };
            calc.everyCirclePosCount = new int[] { 4 };
            calc.m_troopStart = root.transform;
        }

        static void FillTroopGroup(GameObject root)
        {
            FVTroopGroupHandle handle = root.AddComponent<FVTroopGroupHandle>();
            handle.m_pool = root.AddComponent<PoolObject>();
            handle.combat = root.AddComponent<FVTroopGroupCombatComponent>();
            handle.combat.m_handle = handle;
            handle.buffHandle = root.AddComponent<FVTroopGroupBuffHandle>();
            handle.buffHandle.m_handle = handle;
            handle.m_deadParticle = Prefab("FVShipDead");
            // The shield a skill raises over the troop, by CoverType: its show burst, idle cover
            // and break burst.
            handle.buffHandle.proCoverListNormal = new GameObject[] { Prefab("FVProCoverShow"), Prefab("FVProCoverIdle"), Prefab("FVProCoverBoom") };
            // The troop's bars keep their size on the screen as the camera climbs or drops.
            root.AddComponent<LodBattleTroop>().m_handle = handle;
        }

        static void FillEmptyTroopGroup(GameObject root)
        {
            FVEmptyTroopGroupHandle handle = root.AddComponent<FVEmptyTroopGroupHandle>();
            handle.m_pool = root.AddComponent<PoolObject>();
        }

        /// <summary>
        /// A ship group: nine ship places in a 3x3 block (the fifth is the centre), two LOD bands
        /// (near and far, the map's camera is in the far one) showing all nine, the group's HP and its LOD hook.
        /// </summary>
        static void FillShipGroup(GameObject root, UVAnimBoatType type)
        {
            FVShipGroupHandle handle = root.AddComponent<FVShipGroupHandle>();
            handle.m_pool = root.AddComponent<PoolObject>();
            handle.cacheTrans = root.transform;
            handle.buffScale = 1f;
            FVShipGroupDisplay display = root.AddComponent<FVShipGroupDisplay>();
            display.m_handle = handle;
            display.m_boatType = type;
            display.m_shipLocalPos = new Vector3[9];
            for (int i = 0; i < 9; i++)
            {
                display.m_shipLocalPos[i] = new Vector3((i % 3 - 1) * 0.15f, 0, (i / 3 - 1) * 0.15f);
            }
            display.m_centerObj = Child(root, "Center", Vector3.zero).transform;
            ShipGroupControl all = new ShipGroupControl();
            all.smallScale = 1f;
            all.bigScale = 1f;
            all.displayIndexs = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            display.m_scaleControl = new System.Collections.Generic.List<ShipGroupControl> { all, all };
            display.m_lodList = new int[] { 100000, 1000, -100000 };
            display.m_deadParticle = Prefab("FVShipDead");
            handle.m_display = display;
            handle.m_combat = root.AddComponent<FVShipGroupCombatComponent>();
            handle.m_combat.m_handle = handle;
            handle.m_lodSG = root.AddComponent<LodShipGroup>();
            handle.m_lodSG.m_ShipGroupDisplay = display;
        }

        /// <summary>
        /// One escort ship: its handle, shell launcher (two shoot points), turret aim and mover; the
        /// sprite sheet sits two levels down, where its attack frame finds the launcher.
        /// </summary>
        static void FillShip(GameObject root, UVAnimBoatType type)
        {
            FVNormalShipHandle handle = FillHull(root, type);
            FVShootShells shoot = root.AddComponent<FVShootShells>();
            shoot.m_handle = handle;
            shoot.shootPoints = new Transform[]
            {
                Child(root, "ShootPoint1", new Vector3(-0.02f, 0.05f, 0.05f)).transform,
                Child(root, "ShootPoint2", new Vector3(0.02f, 0.05f, 0.05f)).transform,
            };
            shoot.Shootparticleprefab = Prefab("FVShellMuzzle");
            shoot.m_shootObjName = "FVShell";
            shoot.missileType = MissileType.Bullet;
            handle.m_shoot = shoot;
        }

        // An escort ship's handle, turret aim and mover, and its sprite sheet two levels down.
        static FVNormalShipHandle FillHull(GameObject root, UVAnimBoatType type)
        {
            FVNormalShipHandle handle = root.AddComponent<FVNormalShipHandle>();
            handle.m_pool = root.AddComponent<PoolObject>();
            handle.cacheTrans = root.transform;
            GameObject model = Child(root, "Model", Vector3.zero);
            GameObject sheet = Art(model, "UV", Vector3.zero);
            MapBattleBoatUVAnim anim = sheet.AddComponent<MapBattleBoatUVAnim>();
            anim.m_handle = handle;
            anim.m_boatType = type;
            handle.m_anim = anim;
            handle.m_aiming = root.AddComponent<FVAimComponent>();
            root.AddComponent<FVMoveComponent>();
            return handle;
        }

        /// <summary>
        /// The carrier a special point (city, relic, world boss) shows for each attacking troop:
        /// its sheet plays the spine animation and its deck launches a pair of planes at a time.
        /// </summary>
        static void FillDefendCarrier(GameObject root)
        {
            FillCarrier<FVDefendShootPlane>(root);
        }

        /// <summary>
        /// A carrier: an escort ship whose sheet plays the spine animation and whose deck
        /// launcher (T, FVShootPlane or FVDefendShootPlane) sends its planes from the deck.
        /// </summary>
        static void FillCarrier<T>(GameObject root) where T : FVNormalShipShootBase
        {
            FVNormalShipHandle handle = FillHull(root, UVAnimBoatType.aircraft);
            SendTroopPrefabs.AddSpine(root, handle.m_anim.gameObject, handle.m_anim);
            T deck = root.AddComponent<T>();
            deck.m_handle = handle;
            typeof(T).GetField("shootPoint").SetValue(deck, Child(root, "Deck", new Vector3(0, 0.05f, 0.05f)).transform);
            handle.m_shoot = deck;
        }

        // A destroyer or submarine: an escort ship whose sheet also plays its spine animation (these
        // types play it by name in every state), firing from its bow what its type's shooter fires:
        // a destroyer's missiles, a submarine's torpedoes.
        static void FillSpineShip(GameObject root, UVAnimBoatType type)
        {
            FVNormalShipHandle handle = FillHull(root, type);
            SendTroopPrefabs.AddSpine(root, handle.m_anim.gameObject, handle.m_anim);
            Transform bow = Child(root, "ShootPoint", new Vector3(0, 0.05f, 0.05f)).transform;
            if (type == UVAnimBoatType.destroyer)
            {
                FVShootMissiles missiles = root.AddComponent<FVShootMissiles>();
                missiles.shootPoint = bow;
                missiles.Shootparticleprefab = Prefab("FVShellMuzzle");
                missiles.m_shootObjName = "FVDestroyerMissile";
                handle.m_shoot = missiles;
            }
            else
            {
                FVShootTorpedos torpedos = root.AddComponent<FVShootTorpedos>();
                torpedos.shootPoint = bow;
                torpedos.Shootparticleprefab = Prefab("FVShellMuzzle");
                torpedos.m_shootObjName = "FVSubmarineTorpedo";
                handle.m_shoot = torpedos;
            }
            handle.m_shoot.m_handle = handle;
        }

        // The octopus's group: a ship group whose ships are octopuses, set attacking by their targets.
        static void FillOctopusGroup(GameObject root)
        {
            FillShipGroup(root, UVAnimBoatType.octopus);
            root.GetComponent<FVShipGroupDisplay>().isOctopus = true;
        }

        /// <summary>
        /// The octopus in a battle group: its model's clips (idle, its attack, whose event throws a
        /// shell from each of its two tentacles) and the shooter the event reaches.
        /// </summary>
        static void FillOctopus(GameObject root)
        {
            FVNormalShipHandle handle = FillHull(root, UVAnimBoatType.octopus);
            FVShootOctopusBullets tentacles = root.AddComponent<FVShootOctopusBullets>();
            tentacles.m_handle = handle;
            tentacles.shootPoints = new Transform[]
            {
                Child(root, "Tentacle1", new Vector3(-0.05f, 0.05f, 0.05f)).transform,
                Child(root, "Tentacle2", new Vector3(0.05f, 0.05f, 0.05f)).transform,
            };
            tentacles.m_shootObjName = "FVOctopusShell";
            tentacles.missileType = MissileType.Bullet;
            handle.m_shoot = tentacles;
            Animation clips = root.AddComponent<Animation>();
            clips.AddClip(new AnimationClip { name = "Idle", length = 1f, wrapMode = WrapMode.Loop }, "Idle");
            AnimationClip attack = new AnimationClip { name = "Attack", length = 1f, wrapMode = WrapMode.Once };
            attack.AddEvent(new UnityEngine.AnimationEvent { time = 0.5f, functionName = "ShootTargetByAnim" });
            clips.AddClip(attack, "Attack");
            root.AddComponent<OctopusBase>();
            root.AddComponent<OctopusControl>().mesh = root;
        }

        // A shot whose class T flies it by itself (a destroyer's missile, a submarine's torpedo):
        // its quad, named as T finds it, and its miss, hit and trail bursts.
        static T FillShot<T>(GameObject root, string quad) where T : FVNormalShipShootObjBase
        {
            root.AddComponent<PoolObject>();
            Art(root, quad, Vector3.zero);
            T shot = root.AddComponent<T>();
            typeof(T).GetField("miss_p_prefab").SetValue(shot, Prefab("FVShellMiss"));
            typeof(T).GetField("hit_p_prefab").SetValue(shot, Prefab("FVShellHit"));
            typeof(T).GetField("follow_p_prefab").SetValue(shot, Prefab("FVShellTrail"));
            return shot;
        }

        // An octopus shell: its quad, its trail and its big and small hit bursts.
        static void FillOctopusShell(GameObject root)
        {
            root.AddComponent<PoolObject>();
            Art(root, "Shell", Vector3.zero);
            FVOctopusShell shell = root.AddComponent<FVOctopusShell>();
            shell.follow_particle = Child(root, "Trail", Vector3.zero);
            shell.follow_particle.AddComponent<ParticleSystem>();
            shell.hit_p_prefab = Prefab("FVShellHit");
            shell.hit_p_prefab_small = Prefab("FVShellHit");
        }

        /// <summary>
        /// A carrier's plane: its sprite sheet (one frame per facing) sits under a holder the plane
        /// turns back against its own heading.
        /// </summary>
        static void FillPlane(GameObject root)
        {
            root.AddComponent<PoolObject>();
            GameObject sheet = Art(Child(root, "Model", Vector3.zero), "UV", Vector3.zero);
            sheet.AddComponent<MapBattleBoatUVAnim>().m_boatType = UVAnimBoatType.aircraftPlane;
            root.AddComponent<FVAircraftPlane>();
        }

        /// <summary>
        /// A main ship (msID 1): its hull, a laser battery firing two beams a round from its two
        /// guns and a laser skill from its bow.
        /// </summary>
        static void FillMainShip(GameObject root)
        {
            FVMotherShipHandle handle = MainShipHull(root);
            Transform[] guns =
            {
                Child(root, "Gun1", new Vector3(-0.1f, 0.1f, 0.2f)).transform,
                Child(root, "Gun2", new Vector3(0.1f, 0.1f, 0.2f)).transform,
            };
            FVMSShootNormalLaser shoot = Beams<FVMSShootNormalLaser>(root, handle, guns, 0.3f, 2);
            shoot.m_delayShoot = 0.1f;
            handle.m_shoot = shoot;
            Transform[] bow = { Child(root, "Bow", new Vector3(0, 0.1f, 0.3f)).transform };
            FVMSSkillNormalLaser skill = Beams<FVMSSkillNormalLaser>(root, handle, bow, 0.3f, 1);
            skill.m_delayShoot = 0.1f;
            handle.m_skill = skill;
        }

        /// <summary>
        /// A main ship's hull: its handle, HP, bobbing hull, mover, LOD and the mount for its
        /// equipment; its shot and skill are the type's.
        /// </summary>
        internal static FVMotherShipHandle MainShipHull(GameObject root)
        {
            FVMotherShipHandle handle = root.AddComponent<FVMotherShipHandle>();
            handle.m_pool = root.AddComponent<PoolObject>();
            handle.cacheTrans = root.transform;
            handle.m_deadParticle = Prefab("FVShipDead");
            handle.showBuffs = new GameObject[FVBattleConfig.groupBuffMax];
            handle.curBuffs = new int[FVBattleConfig.groupBuffMax];
            GameObject hull = Art(root, "Hull", new Vector3(0, 0.05f, 0));
            handle.m_combat = root.AddComponent<FVMotherShipCombatComponent>();
            handle.m_combat.m_handle = handle;
            // The hull bobs on a 2 s cycle over its shadow.
            handle.m_idle = root.AddComponent<FVMotherShipIdle>();
            handle.m_idle.m_handle = handle;
            handle.m_idle.m_boatQuad = hull.transform;
            handle.m_idle.m_shadow = Child(root, "Shadow", Vector3.zero).transform;
            handle.m_idle.m_idleCircle = 2f;
            handle.m_idle.factor = 0.2f;
            handle.m_idle.shadowFactor = 0.2f;
            handle.m_move = root.AddComponent<FVMotherShipMoveComponent>();
            handle.m_move.m_handle = handle;
            handle.m_lod = root.AddComponent<LodMotherShip>();
            handle.m_weapon = Child(root, "Weapons", Vector3.zero).AddComponent<FVMotherShipWeapon>();
            handle.m_weapon.m_handle = handle;
            // No equipment fitted: the serialized lists stand empty, as Unity keeps them.
            handle.m_weapon.m_weapon = new FVMothershipWeaponBase[0];
            handle.m_weapon.m_curGroupPos = new Vector3[0];
            handle.m_weapon.m_weaponCurPos = new Vector3[0];
            handle.m_weapon.m_targetBuffs = new int[0];
            handle.m_weapon.m_selfBuffs = new int[0];
            EquipmentPrefabs.FillMounts(root, handle);
            return handle;
        }

        // A tower building: a city building that also carries its tower materials, one per exterior.
        static void FillTowerBuilding(GameObject root)
        {
            CityPrefabs.FillBuilding(root);
            CityTowerInfo info = root.AddComponent<CityTowerInfo>();
            info.m_TowerNoZTests = new Material[] { new Material(Shader.Find("Unlit/Transparent")) { name = "tower_noztest" } };
            info.m_TowerSelectEffects = new Material[] { new Material(Shader.Find("Unlit/Transparent")) { name = "tower_select" } };
            info.m_TowerDamage = new Material(Shader.Find("Unlit/Transparent")) { name = "tower_damage" };
        }

        // A tower foundation in 3D: the tower model (its sprite sheet plays the show and attack
        // frames) and the animator that raises it.
        static void FillFoundation(GameObject root)
        {
            FoundationControl3D foundation = root.AddComponent<FoundationControl3D>();
            foundation.m_building_Res = Art(root, "Tower", Vector3.zero);
            foundation.m_cityTowerAnim = foundation.m_building_Res.AddComponent<MapBattleBoatUVAnim>();
            foundation.m_foundationAnimator = root.AddComponent<Animator>();
        }

        /// <summary>
        /// A city tower in battle: a main-ship handle whose turret fires a volley of beams a
        /// round, the second a quarter second after the first, from the top of the tower.
        /// </summary>
        static void FillTowerDefend(GameObject root)
        {
            TowerTurret<FVCityTowerDefendShoot1>(root, "MSLaser", 1f, 1).m_sonIntervals = new float[] { 0f, 0.25f };
        }

        // A city tower's turret: a main-ship handle whose shooter T fires from the top of the tower.
        static T TowerTurret<T>(GameObject root, string shotName, float interval, int times) where T : FVMotherShipShootBase
        {
            FVMotherShipHandle handle = root.AddComponent<FVMotherShipHandle>();
            handle.m_pool = root.AddComponent<PoolObject>();
            handle.cacheTrans = root.transform;
            handle.showBuffs = new GameObject[FVBattleConfig.groupBuffMax];
            handle.curBuffs = new int[FVBattleConfig.groupBuffMax];
            Transform[] top = { Child(root, "Top", new Vector3(0, 0.4f, 0)).transform };
            T turret = Beams<T>(root, handle, top, interval, times);
            turret.m_shootObjName = shotName;
            handle.m_shoot = turret;
            return turret;
        }

        // The energy tower: a missile for each target a round, the second a quarter second after the
        // first, on the tower's track.
        static void FillMissileTowerDefend(GameObject root)
        {
            TowerTurret<FVCityTowerDefendShoot2>(root, "FVCityTowerDefendShoot2Missile", 1f, 1).m_sonIntervals = new float[] { 0f, 0.25f };
        }

        // The machine-gun tower: a salvo from its two barrels at every target, a fifth of a second
        // after the muzzles flash, three times a round.
        static void FillSalvoTowerDefend(GameObject root)
        {
            FVCityTowerDefendShoot3 turret = TowerTurret<FVCityTowerDefendShoot3>(root, "FVCityTowerBullet", 0.5f, 3);
            turret.m_shootPoint = new[] { turret.m_shootPoint[0], Child(root, "Top2", new Vector3(0.05f, 0.4f, 0)).transform };
            turret.m_delayShoot = 0.2f;
            turret.m_track_name = "Foundation03_01";
        }

        // The thump tower: its barrels glow through the attack while it lobs four shells a round on
        // the bombard track, and water splashes round its first target twice a round.
        static void FillBombardTowerDefend(GameObject root)
        {
            FVCityTowerDefendShoot4 turret = TowerTurret<FVCityTowerDefendShoot4>(root, "FVCityTowerShell", 1f, 2);
            turret.m_shootPoint = new[] { turret.m_shootPoint[0], Child(root, "Top2", new Vector3(0.05f, 0.4f, 0)).transform };
            turret.m_sonIntervals = new float[] { 0f, 0.2f, 0.4f, 0.6f };
            turret.m_shootObjPrefab = Prefab("FVShellMuzzle");
            turret.m_waterObjPrefab = Prefab("FVShellMiss");
            turret.m_waterShowTimes = 4;
            turret.m_waterNum = 2;
        }

        /// <summary>
        /// A relic's defence: a main-ship handle with its relic handle and a beam turret. The
        /// centre's turret has a pair of guns on each side (east, south, west, north) and fires
        /// from the side its target is on; a guardian's fires from the gun of its place round the
        /// centre (1 to 4); the gun beside fires too while the attack relic is on.
        /// </summary>
        static void FillRelicsDefend(GameObject root, bool isNpc)
        {
            FVMotherShipHandle handle = root.AddComponent<FVMotherShipHandle>();
            handle.m_pool = root.AddComponent<PoolObject>();
            handle.cacheTrans = root.transform;
            handle.showBuffs = new GameObject[FVBattleConfig.groupBuffMax];
            handle.curBuffs = new int[FVBattleConfig.groupBuffMax];
            Transform[] guns = new Transform[isNpc ? 5 : 8];
            for (int i = 0; i < guns.Length; i++)
            {
                Vector3 side = Quaternion.Euler(0, 90f * (isNpc ? i : i / 2), 0) * new Vector3(0.5f, 0, 0);
                Vector3 beside = isNpc ? Vector3.zero : Vector3.Cross(side, Vector3.up) * (i % 2 == 0 ? 0.2f : -0.2f);
                guns[i] = Child(root, "Gun" + (i + 1), side + beside).transform;
            }
            FVRelicsDefendShoot turret = Beams<FVRelicsDefendShoot>(root, handle, guns, 1f, 1);
            turret.m_sonIntervals = new float[] { 0f, 0.3f };
            turret.m_isNpc = isNpc;
            handle.m_shoot = turret;
            handle.m_relicsShoot = turret;
            FVRelicsDefendHandle relics = root.AddComponent<FVRelicsDefendHandle>();
            relics.m_pool = handle.m_pool;
            relics.m_handle = handle;
            relics.m_shoot = turret;
            handle.m_relicsHandle = relics;
        }

        // A beam battery: each round fires `times` beams, one every `interval` seconds, from its
        // shoot points in turn, each with a muzzle flash.
        internal static T Beams<T>(GameObject root, FVMotherShipHandle handle, Transform[] points, float interval, int times) where T : FVMotherShipShootBase
        {
            T battery = root.AddComponent<T>();
            battery.m_handle = handle;
            battery.m_shootPoint = points;
            battery.m_shootParticlePrefab = Prefab("FVShellMuzzle");
            battery.m_shootParticle = new GameObject[0];
            battery.m_shootObjName = "MSLaser";
            // No shoot sound is set: the serialized name stands empty, as Unity keeps an unset string.
            battery.m_shootSoundName = "";
            battery.m_interval = interval;
            battery.m_attackTimes = times;
            return battery;
        }

        // An attack equipment piece fitted to a main ship: a turret firing one beam per target.
        static void FillEquipmentLaser(GameObject root)
        {
            FVEQT_Emma_Att_P_1 piece = root.AddComponent<FVEQT_Emma_Att_P_1>();
            piece.m_pool = root.AddComponent<PoolObject>();
            piece.m_weapon = Art(root, "Turret", Vector3.zero);
            Transform[] muzzle = { Child(root, "Muzzle", new Vector3(0, 0.05f, 0.05f)).transform };
            FVWeaponMechanicsControl turret = Beams<FVWeaponMechanicsControl>(root, null, muzzle, 0.2f, 1);
            turret.m_delayShoot = 0.1f;
            turret.m_weaponCom = piece;
            piece.m_attack = turret;
        }

        // A beam (T): it stretches to its target, holds, then fades.
        internal static T FillLaser<T>(GameObject root) where T : FVMotherShipLaserControl
        {
            root.AddComponent<PoolObject>();
            T laser = root.AddComponent<T>();
            laser.m_tCount = 0.5f;
            laser.m_disapT = 0.3f;
            laser.m_laserExplodeObj = Child(root, "Hit", new Vector3(0, 0, 2));
            laser.tails = new TrailRenderer[0];
            laser.pTails = new ParticleSystem[0];
            return laser;
        }

        // The banner naming the skill a main ship casts.
        static void FillSkillBanner(GameObject root)
        {
            MapUIShipSkillActive banner = root.AddComponent<MapUIShipSkillActive>();
            banner.skillInfo = Child(root, "SkillInfo", Vector3.zero);
            banner.nameText = Child(banner.skillInfo, "Name", Vector3.zero).transform;
            banner.nameText.gameObject.AddComponent<Text>();
            banner.skillIcon = Child(banner.skillInfo, "Icon", Vector3.zero).AddComponent<Image>();
            banner.iconBg = Child(banner.skillInfo, "IconBg", Vector3.zero).AddComponent<Image>();
            // The banner's show clip plays each time it is shown and hides it at its end.
            AnimationClip show = new AnimationClip { name = "MapUIShipSkillActive", length = 2f, wrapMode = WrapMode.Once };
            show.AddEvent(new UnityEngine.AnimationEvent { time = show.length, functionName = "CloseAnim" });
            Animation anim = banner.skillInfo.AddComponent<Animation>();
            anim.AddClip(show, show.name);
            anim.clip = show;
            banner.skillInfo.AddComponent<MapUIShipSkillActiveAnim>();
        }

        static void FillShell(GameObject root)
        {
            FillShot<FVGunboatShell>(root, "UVShell");
        }

        static void FillParticle(GameObject root)
        {
            root.AddComponent<ParticleSystem>();
        }

        static void FillMiniMapIconTroop(GameObject root)
        {
            root.AddComponent<PoolObject>();
            MiniMapIconTroop icon = root.AddComponent<MiniMapIconTroop>();
            // The base its LOD part scales, holding the minimap icons' quad, as every point icon's logo is (the icons'
            // mesh pool takes the first one it meets).
            icon.objBase = Child(root, "Base", Vector3.zero);
            icon.logo = MiniMapPrefabs.QuadChild(icon.objBase, "Logo", "Logo");
            icon.m_needSetAlphaObjects = new Renderer[] { icon.logo.GetComponent<MeshRenderer>() };
            root.AddComponent<LodMiniMapTroop>();
        }

        // No buff effect is drawn in the example: every buff slot is empty.
        static void FillBattleBuffs(GameObject root)
        {
            root.AddComponent<FVMapBattleBuffs>().buffs = new GameObject[FVBattleConfig.groupBuffMax];
        }

        /// <summary>
        /// A troop's bar over the battle: name, union icon (two levels down, under the icon bar)
        /// and the three coloured fills, one per side.
        /// </summary>
        static void FillHealthBar(GameObject root)
        {
            MapShipHealthBar bar = root.AddComponent<MapShipHealthBar>();
            GameObject name = Child(root, "Name", Vector3.zero);
            name.AddComponent<Text>();
            bar.nameText = name.transform;
            bar.NameBar = name;
            GameObject iconBar = Child(root, "IconBar", Vector3.zero);
            bar.icon = Child(iconBar, "Icon", Vector3.zero).AddComponent<UnionIcon>();
            bar.redBg = Child(root, "Red", Vector3.zero).AddComponent<Image>();
            bar.greenBg = Child(root, "Green", Vector3.zero).AddComponent<Image>();
            bar.buleBg = Child(root, "Blue", Vector3.zero).AddComponent<Image>();
        }

        // An HP number's two texts (normal and skill) and the animation that shows them.
        static Transform HpText(GameObject root, string name)
        {
            GameObject text = Child(root, name, Vector3.zero);
            text.AddComponent<Text>();
            return text.transform;
        }

        // The HP number over a troop.
        static void FillMeasture(GameObject root)
        {
            MapBattleMeasture m = root.AddComponent<MapBattleMeasture>();
            m.normalHp = HpText(root, "NormalHp");
            m.skillHp = HpText(root, "SkillHp");
            root.AddComponent<Animation>();
        }

        // A number popping up over a ship group (damage, miss, repair).
        static void FillMeastureSkill(GameObject root)
        {
            MapBattleMeastureSkill m = root.AddComponent<MapBattleMeastureSkill>();
            m.normalHp = HpText(root, "NormalHp");
            m.skillHp = HpText(root, "SkillHp");
            m.curHp = m.skillHp;
            m.animName = "MapUIBattleMeasurement";
            root.AddComponent<Animation>();
        }

        /// <summary>
        /// The map's alliance boss point: the point with its battle field, its alliance emblem and its LOD part (shown
        /// on the map, the emblem over the octopus scaled with the camera).
        /// </summary>
        static void FillAllianceBoss(GameObject root)
        {
            root.AddComponent<PoolObject>();
            FillAllianceBossPoint<FVMapBattleField>(root);
            root.GetComponent<AllianceBossPoint>().icon = MiniMapPrefabs.Emblem(root);
            root.AddComponent<LodAllianceBossPoint>();
        }
    }
}
