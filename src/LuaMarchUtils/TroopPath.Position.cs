using UnityEngine;

/// <summary>
/// Position along the route: the point reached on segment seg after segLen, with the heading
/// rounded over the corners (InterpolatePosPrev/Next) within half of cornerLen of a turn.
/// </summary>
public partial class TroopPath
{
    public Vector2 GetPosition(int seg, float segLen, float cornerLen, out Vector2 dir)
    {
        if (Path.Count == 0)
        {
            dir = Vector2.zero;
            return Vector2.zero;
        }
        if (Path.Count == 1)
        {
            dir = Vector2.zero;
            return Path[0].Pos;
        }
        // The last entry is the end point, so a position on it is the end of the segment before.
        if (seg >= Path.Count - 1)
        {
            seg = Path.Count - 2;
            segLen = Path[seg].Length;
        }
        if (seg < 0)
        {
            seg = 0;
            segLen = 0;
        }
        Vector2 curPoint = Path[seg].Pos;
        Vector2 nextPoint = Path[seg + 1].Pos;
        Vector2 curDir = (nextPoint - curPoint).normalized;
        float len = Mathf.Clamp(segLen, 0, Path[seg].Length);
        Vector2 curPos = curPoint + curDir * len;
        dir = curDir;
        if (cornerLen <= 0)
        {
            return curPos;
        }
        float half = cornerLen * 0.5f;
        float leftLen = Path[seg].Length - len;
        if (leftLen < half && seg + 2 < Path.Count)
        {
            return InterpolatePosNext(cornerLen, nextPoint, Path[seg + 2].Pos, leftLen, curPos, curDir, out dir);
        }
        if (len < half && seg > 0)
        {
            return InterpolatePosPrev(cornerLen, Path[seg - 1].Pos, curPoint, len, curPos, curDir, out dir);
        }
        return curPos;
    }

    public Vector3 GetPosition3D(int seg, float segLen, float cornerLen, out Vector3 dir)
    {
        Vector2 dir2;
        Vector2 pos = GetPosition(seg, segLen, cornerLen, out dir2);
        dir = new Vector3(dir2.x, 0, dir2.y);
        return new Vector3(pos.x, 0, pos.y);
    }
}
