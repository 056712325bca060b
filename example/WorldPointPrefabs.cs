// What the world map's event, boss and NPC point prefabs carry (the project ships no art), as the host registers
// them with the engine stand-in's PrefabContents: each point's class with its mesh and the children and fields
// its point helper and LOD read.
using UnityEngine;

namespace Example
{
    public static class WorldPointPrefabs
    {
        public static void Register()
        {
            PrefabContents.Register("NPC", root => Point<NPCPoint, LodNPCPoint>(root));
            PrefabContents.Register("TreasureMap", FillTreasureMap);
            PrefabContents.Register("GveBoss", root => Point<GveBossPoint, LodGveBossPoint>(root).mapFlagPoint = PointPrefabs.FlagPoint(root));
            PrefabContents.Register("IslandRes", root => OverlayPrefabs.Art(root, "Mesh"));
            PrefabContents.Register("PetTrade", FillPetTrade);
            PrefabContents.Register("Swirl", FillSwirl);
            PrefabContents.Register("SwirlMonster", FillSwirlMonster);
            PrefabContents.Register("Unknow", FillUnknow);
            PrefabContents.Register("PumpkinMonster", FillPumpkinMonster);
            PrefabContents.Register("WorldBoss", root => FillBoss<WorldBossPoint, LodWorldBossPoint>(root));
            PrefabContents.Register("BossDare", root => FillBoss<BossDarePoint, LodWorldBossPoint>(root));
            PrefabContents.Register("UIMapCountdown", FillCountdown);
            PrefabContents.Register("Invader", FillInvader);
            PrefabContents.Register("ThanksGivingMonster", FillThanksGivingMonster);
            PrefabContents.Register("ResourceMonster", FillResourceMonster);
            PrefabContents.Register("PumpkinClown", FillPumpkinClown);
            PrefabContents.Register("UIMapChatContent", FillChatContent);
            PrefabContents.Register("UIMapSpecialHeathBar", FillSpecialHealthBar);
            PrefabContents.Register("AllianceEliteBoss", FillAllianceEliteBoss);
            // A treasure point opens its chest as a treasure map's does; the unknown area's tip pop; the dark sea.
            PrefabContents.Register("Treasure", FillTreasureMap);
            PrefabContents.Register("UICityUnknowMapPointPop", root => root.AddComponent<UICityPopBase>());
            PrefabContents.Register("DarkSea", FillDarkSea);
        }

        /// <summary>
        /// A point of class P with its LOD L and its mesh (the node the model hangs under).
        /// </summary>
        static P Point<P, L>(GameObject root) where P : ForDemoFakeBase where L : LodControlBase
        {
            P point = root.AddComponent<P>();
            point.mesh = PrefabContents.AddChild(root, "Mesh");
            root.AddComponent<L>();
            return point;
        }

        /// <summary>
        /// A treasure map's dig site (or a treasure): its reward shows from the mesh when the point goes or its chest
        /// has opened.
        /// </summary>
        static void FillTreasureMap(GameObject root)
        {
            TreasurePoint point = Point<TreasurePoint, LodNPCPoint>(root);
            point.mesh.AddComponent<MapGetReward>();
            FillChest(point.mesh);
        }

        /// <summary>
        /// The pet trader's building: its name text and alliance emblem, each turned to the camera.
        /// </summary>
        static void FillPetTrade(GameObject root)
        {
            ForDemoFakePetTrade point = Point<ForDemoFakePetTrade, LodPetTrade>(root);
            OverlayPrefabs.Art(point.mesh, "Building");
            point.txt = PrefabContents.AddChild(root, "Txt");
            point.txt.AddComponent<TextMesh>();
            point.txtFace = point.txt.AddComponent<CameraFacingBillboard>();
            point.icon = MiniMapPrefabs.Emblem(root);
            point.iconFace = point.icon.gameObject.AddComponent<CameraFacingBillboard>();
        }

