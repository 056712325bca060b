using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plane geometry for Border's strip mesh: the border lies in the x-z plane, so its points are handled as
/// Vector2 (x, z).
/// </summary>
public static class BorderTools
{
    /// <summary>
    /// Height of the ray start above a point when it is dropped onto the ground.
    /// </summary>
    const float k_groundRayHeight = 1000f;

    public static Vector2 ToXZVector2(Vector3 v)
    {
        return new Vector2(v.x, v.z);
    }

    public static Vector3 ToVector3(Vector2 v)
    {
        return new Vector3(v.x, 0f, v.y);
    }

    /// <summary>
    /// Direction of the segment p0 to p1 in radians, measured from +x towards +z.
    /// </summary>
    public static float AngleRadian(Vector2 p0, Vector2 p1)
    {
        return Mathf.Atan2(p1.y - p0.y, p1.x - p0.x);
    }

    /// <summary>
    /// Turns point round pivot by theta radians in the x-z plane; y is kept.
    /// </summary>
    public static Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, float theta)
    {
        float cos = Mathf.Cos(theta);
        float sin = Mathf.Sin(theta);
        float dx = point.x - pivot.x;
        float dz = point.z - pivot.z;
        return new Vector3(pivot.x + dx * cos - dz * sin, point.y, pivot.z + dx * sin + dz * cos);
    }

    /// <summary>
    /// Where the line through a0, a1 crosses the line through b0, b1; false (and zero) for parallel lines.
    /// </summary>
    public static bool InterceptPoint(Vector2 a0, Vector2 a1, Vector2 b0, Vector2 b1, out Vector2 intercept)
    {
        Vector2 da = a1 - a0;
        Vector2 db = b1 - b0;
        float denominator = da.x * db.y - da.y * db.x;
        if (Mathf.Abs(denominator) < 1e-6f)
        {
            intercept = Vector2.zero;
            return false;
        }
        float t = ((b0.x - a0.x) * db.y - (b0.y - a0.y) * db.x) / denominator;
        intercept = a0 + da * t;
        return true;
    }

    public static Vector3 Average(List<Vector3> points)
    {
        Vector3 sum = Vector3.zero;
        for (int i = 0; i < points.Count; i++)
        {
            sum += points[i];
        }
        return points.Count > 0 ? sum / points.Count : sum;
    }

    /// <summary>
    /// The point dropped onto the first collider below it; unchanged where there is none.
    /// </summary>
    public static Vector3 GroundHeight(Vector3 point)
    {
        RaycastHit hit;
        Ray ray = new Ray(new Vector3(point.x, point.y + k_groundRayHeight, point.z), Vector3.down);
        if (Physics.Raycast(ray, out hit, k_groundRayHeight * 2f))
        {
            return new Vector3(point.x, hit.point.y, point.z);
        }
        return point;
    }
}
