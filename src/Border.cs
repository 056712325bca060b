/*
 * Builds a flat strip mesh along a polyline of points. Each segment becomes a four-vertex quad,
 * widened by borderWidth and turned to the segment's angle. Neighbouring quads then have their
 * shared corners moved to the point where their edges cross, so the joints meet. Refresh does all
 * of this, re-centres the GameObject on the mesh, and assigns the mesh and material. It also fills
 * theta, which CalculateUV reads, so CalculateUV needs an earlier Refresh with the same points.
 */
using UnityEngine;
using System.Collections.Generic;

public class Border : MonoBehaviour
{
    /// <summary>
    /// Polyline vertices; with fewer than two, Refresh returns without touching the mesh or the
    /// transform.
    /// </summary>
    public List<Vector3> points = new List<Vector3>();
    public float borderWidth = 0.5f;
    public bool connectEnds = false;
    public bool flipU = true;
    public bool flipV = true;
    public Vector2 uvScale = Vector2.one;
    public Vector2 uvOffset = Vector2.zero;
    /// <summary>
    /// Angle of each segment in radians, from BorderTools.AngleRadian; each Refresh rebuilds it
    /// with one entry per quad.
    /// </summary>
    public float[] theta;
    public bool swapUV = false;
    public Material mat = null;

    public void Refresh()
    {

        if (points.Count < 2) return;

        // Scale is forced to one so the transform does not scale the vertex coordinates built
        // below a second time.
        transform.localScale = UnityEngine.Vector3.one;

        if (!gameObject.GetComponent<MeshFilter>())
        {
            gameObject.AddComponent<MeshFilter>();
        }
        else
            if (gameObject.GetComponent<MeshFilter>().sharedMesh != null)
            {
                // The previous mesh is destroyed before a new one is built, so repeated refreshes
                // don't leave the old mesh behind.
                DestroyImmediate(gameObject.GetComponent<MeshFilter>().sharedMesh);
            }

        if (!gameObject.GetComponent<MeshRenderer>())
            gameObject.AddComponent<MeshRenderer>();

        List<Vector3> v = new List<Vector3>();
        List<int> t = new List<int>();
        int triangleIndex = 0;
        // With connectEnds an extra segment runs from the last point back to the first; for
        // example, 4 points give 4 quads when closed and 3 when open.
        int pointsLen = connectEnds ? points.Count : points.Count - 1;

        theta = new float[pointsLen];

        for (int i = 0; i < pointsLen; i++)
        {
            Vector2 p0 = BorderTools.ToXZVector2(points[i]);
            Vector2 p1 = connectEnds && i == pointsLen - 1 ? BorderTools.ToXZVector2(points[0]) : BorderTools.ToXZVector2(points[i + 1]);

            // When p0.x > p1.x, corners 0 and 2 take the -Z offset and corners 1 and 3 the +Z
            // offset; otherwise it is the reverse.
            bool p0LessThanP1 = p0.x > p1.x;

            Vector3 v0Offset = !p0LessThanP1 ? new Vector3(0, 0, 1) : new Vector3(0, 0, -1);
            Vector3 v1Offset = !p0LessThanP1 ? new Vector3(0, 0, -1) : new Vector3(0, 0, 1);


            theta[i] = BorderTools.AngleRadian(p0, p1);

            // Each segment's quad is laid out as n+0 and n+1 at its start point and n+2 and n+3 at
            // its end point, with corners 0/2 on one side and 1/3 on the other.
            v.Add(points[i] + (v0Offset * borderWidth));
            v.Add(points[i] + (v1Offset * borderWidth));

            int ii = (connectEnds && i == pointsLen - 1) ? 0 : i + 1;

            v.Add(points[ii] + (v0Offset * borderWidth));
            v.Add(points[ii] + (v1Offset * borderWidth));

            int n = v.Count - 4;

            // Each corner is turned by -theta about its own endpoint, so the ±Z offsets follow the
            // segment's direction instead of the Z axis.
            v[n + 0] = BorderTools.RotateAroundPoint(v[n + 0], points[i], -theta[i]);
            v[n + 1] = BorderTools.RotateAroundPoint(v[n + 1], points[i], -theta[i]);
            v[n + 2] = BorderTools.RotateAroundPoint(v[n + 2], points[ii], -theta[i]);
            v[n + 3] = BorderTools.RotateAroundPoint(v[n + 3], points[ii], -theta[i]);

            // Two triangles per quad, (2,1,0) and (2,3,1), offset by triangleIndex, which advances
            // by four to match each quad's vertex block.
            t.AddRange(new int[] { triangleIndex + 2, triangleIndex + 1, triangleIndex + 0, 
						triangleIndex + 2, triangleIndex + 3, triangleIndex + 1 });
            triangleIndex += 4;
        }

        if (points.Count > 2)
        {
            // Without connectEnds the last quad has no successor and gets no joint. For example, 3
            // open points give 8 vertices and vLen 4, so there is one joint at i=0 with j, k, y, z
            // = 4, 5, 6, 7.
            int vLen = connectEnds ? v.Count : v.Count - 4;

            for (int i = 0; i < vLen; i += 4)
            {
                // j, k, y and z are corners 0 to 3 of the next quad; for the closing quad they
                // wrap round to quad 0.
                int j = (connectEnds && i == vLen - 4) ? 0 : i + 4;
                int k = (connectEnds && i == vLen - 4) ? 1 : i + 5;
                int y = (connectEnds && i == vLen - 4) ? 2 : i + 6;
                int z = (connectEnds && i == vLen - 4) ? 3 : i + 7;

                Vector2 avgL1, avgL2;
                // The 0→2 edge of this quad and the 0→2 edge of the next quad are crossed in XZ,
                // and the crossing becomes their shared corner on that side. Parallel edges only
                // log a warning, and avgL1 is still written below.
                if (!BorderTools.InterceptPoint(BorderTools.ToXZVector2(v[i]), BorderTools.ToXZVector2(v[i + 2]),
                    BorderTools.ToXZVector2(v[j]), BorderTools.ToXZVector2(v[y]), out avgL1))
                    Debug.LogWarning("Parallel Lines!");

                // The same is done for the opposite side, using the 1→3 edges.
                if (!BorderTools.InterceptPoint(BorderTools.ToXZVector2(v[i + 1]), BorderTools.ToXZVector2(v[i + 3]),
                    BorderTools.ToXZVector2(v[k]), BorderTools.ToXZVector2(v[z]), out avgL2))
                    Debug.LogWarning("Parallel lines!");


                v[i + 2] = BorderTools.ToVector3(avgL1);
                v[j] = BorderTools.ToVector3(avgL1);

                v[i + 3] = BorderTools.ToVector3(avgL2);
                v[k] = BorderTools.ToVector3(avgL2);
            }
        }

        // Position is zeroed first so pivotOffset equals the vertex average. The object then moves
        // there and the vertices are shifted back by it, which leaves the mesh centred on the
        // object's origin.
        transform.position = Vector3.zero;
        Vector3 pivotOffset = BorderTools.Average(v) - transform.position;
        transform.position = BorderTools.Average(v);

        for (int i = 0; i < v.Count; i++)
        {
            // Heights come from BorderTools.GroundHeight before the pivot shift is applied.
            v[i] = BorderTools.GroundHeight(v[i]) + new Vector3(0f, 0f, 0f);
            v[i] -= pivotOffset;
        }

        Mesh msh = new Mesh();
        msh.vertices = v.ToArray();
        msh.triangles = t.ToArray();
        msh.uv = setUV(msh.vertices);
        msh.RecalculateNormals();

        gameObject.GetComponent<MeshFilter>().sharedMesh = msh;

        gameObject.GetComponent<MeshRenderer>().sharedMaterial = mat;

    }

