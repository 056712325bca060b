using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes and pools the route lines of marches (TroopLine), coloured by line type.
/// </summary>
public class TroopLineMgr
{
    private Stack<TroopLine> m_pool = new Stack<TroopLine>();

    // Line colours by line type: 0 alliance, 1 enemy, 2 self (TroopLine.ETroopBelong_Type).
    private static readonly Color[] s_lineColors = new Color[]
    {
        new Color(0.25f, 0.6f, 1f, 1f),
        new Color(1f, 0.25f, 0.2f, 1f),
        new Color(0.3f, 1f, 0.3f, 1f),
    };

    public static Color GetColor(int lineType)
    {
        if (lineType >= 0 && lineType < s_lineColors.Length)
        {
            return s_lineColors[lineType];
        }
        return Color.white;
    }

    /// <summary>
    /// A line from one ground point to another, lifted by maxHeight, its texture shifted by uvOff.
    /// </summary>
    public TroopLine CreateTroopLine(int lineType, Vector3 from, Vector3 to, float maxHeight, float uvOff)
    {
        TroopLine line = null;
        // Lines destroyed with their parent come back as null and are skipped.
        while (line == null && m_pool.Count > 0)
        {
            line = m_pool.Pop();
        }
        if (line != null)
        {
            line.OnFetchFromPool();
            line.gameObject.SetActive(true);
            line.AddLodUpdateCallback();
        }
        else
        {
            line = NewLine();
        }
        line.transform.parent = ContainerMgr.Instance.TroopLine.transform;
        line.SetUVOff(uvOff);
        line.SetAndShowTroopLine(from, to, maxHeight, lineType);
        return line;
    }

    public void DestroyTroopLine(TroopLine line)
    {
        if (line == null)
        {
            return;
        }
        line.troop = null;
        // Out of the LOD pass while pooled, or the pass would show the line again.
        line.RemoveLodUpdateCallback();
        line.gameObject.SetActive(false);
        if (!m_pool.Contains(line))
        {
            m_pool.Push(line);
        }
    }

    /// <summary>
    /// From the map's line prefab; what the prefab holds (the TroopLine and its plane with a
    /// four-vertex mesh) is made when the asset has none of it.
    /// </summary>
    private TroopLine NewLine()
    {
        GameObject prefab = WorldMapMgr.getInstance().troopLinePrefab;
        GameObject go = prefab != null ? Object.Instantiate(prefab) as GameObject : new GameObject("TroopLine");
        TroopLine line = go.GetComponent<TroopLine>();
        if (line == null)
        {
            line = go.AddComponent<TroopLine>();
        }
        if (line.m_showPlane == null)
        {
            GameObject plane = new GameObject("Plane");
            plane.transform.parent = go.transform;
            Mesh mesh = new Mesh();
            mesh.vertices = new Vector3[] { new Vector3(-0.5f, 0, 0), new Vector3(-0.5f, 0, 0.25f), new Vector3(0.5f, 0, 0), new Vector3(0.5f, 0, 0.25f) };
            mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(1, 1) };
            mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
            plane.AddComponent<MeshFilter>().mesh = mesh;
            plane.AddComponent<MeshRenderer>();
            line.m_showPlane = plane;
        }
        return line;
    }
}
