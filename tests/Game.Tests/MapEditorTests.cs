/*
 * Runs the map editor's jobs against a temporary copy of its data folder and checks what they
 * produce: a map saved to .bin and opened again, constants and map data exported as Lua text and
 * loaded into an XLua LuaEnv, the client map file read back through MapData, tile arithmetic,
 * touch gestures, territory shapes, and map server data shown in the scene. The static constructor
 * builds the copy once and points Application.dataPath at it, and each test instance points it
 * there again. Most tests share CMap.Instance, ObjectManager.Instance and the engine loop, so they
 * begin with EngineLoop.Reset and then set up the map they need.
 */
using System;
using System.IO;
using System.Linq;
using MapEditor;
using UnityEngine;
using Xunit;
using Prj303.Control;

namespace Game.Tests
{
    // The map editor's jobs, started as the editor would: through its own classes' public methods.
    public class MapEditorTests
    {
        /// <summary>
        /// Root of the temporary Assets folder, set once by the static constructor and shared by
        /// every test in the class.
        /// </summary>
        internal static readonly string s_assets;

        // The editor reads and writes under Application.dataPath/MapEditor: a temp copy of the shipped folder.
        static MapEditorTests()
        {
            // Walks up from the test binary's folder to the first ancestor holding data/MapEditor.
            // If none has it, GetDirectoryName reaches null at the root and Path.Combine throws,
            // so the class's setup fails.
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "data", "MapEditor")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            // A GUID-named folder under the system temp path keeps each run's files apart from any
            // other run's; the "N" format gives 32 hex digits with no hyphens.
            s_assets = Path.Combine(Path.GetTempPath(), "mapeditor-" + Guid.NewGuid().ToString("N"), "Assets");
            CopyDir(Path.Combine(dir, "data", "MapEditor"), Path.Combine(s_assets, "MapEditor"));
            // The game's map folders the editor reads marks from and copies its export to.
            foreach (string folder in new[] { "WorldMapIslandMarks", "WorldMapTowerMarks", "WorldMapData" })
            {
                Directory.CreateDirectory(Path.Combine(s_assets, "BundleRes", "WorldMap", folder));
            }
            Application.dataPath = s_assets;
        }

        public MapEditorTests()
        {
            // xUnit builds a new instance for each test, so this points dataPath at the copy
            // before every test, not just once per class.
            Application.dataPath = s_assets;
        }

