// What the minimap part's prefabs and assets carry (the project ships no art), as the host registers them with the
// engine stand-in's PrefabContents:
// - the server-selection map with its camera, its block meshes, each block style's server areas and the servers'
//   labels;
// - the ocean minimap's point icons (base, logo, level text), the city's info bar, the player's head over the own
//   city, the gather flag, an own alliance building's state badge and the swirl's icon (its swirl is the map's
//   Swirl prefab, example/WorldPointPrefabs.cs);
// - the area/tower minimap's areas, borders, city and tower icons, the alliance pop on a tower, a fortress's
//   warning, the select-area phase's names and lock/chest icons and the picked area's blink clip; the own troops'
//   markers and the fortress warnings of the map and the high minimap;
// - an alliance's map mark (its pop, its mask with the light, its real-minimap mark), a member's city on the real
//   minimap and an alliance territory's border (strip mesh, materials, line widths).
// Also the world map scene's parts the minimap reads: SeaMapConfig, the minimap's colour settings, the minimap
// holder (NewMiniMapInit, with its arrow button) and the map/minimap switch (LodMiniMap).
using UnityEngine;

namespace Example
{
    public static class MiniMapPrefabs
    {
        // Servers in a block and their distance from the block's middle (uv).
        public const int k_areasPerBlock = ServerMapUtils.ServerCountPerBlock;
        public const float k_areaRadius = 0.3f;

        public static void Register()
        {
            PrefabContents.Register("ServerMap", FillServerMap);
            for (int style = 1; style <= ServerMapDataMgr.BLOCK_STYLE_COUNT; style++)
            {
                PrefabContents.Register("ServerBlock0" + style, FillServerBlock);
                PrefabContents.RegisterAsset("ServerMapData" + style, MakeServerMapData);
            }
            PrefabContents.Register("ServerView", FillServerView);
            PrefabContents.Register("MiniMapIconRes", root => FillMapPointIcon<MiniMapIconRes>(root));
            PrefabContents.Register("MiniMapIconMonster", root => FillMapPointIcon<MiniMapIconMonster>(root));
            PrefabContents.Register("MiniMapIconCity", FillCityIcon);
            PrefabContents.Register("MiniMapInfoBar", FillInfoBar);
            PrefabContents.Register("MiniMapGatherIcon", FillGatherIcon);
            PrefabContents.Register("MapAllianceTerritory", root => FillTerritory<LodMapAllianceTerritory>(root));
            PrefabContents.Register("MiniMapAllianceTerritory", root => FillTerritory<LodMiniMapAllianceTerritory>(root));
            PrefabContents.Register("MiniMapAllianceTerritoryNoBuildDone", root => FillTerritory<LodMiniMapAllianceTerritory>(root));
            PrefabContents.Register("MiniMapDist", FillArea);
            PrefabContents.Register("MiniMapArea", FillAreaMesh);
            PrefabContents.Register("MiniMapArea2", FillBorder);
            PrefabContents.Register("MiniMapCity", FillMiniMapCity);
            PrefabContents.Register("MiniMapTower", FillTower);
            PrefabContents.Register("MiniMapCTowerIcon", FillTower);
            PrefabContents.Register("MiniMapIconTower", root => FillMapPointIcon<MiniMapIconTower>(root));
            PrefabContents.Register("UIMapAllianceInfoPop", FillAllianceInfoPop);
            PrefabContents.Register("UIMapMark", FillAllyMarkPop);
            PrefabContents.Register("MapAllyMark", FillAllyMask);
            PrefabContents.Register(k_allyMaskAttack, FillAllyMaskEffect);
            PrefabContents.Register("MiniRealMapAllyMark", root => FillPointIcon<MiniRealMapAllyMark>(root));
            PrefabContents.Register("MiniRealMapRect", FillCameraRect);
            PrefabContents.Register("PlayerHead", FillPlayerHead);
            PrefabContents.Register("MiniMapTxt", root => FillAreaName(root, new Vector3(0f, 1f, 0f)));
            PrefabContents.Register("MiniMapTxtCenter", root => FillAreaName(root, new Vector3(0f, 2f, 0f)));
            PrefabContents.Register("Lock", root => QuadChild(root, "icon", "MiniMapLock"));
            PrefabContents.Register("Chest", root => QuadChild(root, "icon", "MiniMapChest"));
            PrefabContents.Register("MiniMapIconAFlag", root => FillMapPointIcon<MiniMapIconAFlag>(root));
            PrefabContents.Register("MiniMapIconADepot", root => FillMapPointIcon<MiniMapIconADepot>(root));
            PrefabContents.Register("MiniMapIconATurret", root => FillMapPointIcon<MiniMapIconATurret>(root));
            PrefabContents.Register("MiniMapIconADock", root => FillMapPointIcon<MiniMapIconADock>(root));
            PrefabContents.Register("MiniMapABuildStateIcon", FillABuildStateIcon);
            PrefabContents.Register("MiniMapIconSwirl", FillSwirlIcon);
            PrefabContents.Register("MiniMapAFortressIcon", FillAFortressIcon);
            PrefabContents.Register("MiniRealMapCityIcon", FillRealMapCityIcon);
            PrefabContents.RegisterAsset("areaAnim", () => new AnimationClip { length = 1f, wrapMode = WrapMode.Loop });
            // The own troops' markers, the fortress warnings of the map and the high minimap.
            PrefabContents.Register("UIMapIconTroopInfo", FillTroopInfo);
            PrefabContents.Register("mapFortress", FillFortressWarning<LodMapFortress>);
            PrefabContents.Register("MiniMapFortress", FillFortressWarning<LodMiniMapFortress>);
            RegisterPointIcons();
            RegisterTopIcons();
        }

