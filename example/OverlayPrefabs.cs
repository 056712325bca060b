// What the overlay, moving-NPC, own-city and map point (tower, monster, alliance flag) prefabs carry (the project
// ships no art), as the host registers them with the engine stand-in's PrefabContents.
using UnityEngine;

namespace Example
{
    public static class OverlayPrefabs
    {
        // The moving NPC ship Lua names in NPCMgr.AddNPC.
        public const string k_npcShip = "NPCShip";

        // The headquarters (the other city buildings' prefabs are given in CityPrefabs).
        const int k_headquarters = 1015;

        public static void Register()
        {
            PrefabContents.Register(k_npcShip, FillNPCShip);
            PrefabContents.Register("UIMap", FillUIMap);
            PrefabContents.Register("BTower", FillBTower);
            PrefabContents.Register("Monster", root => root.AddComponent<ForDemoFakeBase>().mapFlagPoint = PointPrefabs.FlagPoint(root));
            PrefabContents.Register("AllianceFlag", FillAllianceFlag);
            PrefabContents.Register("ScoutPlane", FillScoutPlane);
            PrefabContents.Register("Island_1", FillMapIsland);
            PrefabContents.Register("City", FillCity);
            PrefabContents.Register("PlayerInfo", FillPlayerInfo);
            PrefabContents.Register("NewIsland1P_3", FillIsland);
            PrefabContents.Register("PetHabitat", FillPetHabitat);
            PrefabContents.Register("CityFlag", FillCityFlag);
            PrefabContents.Register("Basetile_L", FillBuildingBase);
            PrefabContents.Register("BuildingUnknow", root => FillBuilding(root, "BuildingUnknow"));
            PrefabContents.Register("Building" + k_headquarters + "_new", root => FillBuilding(root, "Building" + k_headquarters + "_res"));
        }

        /// <summary>
        /// The floating map UI over a point (SeaMapConfig.uiMap): the pop bubble (mission logo with its jump clip, emoji and avatar logos),
        /// the countdown bar (slider, time text, logos and backgrounds) and the land marker.
        /// </summary>
        static void FillUIMap(GameObject root)
        {
            UIMap ui = root.AddComponent<UIMap>();
            ui.Pop = PrefabContents.AddChild(root, "Pop");
            ui.PopAnimation = ui.Pop.AddComponent<Animation>();
            ui.PopMissionLogo = MiniMapPrefabs.RectChild(ui.Pop, "MissionLogo").gameObject.AddComponent<UnityEngine.UI.Image>();
            AnimationClip jump = new AnimationClip { name = "TaskBox_Animation", length = 1f, wrapMode = WrapMode.Loop };
            ui.PopMissionLogo.gameObject.AddComponent<Animation>().AddClip(jump, jump.name);
            ui.PopBg = UIImage(ui.Pop, "Bg");
            ui.PopEmojiBoom = UIImage(ui.Pop, "EmojiBoom");
            ui.PopEmojiLogo = UIImage(ui.Pop, "EmojiLogo");
            ui.PopAvatarLogo = UIImage(ui.Pop, "AvatarLogo");
            ui.ProgressBar = PrefabContents.AddChild(root, "ProgressBar");
            ui.PBSlider = PrefabContents.AddChild(ui.ProgressBar, "Slider").AddComponent<UnityEngine.UI.Slider>();
            ui.PBText = PrefabContents.AddChild(ui.ProgressBar, "Time").AddComponent<UnityEngine.UI.Text>();
            ui.PBLogo = UIImage(ui.ProgressBar, "Logo");
            ui.PBBg = UIImage(ui.ProgressBar, "Bg");
            ui.BarBg = UIImage(ui.ProgressBar, "BarBg");
            ui.PBHeroIcon = UIImage(ui.PBBg.gameObject, "TypeHeroLogo");
            UIImage(ui.PBBg.gameObject, "TypePetLogo");
            UIImage(ui.PBBg.gameObject, "TypeMainShipLogo");
            ui.PBTitleIcon = UIImage(ui.ProgressBar, "TitleIcon");
            ui.PBDebuff = PrefabContents.AddChild(ui.ProgressBar, "Debuff");
            ui.Pop.AddComponent<CameraFacingBillboard>();
            ui.ProgressBar.AddComponent<CameraFacingBillboard>();
            ui.LandPop = PrefabContents.AddChild(root, "LandPop");
            ui.LandPopBg = UIImage(ui.LandPop, "Bg");
            ui.LandPopIcon = UIImage(ui.LandPop, "Icon");
            ui.LandPopNum = PrefabContents.AddChild(ui.LandPop, "Num").AddComponent<UnityEngine.UI.Text>();
            root.AddComponent<LodUIMap>();
        }

        /// <summary>
        /// A bombard tower point: its mesh and the point its war icon stands at.
        /// </summary>
        static void FillBTower(GameObject root)
        {
            ForDemoFakeBTower tower = root.AddComponent<ForDemoFakeBTower>();
            tower.mesh = Art(root, "Mesh");
            tower.mapFlagPoint = PointPrefabs.FlagPoint(root);
            PrefabContents.AddChild(root, "Base");
            root.AddComponent<PoolObject>();
            root.AddComponent<LodBTower>();
        }

