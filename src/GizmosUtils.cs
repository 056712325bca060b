using UnityEngine;

/// <summary>
/// Gizmo outlines on the 45-degree tile grid (TileRect45); lines are endpoint pairs, as MapEditor.MapUtils
/// gives them.
/// </summary>
public static class GizmosUtils
{
    /// <summary>
    /// The outline of w x h tiles of size tw x th whose corner is at world (x, y) (y is world z): one tile step
    /// along the grid's x axis moves (-tw/2, -th/2), one along its y axis (-tw/2, +th/2), as
    /// TilePostion.RelativeTilePosToRelativeWorldPos45 maps them. Four segments, eight points.
    /// </summary>
    public static Vector3[] GetGizmosRect45(float x, float y, float tw, float th, int w, int h)
    {
        Vector3 stepX = new Vector3(-tw * 0.5f, 0f, -th * 0.5f);
        Vector3 stepY = new Vector3(-tw * 0.5f, 0f, th * 0.5f);
        Vector3 p0 = new Vector3(x, 0f, y);
        Vector3 p1 = p0 + stepX * w;
        Vector3 p2 = p1 + stepY * h;
        Vector3 p3 = p0 + stepY * h;
        return new Vector3[] { p0, p1, p1, p2, p2, p3, p3, p0 };
    }

    public static void GizmosDrawLines(Vector3[] lines)
    {
        for (int i = 0; i + 1 < lines.Length; i += 2)
        {
            Gizmos.DrawLine(lines[i], lines[i + 1]);
        }
    }
}