        /// <summary>
        /// A swirl: its two kinds (the mesh's first and second child), each a particle system. The minimap's swirl
        /// icon spawns it too and shows its kinds through its SwirlControl.
        /// </summary>
        static void FillSwirl(GameObject root)
        {
            SwirlPoint point = Point<SwirlPoint, LodSwirlPoint>(root);
            SwirlControl control = root.AddComponent<SwirlControl>();
            control.m_ObjSwirl1 = PrefabContents.AddChild(point.mesh, "Swirl1");
            control.m_ObjSwirl1.AddComponent<ParticleSystem>();
            control.m_ObjSwirl2 = PrefabContents.AddChild(point.mesh, "Swirl2");
            control.m_ObjSwirl2.AddComponent<ParticleSystem>();
        }

        /// <summary>
        /// A swirl monster: its model (the mesh's first child) with its idle clips.
        /// </summary>
        static void FillSwirlMonster(GameObject root)
        {
            SwirlMonsterPoint point = Point<SwirlMonsterPoint, LodSwirlMonsterPoint>(root);
            GameObject model = OverlayPrefabs.Art(point.mesh, "Model");
            Clips(model.AddComponent<Animation>(), "idle1", "idle2");
        }

        /// <summary>
        /// An unknown area: its footprints of size 1, 3 and 5 (the mesh's children in that order).
        /// </summary>
        static void FillUnknow(GameObject root)
        {
            UnknowPoint point = Point<UnknowPoint, LodUnknowPoint>(root);
            foreach (string size in new[] { "Size1", "Size3", "Size5" })
            {
                OverlayPrefabs.Art(point.mesh, size);
            }
        }

        /// <summary>
        /// The pumpkin monster: its model with the idle and attack clips it plays while a battle is on.
        /// </summary>
        static void FillPumpkinMonster(GameObject root)
        {
            PumpkinMonsterPoint point = Point<PumpkinMonsterPoint, LodPumpkinMonster>(root);
            point.txt = PrefabContents.AddChild(root, "Txt");
            PumpkinMonster monster = point.mesh.AddComponent<PumpkinMonster>();
            GameObject model = OverlayPrefabs.Art(point.mesh, "Model");
            monster.m_anims = model.AddComponent<Animation>();
            Clips(monster.m_anims, "idle", "attach");
        }

        /// <summary>
        /// A world boss (or a boss of the dare): its model with the animation controller its states play on, the
        /// level anchor, the base its HP bar hangs under, and the charge effects of a type-2 boss (one a quarter
        /// of the charge, the burst when it ends, the flash at each quarter).
        /// </summary>
        static void FillBoss<P, L>(GameObject root) where P : ForDemoFakeBase where L : LodControlBase
        {
            P point = Point<P, L>(root);
            point.baseTrans = root.transform;
            BattlePrefabs.BattleBase<FVMapBattleField>(root);
            WorldBossAnimaterController controller = point.mesh.AddComponent<WorldBossAnimaterController>();
            controller.particlePrefabs = new System.Collections.Generic.List<GameObject>();
            GameObject model = OverlayPrefabs.Art(point.mesh, "Model");
            // Its shot's and skills' clips and where its shots and skills leave from in its map battle.
            controller.m_callBack = PurposePrefabs.AddBossAnimator(model);
            PurposePrefabs.AddBossBase(point.mesh, model);
            GameObject level = PrefabContents.AddChild(PrefabContents.AddChild(root, "LevelNumber"), "Resource_Lv_Point");
            WorldBossPoint boss = point as WorldBossPoint;
            if (boss != null)
            {
                boss.m_ObjLevelNumber = level;
                boss.energizeEffectPrefab = new GameObject[4];
                for (int i = 0; i < boss.energizeEffectPrefab.Length; i++)
                {
                    boss.energizeEffectPrefab[i] = PointPrefabs.Effect(root, "Energize" + (i + 1));
                }
                boss.energizeBoomEffectPrefab = PointPrefabs.Effect(root, "EnergizeBoom");
                boss.energizeChangeEffectPrefab = PointPrefabs.Effect(root, "EnergizeChange");
            }
            else
            {
                (point as BossDarePoint).m_ObjLevelNumber = level;
            }
        }

