// What the minimap part's prefabs and assets carry (the project ships no art): the server-selection map with its
// camera, its block meshes and each block style's server areas, as the host registers them with the engine
// stand-in's PrefabContents.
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
    }
}
