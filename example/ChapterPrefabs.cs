// What the chapter part's prefabs carry (the project ships no art): the chapter's points, fog and
// cover, its minimap, the MS chapter area and its scrolls, as the host registers them with the engine
// stand-in's PrefabContents.
using UnityEngine;

namespace Example
{
    public static class ChapterPrefabs
    {
        // Islands on the area, items on a scroll, scrolls Lua may load.
        public const int k_areaCount = 3;
        public const int k_scrollItemCount = 3;
        public const int k_scrollCount = 3;

        public static void Register()
        {
            PrefabContents.Register("MSChapterArea", FillArea);
            for (int i = 1; i <= k_scrollCount; i++)
            {
                PrefabContents.Register("MSChapterScroll_" + i, FillScroll);
            }
            PrefabContents.Register("BattleChapterShips", FillChapterShips);
            PrefabContents.Register("ChapterIsland", FillChapterPoint);
            PrefabContents.Register("ChapterSaleShip", FillChapterPoint);
            // The other point types BattleChapterSceneMgr spawns: monsters and bosses by group
            // colour (a boss also as model 2), the box, and the event points.
            foreach (string color in new[] { "", "_blue", "_green" })
            {
                PrefabContents.Register("ChapterMonster1" + color, FillChapterMonster);
                PrefabContents.Register("ChapterMonster2" + color, FillChapterMonster);
                PrefabContents.Register("ChapterBoss" + color, FillChapterMonster);
                PrefabContents.Register("ChapterBoss" + color + "_2", FillChapterMonster);
            }
            PrefabContents.Register("ChapterBox", FillChapterBox);
            foreach (string name in k_eventPoints.Keys)
            {
                PrefabContents.Register(name, FillChapterEventPoint);
            }
            // The chapter's fog and the cover over its scene.
            PrefabContents.Register("MapCloud", root => root.AddComponent<MapCloud>());
            PrefabContents.Register("LayerCover", root => FillCover(root));
            PrefabContents.Register("FTEStage", FillFTEStage);
            PrefabContents.Register("OctBattleScene", FillOctBattleScene);
            PrefabContents.Register("OctCannon_1", FillOctCannon);
            PrefabContents.Register("OctShell", FillOctShell);
            PrefabContents.Register("OctCannon_2", FillOctLaserCannon);
            PrefabContents.Register("OctLaser", FillOctLaser);
            PrefabContents.Register("Alliance_Jammer", FillWarPoint);
            PrefabContents.Register("AllianceBuildInfo", FillBuildInfo);
            PrefabContents.Register("MTowerShield", FillShield);
            PrefabContents.Register("BattleChapterStage", FillBattleChapterStage);
            PrefabContents.Register(k_chapterItem, FillBattleChapterItem);
            PrefabContents.Register("BattleChapterMiniMap", FillChapterMiniMap);
            SendTroopPrefabs.Register();
        }

        // Cross-server war camps (SA_AllianceCSWarCamp: 1 blue, 2 red, 3 unoccupied; 0 none).
        public const int k_warCampCount = 4;

        // The war point (a jammer): its model with the state animator, one occupation effect and
        // one material per camp.
        static void FillWarPoint(GameObject root)
        {
            AllianceCSWarPoint point = root.AddComponent<AllianceCSWarPoint>();
            GameObject mesh = PrefabContents.AddChild(root, "Mesh");
            point.mesh = mesh;
            point.baseTrans = root.transform;
            mesh.AddComponent<Animator>();
            AllianceCSWarPointAnim anim = mesh.AddComponent<AllianceCSWarPointAnim>();
            anim.meshRe = mesh.AddComponent<MeshRenderer>();
            anim.needModifyMaterial = true;
            anim.particlePrefabs = new System.Collections.Generic.List<GameObject>();
            anim.materials = new System.Collections.Generic.List<Material>();
            for (int camp = 0; camp < k_warCampCount; camp++)
            {
                // A template of its own, not a child of the point.
                GameObject fx = PrefabContents.AddChild(root, "OccupyFX_" + camp);
                fx.transform.SetParent(null, false);
                fx.AddComponent<ParticleSystem>();
                anim.particlePrefabs.Add(fx);
                anim.materials.Add(new Material((Shader)null) { name = "Jammer_" + camp });
            }
        }