        /// <summary>
        /// The countdown over a charging boss: the seconds left (its text and the text of its effect) on its base;
        /// its clip shows a second, and the clip's end plays it again for the next.
        /// </summary>
        static void FillCountdown(GameObject root)
        {
            UIMapCountdown countdown = root.AddComponent<UIMapCountdown>();
            countdown.m_baseObj = PrefabContents.AddChild(root, "Base");
            countdown.m_baseText = PrefabContents.AddChild(countdown.m_baseObj, "Text").AddComponent<UnityEngine.UI.Text>();
            countdown.m_effectText = PrefabContents.AddChild(countdown.m_baseObj, "EffectText").AddComponent<UnityEngine.UI.Text>();
            // The last 10 s before the charge ends (server times are in ms).
            countdown.keepTime = 10000;
            AnimationClip clip = new AnimationClip { name = "UIMapCountdown", length = 1f, wrapMode = WrapMode.Once };
            clip.AddEvent(new UnityEngine.AnimationEvent { time = clip.length, functionName = "PlayEnd" });
            Animation animation = root.AddComponent<Animation>();
            animation.AddClip(clip, clip.name);
            animation.clip = clip;
        }

        /// <summary>
        /// An invaders' camp: its model, the level anchor and the base its HP bar hangs under.
        /// </summary>
        static void FillInvader(GameObject root)
        {
            InvaderPoint point = Point<InvaderPoint, LodInvaderPoint>(root);
            point.baseTrans = root.transform;
            OverlayPrefabs.Art(point.mesh, "Model");
            point.m_ObjLevelNumber = PrefabContents.AddChild(PrefabContents.AddChild(root, "LevelNumber"), "Resource_Lv_Point");
        }

        /// <summary>
        /// The holiday monster: its model with the idle and fire clips it plays while a battle is on.
        /// </summary>
        static void FillThanksGivingMonster(GameObject root)
        {
            ThanksGivingMonsterPoint point = Point<ThanksGivingMonsterPoint, LodThanksGivingMonster>(root);
            point.txt = PrefabContents.AddChild(root, "Txt");
            ThanksGivingMonster monster = point.mesh.AddComponent<ThanksGivingMonster>();
            monster.m_anims = OverlayPrefabs.Art(point.mesh, "Model").AddComponent<Animation>();
            Clips(monster.m_anims, "idle", "fire");
        }

        /// <summary>
        /// A resource monster: its model three levels below the point (the model's parent turns it) playing the
        /// depot's clips (idle, fire, death), its level anchor in the model, the base its HP bar hangs under.
        /// </summary>
        static void FillResourceMonster(GameObject root)
        {
            ResourceMonsterPoint point = root.AddComponent<ResourceMonsterPoint>();
            GameObject turn = PrefabContents.AddChild(PrefabContents.AddChild(root, "Model"), "Rotate");
            point.mesh = OverlayPrefabs.Art(turn, "Mesh");
            point.mesh.AddComponent<NPCDepotBBase>();
            // Each idle clip ends and picks the next; the death clip's end takes the point off the map.
            Animation clips = point.mesh.AddComponent<Animation>();
            foreach (string name in new[] { "idle", "idle1", "idle2", "idle_to_fire" })
            {
                clips.AddClip(new AnimationClip { name = name, length = 1f, wrapMode = WrapMode.Once }, name);
            }
            Clips(clips, "fire");
            clips.AddClip(new AnimationClip { name = "dead", length = 0.05f, wrapMode = WrapMode.Once }, "dead");
            PrefabContents.AddChild(point.mesh, "Resource_Lv_Point");
            point.baseTrans = root.transform;
            root.AddComponent<LodResourceMonsterPoint>();
        }

        /// <summary>
        /// The jack-in-the-box: its model (its animator takes the rebirth and attack), the range tile scaled to
        /// its reach, the attack effect it fires in battle, the base its countdown hangs under.
        /// </summary>
        static void FillPumpkinClown(GameObject root)
        {
            PumpkinClownPoint point = Point<PumpkinClownPoint, LodPumpkinClown>(root);
            point.m_lodPumpkinClown = root.GetComponent<LodPumpkinClown>();
            point.baseTrans = root.transform;
            PumpkinClown clown = point.mesh.AddComponent<PumpkinClown>();
            clown.m_jokerBoxType = PumpkinClown.JokerBoxType.ReduceSoldier;
            clown.m_pumpkinClownAnimator = OverlayPrefabs.Art(point.mesh, "Model").AddComponent<Animator>();
            clown.m_rangeTile = OverlayPrefabs.Art(point.mesh, "RangeTile");
            clown.m_attackEffect = PointPrefabs.Effect(root, "AttackEffect");
        }