        /// <summary>
        /// Copies the tree depth first: the target folder, then its files, then each subfolder
        /// through this same method. File.Copy is called without overwrite, so it throws if a
        /// target file exists; here the copy's root is a fresh temp folder.
        /// </summary>
        static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
            {
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            }
            foreach (string d in Directory.GetDirectories(from))
            {
                CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
            }
        }

        [Fact]
        public void MapDocumentSavesAndLoadsBackTheSame()
        {
            EngineLoop.Reset();
            CMap map = CMap.Instance;
            // CMap.Instance keeps its layers from any earlier test; clearing them first leaves
            // this map with only the layer created below.
            map.layers.Clear();
            // The map named map7 reads back with TypeID 7.
            map.Init(EMapType.Degree45, "map7", "map7", 20, 20, 1f, 1f);
            map.CreateLayer("phy", 20, 20, 1f, 1f);
            // Tile (3, 4) gets the value 2, which the reloaded layer holds at tiles[3][2].
            map.layers.Values.First().CreateTile(3, 4, 2);

            GameObject island = ObjectManager.Instance.CreateObjectFromTemplate(null, "Island", Vector3.zero);
            CSerialize info = island.GetComponent<TemplateObject>().info;
            info.allNumberfields["TilePos"].values[0] = 5;
            info.allNumberfields["TilePos"].values[1] = 7;
            // placed is read after OnAttributeValueChangedByName has handled the new TilePos (5,
            // 7); the reloaded object must stand at this same point.
            info.OnAttributeValueChangedByName("TilePos");
            Vector3 placed = island.transform.position;

            // The .bin form (the default). The .xml form needs XmlSerializer to write CLayer's
            // [XmlElement] int[][] tiles, which .NET's serializer cannot generate code for.
            {
                // The path Save wrote to is read from mapFileName after the call.
                CMap.Instance.Save();
                string file = CMap.Instance.mapFileName;
                Assert.True(File.Exists(file));

                // Reset comes between Save and Open, so the scene the checks read is the one Open
                // builds from the file.
                EngineLoop.Reset();
                CMap.Open(file);
                // Open's work is given five frames to finish before anything is checked.
                EngineLoop.Run(5);

                CMap loaded = CMap.Instance;
                Assert.True(loaded.isInit);
                Assert.Equal("map7", loaded.name);
                Assert.Equal(7, loaded.TypeID);
                Assert.Equal(20, loaded.nRows);
                Assert.Equal(2, loaded.layers.Values.Single().tiles[3][2]);
                CGameObject obj = loaded.objects.Values.Single();
                Assert.Equal("Island", obj.objTemplate);
                // values hold objects, so ToString and int.Parse compare them as numbers, whatever
                // boxed type the load produced.
                Assert.Equal(5, int.Parse(obj.allNumberfields["TilePos"].values[0].ToString()));
                Assert.Equal(7, int.Parse(obj.allNumberfields["TilePos"].values[1].ToString()));
                // The Prefab field is never set in this test, so newisland is the value the Island
                // template brings with it.
                Assert.Equal("newisland", obj.allNumberfields["Prefab"].debugValues[0]);
                Assert.Equal(placed, obj.gameObject.transform.position);
                // A slash in the name makes Find look up a path: an object named Island whose
                // parent is ContainerExport.
                Assert.NotNull(GameObject.Find("ContainerExport/Island"));
            }
        }

        [Fact]
        public void ConstantsExportAsALuaTableTheLuaEnvLoads()
        {
            string config = Path.Combine(CMap.mapExportConfigRootPath, "MapEditorConst.xml");
            // Reads its layout from MapEditorConst.xml under the export config folder and writes
            // to the static savePath.
            Const2Lua export = new Const2Lua(Const2Lua.savePath, config);
            export.Export();

            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                // The exported file is a bare table expression; prefixing an assignment turns it
                // into a chunk that defines the global MapEditorConst.
                env.DoString("MapEditorConst = " + File.ReadAllText(Const2Lua.savePath));
                // Keys with dots or leading digits need bracket indexing in Lua: the enum's full
                // type name, and the prefab key '001', which is a string, not a number.
                object[] r = env.DoString("local c = MapEditorConst return c.enum['MapEditor.EMapType'].Degree45, c.datatypelist.IslandLevel.large, c.prefablist.newisland['001']");
                // Convert.ToInt64 accepts whichever numeric type the LuaEnv returns; Degree45 is
                // 1, IslandLevel.large is 2, and newisland's '001' entry is 0.
                Assert.Equal(1L, Convert.ToInt64(r[0]));
                Assert.Equal(2L, Convert.ToInt64(r[1]));
                Assert.Equal(0L, Convert.ToInt64(r[2]));
            }
        }

        [Fact]
        public void TilesConvertAndTest()
        {
            // A tile packs as x * 10000 + y: 123 * 10000 + 45 = 1230045, and ToInt gives the same
            // number back.
            STilePos p = new STilePos(1230045);
            Assert.Equal(123, p.x);
            Assert.Equal(45, p.y);
            Assert.Equal(1230045, p.ToInt());
            Assert.Equal(3, new STilePos(1, 1).GetNear8Tiles().Count());

            // A tile rect holds the tiles of one parity: x = y = 0, w = h = 2 gives five.
            STileRect rect = new STileRect { x = 0, y = 0, w = 2, h = 2 };
            // Decoded as x * 10000 + y, these are (10, 10), (12, 10), (11, 11), (10, 12) and (12,
            // 12): the rect's 0 to 2 span moved by the (10, 10) passed in, with x + y even in each
            // tile.
            Assert.Equal(new[] { 100010, 120010, 110011, 100012, 120012 }, rect.GetEachTiles(10, 10).Select(t => t.ToInt()));

            TemplateData data = new TemplateData { typeName = "TileRect45", values = new object[] { 4, 5, 3, 2 } };
            // Values 4, 5, 3, 2 give (4, 5), (6, 5) and (5, 6), each with x + y odd; the first
            // argument is null here.
            Assert.Equal(new[] { 40005, 60005, 50006 }, MapEditor.Attributes.TileRect45Attribute.GetTiles(null, data).Select(t => t.ToInt()));

            EngineLoop.Reset();
            GameObject circle = new GameObject("circle");
            // The object is inactive while the component is added and m_adius is set, so the
            // engine's start-up calls for the component wait until SetActive(true), when the
            // radius is already 3.
            circle.SetActive(false);
            circle.AddComponent<CircleArea>().m_adius = 3f;
            circle.SetActive(true);
            Vector3[] ring = circle.GetComponent<MeshFilter>().mesh.vertices;
            Assert.True(ring.Length > 8);
            // Every vertex except the centre at zero lies at the radius, to three decimal places.
            Assert.All(ring.Where(v => v != Vector3.zero), v => Assert.Equal(3f, v.magnitude, 3));
        }

        [Fact]
        public void ClientExportWritesTheMapFileTheGameReads()
        {
            EngineLoop.Reset();
            string marks = Path.Combine(s_assets, "BundleRes", "WorldMap");
            // An empty file with the tower mark's name in the marks folder; Register supplies that
            // name's contents, a slot child and a TowerMarker.
            File.WriteAllText(Path.Combine(marks, "WorldMapTowerMarks", "Mark_tower_001_001.prefab"), "");
            // The tower's mark: one battle slot two units off the tower, facing D90.
            PrefabContents.Register("Mark_tower_001_001", root =>
            {
                // The slot sits 2 units along the mark root's local x.
                GameObject slot = PrefabContents.AddChild(root, "slot");
                slot.transform.localPosition = new Vector3(2, 0, 0);
                TowerMarker marker = root.AddComponent<TowerMarker>();
                marker.slots = new System.Collections.Generic.List<Transform> { slot.transform };
                marker.towerAtt = new System.Collections.Generic.List<TowerAtt> { new TowerAtt { dir = IslandSlotDir.D90, marchPoint0 = Vector3.one, marchPoint = Vector3.up } };
            });
            // The marks are read when first asked for: again, in case an earlier test asked.
            TowerMarkMgr.Instance.Init();

            // A map open from an earlier test keeps nothing of the new scene.
            CMap map = CMap.Instance;
            map.CollectSerializeInfoStart();
            // Named map5, the map exports with metadata id 5 and to map5.bytes.
            map.Init(EMapType.Degree45, "map5", "map5", 20, 20, 1f, 1f);
            map.CreateLayer("phy", 20, 20, 1f, 1f);
            CLayer layer = map.layers.Values.Single();
            // The only Earth tile, (13, 11); the export stores it at flags[10][12], and the area
            // keys it as 130011.
            layer.CreateTile(13, 11, (int)PhysicsFlags.Earth);

            // Two territories side by side, sharing the edge x = 0.
            CShapeManager shapes = layer.ShapeManager;
            // AddPointToShape starts a shape and returns its id. The east shape begins on (0, 0,
            // -8), a point west already has, and ends on (0, 0, 8), so the two shapes share that
            // edge and six distinct points.
            int west = shapes.AddPointToShape(new Vector3(-8, 0, -8));
            shapes.AppendPointToShape(west, new Vector3(0, 0, -8));
            shapes.AppendPointToShape(west, new Vector3(0, 0, 8));
            shapes.AppendPointToShape(west, new Vector3(-8, 0, 8));
            shapes.CloseShape(west);
            int east = shapes.AddPointToShape(new Vector3(0, 0, -8));
            shapes.AppendPointToShape(east, new Vector3(8, 0, -8));
            shapes.AppendPointToShape(east, new Vector3(8, 0, 8));
            shapes.AppendPointToShape(east, new Vector3(0, 0, 8));
            shapes.CloseShape(east);

            GameObject island = ObjectManager.Instance.CreateObjectFromTemplate(null, "NewIsland", new Vector3(-4, 0, 2));
            // PrefabInsID 7 becomes the exported island's id; its position (-4, 0, 2) reads back
            // as x -4, y 2.
            island.GetComponent<TemplateObject>().info.allNumberfields["PrefabInsID"].values[0] = 7;
            GameObject tower = ObjectManager.Instance.CreateObjectFromTemplate(null, "Tower", new Vector3(-1, 0, -1));
            CSerialize towerInfo = tower.GetComponent<TemplateObject>().info;
            // ID 30 is the tower that GetBelongTowerByID(7) returns for the island in the same
            // territory.
            towerInfo.allNumberfields["ID"].values[0] = 30;
            towerInfo.allNumberfields["TowerMark"].values[0] = "001";

            // The export follows Save and Bake; the checks read its file and AreaManager's baked
            // state.
            map.Save();
            AreaManager.Instance.Bake();
            new ClientData2Bin().Export();

            // The exported file is loaded from where the game reads it, under
            // BundleRes/WorldMap/WorldMapData, and parsed by the game's own MapData.
            TextAsset bytes = Resources.LoadAssetAtPath<TextAsset>("Assets/BundleRes/WorldMap/WorldMapData/map5.bytes");
            SWorldMapData data = new MapData().ReadData(bytes);
            Assert.Equal("map5", data.metaData.name);
            Assert.Equal(5, data.metaData.id);
            Assert.Equal(20, data.flags.Length);
            Assert.Equal((byte)PhysicsFlags.Earth, data.flags[10][12]);
            // Exactly one flag is non-zero across all 20 rows, so no other tile picks up a flag.
            Assert.Equal(1, data.flags.Sum(row => row.Count(f => f != 0)));

            SIsland read = data.mapIslands.islands.Single();
            Assert.Equal(7, read.id);
            Assert.Equal(-4, read.x);
            Assert.Equal(2, read.y);
            Assert.Equal(new[] { "001" }, data.mapIslands.prefabNames);

            // The tower at tile (12, 10), its block from MeshTileRect2D, and its battle slot two
            // units off it: tile (12, 10) + (-2, -2).
            Assert.Equal(12, data.tower.Single().x);
            Assert.Equal(10, data.tower.Single().y);
            Assert.Equal(-1, data.mapTower.towers.Single().x);
            Assert.Equal("tower3x3", data.mapTower.prefabNames.Single());
            // GetMapKey(10, 8) is tile (12, 10) moved by (-2, -2), the slot 2 units off the tower;
            // the direction stored is the mark's D90.
            Assert.Equal(WorldMapConfig.GetMapKey(10, 8), data.towerBPos.dirs.Keys.Single());
            Assert.Equal((int)IslandSlotDir.D90, data.towerBPos.dirs.Values.Single());

            // The territories: six points, the common edge from each side, one outer border, two
            // triangles each; the island and the tower stand in the west one.
            STowerArea area = data.mapTowerArea;
            Assert.Equal(6, area.pointList.Count);
            int p1 = area.pointList.IndexOf(new Vector3(0, 0, -8)), p2 = area.pointList.IndexOf(new Vector3(0, 0, 8));
            // A shareEdge key packs two shape ids, the first in the high 16 bits and the second in
            // the low ones; ids 1 and 2, for instance, would give 65538. Each entry maps an edge's
            // start point index to its end: p1 to p2 seen from west, p2 to p1 seen from east.
            Assert.Equal(p2, area.shareEdge[(west << 16) | east][p1]);
            Assert.Equal(p1, area.shareEdge[(east << 16) | west][p2]);
            // The outer border is a single loop through all six points.
            Assert.Equal(6, area.border.Single().Count);
            // Two triangles of three indices each give six entries.
            Assert.Equal(6, area.areaMesh[west].triangles.Length);
            Assert.Equal(7, AreaManager.Instance.areaMap.area[west].island.Single().id);
            Assert.Equal(30, AreaManager.Instance.GetBelongTowerByID(7).id);
            // The Earth tile (13, 11) counts in the west area with 1, while the tower's own tile
            // (12, 10) holds 0.
            Assert.Equal(1, AreaManager.Instance.areaMap.area[west].tiles[130011]);
            Assert.Equal(0, AreaManager.Instance.areaMap.area[west].tiles[120010]);
        }

        [Fact]
        public void MapDataExportsAsLuaTablesTheLuaEnvLoads()
        {
            EngineLoop.Reset();
            CMap map = CMap.Instance;
            map.CollectSerializeInfoStart();
            map.Init(EMapType.Degree45, "map6", "map6", 10, 10, 1f, 1f);
            map.CreateLayer("phy", 10, 10, 1f, 1f);
            map.layers.Values.Single().CreateTiles(4, 4, 2, 2, (int)PhysicsFlags.Earth);
            // The two NewIsland objects come back in this order: (1, 0, 0) at tile 40004, then
            // (-2, 0, 1) at tile 60008 with x -2.
            ObjectManager.Instance.CreateObjectFromTemplate(null, "NewIsland", new Vector3(1, 0, 0));
            ObjectManager.Instance.CreateObjectFromTemplate(null, "NewIsland", new Vector3(-2, 0, 1));
            GameObject island = ObjectManager.Instance.CreateObjectFromTemplate(null, "Island", Vector3.zero);
            // A y rotation of 44.6 exports as ry 45.
            island.transform.eulerAngles = new Vector3(0, 44.6f, 0);
            map.Save();

            string file = Path.Combine(Data2Lua.savePath, "map6.lua");
            new Data2Lua(file, null).Export();

            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                // The file's text is spliced in as an expression list of two tables, physics and
                // objects; the script returns six values in the order the asserts read them.
                object[] r = env.DoString("local physics, objects = " + File.ReadAllText(file) + @"
                    local tiles = {}
                    for _, t in ipairs(physics) do tiles[#tiles + 1] = t.tilepos end
                    local a, b = objects.NewIsland[1], objects.NewIsland[2]
                    return table.concat(tiles, ','), #objects.NewIsland, a.tile, b.tile, b.x, objects.Island[1].ry");
                // The walkable tiles of the 2 x 2 rect at (4, 4): (4, 4), (5, 5) (x + y even).
                Assert.Equal("40004,50005", r[0]);
                Assert.Equal(2L, Convert.ToInt64(r[1]));
                Assert.Equal(40004L, Convert.ToInt64(r[2]));
                Assert.Equal(60008L, Convert.ToInt64(r[3]));
                Assert.Equal(-2.0, Convert.ToDouble(r[4]));
                Assert.Equal(45.0, Convert.ToDouble(r[5]));
            }

            // Exported where the decimal mark is a comma, an island's x of 2.5 stays one number.
            ObjectManager.Instance.CreateObjectFromTemplate(null, "NewIsland", new Vector3(2.5f, 0, 0));
            // The third island is saved before exporting, as the first two were.
            map.Save();
            System.Globalization.CultureInfo old = System.Globalization.CultureInfo.CurrentCulture;
            // Under de-DE, 2.5 formats as 2,5 by default, which Lua would read as two values. The
            // finally block restores the thread's culture even if Export throws, so later tests
            // run under the old one.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                new Data2Lua(file, null).Export();
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = old;
            }
            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                object[] r = env.DoString("local _, objects = " + File.ReadAllText(file) + @"
                    local xs = {}
                    for _, o in ipairs(objects.NewIsland) do xs[#xs + 1] = o.x end
                    table.sort(xs)
                    return table.concat(xs, ' ')");
                // Sorting makes the check independent of export order: three numbers, with 2.5
                // intact.
                Assert.Equal("-2 1 2.5", r[0]);
            }
        }

        [Fact]
        public void MapWithLayersAndObjectsExportsAsALuaTableTheLuaEnvLoads()
        {
            EngineLoop.Reset();
            CMap map = CMap.Instance;
            map.CollectSerializeInfoStart();
            // A 4 x 4 map; the exported Lua tiles table has four rows.
            map.Init(EMapType.Degree45, "map8", "map8", 4, 4, 1f, 1f);
            map.CreateLayer("phy", 4, 4, 1f, 1f);
            // Tile (3, 2) set to 1 reads back in Lua, which counts from 1, at tiles[2][3].
            map.layers.Values.Single().CreateTile(3, 2, 1);
            ObjectManager.Instance.CreateObjectFromTemplate(null, "Island", Vector3.zero);
            map.Save();

            // Nested lists (a layer's tile rows, an attribute's values) are table fields like any other.
            string file = Path.Combine(CMap.mapExportDataRootPath, "MapLayers.lua");
            // MapLayers.xml is passed as the export's config; Begin, Write and End run in that
            // order, and the LuaEnv reads the file only after End.
            Head2Lua export = new Head2Lua(file, Path.Combine(CMap.mapExportConfigRootPath, "MapLayers.xml"));
            export.Begin();
            export.Write(map);
            export.End();

            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                // next(m.layers) gives the key of the only layer, and next on objects gives the
                // single island as its second value.
                object[] r = env.DoString("local m = " + File.ReadAllText(file) + @"
                    local layer = next(m.layers)
                    local _, island = next(m.objects)
                    return m.layers[layer].tiles[2][3], #m.layers[layer].tiles, island.TEMPLATE, island.TEXTFIELD.TilePos.VALUE[1]");
                Assert.Equal(1L, Convert.ToInt64(r[0]));
                Assert.Equal(4L, Convert.ToInt64(r[1]));
                Assert.Equal("Island", r[2]);
                // The island's TilePos is left as the template gives it; its first value exports
                // as 2.
                Assert.Equal(2L, Convert.ToInt64(r[3]));
            }

            // A layer not yet named nor given tiles writes both as nil.
            export.Begin();
            export.Write(new CLayer());
            export.End();
            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                // Lua drops nil-valued fields, so the layer comes back as an empty table and next
                // returns nil.
                object[] r = env.DoString("local l = " + File.ReadAllText(file) + " return type(l), next(l)");
                Assert.Equal("table", r[0]);
                Assert.Null(r[1]);
            }
        }

        [Fact]
        public void TouchesTurnIntoDragAndPinch()
        {
            EngineLoop.Reset();
            TouchMgr touch = new TouchMgr();
            // SetTouches sets the touches the next Update reads: one finger pressed, then moved 20
            // to the right.
            Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(100, 100), phase = TouchPhase.Began });
            touch.Update();
            Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(120, 100), deltaPosition = new Vector2(20, 0), phase = TouchPhase.Moved });
            touch.Update();
            Assert.True(touch.bStartDrag);
            Assert.Equal(20f, touch.getMoveX());
            Assert.Equal(20f, touch.GetBuffX());

            // Two fingers press 100 apart and then spread to 140 apart: 140 / 100 = 1.4, both for
            // this move and for the scale so far.
            Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(100, 100), phase = TouchPhase.Began },
                             new Touch { fingerId = 1, position = new Vector2(200, 100), phase = TouchPhase.Began });
            touch.Update();
            Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(80, 100), phase = TouchPhase.Moved },
                             new Touch { fingerId = 1, position = new Vector2(220, 100), phase = TouchPhase.Moved });
            touch.Update();
            Assert.True(touch.isScaleTouch());
            Assert.Equal(1.4f, touch.getThisTimeScale(), 4);
            Assert.Equal(1.4f, touch.getCurrentScale(), 4);

            // An empty call lifts every finger, and the next Update handles the release.
            Input.SetTouches();
            touch.Update();
            Assert.False(touch.bNoMoveRelease);
            Assert.Equal(1f, touch.getThisTimeScale());
        }

        [Fact]
        public void TowerTerritoryShapeIsDrawnClosedMovedAndRemoved()
        {
            CShapeManager shapes = new CShapeManager();
            // A tolerance of 5 is passed to each check below, in the same units as the points.
            Vector3 a = new Vector3(0, 0, 0), b = new Vector3(90, 0, 0), c = new Vector3(90, 0, 40);
            int id = shapes.AddPointToShape(a);
            // (3, 0, 0) lies 3 from a, inside the tolerance, so it can't be appended.
            Assert.False(shapes.CanAppendPointToShape(id, new Vector3(3, 0, 0), 5));
            shapes.AppendPointToShape(id, b);
            // With only two points the shape can't close, even on its first point.
            Assert.False(shapes.CanCloseShape(id, a, 5));
            shapes.AppendPointToShape(id, c);
            // (40, 0, 40) is about 56.6 from a, too far to close on; an open shape can't be
            // removed.
            Assert.False(shapes.CanCloseShape(id, new Vector3(40, 0, 40), 5));
            Assert.False(shapes.CanRemoveShape(id));
            // (2, 0, 1) is about 2.24 from a, close enough to close on.
            Assert.True(shapes.CanCloseShape(id, new Vector3(2, 0, 1), 5));
            shapes.CloseShape(id);
            Assert.True(shapes.GetShape(id).Close);
            // (91, 0, 39) is about 1.41 from c, too close to an existing point to start a new
            // shape.
            Assert.False(shapes.CanAddPointToShape(new Vector3(91, 0, 39), 5, false));
            // (88, 0, 2) is about 2.83 from b, so b is returned.
            Assert.Equal(b, shapes.GetNearPoint(new Vector3(88, 0, 2), 5));

            // MovePoint finds the point by its position and updates it in place, keeping its index
            // in the shape; nothing is left at c afterwards.
            shapes.MovePoint(c, new Vector3(0, 0, 100));
            Assert.Equal(new[] { a, b, new Vector3(0, 0, 100) }, shapes.GetShape(id).Points);
            Assert.Null(shapes.GetNearPoint(c, 5));
            Assert.Equal(b, shapes.GetNearPoint(b, 5));

            Assert.True(shapes.CanRemoveShape(id));
            // Removing the last shape also removes all of its points.
            shapes.RemoveShape(id);
            Assert.Empty(shapes.GetShapes());
            Assert.Empty(shapes.GetPoints());
            Assert.Null(shapes.GetNearPoint(b, 5));
        }

        [Fact]
        public void SharedShapePointsMoveAndGoInEveryShapeThatUsesThem()
        {
            CShapeManager shapes = new CShapeManager();
            Vector3 a = new Vector3(-40, 0, 0), b = Vector3.zero, c = new Vector3(0, 0, 40), d = new Vector3(-40, 0, 40);
            // The west shape is drawn on after the east one was started; both use the edge b-c.
            int west = shapes.AddPointToShape(a);
            int east = shapes.AddPointToShape(new Vector3(40, 0, 0));
            foreach (Vector3 p in new[] { b, c, d }) shapes.AppendPointToShape(west, p);
            foreach (Vector3 p in new[] { new Vector3(40, 0, 40), c, b }) shapes.AppendPointToShape(east, p);
            // Moving d, which only west uses, changes west's fourth point.
            shapes.MovePoint(d, new Vector3(-40, 0, 45));
            Assert.Equal(new Vector3(-40, 0, 45), shapes.GetShape(west).Points[3]);

            // A check point splitting the shared edge goes into both shapes, and moves and goes with them.
            Vector3 m = new Vector3(0, 0, 20), moved = new Vector3(5, 0, 20);
            // GetLineStartAndEndPoint gives west's edge through m, here b to c;
            // SearchInShapesPoint returns each shape holding that edge, west then east.
            Assert.Equal(new[] { west, east }, shapes.SearchInShapesPoint(shapes.GetLineStartAndEndPoint(west, m), m));
            shapes.MovePoint(m, moved);
            Assert.Contains(moved, shapes.GetShape(west).Points);
            Assert.Contains(moved, shapes.GetShape(east).Points);
            // Removing the point by position takes it out of the shapes and out of the point list.
            shapes.RemovePointFromShape(moved);
            Assert.DoesNotContain(moved, shapes.GetShape(east).Points);
            Assert.Null(shapes.GetNearPoint(moved, 5));

            // A map-frame corner already drawn as another shape's point is shared by the frame.
            CMap.Instance.Init(EMapType.Degree45, "map7", "map7", 20, 20, 1f, 1f);
            CShapeManager frame = new CShapeManager();
            frame.SetNextShapeID(1);
            Vector2 c0 = TilePostion.TPostoWPos(Vector2.zero);
            Vector3 corner = new Vector3(c0.x, 0, c0.y);
            int island = frame.AddPointToShape(corner);
            frame.AppendAllPointToShape(1);
            // One move changes the first point of both shape 1 and the island's shape, so the two
            // hold one shared corner.
            frame.MovePoint(corner, corner + Vector3.right);
            Assert.Equal(corner + Vector3.right, frame.GetShape(1).Points[0]);
            Assert.Equal(corner + Vector3.right, frame.GetShape(island).Points[0]);
        }

        [Fact]
        public void MapHeadExportsAsALuaTableTheLuaEnvLoads()
        {
            // A CMap of its own rather than the shared CMap.Instance.
            CMap map = new CMap();
            map.Init(EMapType.Degree45, "map9", "map9", 40, 30, 2f, 1f);
            string file = Path.Combine(CMap.mapExportDataRootPath, "MapHead.lua");
            Head2Lua export = new Head2Lua(file, Path.Combine(CMap.mapExportConfigRootPath, "MapHead.xml"));
            export.Begin();
            export.Write(map);
            export.End();

            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                // 40 rows, 30 columns and a tile width of 2; mapType 1 is Degree45, the same value
                // the constants export gives it.
                object[] r = env.DoString("local h = " + File.ReadAllText(file) + " return h.name, h.nRows, h.nCols, h.tileWidth, h.mapType");
                Assert.Equal("map9", r[0]);
                Assert.Equal(40L, Convert.ToInt64(r[1]));
                Assert.Equal(30L, Convert.ToInt64(r[2]));
                Assert.Equal(2.0, Convert.ToDouble(r[3]));
                Assert.Equal(1L, Convert.ToInt64(r[4]));
            }

            // Exported where the decimal mark is a comma, a tile width of 2.5 stays one number.
            map.Init(EMapType.Degree45, "map9", "map9", 40, 30, 2.5f, 1f);
            System.Globalization.CultureInfo old = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                export.Begin();
                export.Write(map);
                export.End();
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = old;
            }
            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                object[] r = env.DoString("local h = " + File.ReadAllText(file) + " return h.tileWidth");
                Assert.Equal(2.5, Convert.ToDouble(r[0]));
            }
        }

        [Fact]
        public void ServerMapDataShowsOneMapsTilesByShowType()
        {
            EngineLoop.Reset();
            CMap.Instance.Init(EMapType.Degree45, "map7", "map7", 20, 20, 1f, 1f);
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "data", "MapServer")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            // The map server runs from data/MapServer only inside this using; the last fetch runs
            // after it is disposed.
            using (new MapServer.Server(Path.Combine(dir, "data", "MapServer")))
            {
                MapDataShower shower = MapDataShower.Instance;
                shower.showType = MapDataShower.EShowType.None;
                shower.SetMapID(1);
                shower.FetchMapData();
                // One frame runs after the view is made, before any type is shown.
                MapDataComponent view = new GameObject("MapData").AddComponent<MapDataComponent>();
                EngineLoop.Run(1);
                // Switches the view's showType, then lists each shown object as kind@x,z=text.
                Func<MapDataShower.EShowType, string> show = type =>
                {
                    view.showType = type;
                    EngineLoop.Run(1);
                    Transform c = GameObject.Find("MapDataShower").transform;
                    return string.Join(" ", Enumerable.Range(0, c.childCount).Select(i => c.GetChild(i))
                        .Select(t => t.name + "@" + t.position.x + "," + t.position.z + "=" + t.GetComponent<TextMesh>().text));
                };
                // Map 1 has four objects, and each type fills the texts of a different kind:
                // resource level and type for ResTile, enemy level for MonsterTile; CityTile's
                // text stays empty throughout.
                Assert.Equal("ResTile@4,1=3 ResTile@1,1=1 CityTile@0,0= MonsterTile@-2,0=", show(MapDataShower.EShowType.ResLevel));
                Assert.Equal("ResTile@4,1=2 ResTile@1,1=4 CityTile@0,0= MonsterTile@-2,0=", show(MapDataShower.EShowType.ResType));
                Assert.Equal("ResTile@4,1= ResTile@1,1= CityTile@0,0= MonsterTile@-2,0=5", show(MapDataShower.EShowType.EnemyLevel));
                // None leaves no children, so the list is empty.
                Assert.Equal("", show(MapDataShower.EShowType.None));

                // Map 99 has no data on this server, so nothing is shown for any type.
                shower.SetMapID(99);
                shower.FetchMapData();
                Assert.Equal("", show(MapDataShower.EShowType.EnemyLevel));
            }

            // With the map server gone, the fetch finds no map and nothing is shown.
            MapDataShower.Instance.SetMapID(1);
            MapDataShower.Instance.FetchMapData();
            MapDataShower.Instance.showType = MapDataShower.EShowType.EnemyLevel;
            // The type is set and ShowInScene is called on the shower itself; the data fetched for
            // map 1 while the server ran doesn't come back.
            MapDataShower.Instance.ShowInScene();
            Assert.Equal(0, GameObject.Find("MapDataShower").transform.childCount);
        }
    }
}