    /// <summary>
    /// Builds UVs for Refresh's quad layout. Each quad is turned by theta+π/2 about its centre and
    /// scaled by 1/|v0−v1|. It is then moved so that its corner 0 sits on the previous quad's
    /// corner 2, which chains the quads into one continuous strip. Afterwards the set is normalised
    /// so that uv[1].x − uv[0].x equals 1, then optionally swapped and flipped.
    /// </summary>
    public Vector2[] CalculateUV(Vector3[] vertices)
    {
        Vector2[] uv = new Vector2[vertices.Length];
        float scale = (1f / Vector3.Distance(vertices[0], vertices[1]));

        Vector2 offset = Vector2.zero;
        int index = 0;

        // This must equal the quad count Refresh used, and vertices needs four entries per
        // segment.
        int thetaLen = connectEnds ? points.Count : points.Count - 1;

        for (int i = 0; i < thetaLen; i++)
        {
            Vector3 center =
                (
                    vertices[index + 0] +
                    vertices[index + 1] +
                    vertices[index + 2] +
                    vertices[index + 3]
                ) / 4f;

            Vector2 p0 = BorderTools.ToXZVector2(BorderTools.RotateAroundPoint(vertices[index + 0], center, theta[i] + Mathf.PI / 2f));
            Vector2 p1 = BorderTools.ToXZVector2(BorderTools.RotateAroundPoint(vertices[index + 1], center, theta[i] + Mathf.PI / 2f));
            Vector2 p2 = BorderTools.ToXZVector2(BorderTools.RotateAroundPoint(vertices[index + 2], center, theta[i] + Mathf.PI / 2f));
            Vector2 p3 = BorderTools.ToXZVector2(BorderTools.RotateAroundPoint(vertices[index + 3], center, theta[i] + Mathf.PI / 2f));

            uv[index + 0] = p0 * scale;
            uv[index + 1] = p1 * scale;
            uv[index + 2] = p2 * scale;
            uv[index + 3] = p3 * scale;


            Vector2 diff = offset - uv[index + 0];

            uv[index + 0] += diff;
            uv[index + 1] += diff;
            uv[index + 2] += diff;
            uv[index + 3] += diff;

            offset = uv[index + 2];

            index += 4;
        }

        scale = 1f / (uv[1].x - uv[0].x);

        for (int i = 0; i < uv.Length; i++)
            uv[i] = uv[i] * scale;


        if (swapUV)
            for (int i = 0; i < uv.Length; i++)
                uv[i] = new Vector2(uv[i].y, uv[i].x);

        if (flipU)
            for (int i = 0; i < uv.Length; i++)
                uv[i] = new Vector2(-uv[i].x, uv[i].y);

        if (flipV)
            for (int i = 0; i < uv.Length; i++)
                uv[i] = new Vector2(uv[i].x, -uv[i].y);

        // The offset is added before scaling, so uvOffset is itself multiplied by uvScale.
        for (int i = 0; i < uv.Length; i++)
        {
            uv[i] += uvOffset;
            uv[i] = Vector2.Scale(uv[i], uvScale);
        }

        return uv;
    }

    /// <summary>
    /// Returns (0, 1) for every vertex whatever its position; this is the UV set Refresh assigns.
    /// </summary>
    public Vector2[] setUV(Vector3[] vertices)
    {
        Vector2[] uv = new Vector2[vertices.Length];

        for (int i = 0; i < uv.Length; i++)
            uv[i] = new Vector2(0, 1);

        return uv;
    }

}