        /// <summary>
        /// The chat bubble over a point: its text and the background fitted round it.
        /// </summary>
        static void FillChatContent(GameObject root)
        {
            UIMapChatContent chat = root.AddComponent<UIMapChatContent>();
            chat.m_base = PrefabContents.AddChild(root, "Base");
            chat.m_popBg = MiniMapPrefabs.RectChild(chat.m_base, "PopBg");
            chat.m_TextRect = MiniMapPrefabs.RectChild(chat.m_base, "Text");
            chat.m_text = chat.m_TextRect.gameObject.AddComponent<UnityEngine.UI.Text>();
        }

        /// <summary>
        /// The bar under a jack-in-the-box: the image filled by its HP.
        /// </summary>
        static void FillSpecialHealthBar(GameObject root)
        {
            root.AddComponent<UIMapSpecialHeathBar>().m_heathBar = PrefabContents.AddChild(root, "Bar").AddComponent<UnityEngine.UI.Image>();
        }

        /// <summary>
        /// An alliance's elite boss: the point is its own mesh, whose boat creator lays out its four fleets (one per
        /// boat type, round the point, shown as the record's display numbers say) and its two mother ship slots, and
        /// scales the level number's holder; its LOD, the base its flag and HP bar hang under, its war icon's point.
        /// </summary>
        static void FillAllianceEliteBoss(GameObject root)
        {
            AllianceEliteBossPoint point = root.AddComponent<AllianceEliteBossPoint>();
            point.mesh = root;
            point.baseTrans = root.transform;
            MonsterCreateBoats creator = root.AddComponent<MonsterCreateBoats>();
            creator.m_ships = new ShipGroupZoom[4];
            for (int i = 0; i < creator.m_ships.Length; i++)
            {
                GameObject fleet = PrefabContents.AddChild(root, ((UVAnimBoatType)i).ToString());
                fleet.transform.localPosition = Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 0, 0.5f);
                SendTroopPrefabs.FillYardGroup(fleet, (UVAnimBoatType)i, 5);
                creator.m_ships[i] = fleet.GetComponent<ShipGroupZoom>();
            }
            creator.m_motherShipOffSet = new[] { new Vector3(-0.3f, 0, 0), new Vector3(0.3f, 0, 0) };
            creator.m_LevelMesh = PrefabContents.AddChild(root, "LevelNumber").transform;
            PrefabContents.AddChild(creator.m_LevelMesh.gameObject, "Resource_Lv_Point");
            point.mapFlagPoint = PointPrefabs.FlagPoint(root);
            root.AddComponent<LodAllianceEliteBoss>();
        }

        // Looping clips of 1 s, under their names.
        static void Clips(Animation animation, params string[] names)
        {
            foreach (string name in names)
            {
                animation.AddClip(new AnimationClip { name = name, length = 1f, wrapMode = WrapMode.Loop }, name);
            }
        }

        /// <summary>
        /// The chest under a treasure's mesh (mesh/baoxiang): its open clip, whose end (AnimEnd) shows the reward from the
        /// treasure's mesh.
        /// </summary>
        static void FillChest(GameObject pointMesh)
        {
            GameObject chest = OverlayPrefabs.Art(PrefabContents.AddChild(pointMesh, "mesh"), "baoxiang");
            AnimationClip open = new AnimationClip { name = "baoxiang_open", length = 1f, wrapMode = WrapMode.Once };
            open.AddEvent(new UnityEngine.AnimationEvent { time = open.length, functionName = "AnimEnd" });
            chest.AddComponent<Animation>().AddClip(open, open.name);
            chest.AddComponent<RewardAnimEvent>();
        }

        /// <summary>
        /// A piece of dark sea: its mesh, whose mask turns the sea's dark-sea keyword on while the camera sees it.
        /// </summary>
        static void FillDarkSea(GameObject root)
        {
            root.AddComponent<PoolObject>();
            root.AddComponent<MeshFilter>();
            root.AddComponent<MeshRenderer>();
            root.AddComponent<DarkSeaMask>();
        }
    }
}
