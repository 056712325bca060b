using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MapEditor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The map editor's save and export jobs, started as the editor would: through its own classes' public methods.
    public class MapExportTests
    {
        public MapExportTests()
        {
            // The editor's folders: the temp copy of data/MapEditor that MapEditorTests makes.
            Application.dataPath = MapEditorTests.s_assets;
        }

        [Fact]
        public void MapDocumentSavesAsXmlAndLoadsBackTheSame()
        {
            EngineLoop.Reset();
            CMap map = CMap.Instance;
            map.layers.Clear();
            map.Init(EMapType.Degree45, "map8", "map8", 20, 20, 1f, 1f);
            map.CreateLayer("phy", 20, 20, 1f, 1f);
            map.layers.Values.First().CreateTile(3, 4, 2);
            GameObject island = ObjectManager.Instance.CreateObjectFromTemplate(null, "Island", Vector3.zero);
            CSerialize info = island.GetComponent<TemplateObject>().info;
            info.allNumberfields["TilePos"].values[0] = 5;
            info.allNumberfields["TilePos"].values[1] = 7;
            info.OnAttributeValueChangedByName("TilePos");

            MapGlobalConfig.k_saveFormat = SavingFormat.Xml;
            try
            {
                CMap.Instance.Save();
                string file = CMap.Instance.mapFileName;
                Assert.EndsWith("map8.xml", file);

                EngineLoop.Reset();
                CMap.Open(file);
                EngineLoop.Run(5);
            }
            finally
            {
                MapGlobalConfig.k_saveFormat = SavingFormat.Bin;
            }
            CMap loaded = CMap.Instance;
            Assert.True(loaded.isInit);
            Assert.Equal("map8", loaded.name);
            Assert.Equal(20, loaded.nCols);
            CLayer layer = loaded.layers.Values.Single();
            Assert.Equal("phy", layer.name);
            Assert.Equal(2, layer.tiles[3][2]);
            CGameObject obj = loaded.objects.Values.Single();
            Assert.Equal("Island", obj.objTemplate);
            Assert.Equal(5, int.Parse(obj.allNumberfields["TilePos"].values[0].ToString()));
            Assert.Equal(7, int.Parse(obj.allNumberfields["TilePos"].values[1].ToString()));
            Assert.Equal(island.transform.position, obj.gameObject.transform.position);
        }

        // Island prefab 001's mark, as the editor's mark prefab holds it: slot 001 an NPC port one
        // unit west of the island's centre, and its tile area 001.
        static void MakeIslandMark()
        {
            string dir = Path.Combine(MapEditorTests.s_assets, "BundleRes", "WorldMap", "WorldMapIslandMarks");
            File.WriteAllText(Path.Combine(dir, "Mark_001_001.prefab"), "");
            PrefabContents.Register("Mark_001_001", root =>
            {
                PrefabContents.AddChild(root, "Slot001").transform.localPosition = new Vector3(-1, 0, 0);
                TileRect45 area = PrefabContents.AddChild(root, "IslandArea001").AddComponent<TileRect45>();
                area.w = 2;
                area.h = 2;
                root.AddComponent<IslandDefaultType>().islandSlotAtt = new List<SlotAtt> { new SlotAtt { type = IslandSlotType.NPCPort } };
            });
            IslandMarkMgr.Instance.Init();
        }

        // A new map with islands of prefab 001 and mark 001, prefab instance ids 1, 2, ...
        static CMap MakeMapWithIslands(string name, params Vector3[] at)
        {
            EngineLoop.Reset();
            MakeIslandMark();
            CMap map = CMap.Instance;
            map.CollectSerializeInfoStart();
            map.Init(EMapType.Degree45, name, name, 40, 40, 1f, 1f);
            for (int i = 0; i < at.Length; i++)
            {
                CSerialize info = ObjectManager.Instance.CreateObjectFromTemplate(null, "NewIsland", at[i]).GetComponent<TemplateObject>().info;
                info.allNumberfields["PrefabInsID"].values[0] = i + 1;
                info.allNumberfields["IslandMark"].values[0] = "001";
            }
            map.Save();
            return map;
        }

        // IslandPathMgr reads the open map's islands and its saved paths once, when first used.
        static IslandPathMgr NewIslandPathMgr()
        {
            typeof(IslandPathMgr).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return IslandPathMgr.Instance;
        }

        [Fact]
        public void IslandPortsPairIntoNpcPathsThatAreSavedAndReadBack()
        {
            MakeMapWithIslands("map6", new Vector3(4, 0, 0), new Vector3(0, 0, 4), new Vector3(-4, 0, 0));
            IslandPathMgr paths = NewIslandPathMgr();
            Assert.Equal(new[] { 1, 2, 3 }, paths.islandNpcPort.Keys.OrderBy(k => k));
            Assert.Equal(new Vector3(3, 0, 0), paths.islandNpcPort[1].portWorldPos);
            Assert.Empty(paths.islandBakePath);

            // This draw makes a group of two: islands 1 and 2; island 3 is left without a partner
            // and gets no path.
            UnityEngine.Random.InitState(1);
            paths.RandomPairIslandPort();
            paths.CalAllPath();
            paths.Save();
            IslandPortPath path = paths.islandBakePath.Values.Single();
            Assert.Equal(100002L, path.pathKey);
            Assert.Equal(new[] { new Vector3(3, 0, 0), new Vector3(-1, 0, 4) }, path.path);

            // Opened again with the same islands, the saved path is kept.
            paths = NewIslandPathMgr();
            Assert.Equal(path.path, paths.islandBakePath[100002L].path);
            Assert.Equal(path.tPos2, paths.islandBakePath[100002L].tPos2);
            // Reopened, the paths can be worked out again at once; the same draw pairs the same islands.
            UnityEngine.Random.InitState(1);
            paths.CalAllPath();
            Assert.Equal(path.path, paths.islandBakePath.Values.Single().path);

            // A new island makes the saved paths too old: they are dropped.
            MakeMapWithIslands("map6", new Vector3(4, 0, 0), new Vector3(0, 0, 4), new Vector3(-4, 0, 0), new Vector3(0, 0, -4));
            Assert.Empty(NewIslandPathMgr().islandBakePath);
        }

        [Fact]
        public void ServerTablesExportAsTabSeparatedFiles()
        {
            CMap map = MakeMapWithIslands("map4", new Vector3(4, 0, 0), new Vector3(0, 0, 4));
            map.CreateLayer("phy", 40, 40, 1f, 1f);
            CLayer layer = map.layers.Values.Single();
            layer.CreateTile(13, 11, (int)PhysicsFlags.Earth);
            layer.CreateTile(14, 12, 3 << 10);

            // Tower 30 of level 2 at tile (22, 20), its mark 002 with three battle slots two units
            // off it; a ring area of level 3 around tile (20, 20).
            string marks = Path.Combine(MapEditorTests.s_assets, "BundleRes", "WorldMap", "WorldMapTowerMarks");
            File.WriteAllText(Path.Combine(marks, "Mark_tower_001_002.prefab"), "");
            PrefabContents.Register("Mark_tower_001_002", root =>
            {
                TowerMarker marker = root.AddComponent<TowerMarker>();
                marker.slots = new[] { new Vector3(2, 0, 0), new Vector3(0, 0, 2), new Vector3(-2, 0, 0) }.Select(v =>
                {
                    Transform slot = PrefabContents.AddChild(root, "slot").transform;
                    slot.localPosition = v;
                    return slot;
                }).ToList();
                marker.towerAtt = marker.slots.Select(t => new TowerAtt()).ToList();
            });
            TowerMarkMgr.Instance.Init();
            CSerialize tower = ObjectManager.Instance.CreateObjectFromTemplate(null, "Tower", new Vector3(-1, 0, -1)).GetComponent<TemplateObject>().info;
            tower.allNumberfields["ID"].values[0] = 30;
            tower.allNumberfields["level"].values[0] = 2;
            tower.allNumberfields["TowerMark"].values[0] = "002";
            CSerialize ring = ObjectManager.Instance.CreateObjectFromTemplate(null, "AnnulusArea", Vector3.zero).GetComponent<TemplateObject>().info;
            ring.allNumberfields["level"].values[0] = 3;

            IslandPathMgr paths = NewIslandPathMgr();
            UnityEngine.Random.InitState(1);
            paths.RandomPairIslandPort();
            paths.CalAllPath();

            new Data2Csv().Export();

            // Rows of tab-ended values, LF line ends; csv2xls.py is not there, and the tables stay.
            string dir = Path.Combine(CMap.mapExportDataRootPath, "map4");
            Func<string, string[]> rows = name => File.ReadAllText(Path.Combine(dir, name)).Split('\n');
            Assert.Equal(10, Directory.GetFiles(dir, "*.csv").Length);
            // Mark 001 of the first island prefab: 2 x 2 tiles, its NPC port (type 4) at (1, 1).
            Assert.Equal("1\t2\t2\t1\t10001\t4\t0\t", rows("islandcon.csv")[1]);
            // The islands at tiles (16, 16) and (16, 24) of map 4, mine level 1, no buff, no tower.
            Assert.Equal(new[] { "1\t4\t1\t160016\t1\t0\t1\t0\t", "2\t4\t2\t160024\t1\t0\t1\t0\t", "" }, rows("islandpos.csv").Skip(1));
            Assert.Equal("1\t4\t130011\t1\t", rows("map_tiles.csv")[1]);
            Assert.Equal("1\t4\t140012\t3\t", rows("area_tiles.csv")[1]);
            // The two ports' path in hundredths: (3, 0) to (-1, 4).
            Assert.Equal("4\t1\t2\t300,0,-100,400,\t", rows("npcAIPath.csv")[1]);
            // Tower 30 at (22, 20), its battle points at (20, 18), (20, 22), (24, 22); the ring.
            Assert.Equal("30\t4\t220020\t200018\t200022\t240022\t2\t1\t0\t0\t", rows("sTowerPos.csv")[1]);
            Assert.Equal("1\t1\t3\t20\t20\t4\t4\t8\t8\t", rows("map_area.csv")[1]);
            // The footprints from the prefabs' collision files (island 001, tower_001, the battle
            // point), one placement per island, tower and battle slot.
            Assert.Equal("1\tIsland\t{0, 10001, }\t", rows("collisionCon.csv")[1]);
            Assert.Equal("3\tBattlePoint\t{0, }\t", rows("collisionCon.csv")[3]);
            Assert.Equal("3\t4\t2\t220020\t", rows("collisionPos.csv")[3]);
            Assert.Equal(8, rows("collisionPos.csv").Length);
        }

        [Fact]
        public void ServerExportLeavesTheFolderOfAMapNotOpenAndRenewsItOtherwise()
        {
            CMap map = MakeMapWithIslands("map3", new Vector3(4, 0, 0));
            string dir = Path.Combine(CMap.mapExportDataRootPath, "map3");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "old.csv"), "");

            map.isInit = false;
            new Data2Csv().Export();
            Assert.Equal(new[] { "old.csv" }, Directory.GetFiles(dir).Select(Path.GetFileName));

            map.isInit = true;
            new Data2Csv().Export();
            Assert.False(File.Exists(Path.Combine(dir, "old.csv")));
            Assert.Equal(10, Directory.GetFiles(dir).Length);
        }

        [Fact]
        public void PathEditorConnectsTwoPickedIslandsAndDropsThePathsOfThePickedOne()
        {
            MakeMapWithIslands("map2", new Vector3(4, 0, 0), new Vector3(0, 0, 4), new Vector3(-4, 0, 0));
            IslandPathMgr paths = NewIslandPathMgr();
            GameObject go = new GameObject("PathEditor");
            go.AddComponent<PathShower>();
            PathEditor editor = go.AddComponent<PathEditor>();
            EngineLoop.Run(1);

            editor.SelectedIsland(3);
            editor.SelectedIsland(1);
            editor.SelectedIsland(2);
            // The first pick stays picked: 3 is joined to 1 and to 2, the island of the smaller port
            // tile first (island 3's port is at tile (25, 25)).
            Assert.Equal(new[] { 100003L, 200003L }, paths.islandBakePath.Keys.OrderBy(k => k));
            Assert.Equal(new Vector3(-5, 0, 0), paths.islandBakePath[100003L].path[1]);

            editor.UnselectedIsland();
            editor.SelectedIsland(2);
            editor.TryRemoveSelectPath();
            Assert.Equal(100003L, paths.islandBakePath.Keys.Single());
        }
    }
}