        internal static UnityEngine.UI.Image UIImage(GameObject parent, string name)
        {
            return PrefabContents.AddChild(parent, name).AddComponent<UnityEngine.UI.Image>();
        }

        /// <summary>
        /// A player's city on the world map: the headquarters point with its LOD, its base (the building layout and
        /// the city's battle field), the node the buildings hang under and the point its war icon stands at.
        /// </summary>
        static void FillCity(GameObject root)
        {
            GameObject mesh = PrefabContents.AddChild(root, "Mesh");
            // The anchor the city's level number (MapElementLv2) is put under.
            PrefabContents.AddChild(mesh, "Resource_Lv_Point");
            GameObject buildings = PrefabContents.AddChild(root, "CityBuildings");
            buildings.AddComponent<TileObjectControl>();
            GameObject baseObj = PrefabContents.AddChild(root, "Base");
            baseObj.AddComponent<Base>();
            baseObj.AddComponent<FVMapBattleField>();
            ForDemoFakeHeadQuaters hq = root.AddComponent<ForDemoFakeHeadQuaters>();
            hq.mesh = mesh;
            MapCityBuilding layout = baseObj.AddComponent<MapCityBuilding>();
            layout.m_headquater = hq;
            layout.m_cityBuildings = buildings;
            hq.m_mapCityBuild = layout;
            hq.npcAttackCityControl = PurposePrefabs.AddNpcAttack(root);
            hq.mapFlagPoint = PointPrefabs.FlagPoint(root);
            root.AddComponent<LodCity>();
        }

        /// <summary>
        /// The name plate over a city: its head icon, name text (with the union icon) and rank row.
        /// </summary>
        static void FillPlayerInfo(GameObject root)
        {
            GameObject txt = PrefabContents.AddChild(root, "Txt");
            txt.AddComponent<TextMesh>();
            txt.AddComponent<MeshRenderer>();
            TxtBtn btn = txt.AddComponent<TxtBtn>();
            btn.m_txt = txt;
            GameObject icon = PrefabContents.AddChild(txt, "icon");
            icon.AddComponent<UnionIcon>();
            Art(PrefabContents.AddChild(icon, "contain"), "bg");
            GameObject level = PrefabContents.AddChild(root, "Level");
            Art(level, "bg");
            PlayerInfo info = root.AddComponent<PlayerInfo>();
            info.playerTxt = txt;
            info.Txt = txt.transform;
            info.unionIconBase = icon;
            info.level = level;
            info.objLev = level;
            info.levText = level.AddComponent<TextMesh>();
            info.nameBg = PrefabContents.AddChild(root, "NameBg").transform;
            info.militaryRoot = PrefabContents.AddChild(root, "Military");
            info.allMilitaryIcon = new GameObject[0];
            info.allMilitaryStr = new string[0];
            info.DiplomacyRoot = PrefabContents.AddChild(root, "Diplomacy");
        }

        /// <summary>
        /// A moving NPC: the point (NPCPoint) with its ship mesh (its effect first) and the rigid body NPCMoving moves.
        /// </summary>
        static void FillNPCShip(GameObject root)
        {
            GameObject mesh = PrefabContents.AddChild(root, "Mesh");
            mesh.AddComponent<MeshFilter>();
            mesh.AddComponent<MeshRenderer>();
            mesh.AddComponent<BoxCollider>();
            PurposePrefabs.FillNPCEffect(mesh);
            root.AddComponent<Rigidbody>();
            NPCPoint point = root.AddComponent<NPCPoint>();
            point.mesh = mesh;
            root.AddComponent<PoolObject>();
            root.AddComponent<LodNPC>();
        }

        /// <summary>
        /// A city's island: its parking with the sliding door, the portal (with its shadow and its tip), the cross-server battle
        /// entry and the four tower foundations (a battle holds a tower on each).
        /// </summary>
        internal static void FillIsland(GameObject root)
        {
            Island_1P island = root.AddComponent<Island_1P>();
            island.park = PrefabContents.AddChild(root, "island_parking");
            island.parkDoor = PrefabContents.AddChild(island.park, "door");
            island.portal = PrefabContents.AddChild(root, "Portal");
            island.portalShadow = PrefabContents.AddChild(root, "PortalShadow");
            PortalControl portal = island.portal.AddComponent<PortalControl>();
            island.portal.AddComponent<TipPos>();
            portal.m_shadow = island.portalShadow.transform;
            island.csBattleEntry = PrefabContents.AddChild(root, "CSBattleEntry");
            island.csBattleEntry.AddComponent<CSBattleEntry>();
            island.foundations = new GameObject[4];
            for (int i = 0; i < island.foundations.Length; i++)
            {
                island.foundations[i] = PrefabContents.AddChild(root, "Foundation" + (i + 1));
                island.foundations[i].AddComponent<FoundationControl>();
            }
            island.CSWarFXList = new GameObject[0];
        }

