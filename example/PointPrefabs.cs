// What the world map's point prefabs carry (the project ships no art), as the host registers them with the
// engine stand-in's PrefabContents: each point kind's point class with the children and fields its
// Point<Kind>.UpdatePoint and LOD code read, and the states the points show (owner flag, HP bar, war icon).
using UnityEngine;

namespace Example
{
    public static class PointPrefabs
    {
        public static void Register()
        {
            PrefabContents.Register("Res", FillRes);
            PrefabContents.Register("NPCDepotB", FillNPCDepotB);
            PrefabContents.Register("NPCDepotM", root => Point<NPCDepotMPoint>(root).gameObject.AddComponent<LodNPCDepotMPoint>());
            PrefabContents.Register("EmptyCity", root => Point<MonsterPoint>(root));
            PrefabContents.Register("MTower", FillMTower);
            PrefabContents.Register("AllianceFortress", FillAllianceFortress);
            PrefabContents.Register("AllianceDepot", root => FillAllianceBuilding<AllianceDepotPoint, LodAllianceDepotPoint>(root));
            PrefabContents.Register("AllianceDock", FillAllianceDock);
            PrefabContents.Register("AllianceRes", FillAllianceRes);
            PrefabContents.Register("AllianceTurret", FillAllianceTurret);
            PrefabContents.Register("AllianceCSAirDrop", FillAllianceCSAirDrop);
            PrefabContents.Register("Fort", FillFort);
            PrefabContents.Register("repair_alliance_building_02", PurposePrefabs.FillRepairWorks);
            PrefabContents.Register("UIMapAllyMinePop", FillAllyMinePop);
            PrefabContents.Register("BirdBlack", FillBird);
            PrefabContents.Register("RelicCenter", FillRelicCenter);
            PrefabContents.Register("RelicNPC", FillRelicNPC);
            PrefabContents.Register("RelicBaseElement", FillRelicBaseElement);
            PrefabContents.Register("RelicNPCLaser", root => OverlayPrefabs.Art(root, "Beam"));
            PrefabContents.Register("RelicCenterEffectBlue", root => root.AddComponent<RelicCenterLightEffect>());
            PrefabContents.Register("RelicCenterEffectRed", root => root.AddComponent<RelicCenterLightEffect>());
            PrefabContents.Register("MapFlag", FillMapFlag);
            PrefabContents.Register("MapHpInfo", FillMapHpInfo);
            // A sleeping guardian's pop (shown while its guardian sleeps) and the NPC attack's city tower.
            PrefabContents.Register("UIMapLeisurePop", root => root.AddComponent<LodUIMapLeisurePop>());
            PrefabContents.Register("NPCAttackCityTower", FillNPCAttackCityTower);
        }

        /// <summary>
        /// A resource site: its mesh (scaled by its LOD) under the point, the base its effects hang under.
        /// </summary>
        static void FillRes(GameObject root)
        {
            ForDemoFakeResources res = root.AddComponent<ForDemoFakeResources>();
            res.mesh = OverlayPrefabs.Art(root, "Mesh");
            res.baseTrans = root.transform;
            root.AddComponent<LodRes>();
        }

        /// <summary>
        /// A large NPC depot: its model three levels below the point (the model's parent turns with the point's
        /// rotation; the model plays the depot's clips and its end hands the point back), its LOD.
        /// </summary>
        static void FillNPCDepotB(GameObject root)
        {
            NPCDepotBPoint point = root.AddComponent<NPCDepotBPoint>();
            GameObject turn = PrefabContents.AddChild(PrefabContents.AddChild(root, "Model"), "Rotate");
            point.mesh = OverlayPrefabs.Art(turn, "Mesh");
            FillScyllaGuard(point.mesh.AddComponent<NewNPCDepotBBase>());
            point.baseTrans = root.transform;
            root.AddComponent<LodNPCDepotBPoint>();
        }

        /// <summary>
        /// A point of the given class with its mesh, the base its bars and effects hang under.
        /// </summary>
        static T Point<T>(GameObject root) where T : ForDemoFakeBase
        {
            T point = root.AddComponent<T>();
            point.mesh = OverlayPrefabs.Art(root, "Mesh");
            point.baseTrans = root.transform;
            return point;
        }

        /// <summary>
        /// An alliance building (fortress, depot, dock): its point class and LOD.
        /// </summary>
        static T FillAllianceBuilding<T, TLod>(GameObject root) where T : ForDemoFakeBase where TLod : LodControlBase
        {
            T point = Point<T>(root);
            point.m_canBattle = false;
            root.AddComponent<TLod>();
            return point;
        }