        // The mask an alliance's attack mark carries (the mask prefab Lua names).
        public const string k_allyMaskAttack = "MapAllyMaskAttack";

        /// <summary>
        /// The world map scene's minimap (NewMiniMapInit's holder): the parents of the islands, the areas and the tower
        /// icons, the clouds and sea backgrounds, and its UI (camera, layer switcher, arrow canvas).
        /// </summary>
        public static GameObject BuildMiniMap()
        {
            GameObject holder = new GameObject("MiniMap");
            holder.SetActive(false);
            new GameObject("Islands").transform.SetParent(holder.transform, false);
            new GameObject("Area").transform.SetParent(holder.transform, false);
            new GameObject("TowerIcons").transform.SetParent(holder.transform, false);
            Clouds(holder, "MiniMapCloud");
            Clouds(holder, "MiniMapCameraBg");
            GameObject bgStage = new GameObject("MiniMapBGStage");
            bgStage.transform.SetParent(holder.transform, false);
            MiniMapSeaBG seaBG = bgStage.AddComponent<MiniMapSeaBG>();
            seaBG.MapBG = SceneQuad(bgStage, "MapBG");
            seaBG.BGMap = SceneQuad(bgStage, "BGMap");
            seaBG.BGMap2 = SceneQuad(bgStage, "BGMap2");

            GameObject ui = new GameObject("MiniMapUI");
            ui.transform.SetParent(holder.transform, false);
            GameObject cam = new GameObject("MiniMapCamera");
            cam.transform.SetParent(ui.transform, false);
            cam.transform.localPosition = new Vector3(0f, 500f, 0f);
            cam.AddComponent<Camera>().orthographic = true;
            GameObject gui = new GameObject("MiniMapGUI");
            gui.transform.SetParent(ui.transform, false);
            GameObject switcher = new GameObject("Switcher");
            switcher.transform.SetParent(gui.transform, false);
            switcher.AddComponent<MiniMapSwitchLayer>().toggles = new UnityEngine.UI.Toggle[0];
            GameObject arrow = new GameObject("CanvasArrow");
            arrow.transform.SetParent(gui.transform, false);
            arrow.AddComponent<RectTransform>();
            GameObject arrowBase = new GameObject("Base");
            arrowBase.transform.SetParent(arrow.transform, false);
            arrowBase.AddComponent<RectTransform>();
            // The arrow whose click opens or closes the real minimap.
            GameObject arrowIcon = new GameObject("ArrowIcon");
            arrowIcon.transform.SetParent(arrowBase.transform, false);
            arrowIcon.AddComponent<MiniMapArrowButton>().button = arrowIcon.AddComponent<UnityEngine.UI.Button>();

            holder.AddComponent<NewMiniMapInit>();
            holder.SetActive(true);

            // The switch between the map and the minimap as the camera zooms.
            GameObject lod = new GameObject("MiniMapLod");
            LodMiniMap lodMiniMap = lod.AddComponent<LodMiniMap>();
            lodMiniMap.colorMap = new Color(0.1f, 0.3f, 0.5f);
            lodMiniMap.colorMiniMap = new Color(0.05f, 0.15f, 0.3f);
            return holder;
        }

        static MeshRenderer SceneQuad(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            child.AddComponent<MeshFilter>().sharedMesh = Quad(name);
            MeshRenderer r = child.AddComponent<MeshRenderer>();
            r.sharedMaterial = new Material(Shader.Find("Unlit/Transparent")) { name = name };
            return r;
        }