        // The name and state bar over an alliance building: name, state line, alliance icon.
        static void FillBuildInfo(GameObject root)
        {
            AllianceBuildInfo bar = root.AddComponent<AllianceBuildInfo>();
            root.AddComponent<LodAllianceBuildInfo>();
            bar.nameBg = PrefabContents.AddChild(root, "NameBg").transform;
            bar.playerTxt = AddText(root, "PlayerTxt");
            bar.StateTxtBg = PrefabContents.AddChild(root, "StateTxtBg").transform;
            bar.StateTxt = AddText(root, "StateTxt");
            bar.unionIconBase = MiniMapPrefabs.Emblem(bar.playerTxt).gameObject;
        }

        static GameObject AddText(GameObject parent, string name)
        {
            GameObject obj = PrefabContents.AddChild(parent, name);
            obj.AddComponent<TextMesh>();
            obj.AddComponent<MeshRenderer>();
            obj.AddComponent<TxtBtn>().m_txt = obj;
            return obj;
        }

        // The protection dome over a point.
        static void FillShield(GameObject root)
        {
            root.AddComponent<MTowerShieldControl>().particle = root.AddComponent<ParticleSystem>();
        }

        // The chapter's fleet: two ship mounts, moved apart when two main ships sail.
        static void FillChapterShips(GameObject root)
        {
            BattleChapterShips ships = root.AddComponent<BattleChapterShips>();
            ships.shipPos1 = PrefabContents.AddChild(root, "ShipPos1").transform;
            ships.shipPos2 = PrefabContents.AddChild(root, "ShipPos2").transform;
            ships.deltaPos = new Vector3(0.8f, 0, 0);
            ships.speed = 2f;
        }

        // A chapter point (island, merchant ship, event): its model and its pool hook.
        static void FillChapterPoint(GameObject root)
        {
            ChapterPoint<ChapterPointBase>(root);
        }

        static T ChapterPoint<T>(GameObject root) where T : ChapterPointBase
        {
            T point = root.AddComponent<T>();
            point.m_pool = root.AddComponent<PoolObject>();
            GameObject mesh = PrefabContents.AddChild(root, "Mesh");
            point.m_mesh = mesh.transform;
            point.m_meshRender = mesh.AddComponent<MeshRenderer>();
            mesh.AddComponent<BoxCollider>();
            // The battle fought at this point (BattleDispatcherUtils' chapter calls).
            root.AddComponent<FVChapterBattleField>();
            return point;
        }

        // A monster or boss point: its model's animator (idle, attack, die) and no wreckage.
        static void FillChapterMonster(GameObject root)
        {
            ChapterMonsterPoint point = ChapterPoint<ChapterMonsterPoint>(root);
            point.m_battleField = root.GetComponent<FVChapterBattleField>();
            point.m_monsterBase = point.m_mesh.gameObject.AddComponent<ChapterMonsterBase>();
            point.m_monsterBase.m_point = point;
            point.m_monsterBase.m_anim = point.m_mesh.gameObject.AddComponent<Animator>();
            point.m_monsterBase.m_deadObjsPrefab = new GameObject[0];
            point.m_monsterBase.m_deadPoint = new GameObject[0];
        }

        public const float k_boxOpeningLength = 1f;

        // A box point: the box model (two levels down, its open effect beside the model) with its
        // animation and the effect it shows while opening.
        static void FillChapterBox(GameObject root)
        {
            ChapterBoxPoint point = ChapterPoint<ChapterBoxPoint>(root);
            GameObject box = PrefabContents.AddChild(point.m_mesh.gameObject, "Box");
            Animation anim = box.AddComponent<Animation>();
            anim.AddClip(new AnimationClip { name = "idle", length = 1f, wrapMode = WrapMode.Loop }, "idle");
            // Opening ends in the box's OpenEnd, which shows it opened and tells Lua.
            AnimationClip opening = new AnimationClip { name = "opening", length = k_boxOpeningLength, wrapMode = WrapMode.Once };
            opening.AddEvent(new UnityEngine.AnimationEvent { time = k_boxOpeningLength, functionName = "OpenEnd" });
            anim.AddClip(opening, "opening");
            anim.AddClip(new AnimationClip { name = "opened", length = 1f, wrapMode = WrapMode.Loop }, "opened");
            point.box = box.AddComponent<BoxAnimation>();
            // A template of its own, not a child of the point.
            point.box.openEffectPrefab = PrefabContents.AddChild(root, "OpenFX");
            point.box.openEffectPrefab.transform.SetParent(null, false);
            point.box.openEffectPrefab.AddComponent<ParticleSystem>();
        }