        /// <summary>
        /// An alliance fortress: the building with its name and time text and the point its war icon stands at.
        /// </summary>
        static void FillAllianceFortress(GameObject root)
        {
            AllianceFortressPoint fortress = FillAllianceBuilding<AllianceFortressPoint, LodAllianceFortressPoint>(root);
            fortress.txt = NameText(root);
            fortress.timeTex = TimeText(root);
            fortress.mapFlagPoint = FlagPoint(root);
        }

        /// <summary>
        /// An alliance dock: the building, whose animator plays the dock's state as its support changes.
        /// </summary>
        static void FillAllianceDock(GameObject root)
        {
            AllianceDockPoint dock = FillAllianceBuilding<AllianceDockPoint, LodAllianceDockPoint>(root);
            dock.mesh.AddComponent<Animator>();
            dock.mesh.AddComponent<BasePointAnim>().particlePrefabs = new System.Collections.Generic.List<GameObject>();
        }

        /// <summary>
        /// A tower: its base (the tower's building layout, whose birds circle it) with the mesh, its name and
        /// alliance icon (facing the camera), its info bar and recovery time, its LOD.
        /// </summary>
        static void FillMTower(GameObject root)
        {
            ForDemoFakeMTower tower = root.AddComponent<ForDemoFakeMTower>();
            GameObject baseObj = PrefabContents.AddChild(root, "Base");
            tower.mesh = OverlayPrefabs.Art(baseObj, "Mesh");
            tower.baseTrans = root.transform;
            tower.m_infoBar = PrefabContents.AddChild(root, "InfoBar");
            tower.txt = NameText(PrefabContents.AddChild(tower.m_infoBar, "TxtRoot"));
            tower.txtFace = tower.txt.AddComponent<CameraFacingBillboard>();
            tower.icon = MiniMapPrefabs.Emblem(tower.m_infoBar);
            tower.iconFace = tower.icon.gameObject.AddComponent<CameraFacingBillboard>();
            tower.recoveryTimeTex = TimeText(tower.m_infoBar);
            MapCityBuilding layout = baseObj.AddComponent<MapCityBuilding>();
            layout.m_headquater = tower;
            root.AddComponent<LodMTower>();
        }

        /// <summary>
        /// An alliance resource site: the building with its name and icon (facing the camera), time text and war icon's point.
        /// </summary>
        static void FillAllianceRes(GameObject root)
        {
            AllianceResPoint res = FillAllianceBuilding<AllianceResPoint, LodAllianceResPoint>(root);
            res.txt = NameText(root);
            res.txtFace = res.txt.AddComponent<CameraFacingBillboard>();
            res.icon = MiniMapPrefabs.Emblem(root);
            res.iconFace = res.icon.gameObject.AddComponent<CameraFacingBillboard>();
            res.timeTex = TimeText(root);
            res.mapFlagPoint = FlagPoint(root);
        }

        /// <summary>
        /// An alliance turret: the building with its name and icon (facing the camera), time text and the tile it
        /// covers (its material shows whether the tile is valid), its war icon's point.
        /// </summary>
        static void FillAllianceTurret(GameObject root)
        {
            AllianceTurretPoint turret = FillAllianceBuilding<AllianceTurretPoint, LodAllianceTurretPoint>(root);
            turret.txt = NameText(PrefabContents.AddChild(root, "TxtRoot"));
            turret.txtFace = turret.txt.AddComponent<CameraFacingBillboard>();
            turret.icon = MiniMapPrefabs.Emblem(root);
            turret.iconFace = turret.icon.gameObject.AddComponent<CameraFacingBillboard>();
            turret.timeTex = TimeText(root);
            turret.mapFlagPoint = FlagPoint(root);
            turret.tileSelect = PrefabContents.AddChild(root, "TileSelect");
            AllianceTurretTileSelected tile = turret.tileSelect.AddComponent<AllianceTurretTileSelected>();
            tile.m_tile = OverlayPrefabs.Art(turret.tileSelect, "Tile").transform;
            tile.m_tile.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "TurretTile" };
        }

        // The war airdrop's clips, one per state it is set to (SA_AllianceCSWarAirDropPosState: 1 closed, 2 open, 3 sinking).
        static readonly string[] k_airDropClips = { "closed", "open", "sinking" };