        static void Clouds(GameObject holder, string name)
        {
            GameObject clouds = new GameObject(name);
            clouds.transform.SetParent(holder.transform, false);
            clouds.transform.localScale = new Vector3(2000f, 1f, 2000f);
            MiniMapCloud cloud = clouds.AddComponent<MiniMapCloud>();
            cloud.Cloud = SceneQuad(clouds, "Cloud");
            cloud.MapBG = SceneQuad(clouds, "MapBG");
            cloud.ResMap = SceneQuad(clouds, "ResMap");
        }

        /// <summary>
        /// The world map scene's settings the minimap reads: SeaMapConfig (the map's meshes and UI) and the minimap's
        /// colour settings (owner colours of the point icons, area and hydra colours), one entry per owner index; and
        /// the relic guardians' materials the world map holds.
        /// </summary>
        public static GameObject BuildMapSettings()
        {
            GameObject settings = new GameObject("MapSettings");
            settings.SetActive(false);
            settings.AddComponent<SeaMapConfig>().m_sendTroopAnims = SendTroopPrefabs.SendTroopClips();
            MiniMapSetting colours = settings.AddComponent<MiniMapSetting>();
            colours.minimapIconOwnerColor = new Color[]
            {
                Color.white, Color.green, Color.blue, Color.red, Color.grey, new Color(0f, 1f, 1f), new Color(1f, 0.5f, 0f)
            };
            colours.minimapIconAllianceCSWarOwnerColor = new Color[] { Color.red, Color.blue, Color.green, Color.yellow };
            colours.area = colours.icon = colours.iconBG = colours.glow = colours.hydra = colours.hydraGlow = colours.selectServer =
                colours.selectServerGlow = new Color[] { Color.white, Color.green, Color.blue, Color.red, Color.yellow };
            colours.areaHighlight = colours.glowHighlight = colours.hydraHighlight = colours.hydraGowHighlight =
                colours.selectServerHighlight = colours.selectServerGlowHighlight = new float[] { 1f, 1.2f, 1.4f, 1.6f, 1.8f };
            colours.borderColor = Color.white;
            // The relic guardians' materials, one per place round the relic centre.
            WorldMapMgr.getInstance().relicNpcMaterials = new Material[]
            {
                new Material((Shader)null) { name = "RelicNPC_1" }, new Material((Shader)null) { name = "RelicNPC_2" },
                new Material((Shader)null) { name = "RelicNPC_3" }, new Material((Shader)null) { name = "RelicNPC_4" }
            };
            settings.SetActive(true);
            return settings;
        }

        /// <summary>
        /// The world map scene's ocean, entered once the data is loaded: CreateOceanTile with its tile (a 3 x 3 ring of
        /// 16-unit tiles round the camera).
        /// </summary>
        public static CreateOceanTile BuildOcean()
        {
            GameObject tile = new GameObject("OceanTile");
            tile.SetActive(false);
            GameObject ocean = new GameObject("Ocean");
            ocean.SetActive(false);
            CreateOceanTile oceanTile = ocean.AddComponent<CreateOceanTile>();
            oceanTile.oceanTileBig = tile.transform;
            oceanTile.width = 3;
            oceanTile.height = 3;
            ocean.SetActive(true);
            return oceanTile;
        }

        static void FillServerMap(GameObject root)
        {
            GameObject cam = PrefabContents.AddChild(root, "MapCamera");
            cam.AddComponent<Camera>().orthographicSize = 5f;
            ServerMap map = root.AddComponent<ServerMap>();
            map.mapCamera = cam.AddComponent<ServerMapCamera>();
            map.areaSelect = new Material(Shader.Find("Unlit/Transparent"));
        }

        static void FillServerBlock(GameObject root)
        {
            root.AddComponent<MeshFilter>();
            root.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
        }

        /// <summary>
        /// A server's label on its block area: the earth, new and develop icons, the name over its background, the
        /// avatar icon, and the union's emblem and name.
        /// </summary>
        static void FillServerView(GameObject root)
        {
            ServerView view = root.AddComponent<ServerView>();
            view.serverNameBG = QuadChild(root, "nameBG", "ServerNameBg").transform;
            view.iconEarth = QuadChild(root, "earth", "ServerEarth").transform;
            view.iconDevelope = QuadChild(root, "develope", "ServerDevelope").transform;
            view.iconNew = QuadChild(PrefabContents.AddChild(root, "new"), "icon", "ServerNew").transform;
            view.iconAvatar = QuadChild(root, "avatar", "ServerAvatar").transform;
            view.serverName = TextChild(root, "serverName").GetComponent<TextMesh>();
            GameObject union = PrefabContents.AddChild(root, "union");
            view.unionTrans = union.transform;
            view.unionIcon = Emblem(union);
            view.unionName = TextChild(union, "unionName").GetComponent<TextMesh>();
        }