        // The first-time stage: the black overlay it fades in and out between tutorial steps.
        static void FillFTEStage(GameObject root)
        {
            FTEStage stage = root.AddComponent<FTEStage>();
            GameObject bg = PrefabContents.AddChild(root, "BlackBG");
            stage.blackBG = bg.AddComponent<MeshRenderer>();
            stage.blackBG.sharedMaterial = new Material((Shader)null) { name = "FTEBlack", color = new Color(0, 0, 0, 0) };
            stage.perOff = 0.1f;
            bg.SetActive(false);
        }

        // The octopus battle: the weapon stand, the octopus (its animator and the point its
        // shells aim at), the skybox it shows.
        static void FillOctBattleScene(GameObject root)
        {
            OctBattleScene scene = root.AddComponent<OctBattleScene>();
            scene.skybox = new Material((Shader)null) { name = "OctSkybox" };
            scene.weaponRoot = PrefabContents.AddChild(root, "WeaponRoot").transform;
            GameObject octopus = PrefabContents.AddChild(root, "Octopus");
            octopus.transform.localPosition = new Vector3(0, 0, 40f);
            octopus.AddComponent<Animator>();
            OctMonster monster = octopus.AddComponent<OctMonster>();
            GameObject hitPoint = PrefabContents.AddChild(octopus, "HitPoint");
            hitPoint.transform.localPosition = new Vector3(0, 3f, 0);
            monster.hitPoints = new GameObject[] { hitPoint };
            scene.monster = monster;
            // The scene's camera, which jolts sideways and up as a volley goes off.
            GameObject camera = PrefabContents.AddChild(root, "Camera");
            camera.AddComponent<Camera>();
            scene.cameraShake = camera.AddComponent<OctCameraShake>();
            scene.cameraShake.XMoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1f), new Keyframe(1, 0));
            scene.cameraShake.YMoveCurve = scene.cameraShake.XMoveCurve;
            scene.cameraShake.strength = new Vector3(0.3f, 0.3f, 0);
        }

        // A cannon with two muzzles firing "OctShell".
        static void FillOctCannon(GameObject root)
        {
            OctCannon cannon = root.AddComponent<OctCannon>();
            cannon.randomOffset = 0.5f;
            cannon.muzzles = new OctMuzzle[2];
            for (int i = 0; i < cannon.muzzles.Length; i++)
            {
                GameObject barrel = PrefabContents.AddChild(root, "Muzzle_" + i);
                barrel.transform.localPosition = new Vector3(i * 2f - 1f, 1f, 0);
                OctMuzzle muzzle = barrel.AddComponent<OctMuzzle>();
                muzzle.bulletName = "OctShell";
                cannon.muzzles[i] = muzzle;
            }
        }

        // A laser cannon: one muzzle whose beam "OctLaser" stretches to the target.
        static void FillOctLaserCannon(GameObject root)
        {
            OctCannon cannon = root.AddComponent<OctCannon>();
            OctMuzzle muzzle = PrefabContents.AddChild(root, "Muzzle").AddComponent<OctMuzzle>();
            muzzle.transform.localPosition = new Vector3(0, 1f, 0);
            muzzle.bulletName = "OctLaser";
            cannon.muzzles = new OctMuzzle[] { muzzle };
        }

        // A beam: its effect "OctLaserFly" (blank art) stretches from the muzzle to the target.
        static void FillOctLaser(GameObject root)
        {
            OctHitLaser laser = root.AddComponent<OctHitLaser>();
            laser.flyEffect = new AssetRef { assetPath = "Assets/BundleRes/WorldMap/OctBattle/OctLaserFly.prefab" };
        }

        // A shell flying its effect "OctShellFly" (blank art) to the target.
        static void FillOctShell(GameObject root)
        {
            OctHitShell shell = root.AddComponent<OctHitShell>();
            shell.flyEffect = new AssetRef { assetPath = "Assets/BundleRes/WorldMap/OctBattle/OctShellFly.prefab" };
        }

        static void FillArea(GameObject root)
        {
            MSChapterArea area = root.AddComponent<MSChapterArea>();
            area.areas = new MSChapterItem[k_areaCount];
            for (int i = 0; i < k_areaCount; i++)
            {
                GameObject island = PrefabContents.AddChild(root, "Area_" + (i + 1));
                island.transform.localPosition = new Vector3(i * 6f, 0, 0);
                island.AddComponent<BoxCollider>();
                MSChapterItem item = island.AddComponent<MSChapterItem>();
                item.type = "Area";
                item.id = i + 1;
                area.areas[i] = item;
            }
            area.selectEFX = PrefabContents.AddChild(root, "selectEFX");
            area.tempLeftEFX = PrefabContents.AddChild(root, "tempLeftEFX");
        }

        // A scroll: its items (a name, one flag per item type with locked/can-unlock/other
        // materials), the locks over the closed columns and the fog cover.
        static void FillScroll(GameObject root)
        {
            MSChapterScroll scroll = root.AddComponent<MSChapterScroll>();
            scroll.w = 2f;
            scroll.h = 2f;
            scroll.itemRoot = PrefabContents.AddChild(root, "Items").transform;
            for (int i = 0; i < k_scrollItemCount; i++)
            {
                GameObject obj = PrefabContents.AddChild(scroll.itemRoot.gameObject, "Item_" + (i + 1));
                obj.transform.localPosition = new Vector3((i - 1) * scroll.w, 0, 0);
                obj.AddComponent<BoxCollider>();
                MSChapterItemScroll item = obj.AddComponent<MSChapterItemScroll>();
                item.type = "Scroll";
                item.txt = PrefabContents.AddChild(obj, "Name").AddComponent<TextMesh>();
                item.flags = new Transform[3];
                item.flagMats = new Material[item.flags.Length * 3];
                for (int f = 0; f < item.flags.Length; f++)
                {
                    GameObject flag = PrefabContents.AddChild(obj, "Flag_" + f);
                    flag.AddComponent<MeshRenderer>();
                    item.flags[f] = flag.transform;
                    item.flagMats[f * 3] = new Material((Shader)null) { name = "flag" + f + "_locked" };
                    item.flagMats[f * 3 + 1] = new Material((Shader)null) { name = "flag" + f + "_canUnlock" };
                    item.flagMats[f * 3 + 2] = new Material((Shader)null) { name = "flag" + f + "_open" };
                }
            }
            scroll.locks = new GameObject[k_scrollItemCount];
            for (int i = 0; i < scroll.locks.Length; i++)
            {
                scroll.locks[i] = PrefabContents.AddChild(root, "Lock_" + (i + 1));
            }
            scroll.m_layerCover = FillCover(PrefabContents.AddChild(root, "Cover"));
        }

        // A fog cover: its renderer, whose material takes the mask texture of raduis x raduis
        // pixels (one a map cell).
        static MapCover FillCover(GameObject cover)
        {
            MapCover mapCover = cover.AddComponent<MapCover>();
            mapCover.raduis = 32;
            mapCover.render = cover.AddComponent<MeshRenderer>();
            mapCover.render.sharedMaterial = new Material((Shader)null) { name = "ChapterCover" };
            return mapCover;
        }

        // The event points by prefab name, each set to its type (a repair point's type gives its UV frames).
        static readonly System.Collections.Generic.Dictionary<string, ChapterEvent> k_eventPoints = new System.Collections.Generic.Dictionary<string, ChapterEvent>
        {
            { "ChapterAtkShip", ChapterEvent.AtkShipTrade }, { "ChapterMysteriousStatue", ChapterEvent.Mysterious }, { "ChapterGoddessStatue", ChapterEvent.Goddess },
            { "ChapterRepair", ChapterEvent.Repair }, { "ChapterIntensify", ChapterEvent.Intensify }, { "ChapterPortal", ChapterEvent.Portal },
            { "ChapterPortal2", ChapterEvent.Portal }, { "ChapterBlock", ChapterEvent.Block },
        };

        // An event point: its model plays its UV frames when spawned (UVAnimStruct is not
        // serialized, so m_struct is the repair point's frames or none).
        static void FillChapterEventPoint(GameObject root)
        {
            ChapterEventPoint point = ChapterPoint<ChapterEventPoint>(root);
            point.m_pointType = k_eventPoints[root.name];
            point.m_meshRender.sharedMaterial = new Material((Shader)null) { name = root.name };
            point.m_uvAnim = point.m_mesh.gameObject.AddComponent<MapBattleBoatUVAnim>();
        }

        // The chapter map's stage item (Lua names it in the chapter data).
        public const string k_chapterItem = "BattleChapterItem";

        // The chapter stage: the camera holder gliding along the map, the map with the roots its
        // scenery, fleet and items go under and its water, and the selection mark.
        static void FillBattleChapterStage(GameObject root)
        {
            BattleChapterStage stage = root.AddComponent<BattleChapterStage>();
            GameObject cam = PrefabContents.AddChild(root, "Camera");
            cam.transform.localPosition = new Vector3(0, 10f, -10f);
            cam.transform.localEulerAngles = new Vector3(45f, 0, 0);
            stage.cameraCtrl = root.AddComponent<BattleChapterCameraCtrl>();
            stage.cameraCtrl.camera = cam.AddComponent<Camera>();
            stage.cameraCtrl.trans = cam.transform;
            stage.map = PrefabContents.AddChild(root, "Map").AddComponent<BattleChapterMap>();
            stage.map.items = new BattleChapterItem[0];
            stage.map.reefRoot = PrefabContents.AddChild(stage.map.gameObject, "Reefs").transform;
            stage.map.itemRoot = PrefabContents.AddChild(stage.map.gameObject, "Items").transform;
            stage.map.cloudRoot = PrefabContents.AddChild(stage.map.gameObject, "Clouds").transform;
            stage.map.envRoot = PrefabContents.AddChild(stage.map.gameObject, "Env").transform;
            stage.map.dotRoot = PrefabContents.AddChild(stage.map.gameObject, "Dots").transform;
            stage.map.mainShipPos = PrefabContents.AddChild(stage.map.gameObject, "MainShipPos").transform;
            stage.map.water = PrefabContents.AddChild(stage.map.gameObject, "Water").AddComponent<MeshRenderer>();
            stage.map.water.sharedMaterial = new Material((Shader)null) { name = "ChapterWater" };
            stage.select = PrefabContents.AddChild(root, "Select").transform;
            stage.select.gameObject.SetActive(false);
        }

        // A stage item: its level (and shadow) text, its flag (open or locked material), where the
        // fleet stops, and three stars, each shown locked or earned.
        static void FillBattleChapterItem(GameObject root)
        {
            BattleChapterItem item = root.AddComponent<BattleChapterItem>();
            item.txtLevel = PrefabContents.AddChild(root, "Level").AddComponent<TextMesh>();
            item.txtLevelShadow = PrefabContents.AddChild(root, "LevelShadow").AddComponent<TextMesh>();
            GameObject flag = PrefabContents.AddChild(root, "Flag");
            flag.AddComponent<MeshRenderer>();
            item.flag = flag.transform;
            item.flagMats = new Material[] { new Material((Shader)null) { name = "ChapterFlag" }, new Material((Shader)null) { name = "ChapterFlagLocked" } };
            item.mainShipPos = PrefabContents.AddChild(root, "MainShipPos").transform;
            item.stars = new BattleChapterStar[3];
            for (int i = 0; i < item.stars.Length; i++)
            {
                GameObject star = PrefabContents.AddChild(root, "Star_" + i);
                item.stars[i] = star.AddComponent<BattleChapterStar>();
                item.stars[i].stars = new GameObject[] { PrefabContents.AddChild(star, "Locked"), PrefabContents.AddChild(star, "Earned") };
            }
        }

        // The chapter's minimap: its camera, the quad its grid spans (whose material takes the cells' mask) and
        // the events' icon material with the colours of active and done events.
        static void FillChapterMiniMap(GameObject root)
        {
            GameObject cam = PrefabContents.AddChild(root, "Camera");
            cam.transform.localPosition = new Vector3(0f, 0f, -10f);
            BattleChapterMiniMap map = root.AddComponent<BattleChapterMiniMap>();
            map.camera = cam.AddComponent<Camera>();
            map.camera.orthographic = true;
            map.rangeQuad = MiniMapPrefabs.QuadChild(root, "rangeQuad", "BattleChapterMiniMapRange");
            map.iconMaterial = new Material((Shader)null) { name = "BattleChapterMiniMapIcon" };
            map.iconColorActive = Color.white;
            map.iconColorInactive = Color.grey;
        }
    }
}
