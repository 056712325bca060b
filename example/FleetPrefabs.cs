// What the older map battle's prefabs carry (BattleObjCreatorMap with its ShipGroupZoom fleets):
// the point, its slot layout, the fleets of each boat type and their sprite boats (eight facings
// each) with each type's shooter and shot, the carriers' planes, the octopus, the flagship, the
// halos, the skill's bombers and the player plates. Pooled ones are blank files in data/Resources;
// the fleets, the flagship and the halos sit in the WorldMapBattle_Boat bundle.
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class FleetPrefabs
    {
        // The fleets and the sprite boats they and the flagship's escorts are made of (tiers 1 to 5),
        // in boat type order.
        static readonly string[] k_fleets = { "ShipGroupDestroyer", "ShipGroupSubmarine", "ShipGroupGunboat", "ShipGroupAircraft" };
        static readonly string[] k_boats = { "spine_destroyerT", "spine_submarineT", "spine_gunboatT", "spine_aircraftT" };

        // How far and how long the skill's bombers fly out from the casting halo.
        public const float k_bomberRange = 3f;
        public const float k_bomberFlight = 2f;

        public static void Register()
        {
            PrefabContents.Register("AllianceBossFleet", BattlePrefabs.FillAllianceBossPoint<BattleObjCreatorMap>);
            PrefabContents.Register("AllianceBossTutorial", FillTutorialPoint);
            PrefabContents.Register("Base_Position_New", FillLayout);
            for (int i = 0; i < k_boats.Length; i++)
            {
                UVAnimBoatType type = (UVAnimBoatType)i;
                PrefabContents.Register(k_fleets[i], root => FillFleet(root, type));
                for (int tier = 1; tier <= BattlePrefabs.k_tierCount; tier++)
                {
                    PrefabContents.Register(k_boats[i] + tier, root => FillBoat(root, type));
                }
            }
            PrefabContents.Register("spine_E_octopus", root => FillBoat(root, UVAnimBoatType.octopus));
            PrefabContents.Register("spine_aircraftplane_battle", FillPlane);
            PrefabContents.Register("shell", root => Shot<Shell>(root, "UVShell"));
            PrefabContents.Register("planeshell", root => Shot<Shell>(root, "UVShell"));
            // A missile speeds up along its flight (its flight time comes from that).
            PrefabContents.Register("missile", root => Shot<Missile>(root, "UVShell").m_hAcc = 1f);
            PrefabContents.Register("torpedo", root => Shot<Torpedo>(root, "UVtorpedo"));
            PrefabContents.Register("BomberGroup", FillBomberGroup);
            PrefabContents.Register("Bomber", FillBomber);
            PrefabContents.Register("BattleBoatPrimary", FillPrimary);
            PrefabContents.Register("GroupHaloAtk", FillHalo);
            PrefabContents.Register("GroupHaloDef", FillHalo);
            PrefabContents.Register("BattlePlayerInfoTemplate", FillPlateTemplate);
            PrefabContents.Register("BattlePlayerInfo", FillPlate);
        }

        static GameObject Child(GameObject parent, string name, Vector3 localPos)
        {
            GameObject child = PrefabContents.AddChild(parent, name);
            child.transform.localPosition = localPos;
            return child;
        }

        static GameObject Art(GameObject parent, string name)
        {
            GameObject art = Child(parent, name, Vector3.zero);
            art.AddComponent<MeshFilter>().sharedMesh = new Mesh();
            art.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent")) { name = name };
            return art;
        }

        // Where a halo or a player plate follows its fleet or flagship.
        static Transform Anchor<T>(GameObject root, string name) where T : Component
        {
            GameObject anchor = Child(root, name, Vector3.zero);
            anchor.AddComponent<T>();
            return anchor.transform;
        }

        // A serialized private field, as the prefab file would fill it.
        static void Serialized(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// The tutorial battle's point: its battle field, and beside it on "Base" the older
        /// creator, which hands the server's rounds on to the tutorial battle.
        /// </summary>
        static void FillTutorialPoint(GameObject root)
        {
            BattlePrefabs.FillAllianceBossPoint<FVMapBattleField>(root);
            root.transform.FindChild("Base").gameObject.AddComponent<BattleObjCreatorMap>();
        }

        /// <summary>
        /// Five slots a side: attackers south of the point facing north, defenders north facing
        /// south; each side's reinforcements come in from 3 units further out.
        /// </summary>
        static void FillLayout(GameObject root)
        {
            BasePointPostion layout = root.AddComponent<BasePointPostion>();
            Vector3[] atk = new Vector3[5];
            Vector3[] def = new Vector3[5];
            for (int i = 0; i < 5; i++)
            {
                atk[i] = new Vector3((i - 2) * 0.6f, 0, -1.5f);
                def[i] = new Vector3((i - 2) * 0.6f, 0, 1.5f);
            }
            Serialized(layout, "AttackPos", atk);
            Serialized(layout, "DefendPos", def);
            Serialized(layout, "AttackPosRotion", Quaternion.identity);
            Serialized(layout, "DefendPosRotion", Quaternion.Euler(0, 180, 0));
            Serialized(layout, "atkPosReinforce", new Vector3(3f, 0, -4.5f));
            Serialized(layout, "defPosReinforce", new Vector3(-3f, 0, 4.5f));
            layout.atkTrans = Child(root, "AtkTrans", Vector3.zero).transform;
            layout.defTrans = Child(root, "DefTrans", Vector3.zero).transform;
        }

        /// <summary>
        /// A fleet of up to nine boats of one type in a 3x3 block, its centre (halo anchor) and plate
        /// anchor, one LOD band showing all nine, and its HP.
        /// </summary>
        static void FillFleet(GameObject root, UVAnimBoatType type)
        {
            ShipGroupZoom fleet = root.AddComponent<ShipGroupZoom>();
            fleet.m_boatType = type;
            fleet.m_shipLocalPos = new Vector3[9];
            fleet.m_shipPos = new Transform[9];
            fleet.m_deadSeqIndex = new int[9];
            for (int i = 0; i < 9; i++)
            {
                fleet.m_shipLocalPos[i] = new Vector3((i % 3 - 1) * 0.15f, 0, (i / 3 - 1) * 0.15f);
                fleet.m_shipPos[i] = Child(root, "ShipPos" + i, fleet.m_shipLocalPos[i]).transform;
                fleet.m_deadSeqIndex[i] = i;
            }
            fleet.m_centerObj = Anchor<HaloPosUpdate>(root, "Center");
            fleet.m_playerInfoObj = Anchor<PlayerInfoUpdate>(root, "PlayerInfo");
            fleet.m_deadParticle = Resources.Load("FVShipDead") as GameObject;
            ShipGroupControl all = new ShipGroupControl();
            all.smallScale = 1f;
            all.bigScale = 1f;
            all.displayIndexs = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            fleet.m_scaleControl = new System.Collections.Generic.List<ShipGroupControl> { all };
            fleet.m_lodList = new int[] { 100000, -100000 };
            root.AddComponent<ShipGroupCombatComponent>();
        }

        /// <summary>
        /// One sprite boat: the shooter its type fires with (on, as the prefab sets it), mover, and
        /// the facing picker with one sheet per facing (eight); the sheet's quad two levels down.
        /// </summary>
        static void FillBoat(GameObject root, UVAnimBoatType type)
        {
            root.AddComponent<PoolObject>();
            GameObject model = Child(root, "Model", Vector3.zero);
            GameObject sheet = Art(model, "UV");
            MapBattleBoatUVAnim anim = sheet.AddComponent<MapBattleBoatUVAnim>();
            anim.m_boatType = type;
            P_MapMonsterChangeMat facing = root.AddComponent<P_MapMonsterChangeMat>();
            facing.m_changeMaterial = new Material[8];
            for (int i = 0; i < 8; i++)
            {
                facing.m_changeMaterial[i] = new Material(Shader.Find("Unlit/Transparent")) { name = type + "_dir" + i };
            }
            facing.p_Obj = sheet;
            facing.m_Boat = model;
            facing.m_anim = anim;
            AddShooter(root, type).m_enable = true;
            root.AddComponent<UVMoveComponent>();
            SendTroopPrefabs.AddFormationParts(root, sheet, anim);
        }

        /// <summary>
        /// The shooter a boat type's code is written for: a destroyer's missiles, a submarine's
        /// torpedoes, a carrier's planes, the octopus's shells from its two tentacles, a gunboat's
        /// shells from its two guns.
        /// </summary>
        static UVShootBase AddShooter(GameObject root, UVAnimBoatType type)
        {
            GameObject muzzle = Resources.Load("FVShellMuzzle") as GameObject;
            Transform Point(string name, float x) => Child(root, name, new Vector3(x, 0.05f, 0.05f)).transform;
            Transform bow() => Point("ShootPoint", 0);
            Transform[] pair() => new[] { Point("ShootPoint1", -0.02f), Point("ShootPoint2", 0.02f) };
            switch (type)
            {
                case UVAnimBoatType.destroyer:
                    UVShootMissiles missiles = root.AddComponent<UVShootMissiles>();
                    missiles.shootPoint = bow();
                    missiles.Shootparticleprefab = muzzle;
                    return missiles;
                case UVAnimBoatType.submarine:
                    UVShootTorpedos torpedos = root.AddComponent<UVShootTorpedos>();
                    torpedos.shootPoint = bow();
                    torpedos.Shootparticleprefab = muzzle;
                    return torpedos;
                case UVAnimBoatType.aircraft:
                    UVShootPlane planes = root.AddComponent<UVShootPlane>();
                    planes.shootPoint = bow();
                    return planes;
                case UVAnimBoatType.octopus:
                    UVShootOctopusBullets tentacles = root.AddComponent<UVShootOctopusBullets>();
                    tentacles.shootPoints = pair();
                    return tentacles;
                default:
                    UVShootShells shells = root.AddComponent<UVShootShells>();
                    shells.shootPoints = pair();
                    shells.Shootparticleprefab = muzzle;
                    return shells;
            }
        }

        /// <summary>
        /// A carrier's plane: it flies at the carrier's target and drops a plane shell from itself;
        /// its sheet (eight facings) sits under a holder it turns back by its heading.
        /// </summary>
        static void FillPlane(GameObject root)
        {
            root.AddComponent<PoolObject>();
            GameObject sheet = Art(Child(root, "Model", Vector3.zero), "UV");
            sheet.AddComponent<MapBattleBoatUVAnim>().m_boatType = UVAnimBoatType.aircraftPlane;
            root.AddComponent<PlaneAttackComponent>();
            root.AddComponent<UVPlaneShootTorpedos>();
        }

        /// <summary>
        /// A shot a shooter fires (a shell, missile or torpedo): its quad, named as its class finds
        /// it, and its miss, hit and trail bursts; it carries no special effects.
        /// </summary>
        static T Shot<T>(GameObject root, string quad) where T : Component
        {
            root.AddComponent<PoolObject>();
            Art(root, quad);
            T shot = root.AddComponent<T>();
            string[] fields = { "miss_p_prefab", "hit_p_prefab", "follow_p_prefab" };
            string[] bursts = { "FVShellMiss", "FVShellHit", "FVShellTrail" };
            for (int i = 0; i < fields.Length; i++)
            {
                typeof(T).GetField(fields[i]).SetValue(shot, Resources.Load(bursts[i]));
            }
            typeof(T).GetField("specialEffectPrefabs").SetValue(shot, new GameObject[0]);
            return shot;
        }

        /// <summary>
        /// The skill's bombers: three slots in a wedge, the bombers drawn at half scale; its clip
        /// flies the group from the halo it is put under straight out ahead of it, turning each
        /// bomber's sheet to its heading as it sets off.
        /// </summary>
        static void FillBomberGroup(GameObject root)
        {
            root.AddComponent<PoolObject>();
            BomberGroup group = root.AddComponent<BomberGroup>();
            group.m_slot = new Transform[]
            {
                Child(root, "Slot0", new Vector3(0, 0.5f, 0.1f)).transform,
                Child(root, "Slot1", new Vector3(-0.15f, 0.5f, 0)).transform,
                Child(root, "Slot2", new Vector3(0.15f, 0.5f, 0)).transform,
            };
            group.m_scale = 0.5f;
            AnimationClip fly = new AnimationClip { name = "BomberFly", length = k_bomberFlight, wrapMode = WrapMode.Once };
            fly.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Constant(0, k_bomberFlight, 0));
            fly.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Constant(0, k_bomberFlight, 0));
            fly.SetCurve("", typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, 0, k_bomberFlight, k_bomberRange));
            fly.AddEvent(new UnityEngine.AnimationEvent { time = 0, functionName = "UpdateDir" });
            root.AddComponent<Animation>().clip = fly;
        }

        // One bomber: its facing picker and, under a holder it turns back by its heading, its sheet.
        static void FillBomber(GameObject root)
        {
            root.AddComponent<PoolObject>();
            Art(Child(root, "Model", Vector3.zero), "UV").AddComponent<MapBattleBoatUVAnim>().m_boatType = UVAnimBoatType.aircraftPlane;
            root.AddComponent<BomberDirComponent>();
        }

        // The side's flagship: halo and plate anchors; its big ship and escorts are made by Lua's
        // first troop of the side.
        static void FillPrimary(GameObject root)
        {
            BattleCreateBoatPrimary primary = root.AddComponent<BattleCreateBoatPrimary>();
            primary.m_HaloParent = Anchor<HaloPosUpdate>(root, "Halo");
            primary.m_PlayerInfoParent = Anchor<PlayerInfoUpdate>(root, "PlayerInfo");
        }

        // A side's ring under a fleet: normal and rally rings, five rally numbers, the cast flash.
        static void FillHalo(GameObject root)
        {
            BattleHaloShowControl halo = root.AddComponent<BattleHaloShowControl>();
            halo.m_normalR = Art(root, "Normal");
            halo.m_normalR.SetActive(false);
            halo.m_rallyR = Art(root, "Rally");
            halo.m_rallyR.SetActive(false);
            halo.m_rallyNumObj = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                halo.m_rallyNumObj[i] = Child(root, "Rally" + (i + 1), Vector3.zero);
                halo.m_rallyNumObj[i].SetActive(false);
            }
            halo.m_castSkillBigPrefab = Resources.Load("FVShellMuzzle") as GameObject;
            halo.m_castSkillSmallPrefab = halo.m_castSkillBigPrefab;
        }

        static void FillPlateTemplate(GameObject root)
        {
            BattlePlayerInfoTemplate template = root.AddComponent<BattlePlayerInfoTemplate>();
            template.playerTxt = Child(root, "Name", Vector3.zero);
            template.playerTxt.AddComponent<TxtBtn>();
            template.unionIconBase = Child(root, "UnionIcon", Vector3.zero);
        }

        // A player's plate over a fleet: its HP bar (attacker and defender fills, low-HP marker).
        static void FillPlate(GameObject root)
        {
            BattlePlayerInfo plate = root.AddComponent<BattlePlayerInfo>();
            GameObject barObj = Child(root, "HPBar", Vector3.zero);
            HpBarComponent bar = barObj.AddComponent<HpBarComponent>();
            bar.m_atkHpBar = Child(barObj, "Atk", Vector3.zero);
            bar.m_defHpBar = Child(barObj, "Def", Vector3.zero);
            bar.m_lowHPBar = Child(barObj, "Low", Vector3.zero);
            plate.playerHPBar = barObj;
        }
    }
}