        // A block style's areas: the middle (area 0) and one triangle per server round it, in the block's uv space
        // (0..1) and as mesh vertices about the block's centre.
        static Object MakeServerMapData()
        {
            ServerMapData data = ScriptableObject.CreateInstance<ServerMapData>();
            data.areas = new SMArea[k_areasPerBlock + 1];
            data.areas[0] = MakeArea(0, new Vector2(0.5f, 0.5f), 0.1f);
            for (int a = 1; a <= k_areasPerBlock; a++)
            {
                float angle = a * Mathf.PI * 2f / k_areasPerBlock;
                Vector2 c = new Vector2(0.5f + k_areaRadius * Mathf.Cos(angle), 0.5f + k_areaRadius * Mathf.Sin(angle));
                data.areas[a] = MakeArea(a, c, 0.1f);
            }
            return data;
        }

        static SMArea MakeArea(int areaID, Vector2 c, float size)
        {
            Vector2[] uvs = { c + new Vector2(-size, -size), c + new Vector2(size, -size), c + new Vector2(0f, size) };
            Vector3[] vertices = new Vector3[uvs.Length];
            for (int i = 0; i < uvs.Length; i++)
            {
                vertices[i] = new Vector3(uvs[i].x - 0.5f, uvs[i].y - 0.5f, 0f);
            }
            return new SMArea
            {
                id = SMArea.Combine(0, areaID),
                groupID = 0,
                areaID = areaID,
                center = new Vector3(c.x - 0.5f, c.y - 0.5f, 0f),
                uvs = uvs,
                vertices = vertices,
                triangles = new int[] { 0, 1, 2 },
            };
        }

        /// <summary>A unit quad lying on the map plane (x, z) with uvs 0..1, as the icons' logo meshes are.</summary>
        static Mesh Quad(string name)
        {
            Mesh mesh = new Mesh();
            mesh.name = name;
            mesh.vertices = new Vector3[] { new Vector3(-0.5f, 0f, -0.5f), new Vector3(0.5f, 0f, -0.5f), new Vector3(-0.5f, 0f, 0.5f), new Vector3(0.5f, 0f, 0.5f) };
            mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
            mesh.triangles = new int[] { 0, 2, 1, 2, 3, 1 };
            return mesh;
        }

        internal static GameObject QuadChild(GameObject parent, string name, string material)
        {
            GameObject child = PrefabContents.AddChild(parent, name);
            child.AddComponent<MeshFilter>().sharedMesh = Quad(name);
            child.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent")) { name = material };
            return child;
        }

        static GameObject TextChild(GameObject parent, string name)
        {
            GameObject child = PrefabContents.AddChild(parent, name);
            child.AddComponent<TextMesh>();
            child.AddComponent<MeshRenderer>();
            return child;
        }

        /// <summary>
        /// A point icon: its base (scaled with the LOD) holding the logo (a cell of the 3 x 3 icon sheet) and the level
        /// text.
        /// </summary>
        static T FillPointIcon<T>(GameObject root) where T : MiniMapBaseIcon
        {
            GameObject objBase = PrefabContents.AddChild(root, "base");
            GameObject logo = QuadChild(objBase, "logo", "MiniMapIcon");
            GameObject txt = TextChild(objBase, "level");
            T icon = root.AddComponent<T>();
            icon.objBase = objBase;
            icon.logo = logo;
            icon.txtObj = txt;
            icon.txtMesh = txt.GetComponent<TextMesh>();
            icon.m_needSetAlphaObjects = new Renderer[] { txt.GetComponent<Renderer>() };
            return icon;
        }

        static void FillCityIcon(GameObject root)
        {
            MiniMapIconCity city = FillMapPointIcon<MiniMapIconCity>(root);
            city.DangerIcon = QuadChild(city.objBase, "danger", "MiniMapDanger");
        }