        /// <summary>
        /// A war airdrop: its model three levels below the point, whose animator enters the clip of the state the
        /// point sets (the sinking clip's end hands the point back), its LOD.
        /// </summary>
        static void FillAllianceCSAirDrop(GameObject root)
        {
            AllianceCSAirDropPoint drop = root.AddComponent<AllianceCSAirDropPoint>();
            GameObject turn = PrefabContents.AddChild(PrefabContents.AddChild(root, "Model"), "Rotate");
            drop.mesh = OverlayPrefabs.Art(turn, "Mesh");
            drop.baseTrans = root.transform;
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new AnimationClip[k_airDropClips.Length];
            System.Collections.Generic.Dictionary<int, string> states = new System.Collections.Generic.Dictionary<int, string>();
            for (int i = 0; i < k_airDropClips.Length; i++)
            {
                bool sinking = i == k_airDropClips.Length - 1;
                AnimationClip clip = new AnimationClip { name = k_airDropClips[i], length = 1f, wrapMode = sinking ? WrapMode.Once : WrapMode.Loop };
                if (sinking)
                {
                    clip.AddEvent(new UnityEngine.AnimationEvent { time = clip.length, functionName = "AnimCallBack" });
                }
                controller.animationClips[i] = clip;
                states[i + 1] = clip.name;
            }
            controller.anyStateIntegers["state"] = states;
            drop.mesh.AddComponent<Animator>().runtimeAnimatorController = controller;
            drop.mesh.AddComponent<AllianceCSWarPointAnimCallBack>().anim = drop.mesh.AddComponent<AllianceCSWarPointAnim>();
            root.AddComponent<LodAllianceCSWarPoint>();
        }

        /// <summary>
        /// A fort on a city's island: its mesh holder with the fort model in it (whole and broken), its name plate,
        /// the battle fought at it, the point its war icon stands at, its LOD.
        /// </summary>
        static void FillFort(GameObject root)
        {
            FortPoint fort = root.AddComponent<FortPoint>();
            GameObject offset = PrefabContents.AddChild(root, "Offset");
            fort.fortMesh = PrefabContents.AddChild(offset, "FortMesh");
            GameObject model = PrefabContents.AddChild(fort.fortMesh, "Fort");
            OverlayPrefabs.Art(model, "Whole");
            OverlayPrefabs.Art(model, "Broken");
            fort.mesh = fort.fortMesh;
            fort.baseTrans = root.transform;
            fort.txt = NameText(PrefabContents.AddChild(root, "TxtRoot"));
            PrefabContents.AddChild(root, "Base").AddComponent<BattleObjCreatorMap>();
            fort.mapFlagPoint = FlagPoint(root);
            root.AddComponent<LodFort>();
        }

        /// <summary>
        /// A relic centre: its model (locked and open meshes) under the node its light column stands in, its LOD.
        /// </summary>
        static void FillRelicCenter(GameObject root)
        {
            RelicCenterPoint center = root.AddComponent<RelicCenterPoint>();
            center.mesh = OverlayPrefabs.Art(PrefabContents.AddChild(root, "Model"), "Mesh");
            center.baseTrans = root.transform;
            BattlePrefabs.BattleBase<FVMapBattleField>(root);
            RelicCenterBase model = center.mesh.AddComponent<RelicCenterBase>();
            model.m_lockMesh = OverlayPrefabs.Art(center.mesh, "Locked");
            model.m_openMesh = OverlayPrefabs.Art(center.mesh, "Open");
            root.AddComponent<LodRelicCenterPoint>();
        }

        // The guardian's clips, by the names RelicNPCBase plays.
        static readonly string[] k_relicNpcClips =
        {
            "relic_npc_sleeping", "relic_npc_awake", "relic_npc_awake_idle", "relic_npc_awake_idle_to_attack", "relic_npc_attack",
            "relic_npc_attack_to_awake_idle", "relic_npc_dead"
        };

