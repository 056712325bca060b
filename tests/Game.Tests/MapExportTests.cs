using System;
using System.IO;
using System.Linq;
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
    }
}
