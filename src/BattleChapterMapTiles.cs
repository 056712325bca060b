/*
 * Builds one flat quad on the XZ plane under a child object named Tile, sized in whole tiles and
 * drawn with a private copy of tileMaterial whose main texture repeats once per tile. Create makes
 * the child, mesh and material on first use and reuses them afterwards, then builds the quad and
 * applies tileColor. Clear, also run from OnDestroy, releases them.
 */
using UnityEngine;

public class BattleChapterMapTiles : MonoBehaviour
{
    public Material tileMaterial;
    [HideInInspector]
    public int tileSize = 1;
    [HideInInspector]
    public Color tileColor;

    private Mesh tileMesh;
    private GameObject meshGo;
    private Material instanceMat;

    private Vector3[] vertices;
    private int[] trianges;
    private Vector2[] uvs;

    public Vector3 center { get; private set; }
    public int width { get; private set; }
    public int height { get; private set; }

    void OnDestroy()
    {
        Clear();
    }

    public void Clear()
    {
        // Destroy is deferred and meant for play mode, so edit mode uses DestroyImmediate.
        if (Application.isPlaying)
        {
            Destroy(tileMesh);
            Destroy(instanceMat);
            Destroy(meshGo);
        }
        else
        {
            DestroyImmediate(tileMesh);
            DestroyImmediate(instanceMat);
            DestroyImmediate(meshGo);
        }
        vertices = null;
        trianges = null;
        uvs = null;
    }

    public void Create(Vector3 center, int width, int height)
    {
        CreateMeshAndGo();
        CreateVertexContainers();
        BuildMesh(center, width, height);
        SetColor(tileColor);
    }

    public void SetColor(Color c)
    {
        if(instanceMat)
        {
            instanceMat.SetColor(PropertyToId.Property_ID_COLOR, c);
            instanceMat.SetFloat(PropertyToId.Property_ID_ALPHA, c.a);
        }
    }

    /// <summary>
    /// On later calls the existing mesh is emptied and refilled, keeping the same child object and
    /// material.
    /// </summary>
    private void CreateMeshAndGo()
    {
        if(meshGo == null)
        {
            meshGo = new GameObject("Tile");
            meshGo.transform.parent = transform;
            tileMesh = new Mesh();
            var meshFilter = meshGo.AddComponent<MeshFilter>();
            var meshRenderer = meshGo.AddComponent<MeshRenderer>();
            instanceMat = new Material(tileMaterial);
            meshRenderer.sharedMaterial = instanceMat;
            meshFilter.sharedMesh = tileMesh;
        }
        else
        {
            tileMesh.Clear();
        }
    }

    private void CreateVertexContainers()
    {
        vertices = new Vector3[4];
        uvs = new Vector2[4];
        trianges = new int[6];
    }

    /// <summary>
    /// With width 3, height 2, tileSize 1 and the centre at the origin, the corners fall at x ±1.5
    /// and z ±1, and the texture repeats 3 by 2. A width or height below 1 releases everything
    /// through Clear instead of building.
    /// </summary>
    private void BuildMesh(Vector3 center, int width, int height)
    {
        this.center = center;
        this.width = width;
        this.height = height;
        instanceMat.SetTextureScale("_MainTex", new Vector2(width, height));
        if (width < 1 || height < 1)
        {
            Clear();
        }
        else 
        {
            float tileWidth = width * tileSize;
            float tileHeight = height * tileSize;
            Vector3 rightUpPos = center + new Vector3(tileWidth / 2, 0, tileHeight / 2);
            vertices[0] = rightUpPos;
            vertices[1] = rightUpPos + new Vector3(-tileWidth, 0, 0);
            vertices[2] = rightUpPos + new Vector3(0, 0, -tileHeight);
            vertices[3] = rightUpPos + new Vector3(-tileWidth, 0, -tileHeight);

            // u runs from 0 at the +x edge to 1 at the -x edge, and v from 1 at +z to 0 at -z.
            uvs[0] = new Vector2(0, 1);
            uvs[1] = new Vector2(1, 1);
            uvs[2] = new Vector2(0, 0);
            uvs[3] = new Vector2(1, 0);

            // Both triangles wind clockwise when seen from above, so the quad faces up.
            trianges[0] = 0;
            trianges[1] = 2;
            trianges[2] = 1;

            trianges[3] = 1;
            trianges[4] = 2;
            trianges[5] = 3;
            tileMesh.vertices = vertices;
            tileMesh.uv = uvs;
            tileMesh.triangles = trianges;
        }
    }
}