        /// <summary>
        /// A relic guardian: its model (its clips, its four balls with their lights, its shadow, the meshes that take
        /// the guardian's material, its effects), its LOD.
        /// </summary>
        static void FillRelicNPC(GameObject root)
        {
            RelicNPCPoint guardian = root.AddComponent<RelicNPCPoint>();
            guardian.mesh = OverlayPrefabs.Art(root, "Mesh");
            guardian.baseTrans = root.transform;
            BattlePrefabs.BattleBase<FVMapBattleField>(root);
            Animation anim = guardian.mesh.AddComponent<Animation>();
            foreach (string clip in k_relicNpcClips)
            {
                anim.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
            }
            RelicNPCBase model = guardian.mesh.AddComponent<RelicNPCBase>();
            model.m_balls = new GameObject[4];
            for (int i = 0; i < model.m_balls.Length; i++)
            {
                model.m_balls[i] = PrefabContents.AddChild(guardian.mesh, "Ball" + (i + 1));
            }
            model.m_shadow = OverlayPrefabs.Art(guardian.mesh, "Shadow");
            model.m_allMesh = new[] { guardian.mesh.GetComponent<MeshRenderer>() };
            model.guangqiuEffect_prefab = Effect(root, "BallLight");
            model.deadBoomEffect_prefab = Effect(root, "DeadBoom");
            root.AddComponent<LodRelicNPCPoint>();
        }

        // A particle effect template of its own (not a child of the point).
        internal static GameObject Effect(GameObject root, string name)
        {
            GameObject fx = PrefabContents.AddChild(root, name);
            fx.transform.SetParent(null, false);
            fx.AddComponent<ParticleSystem>();
            return fx;
        }