        /// <summary>
        /// The name bar over a city: name and state texts, the union emblem, the level badge, the military and
        /// diplomacy icons.
        /// </summary>
        static void FillInfoBar(GameObject root)
        {
            MiniMapInfoBar bar = root.AddComponent<MiniMapInfoBar>();
            bar.nameBg = QuadChild(root, "nameBg", "MiniMapNameBg").transform;
            bar.playerTxt = PrefabContents.AddChild(root, "playerTxt");
            TxtBtn name = bar.playerTxt.AddComponent<TxtBtn>();
            name.m_txt = TextChild(bar.playerTxt, "txt");
            bar.Txt = name.m_txt.transform;
            bar.StateTxtBg = QuadChild(root, "stateBg", "MiniMapStateBg").transform;
            GameObject state = PrefabContents.AddChild(root, "stateTxt");
            state.AddComponent<TxtBtn>().m_txt = TextChild(state, "txt");
            bar.StateTxt = state.transform;

            bar.unionIconBase = PrefabContents.AddChild(root, "unionIcon");
            GameObject contain = PrefabContents.AddChild(bar.unionIconBase, "contain");
            UnionIcon union = bar.unionIconBase.AddComponent<UnionIcon>();
            union.bg = QuadChild(contain, "bg", "UnionIconBg");
            union.logo = QuadChild(contain, "logo", "UnionIconLogo");

            bar.levelObj = PrefabContents.AddChild(root, "level");
            QuadChild(bar.levelObj, "bg", "MiniMapLevelBg");
            bar.levText = TextChild(bar.levelObj, "txt").GetComponent<TextMesh>();

            bar.militaryRoot = PrefabContents.AddChild(root, "military");
            bar.allMilitaryIcon = new GameObject[] { QuadChild(bar.militaryRoot, "military1", "Military1"), QuadChild(bar.militaryRoot, "military2", "Military2") };
            bar.DiplomacyRoot = QuadChild(root, "diplomacy", "Diplomacy");
            bar.DiplomacyIconRender = bar.DiplomacyRoot.GetComponent<MeshRenderer>();
        }

        /// <summary>The flag over an occupied resource point: its material tells whose gatherers are there.</summary>
        static void FillGatherIcon(GameObject root)
        {
            root.AddComponent<MeshFilter>().sharedMesh = Quad("GatherIcon");
            MeshRenderer r = root.AddComponent<MeshRenderer>();
            MiniMapGatherIcon gather = root.AddComponent<MiniMapGatherIcon>();
            gather.resMaterial = r;
            gather.m_needSetAlphaObjects = new Renderer[] { r };
        }

        // The border strip's rings, from the outline outwards (negative: inside), and its texture rows.
        static readonly float[] k_territoryLineWidths = { -0.15f, -0.1f, -0.05f, 0f, 0.05f };
        static readonly float[] k_territoryLineUVs = { 0.98f, 0.78f, 0.01f };

        /// <summary>
        /// An alliance territory: the border mesh on its corner child, the materials (built, building) and the
        /// blink animation; L is the LOD part that shows it on the map or the minimap.
        /// </summary>
        static void FillTerritory<L>(GameObject root) where L : LodControlBase
        {
            root.AddComponent<PoolObject>();
            Animation blink = root.AddComponent<Animation>();
            blink.AddClip(new AnimationClip { name = "TerritoryBlink" }, "TerritoryBlink");
            GameObject corner = PrefabContents.AddChild(root, "corner");
            corner.AddComponent<MeshFilter>();
            corner.AddComponent<MeshRenderer>();
            MapAllianceTerritory territory = root.AddComponent<MapAllianceTerritory>();
            territory.m_corner = corner.transform;
            territory.m_changeMaterials = new Material[4];
            for (int i = 0; i < territory.m_changeMaterials.Length; i++)
            {
                territory.m_changeMaterials[i] = new Material(Shader.Find("Unlit/Transparent")) { name = "Territory" + i };
            }
            territory.k_lineWidthList = k_territoryLineWidths;
            territory.k_lineUVList = k_territoryLineUVs;
            territory.cornerLength = k_territoryLineWidths.Length;
            root.AddComponent<L>();
        }

        /// <summary>The alliance emblem of meshes: logo and background quads.</summary>
        internal static UnionIcon Emblem(GameObject parent)
        {
            GameObject emblem = PrefabContents.AddChild(parent, "emblem");
            GameObject contain = PrefabContents.AddChild(emblem, "contain");
            UnionIcon union = emblem.AddComponent<UnionIcon>();
            union.bg = QuadChild(contain, "bg", "UnionIconBg");
            union.logo = QuadChild(contain, "logo", "UnionIconLogo");
            return union;
        }

        /// <summary>A minimap area: its base with the name and the owner's emblem (the area mesh is added to it).</summary>
        static void FillArea(GameObject root)
        {
            GameObject objBase = PrefabContents.AddChild(root, "base");
            MiniMapDist area = root.AddComponent<MiniMapDist>();
            area.objBase = objBase;
            area.gameText = TextChild(objBase, "name").GetComponent<TextMesh>();
            area.objIcon = Emblem(objBase);
        }

        static void FillAreaMesh(GameObject root)
        {
            root.AddComponent<MeshFilter>();
            root.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent")) { name = "MiniMapArea" };
        }

