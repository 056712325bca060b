using System;
using System.IO;
using System.Linq;
using MapEditor;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The map editor's jobs, started as the editor would: through its own classes' public methods.
    public class MapEditorTests
    {
        static readonly string s_assets;

        // The editor reads and writes under Application.dataPath/MapEditor: a temp copy of the shipped folder.
        static MapEditorTests()
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "data", "MapEditor")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            s_assets = Path.Combine(Path.GetTempPath(), "mapeditor-" + Guid.NewGuid().ToString("N"), "Assets");
            CopyDir(Path.Combine(dir, "data", "MapEditor"), Path.Combine(s_assets, "MapEditor"));
            Application.dataPath = s_assets;
        }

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
            map.Init(EMapType.Degree45, "map7", "map7", 20, 20, 1f, 1f);
            map.CreateLayer("phy", 20, 20, 1f, 1f);
            map.layers.Values.First().CreateTile(3, 4, 2);

            GameObject island = ObjectManager.Instance.CreateObjectFromTemplate(null, "Island", Vector3.zero);
            CSerialize info = island.GetComponent<TemplateObject>().info;
            info.allNumberfields["TilePos"].values[0] = 5;
            info.allNumberfields["TilePos"].values[1] = 7;
            info.OnAttributeValueChangedByName("TilePos");
            Vector3 placed = island.transform.position;

            // The .bin form (the default). The .xml form needs XmlSerializer to write CLayer's
            // [XmlElement] int[][] tiles, which .NET's serializer cannot generate code for.
            {
                CMap.Instance.Save();
                string file = CMap.Instance.mapFileName;
                Assert.True(File.Exists(file));

                EngineLoop.Reset();
                CMap.Open(file);
                EngineLoop.Run(5);

                CMap loaded = CMap.Instance;
                Assert.True(loaded.isInit);
                Assert.Equal("map7", loaded.name);
                Assert.Equal(7, loaded.TypeID);
                Assert.Equal(20, loaded.nRows);
                Assert.Equal(2, loaded.layers.Values.Single().tiles[3][2]);
                CGameObject obj = loaded.objects.Values.Single();
                Assert.Equal("Island", obj.objTemplate);
                Assert.Equal(5, int.Parse(obj.allNumberfields["TilePos"].values[0].ToString()));
                Assert.Equal(7, int.Parse(obj.allNumberfields["TilePos"].values[1].ToString()));
                Assert.Equal("newisland", obj.allNumberfields["Prefab"].debugValues[0]);
                Assert.Equal(placed, obj.gameObject.transform.position);
                Assert.NotNull(GameObject.Find("ContainerExport/Island"));
            }
        }
    }
}
