/*
 * Caches copies of a template mesh for UI icons, one per grid cell and colour, so icons cut from a
 * grid-shaped texture can share meshes. GetMesh finds the cache entry by a packed
 * position-and-grid key, then by colour. When no entry exists, CreateMesh clones the template
 * stored by Init, shrinks its UVs to one cell, shifts them to the cell for that position and
 * paints every vertex with the colour. Init must have set the template before the first new entry
 * is built. InitOnRestart only forgets the cached references.
 */
using UnityEngine;
using System.Collections.Generic;

//UI中Icon网格缓存池
public class IconMeshPoolMgr : Singleton<IconMeshPoolMgr>
{
    private Mesh meshPref = null;

    private Dictionary<int, Dictionary<Color, Mesh>> meshPool = new Dictionary<int, Dictionary<Color, Mesh>>();

    public void Init(Mesh meshPref)
    {
        // Only the first template passed in is kept; later calls leave it unchanged.
        if (this.meshPref == null)
        {
            this.meshPref = meshPref;
        }
    }

    public void InitOnRestart()
    {
        meshPool.Clear();
    }

    public Mesh GetMesh(int pos, Color c, int row = 3, int column = 3)
    {
        int key = GetKey(pos, row, column);
        Mesh mesh;
        Dictionary<Color, Mesh> cmESet;
        if (!meshPool.TryGetValue(key, out cmESet))
        {
            cmESet = new Dictionary<Color, Mesh>();
            meshPool.Add(key, cmESet);
        }
        if (!cmESet.TryGetValue(c, out mesh))
        {
            mesh = CreateMesh(pos, row, column, c);
            cmESet.Add(c, mesh);
        }

        return mesh;
    }

    private Mesh CreateMesh(int pos, int row, int column, Color c)
    {
        Mesh referMesh = GameObject.Instantiate(meshPref) as Mesh;
        Vector2[] referUV = meshPref.uv;
        Vector2[] uvOne = new Vector2[referUV.Length];

        for (int index = 0; index < referUV.Length; index++)
        {
            // Dividing by column and row shrinks the template's UVs to the size of one cell; on a
            // 3x3 grid a UV of (1,1) becomes about (0.33,0.33).
            float newX = referUV[index].x / column;
            float newY = referUV[index].y / row;
            uvOne[index] = new Vector2(newX, newY);
        }

        int curRow = pos / column;
        // Worked example on a 3x3 grid: pos 4 gives curRow 1 and curColumn 3-1-1 = 1, while pos 0
        // gives curRow 0 and curColumn 2.
        int curColumn = column - (pos % column) - 1;//图片的方向为上下左右正好相反
        int curIndex = curRow * column + curColumn;
        float uvX = 1.0f / column;
        float uvY = 1.0f / row;

        Vector2[] uvTwo = new Vector2[uvOne.Length];
        for (int index = 0; index < uvOne.Length; index++)
        {
            // The row offset goes into U and the column offset into V, so pos 0 on a 3x3 grid
            // shifts every UV by (0, 0.67).
            uvTwo[index] = uvOne[index] + new Vector2(uvY * curRow, uvX * curColumn);
        }
        referMesh.uv = uvTwo;

        Color[] colors = referMesh.colors;
        int vertLength = referMesh.vertices.Length;
        // When the template has no vertex colours, a new array sized to the vertex count is filled
        // instead.
        if (colors == null || colors.Length == 0)
            colors = new Color[vertLength];

        for (int i = 0; i < vertLength; i++)
        {
            colors[i] = c;
        }

        referMesh.colors = colors;

        return referMesh;
    }

    private int GetKey(int pos, int row, int column)
    {
        // Puts pos in bits 16 and up, row in bits 8 to 15 and column in the low byte; pos 4 on a
        // 3x3 grid gives 262144 + 768 + 3 = 262915.
        int key = (pos << 16) | (row << 8) | column;
        return key;
    }
}