        static void FillBorder(GameObject root)
        {
            FillAreaMesh(root);
            root.AddComponent<MiniMapShareArea>();
        }

        static void FillMiniMapCity(GameObject root)
        {
            MiniMapCity city = root.AddComponent<MiniMapCity>();
            city.objBase = QuadChild(root, "base", "MiniMapCity");
        }

        /// <summary>A tower on the minimap: its logo (a cell of the tower sheet), emblem, name and the owner's mark.</summary>
        static void FillTower(GameObject root)
        {
            GameObject objBase = PrefabContents.AddChild(root, "base");
            MiniMapTowerIcon tower = root.AddComponent<MiniMapTowerIcon>();
            tower.objBase = objBase;
            tower.logo = QuadChild(objBase, "logo", "MiniMapTowerSheet");
            tower.objIcon = Emblem(objBase);
            tower.txtMesh = TextChild(objBase, "name").GetComponent<TextMesh>();
            tower.mIcon = QuadChild(objBase, "mIcon", "MiniMapTowerMark");
            tower.mIconBG = QuadChild(objBase, "mIconBG", "MiniMapTowerMarkBg");
        }

        /// <summary>The alliance's name and emblem over a tower or an alliance building on the minimap, and its LOD part.</summary>
        static void FillAllianceInfoPop(GameObject root)
        {
            UIMapAllianceInfoPop pop = root.AddComponent<UIMapAllianceInfoPop>();
            pop.m_base = PrefabContents.AddChild(root, "base");
            pop.m_basePos = PrefabContents.AddChild(pop.m_base, "pos");
            pop.text = PrefabContents.AddChild(pop.m_basePos, "name").AddComponent<UnityEngine.UI.Text>();
            pop.unionIconBase = PrefabContents.AddChild(pop.m_basePos, "unionIcon");
            UIUnionIcon union = pop.unionIconBase.AddComponent<UIUnionIcon>();
            union.bg = PrefabContents.AddChild(pop.unionIconBase, "bg").AddComponent<UnityEngine.UI.Image>();
            union.logo = PrefabContents.AddChild(pop.unionIconBase, "logo").AddComponent<UnityEngine.UI.Image>();
            root.AddComponent<LodUIMapAllianceInfoPop>();
        }

        internal static RectTransform RectChild(GameObject parent, string name)
        {
            return PrefabContents.AddChild(parent, name).AddComponent<RectTransform>();
        }

        /// <summary>An alliance's mark on the map: the pop with its description and the base the mask hangs on.</summary>
        static void FillAllyMarkPop(GameObject root)
        {
            UIMapAllyMarkDescriptionPop pop = root.AddComponent<UIMapAllyMarkDescriptionPop>();
            pop.popBg = RectChild(root, "bg");
            pop.TransBtn = RectChild(root, "translate");
            pop.TextRect = RectChild(root, "text");
            pop.text = pop.TextRect.gameObject.AddComponent<UnityEngine.UI.Text>();
            pop.m_base = PrefabContents.AddChild(root, "base");
            root.AddComponent<LodUIMapAllyMark>();
        }

        /// <summary>The mark's mask on the map: the base its mask (the kind Lua names) is spawned under.</summary>
        static void FillAllyMask(GameObject root)
        {
            root.AddComponent<PoolObject>();
            root.AddComponent<MapAllyMask>().m_base = PrefabContents.AddChild(root, "base");
            root.AddComponent<LodMapAllyMask>();
        }

        static void FillAllyMaskEffect(GameObject root)
        {
            GameObject light = PrefabContents.AddChild(root, "centerLight");
            light.transform.localPosition = new Vector3(0f, 25f, 0f);
            root.AddComponent<MapAllyMaskEffect>().centerLight = light.AddComponent<ParticleSystem>();
        }

        /// <summary>The outline of the main camera's view on the real minimap (a rectangle, rebuilt as the camera moves).</summary>
        static void FillCameraRect(GameObject root)
        {
            MiniRealMapRect rect = root.AddComponent<MiniRealMapRect>();
            rect.m_mesh = root.AddComponent<MeshFilter>();
            root.AddComponent<MeshRenderer>();
            rect.m_pointList = new Vector3[] { new Vector3(-1f, 0f, -1f), new Vector3(-1f, 0f, 1f), new Vector3(1f, 0f, 1f), new Vector3(1f, 0f, -1f) };
        }

