using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The minimap part's pieces that stand in the build: the own city's building list and the area borders' strip mesh.
    public class MiniMapTests
    {
        [Fact]
        public void OwnCityListGivesHeaderAndOneBuildingPerTriple()
        {
            CacheCity city = CacheCity.CreateCacheCity("1203\x0001" + "5550666\x0001" + "90001\x0001" + "7\x0001" + "3\x0001" + "4\x0001" + "12\x0001" + "-1\x0001" + "6",
                '\x01', ECityDetailLevel.City);

            Assert.Equal(1203, city.tileKey);
            Assert.Equal(5550666, city.pos);
            Assert.Equal(90001L, city.playerID);
            Assert.Equal(ECityDetailLevel.City, city.detailLevel);
            Assert.Equal(2, city.cityBuilding.Count);
            Assert.Equal(7, city.cityBuilding[0].id);
            Assert.Equal(3, city.cityBuilding[0].tx);
            Assert.Equal(4, city.cityBuilding[0].ty);
            Assert.Equal(12, city.cityBuilding[1].id);
            Assert.Equal(-1, city.cityBuilding[1].tx);
            Assert.Equal(6, city.cityBuilding[1].ty);
        }

        [Fact]
        public void OwnCityListWithAnIncompleteTripleThrows()
        {
            Assert.ThrowsAny<IndexOutOfRangeException>(() => CacheCity.CreateCacheCity("1\x0001" + "2\x0001" + "3\x0001" + "7\x0001" + "3"));
        }

        [Fact]
        public void ClosedBorderJoinsEachQuadToTheNextAtTheCorners()
        {
            EngineLoop.Reset();
            GameObject obj = new GameObject("border");
            Border border = obj.AddComponent<Border>();
            border.borderWidth = 1f;
            border.connectEnds = true;
            border.points = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };

            border.Refresh();

            Mesh mesh = obj.GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(16, mesh.vertices.Length);
            Assert.Equal(24, mesh.triangles.Length);
            Vector3 pivot = obj.transform.position;
            Assert.True(Vector3.Distance(new Vector3(5, 0, 5), pivot) < 1e-4f);
            // Each quad's end corners are the next quad's start corners, and the last quad closes onto the first.
            Vector3[] v = mesh.vertices;
            for (int i = 0; i < 16; i += 4)
            {
                int next = (i + 4) % 16;
                Assert.True(Vector3.Distance(v[i + 2], v[next]) < 1e-4f);
                Assert.True(Vector3.Distance(v[i + 3], v[next + 1]) < 1e-4f);
            }
            // The corners lie one border width off the square's corners, inside and outside.
            Vector3 c = v[2] + pivot;
            Vector3 d = v[3] + pivot;
            Assert.True(Mathf.Abs(Mathf.Abs(c.x - 10f) - 1f) < 1e-3f && Mathf.Abs(Mathf.Abs(c.z) - 1f) < 1e-3f);
            Assert.True(Mathf.Abs(Mathf.Abs(d.x - 10f) - 1f) < 1e-3f && Mathf.Abs(Mathf.Abs(d.z) - 1f) < 1e-3f);
        }
    }
}