        /// <summary>
        /// The relic's ground round its centre: the four guardians' laser anchors (their beams shine while a guardian
        /// is awake) and the rock anchors.
        /// </summary>
        static void FillRelicBaseElement(GameObject root)
        {
            root.AddComponent<PoolObject>();
            root.AddComponent<LodRelicBaseElement>();
            RelicBaseElement element = root.AddComponent<RelicBaseElement>();
            element.m_effectScale = 2f;
            element.m_lasersPos = new GameObject[4];
            element.m_rockPos = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                element.m_lasersPos[i] = PrefabContents.AddChild(root, "Laser" + (i + 1));
                element.m_lasersPos[i].transform.localRotation = Quaternion.Euler(0, 90 * i, 0);
                element.m_rockPos[i] = PrefabContents.AddChild(root, "Rock" + (i + 1));
            }
        }

        /// <summary>
        /// A bird circling a tower: its model (the flapping clip) under its flight.
        /// </summary>
        static void FillBird(GameObject root)
        {
            OverlayPrefabs.Art(root, "Bird").AddComponent<Animation>();
            root.AddComponent<TowerBirdMove>();
        }

        /// <summary>
        /// The gatherers' pop over an alliance resource site: an icon and count for mine, a friend's and an enemy's,
        /// and the empty icon.
        /// </summary>
        static void FillAllyMinePop(GameObject root)
        {
            UIMapAllyMinePop pop = root.AddComponent<UIMapAllyMinePop>();
            pop.selfIcon = PrefabContents.AddChild(root, "Self");
            pop.selfAmount = PrefabContents.AddChild(pop.selfIcon, "Amount").AddComponent<UnityEngine.UI.Text>();
            pop.friendIcon = PrefabContents.AddChild(root, "Friend");
            pop.friendAmount = PrefabContents.AddChild(pop.friendIcon, "Amount").AddComponent<UnityEngine.UI.Text>();
            pop.enemyIcon = PrefabContents.AddChild(root, "Enemy");
            pop.enemyAmount = PrefabContents.AddChild(pop.enemyIcon, "Amount").AddComponent<UnityEngine.UI.Text>();
            pop.emptyIcon = PrefabContents.AddChild(root, "Empty");
        }

        // A point's name text (its plate sets the name and colour).
        static GameObject NameText(GameObject parent)
        {
            GameObject txt = PrefabContents.AddChild(parent, "Txt");
            txt.AddComponent<TextMesh>();
            txt.AddComponent<MeshRenderer>();
            txt.AddComponent<TxtBtn>().m_txt = txt;
            return txt;
        }

        // The point a war icon stands at over a point in a strategy war (its height follows the camera's).
        internal static Transform FlagPoint(GameObject root)
        {
            return PrefabContents.AddChild(root, "MapFlagPoint").transform;
        }

        static TextMesh TimeText(GameObject parent)
        {
            return PrefabContents.AddChild(parent, "Time").AddComponent<TextMesh>();
        }

        /// <summary>
        /// The owner flag over a point: the flag plate (its material takes the owner's texture), one texture per
        /// owner and camp, the head icons, the garrison icon and the resource icons.
        /// </summary>
        static void FillMapFlag(GameObject root)
        {
            MapFlag flag = root.AddComponent<MapFlag>();
            flag.m_base = OverlayPrefabs.Art(root, "Base");
            flag.m_base.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "MapFlag" };
            flag.m_base.AddComponent<CameraFacingBillboard>();
            flag.myFlag = FlagTexture("MapFlagMine");
            flag.friendFlag = FlagTexture("MapFlagFriend");
            flag.enemyFlag = FlagTexture("MapFlagEnemy");
            flag.blueFlag = FlagTexture("MapFlagBlue");
            flag.redFlag = FlagTexture("MapFlagRed");
            flag.allHeadIcon = new GameObject[10];
            for (int i = 0; i < flag.allHeadIcon.Length; i++)
            {
                flag.allHeadIcon[i] = OverlayPrefabs.Art(flag.m_base, "Head" + (i + 1));
            }
            flag.customPlayerIcon = flag.allHeadIcon[9];
            flag.garrisonIcon = OverlayPrefabs.Art(flag.m_base, "Garrison");
            flag.garrisonIcon.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "MapGarrison" };
            flag.resourceParent = PrefabContents.AddChild(root, "Resource");
            flag.threeResourceIcon = new GameObject[3];
            for (int i = 0; i < flag.threeResourceIcon.Length; i++)
            {
                flag.threeResourceIcon[i] = OverlayPrefabs.Art(flag.resourceParent, "Resource" + (i + 1));
            }
        }

        /// <summary>
        /// The HP bar over a point: the bar (attacker and defender fills, low-HP marker) and the name text with its
        /// background.
        /// </summary>
        static void FillMapHpInfo(GameObject root)
        {
            MapHpInfo info = root.AddComponent<MapHpInfo>();
            GameObject barObj = PrefabContents.AddChild(root, "HPBar");
            HpBarComponent bar = barObj.AddComponent<HpBarComponent>();
            bar.m_atkHpBar = OverlayPrefabs.Art(barObj, "Atk");
            bar.m_defHpBar = OverlayPrefabs.Art(barObj, "Def");
            bar.m_lowHPBar = OverlayPrefabs.Art(barObj, "Low");
            info.HPBar = barObj.transform;
            info.nameBg = PrefabContents.AddChild(root, "NameBg").transform;
            info.playerTxt = NameText(root);
            info.Txt = info.playerTxt.transform;
        }

        static Texture2D FlagTexture(string name)
        {
            return new Texture2D(4, 4) { name = name };
        }

        /// <summary>
        /// The tower of an NPC attack on a city: its point class with its mesh (scaled by its LOD) and the root its
        /// flag hangs under.
        /// </summary>
        static void FillNPCAttackCityTower(GameObject root)
        {
            Point<NPCAttackCityTowerPoint>(root);
            PrefabContents.AddChild(root, "MapFlagRoot");
            root.AddComponent<LodNPCAttackCityTowerPoint>();
        }

        /// <summary>
        /// The large NPC depot's guardian model under its mesh: its clips (each ends in OnAnimEnd with its state; the
        /// fire clip fires the attack effect as it starts), passed on to the depot by its ScyllaGuardAnim, and the
        /// depot's attack effect.
        /// </summary>
        static void FillScyllaGuard(NewNPCDepotBBase depot)
        {
            GameObject model = OverlayPrefabs.Art(depot.gameObject, "Guard");
            model.AddComponent<ScyllaGuardAnim>().m_base = depot;
            Animation anim = model.AddComponent<Animation>();
            foreach (ENPCDepotBAnim state in new[] { ENPCDepotBAnim.Idle, ENPCDepotBAnim.Fire, ENPCDepotBAnim.Dead })
            {
                bool dead = state == ENPCDepotBAnim.Dead;
                AnimationClip clip = new AnimationClip { name = state.ToString().ToLower(), length = dead ? 0.05f : 1f, wrapMode = dead ? WrapMode.Once : WrapMode.Loop };
                if (state == ENPCDepotBAnim.Fire)
                {
                    clip.AddEvent(new UnityEngine.AnimationEvent { time = 0.05f, functionName = "PlayAttackEff" });
                }
                clip.AddEvent(new UnityEngine.AnimationEvent { time = clip.length, functionName = "OnAnimEnd", intParameter = (int)state });
                anim.AddClip(clip, clip.name);
            }
            depot.m_attackEffect = PrefabContents.AddChild(depot.gameObject, "AttackEffect").AddComponent<ParticleSystem>();
            depot.m_attackEffect.gameObject.SetActive(false);
        }
    }
}