        /// <summary>The player's head over the own city on the minimap: one icon per head the player may pick.</summary>
        static void FillPlayerHead(GameObject root)
        {
            PlayerHead head = root.AddComponent<PlayerHead>();
            head.allHeadIcon = new GameObject[3];
            for (int i = 0; i < head.allHeadIcon.Length; i++)
            {
                head.allHeadIcon[i] = QuadChild(root, "head" + (i + 1), "PlayerHead" + (i + 1));
            }
            head.playerIcon = head.allHeadIcon[0];
            head.playerIconTrans = head.playerIcon.transform;
        }

        /// <summary>The state badge over an own alliance building: its background and the state's icon.</summary>
        static void FillABuildStateIcon(GameObject root)
        {
            MiniMapABuildStateIcon badge = root.AddComponent<MiniMapABuildStateIcon>();
            badge.stateBGMaterial = QuadChild(root, "bg", "MiniMapABuildStateBg").GetComponent<MeshRenderer>();
            badge.stateIconMaterial = QuadChild(root, "icon", "MiniMapABuildStateIcon").GetComponent<MeshRenderer>();
        }

        /// <summary>A swirl's icon, and its LOD part that shows the swirl itself (the map's Swirl) above the icon's height.</summary>
        static void FillSwirlIcon(GameObject root)
        {
            root.AddComponent<PoolObject>();
            FillPointIcon<MiniMapIconSwirl>(root);
            root.AddComponent<LodMiniMapIconSwirl>();
        }

        /// <summary>The warning over an alliance fortress: its logo and its mark.</summary>
        static void FillAFortressIcon(GameObject root)
        {
            MiniMapAFortressIcon fortress = root.AddComponent<MiniMapAFortressIcon>();
            fortress.objBase = PrefabContents.AddChild(root, "base");
            fortress.logo = QuadChild(fortress.objBase, "logo", "MiniMapAFortress");
            fortress.mIcon = QuadChild(fortress.objBase, "mIcon", "MiniMapAFortressMark");
            fortress.mIconBG = QuadChild(fortress.objBase, "mIconBG", "MiniMapAFortressMarkBg");
        }

        /// <summary>An alliance member's city on the real minimap: a point icon whose logo also carries the city icon it colours.</summary>
        static void FillRealMapCityIcon(GameObject root)
        {
            MiniRealMapCityIcon city = FillPointIcon<MiniRealMapCityIcon>(root);
            city.m_mapIcon = city.logo.AddComponent<MiniMapIconCity>();
            city.m_mapIcon.logo = city.logo;
        }

        /// <summary>An area's big name in the select-area phase, at its prefab's height.</summary>
        static void FillAreaName(GameObject root, Vector3 localPos)
        {
            root.transform.localPosition = localPos;
            root.AddComponent<TextMesh>().fontSize = 140;
            root.AddComponent<MeshRenderer>();
        }

        /// <summary>
        /// An own troop's marker on the minimap: the troop, pet and soldier logos on their background, the state's
        /// icon, and its LOD part.
        /// </summary>
        static void FillTroopInfo(GameObject root)
        {
            GameObject icon = PrefabContents.AddChild(root, "icon");
            UIMapIconTroopInfo info = root.AddComponent<UIMapIconTroopInfo>();
            info.TroopBG = OverlayPrefabs.UIImage(icon, "TroopBG");
            info.TroopLogo = OverlayPrefabs.UIImage(icon, "TroopLogo");
            info.PetLogo = OverlayPrefabs.UIImage(icon, "PetLogo");
            info.NormalLogo = OverlayPrefabs.UIImage(icon, "NormalLogo");
            info.TroopStateLogo = OverlayPrefabs.UIImage(icon, "TroopStateLogo");
            root.AddComponent<LodUIMapIconTroopInfo>();
        }

        /// <summary>A fortress's warning: its logo (a cell of the owners' sheet), emblem, name and mark.</summary>
        static MiniMapFortressIcon FillFortressIcon(GameObject root)
        {
            MiniMapFortressIcon fortress = root.AddComponent<MiniMapFortressIcon>();
            fortress.objBase = PrefabContents.AddChild(root, "base");
            fortress.logo = QuadChild(fortress.objBase, "logo", "MiniMapFortress");
            fortress.objIcon = Emblem(fortress.objBase);
            fortress.txtMesh = TextChild(fortress.objBase, "name").GetComponent<TextMesh>();
            fortress.mIcon = QuadChild(fortress.objBase, "mIcon", "MiniMapFortressMark");
            fortress.mIconBG = QuadChild(fortress.objBase, "mIconBG", "MiniMapFortressMarkBg");
            return fortress;
        }