        /// <summary>
        /// The pets' habitat beside a city: its unlocked model (hall, mailbox, egg nest) and its locked one.
        /// </summary>
        static void FillPetHabitat(GameObject root)
        {
            PetHabitat habitat = root.AddComponent<PetHabitat>();
            habitat.petHabitatUnLock = PrefabContents.AddChild(root, "Unlocked");
            foreach (string part in new[] { "PetHall", "PetMailbox", "egg_nest" })
            {
                Art(habitat.petHabitatUnLock, part);
            }
            habitat.petHabitatLocked = Art(root, "Locked");
        }

        /// <summary>
        /// A city's national flag: the flag (with its collider) and its base, switched by its LOD.
        /// </summary>
        static void FillCityFlag(GameObject root)
        {
            GameObject flag = Art(root, "Flag");
            LodCityFlag lod = root.AddComponent<LodCityFlag>();
            lod.boxCollider = flag.AddComponent<BoxCollider>();
            lod.baseObj = Art(root, "Base");
            root.AddComponent<CityFlag>();
        }

        /// <summary>
        /// A city building: its tile component and the node its art (resName) hangs under.
        /// </summary>
        static void FillBuilding(GameObject root, string resName)
        {
            GameObject parent = PrefabContents.AddChild(root, "BuildingParent");
            Art(parent, resName);
            CityTileComponent tile = root.AddComponent<CityTileComponent>();
            root.AddComponent<PoolObject>();
            root.AddComponent<LodHeadQuarter>();
            if (resName == "Building" + k_headquarters + "_res")
            {
                // The headquarters shows one of its level stages (a UV-animated model each) and has a festival model.
                tile.m_buildingResList = new System.Collections.Generic.List<GameObject>();
                for (int stage = 0; stage <= UVAnimConfig.Building_Headquarters.UVend; stage++)
                {
                    GameObject model = Art(parent, "Stage" + stage);
                    model.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
                    model.AddComponent<MapBattleBoatUVAnim>();
                    tile.m_buildingResList.Add(model);
                }
                tile.m_buildingRes_SkinNoZoom = Art(parent, "SkinNoZoom");
                // The skins shown on the stage model (Easter 1, WorldBoss 2) add their material at skin - 1.
                tile.m_FestivalMats = new Material[]
                {
                    new Material(Shader.Find("Unlit/Texture")) { name = "Building1015_Easter" },
                    new Material(Shader.Find("Unlit/Texture")) { name = "Building1015_WorldBoss" }
                };
            }
        }

        /// <summary>
        /// The ground plate under a 5 x 5 building (the headquarters).
        /// </summary>
        static void FillBuildingBase(GameObject root)
        {
            root.AddComponent<MeshFilter>();
            root.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        }

        // A piece of art: a child with a mesh and its renderer.
        internal static GameObject Art(GameObject parent, string name)
        {
            GameObject child = PrefabContents.AddChild(parent, name);
            child.AddComponent<MeshFilter>();
            child.AddComponent<MeshRenderer>();
            return child;
        }

        /// <summary>
        /// An alliance flag: its mesh, whose AllianceFlagPos holds the flag's point and emblem, the root its map flag
        /// hangs under, its war icon's point, and its LOD part (shown on the map, the flag on its point).
        /// </summary>
        static void FillAllianceFlag(GameObject root)
        {
            root.AddComponent<PoolObject>();
            AllianceFlagPoint point = root.AddComponent<AllianceFlagPoint>();
            point.mesh = Art(root, "Mesh");
            AllianceFlagPos flag = point.mesh.AddComponent<AllianceFlagPos>();
            flag.flagPoint = PrefabContents.AddChild(point.mesh, "FlagPoint");
            flag.icon = MiniMapPrefabs.Emblem(flag.flagPoint);
            PrefabContents.AddChild(root, "MapFlagRoot");
            point.mapFlagPoint = PointPrefabs.FlagPoint(root);
            root.AddComponent<LodAllianceFlagPoint>();
        }

        /// <summary>A scout's march: its plane and its LOD part (shown on the map, scaled with the camera).</summary>
        static void FillScoutPlane(GameObject root)
        {
            root.AddComponent<PoolObject>();
            Art(root, "Plane");
            root.AddComponent<LodScoutTroop>();
        }

        /// <summary>
        /// A map island (the map data's island prefab): its port slots and its pets' habitat slots (each gets the
        /// locked habitat while shown), which its LOD part shows above the city-port height.
        /// </summary>
        static void FillMapIsland(GameObject root)
        {
            Art(root, "Mesh");
            PrefabContents.AddChild(root, "SlotsPort");
            GameObject habitat = PrefabContents.AddChild(root, "SlotsPetHabitat");
            PrefabContents.AddChild(habitat, "Slot1");
            PrefabContents.AddChild(habitat, "Slot2");
            root.AddComponent<LodIsland>();
        }
    }
}
