/*
 * Triangulates a simple polygon by ear clipping on the XZ plane, judging turns by the y component
 * of cross products. groupVertices sorts the remaining corners into convex, concave and ear lists;
 * splitToTriangle clips the first ear, records its triangle, regroups and recurses until three
 * corners remain. The recursion keeps its progress in instance fields of the shared singleton, so
 * one triangulation runs at a time, and those fields are reset when it finishes or throws. The
 * caller must run groupVertices first so EarList is filled, and its pointIndex list is consumed as
 * ears are removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriangleToolsMgr
{
    public static TriangleToolsMgr instance;
    private int deep;
    private int count;
    private int[] triangles;
    private List<int> globalPointIndex = new List<int>();

    public TriangleToolsMgr()
    {
    }

    public static TriangleToolsMgr getInstance()
    {
        if (instance == null)
        {
            instance = new TriangleToolsMgr();
        }
        return instance;
    }

    /// <summary>
    /// Each cross product points one way when the point lies left of an edge and the other way when
    /// it lies right; all pairwise products of the three dots being non-negative means the point is
    /// on the same side of every edge, so points on an edge or corner also count as inside.
    /// </summary>
    public bool isInTriangle(Vector3 point, Vector3 a, Vector3 b, Vector3 c)
    {
        Vector3 toPointFromA = point - a;
        Vector3 edgeAB = b - a;
        Vector3 crossA = Vector3.Cross(toPointFromA, edgeAB);
        Vector3 toPointFromB = point - b;
        Vector3 edgeBC = c - b;
        Vector3 crossB = Vector3.Cross(toPointFromB, edgeBC);
        Vector3 toPointFromC = point - c;
        Vector3 edgeCA = a - c;
        Vector3 crossC = Vector3.Cross(toPointFromC, edgeCA);
        float dotAB = Vector3.Dot(crossA, crossB);
        float dotAC = Vector3.Dot(crossA, crossC);
        float dotBC = Vector3.Dot(crossB, crossC);
        if (dotAB * dotAC >= 0f && dotAB * dotBC >= 0f && dotAC * dotBC >= 0f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the squared length of the edge cross product, which is four times the squared
    /// triangle area.
    /// </summary>
    private float area(Vector3 a, Vector3 b, Vector3 c)
    {
        Vector3 edgeAB = b - a;
        Vector3 edgeAC = c - a;
        float sqrMagnitude = Vector3.Cross(edgeAB, edgeAC).sqrMagnitude;
        return sqrMagnitude;
    }

    public bool isConvex(List<Vector3> verticesList, List<int> pointIndex, int index)
    {
        // Neighbours wrap around the ring, so with four corners index 0 has prev 3 and index 3 has
        // next 0.
        int prev = (index - 1 + pointIndex.Count) % pointIndex.Count;
        int next = (index + 1) % pointIndex.Count;
        Vector3 prevEdge = verticesList[pointIndex[index]] - verticesList[pointIndex[prev]];
        Vector3 nextEdge = verticesList[pointIndex[next]] - verticesList[pointIndex[index]];
        if (Vector3.Cross(prevEdge, nextEdge).y > 0f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sums the turn at every corner; a positive total means the winding that isConvex treats as
    /// convex.
    /// </summary>
    public bool IsOrder(List<Vector3> verticesList)
    {
        float sum = 0f;
        for (int i = 0; i < verticesList.Count; i++)
        {
            Vector3 cross = Vector3.Cross(verticesList[(i + 1) % verticesList.Count] - verticesList[i], verticesList[(i + 2) % verticesList.Count] - verticesList[(i + 1) % verticesList.Count]);
            sum = sum + cross.y;
        }
        return sum > 0f;
    }

    public void groupVertices(List<Vector3> verticesList, List<int> pointIndex, List<int> ConvextsList, List<int> ConcaveList, List<int> EarList)
    {
        for (int i = 0; i < pointIndex.Count; i++)
        {
            if (isConvex(verticesList, pointIndex, i))
            {
                ConvextsList.Add(pointIndex[i]);
            }
            else
            {
                ConcaveList.Add(pointIndex[i]);
            }
        }
        for (int j = 0; j < ConvextsList.Count; j++)
        {
            bool isEar = true;
            for (int k = 0; k < pointIndex.Count; k++)
            {
                // A convex corner is an ear only when no other remaining corner lies inside the
                // triangle it forms with its two ring neighbours, whose positions come from
                // finding the corner's place in pointIndex.
                if (k != (pointIndex.FindIndex((int x) => x == ConvextsList[j]) + pointIndex.Count - 1) % pointIndex.Count && k != pointIndex.FindIndex((int x) => x == ConvextsList[j]) && k != (pointIndex.FindIndex((int x) => x == ConvextsList[j]) + 1) % pointIndex.Count && isInTriangle(verticesList[pointIndex[k]], verticesList[pointIndex[(pointIndex.FindIndex((int x) => x == ConvextsList[j]) + pointIndex.Count - 1) % pointIndex.Count]], verticesList[ConvextsList[j]], verticesList[pointIndex[(pointIndex.FindIndex((int x) => x == ConvextsList[j]) + 1) % pointIndex.Count]]))
                {
                    isEar = false;
                    break;
                }
            }
            if (isEar)
            {
                EarList.Add(ConvextsList[j]);
            }
        }
    }

    public int[] splitToTriangle(List<Vector3> verticesList, List<int> pointIndex, List<int> ConvextsList, List<int> ConcaveList, List<int> EarList)
    {
        if (deep == 0)
        {
            // Sizes the output for n - 2 triangles, e.g. 5 corners give 3 triangles and 9 indices,
            // and snapshots the starting order so output indices are positions in that first
            // pointIndex, not vertex indices.
            count = (pointIndex.Count - 2) * 3;
            triangles = new int[count];
            for (int i = 0; i < pointIndex.Count; i++)
            {
                globalPointIndex.Add(pointIndex[i]);
            }
        }
        try
        {
            // Writes the ear's triangle as previous neighbour, ear, next neighbour, each mapped
            // back to its position in the snapshot.
            triangles[deep] = globalPointIndex.FindIndex((int x) => x == pointIndex[(pointIndex.FindIndex((int y) => y == EarList[0]) - 1 + pointIndex.Count) % pointIndex.Count]);
            triangles[deep + 1] = globalPointIndex.FindIndex((int x) => x == EarList[0]);
            triangles[deep + 2] = globalPointIndex.FindIndex((int x) => x == pointIndex[(pointIndex.FindIndex((int y) => y == EarList[0]) + 1) % pointIndex.Count]);
            deep += 3;
            pointIndex.Remove(EarList[0]);
            EarList.RemoveAt(0);
            // A triangle given alone is whole after its first clip.
            if (pointIndex.Count < 3)
            {
                deep = 0;
                globalPointIndex.Clear();
                return triangles;
            }
            if (pointIndex.Count == 3)
            {
                // The last triangle is built around the next ear still left from the previous
                // grouping, without regrouping.
                triangles[deep] = globalPointIndex.FindIndex((int x) => x == pointIndex[(pointIndex.FindIndex((int y) => y == EarList[0]) - 1 + pointIndex.Count) % pointIndex.Count]);
                triangles[deep + 1] = globalPointIndex.FindIndex((int x) => x == EarList[0]);
                triangles[deep + 2] = globalPointIndex.FindIndex((int x) => x == pointIndex[(pointIndex.FindIndex((int y) => y == EarList[0]) + 1) % pointIndex.Count]);
                deep = 0;
                globalPointIndex.Clear();
                return triangles;
            }
            ConvextsList.Clear();
            ConcaveList.Clear();
            EarList.Clear();
            groupVertices(verticesList, pointIndex, ConvextsList, ConcaveList, EarList);
            return splitToTriangle(verticesList, pointIndex, ConvextsList, ConcaveList, EarList);
        }
        catch
        {
            // A failed split leaves nothing behind for the next polygon.
            deep = 0;
            globalPointIndex.Clear();
            throw;
        }
    }
}