        /// <summary>
        /// The point icons MiniMapMgr spawns by the kind of point Lua gives (its iconList), each with its own class;
        /// the relic centre's also has its lock mark.
        /// </summary>
        static void RegisterPointIcons()
        {
            PrefabContents.Register("MiniMapIconARes", root => FillMapPointIcon<MiniMapIconARes>(root));
            PrefabContents.Register("MiniMapIconAFortress", root => FillMapPointIcon<MiniMapIconAFortress>(root));
            PrefabContents.Register("MiniMapIconACSWar", root => FillMapPointIcon<MiniMapIconACSWar>(root));
            PrefabContents.Register("MiniMapIconAEBoss", root => FillMapPointIcon<MiniMapIconAEBoss>(root));
            PrefabContents.Register("MiniMapIconNPCDepotB", root => FillMapPointIcon<MiniMapIconNPCDepotB>(root));
            PrefabContents.Register("MiniMapIconNPCDepotM", root => FillMapPointIcon<MiniMapIconNPCDepotM>(root));
            PrefabContents.Register("MiniMapIconResMonster", root => FillMapPointIcon<MiniMapIconResMonster>(root));
            PrefabContents.Register("MiniMapIconPumpkinMonster", root => FillMapPointIcon<MiniMapIconPumpkinMonster>(root));
            PrefabContents.Register("MiniMapIconThanksGivingMonster", root => FillMapPointIcon<MiniMapIconThanksGivingMonster>(root));
            PrefabContents.Register("MiniMapIconRelicNPC", root => FillMapPointIcon<MiniMapIconRelicNPC>(root));
            PrefabContents.Register("MiniMapIconRelicCenter", FillRelicCenterIcon);
        }

        /// <summary>A point's icon on the minimap: the point icon and its LOD part, which hides its info bar, text and head by height.</summary>
        static T FillMapPointIcon<T>(GameObject root) where T : MiniMapBaseIcon
        {
            root.AddComponent<PoolObject>();
            T icon = FillPointIcon<T>(root);
            root.AddComponent<LodMiniMapBaseIcon>();
            return icon;
        }

        static void FillRelicCenterIcon(GameObject root)
        {
            MiniMapIconRelicCenter relic = FillMapPointIcon<MiniMapIconRelicCenter>(root);
            relic.m_obj_lock = QuadChild(relic.objBase, "lock", "MiniMapRelicLock");
        }

        // World boss types (the top icon's ball and the small icon per type) and the small icon's headings.
        const int k_worldBossTypes = 4;
        const int k_worldBossHeadings = 4;

        /// <summary>The top icons of the real minimap (its topIconList): the hydra's hoard, a war point and a world boss.</summary>
        static void RegisterTopIcons()
        {
            PrefabContents.Register("MiniRealMapHydraHoard", root => FillPointIcon<MiniRealMapHydraHoard>(root));
            PrefabContents.Register("MiniRealMapACSWar", root => FillPointIcon<MiniRealMapACSWar>(root).isRealMiniMap = true);
            PrefabContents.Register("MiniRealMapWorldBoss", FillRealMapWorldBoss);
        }

        /// <summary>
        /// A world boss on the real minimap: its ball (a material per boss type) and, under the holder its heading
        /// mirrors, the boss's small icon (a material per boss type, and one per heading while it moves).
        /// </summary>
        static void FillRealMapWorldBoss(GameObject root)
        {
            MiniRealMapWorldBoss boss = FillPointIcon<MiniRealMapWorldBoss>(root);
            boss.m_materials = Materials("MiniRealMapWorldBoss", k_worldBossTypes);
            boss.m_smallMats = Materials("MiniRealMapWorldBossDir", k_worldBossHeadings);
            boss.m_mapIconParent = PrefabContents.AddChild(boss.objBase, "mapIcon").transform;
            GameObject icon = QuadChild(boss.m_mapIconParent.gameObject, "icon", "MiniMapWorldBoss");
            boss.m_mapIcon = icon.AddComponent<MiniMapIconWorldBoss>();
            boss.m_mapIcon.logo = icon;
            boss.m_mapIcon.m_materials = Materials("MiniMapWorldBoss", k_worldBossTypes);
        }

        static Material[] Materials(string name, int count)
        {
            Material[] materials = new Material[count];
            for (int i = 0; i < count; i++)
            {
                materials[i] = new Material(Shader.Find("Unlit/Transparent")) { name = name + i };
            }
            return materials;
        }

        /// <summary>
        /// A fortress's warning with its LOD part L: the map's shows between the tower and the minimap heights, the
        /// high minimap's below the tower height.
        /// </summary>
        static void FillFortressWarning<L>(GameObject root) where L : LodControlBase
        {
            root.AddComponent<PoolObject>();
            FillFortressIcon(root);
            root.AddComponent<L>();
        }
    }
}
