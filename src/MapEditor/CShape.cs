/*
 * Stores an editable polygon in the XZ plane as an ordered list of points, along with a running
 * bounding rectangle that LeftTop and RightBottom mirror. AddPoint, InsertPoint, RemovePoint and
 * ReplacePoint edit the list. CloseShape marks the polygon closed and records the vertex count;
 * InShape, GetShapePoint and GetCenterPoint return their defaults until then. InShape casts a ray
 * toward large x and counts edge crossings, using segment and point-on-segment tests that share
 * CrossProduct. GetShapePoint walks the grid positions that TilePostion yields over the rectangle
 * and keeps those that pass InShape.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MapEditor
{
    public class CShape : ScriptableObject
    {
        [SerializeField]
        private List<Vector3> m_Points = new List<Vector3>();
        [SerializeField]
        public Vector3 LeftTop;
        [SerializeField]
        public Vector3 RightBottom;
        /// <summary>
        /// Packs the bounds as x = min x, y = min z, z = max x, w = max z. The point-edit methods
        /// only grow it through Min/Max against its current values.
        /// </summary>
        [SerializeField]
        public Vector4 Rectangle;

        /// <summary>
        /// Only read and written through TowerCount; none of the geometry below uses it.
        /// </summary>
        private int m_towerCount = 1;

        public CShape(int shapeID)
        {
            m_shapeID = shapeID;
        }

        /// <summary>
        /// Used by Clone; the point list is copied into a new List, so edits to the clone's points
        /// leave the source's list alone.
        /// </summary>
        CShape(int shapeID, List<Vector3> points, bool close, int vertecCount)
        {
            m_shapeID = shapeID;
            m_Points = new List<Vector3>(points);
            m_close = close;
            // The vertex count captured by CloseShape; points added afterwards do not change it.
            m_CloseCount = vertecCount;
        }

        public List<Vector3> Points
        {
            get
            {
                return m_Points;
            }
        }

        public int TowerCount
        {
            get
            {
                return m_towerCount;
            }
            set
            {
                m_towerCount = value;
            }
        }

        private int m_shapeID;
        public int ShapeID
        {
            get
            {
                return m_shapeID;
            }
        }

        private bool m_close;
        public bool Close
        {
            get
            {
                return m_close;
            }
        }

        private int m_CloseCount;
        public int VertecCount
        {
            get
            {
                return m_CloseCount;
            }
        }

        public void GetMesh()
        {
        }
        public CShape Clone()
        {
            // The cached center and the tower count are not carried over, so the clone recomputes
            // its center on demand and starts with a tower count of 1.
            CShape newShape = new CShape(ShapeID, Points, Close, m_CloseCount);
            newShape.Rectangle = Rectangle;
            newShape.LeftTop = LeftTop;
            newShape.RightBottom = RightBottom;
            return newShape;
        }
        public void AddPoint(Vector3 point)
        {
            // The y and w slots track z rather than y. Example: with Rectangle at (0,0,0,0),
            // adding (3,5,-2) gives (0,-2,3,0), so LeftTop gets x 0, z -2 and RightBottom gets x
            // 3, z 0.
            Rectangle.x = Mathf.Min(Rectangle.x, point.x);
            Rectangle.y = Mathf.Min(Rectangle.y, point.z);
            Rectangle.z = Mathf.Max(Rectangle.z, point.x);
            Rectangle.w = Mathf.Max(Rectangle.w, point.z);
            // Only x and z are copied into the corners; their y components keep whatever they held
            // before.
            LeftTop.x = Rectangle.x;
            LeftTop.z = Rectangle.y;
            RightBottom.x = Rectangle.z;
            RightBottom.z = Rectangle.w;

            Points.Add(point);
        }

        public void InsertPoint(int index, Vector3 point)
        {
            Rectangle.x = Mathf.Min(Rectangle.x, point.x);
            Rectangle.y = Mathf.Min(Rectangle.y, point.z);
            Rectangle.z = Mathf.Max(Rectangle.z, point.x);
            Rectangle.w = Mathf.Max(Rectangle.w, point.z);
            LeftTop.x = Rectangle.x;
            LeftTop.z = Rectangle.y;
            RightBottom.x = Rectangle.z;
            RightBottom.z = Rectangle.w;

            // The rectangle is already widened before Insert runs, so an out-of-range index throws
            // after the bounds have changed.
            Points.Insert(index, point);
        }

        public void RemovePoint(Vector3 point)
        {
            Rectangle.x = Mathf.Min(Rectangle.x, point.x);
            Rectangle.y = Mathf.Min(Rectangle.y, point.z);
            Rectangle.z = Mathf.Max(Rectangle.z, point.x);
            Rectangle.w = Mathf.Max(Rectangle.w, point.z);
            LeftTop.x = Rectangle.x;
            LeftTop.z = Rectangle.y;
            RightBottom.x = Rectangle.z;
            RightBottom.z = Rectangle.w;

            // List.Remove deletes only the first element that is equal by Vector3.Equals, which
            // compares components exactly.
            Points.Remove(point);
        }

        public bool ContainPoint(Vector3 point)
        {
            // Uses exact component equality, unlike the == comparisons elsewhere in this class,
            // which Unity treats as approximate.
            return Points.Contains(point);
        }

        public Vector3 GetHeadPoint()
        {
            // Throws on an empty point list, as GetTailPoint does.
            return Points[0];
        }

        public Vector3 GetTailPoint()
        {
            return Points[Points.Count - 1];
        }

        public void CloseShape()
        {
            m_close = true;
            m_CloseCount = Points.Count;
        }

        // 获取testPoint到多边形点距离最小的一点
        public Vector3 GetPointOfMinDistance(Vector3 testPoint)
        {
            // int.MaxValue serves as the starting sentinel. An empty list returns Vector3.zero,
            // and because the comparison is a strict <, a tie keeps the earlier point.
            float minDistance = int.MaxValue;
            Vector3 pointOfMinDistance = Vector3.zero;
            foreach (Vector3 point in Points)
            {
                float distance = Vector3.Distance(point, testPoint);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    pointOfMinDistance = point;
                }
            }
            return pointOfMinDistance;
        }

        /// <summary>
        /// Finds the vertex nearest to testPoint and returns it only when it is the previous or
        /// next neighbour of originPoint in list order, wrapping at both ends; otherwise it returns
        /// null.
        /// </summary>
        public Nullable<Vector3> GetNeigborPointOfMinDistance(Vector3 originPoint, Vector3 testPoint)
        {
            float minDistance = int.MaxValue;
            Vector3 pointOfMinDistance = Vector3.zero;
            int indexOfOrigin = -1;
            for (int idx = 0; idx < Points.Count; idx++)
            {
                Vector3 point = Points[idx];
                float distance = Vector3.Distance(point, testPoint);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    pointOfMinDistance = point;
                }

                if (originPoint == point)
                {
                    indexOfOrigin = idx;
                }
            }

            // Wraps the index backwards. With 4 points and the origin at index 0, the previous
            // neighbour is index 3 and the next is index 1.
            Vector3 point1 = Points[indexOfOrigin == 0 ? indexOfOrigin - 1 + Points.Count : indexOfOrigin - 1];
            if (point1 == pointOfMinDistance)
            {
                return point1;
            }

            Vector3 point2 = Points[indexOfOrigin == Points.Count - 1 ? indexOfOrigin + 1 - Points.Count : indexOfOrigin + 1];
            if (point2 == pointOfMinDistance)
            {
                return point2;
            }

            return null;
        }

        /// <summary>
        /// Treats start→end as an edge of the polygon and collects the vertices met when walking on
        /// past the end, away from the start, up to and including the vertex nearest to testPoint.
        /// The result is empty if that nearest vertex is either endpoint, or if the end is not
        /// adjacent to the start.
        /// </summary>
        public List<Vector3> GetPointsOfMinDistance(Vector3 pointStartOfLine, Vector3 pointEndOfLine, Vector3 testPoint)
        {
            List<Vector3> pointsPassBy = new List<Vector3>();

            float minDistance = int.MaxValue;
            Vector3 pointOfMinDistance = Vector3.zero;
            int indexOfOrigin = -1;
            int indexOfMinDistance = -1;
            for (int idx = 0; idx < Points.Count; idx++)
            {
                Vector3 point = Points[idx];
                float distance = Vector3.Distance(point, testPoint);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    pointOfMinDistance = point;
                    indexOfMinDistance = idx;
                }

                if (pointStartOfLine == point)
                {
                    indexOfOrigin = idx;
                }
            }
            if (pointStartOfLine == pointOfMinDistance)
            {
                return pointsPassBy;
            }
            if (pointEndOfLine == pointOfMinDistance)
            {
                return pointsPassBy;
            }

            // A direction of 0 means the end is neither neighbour of the start, which skips the
            // loop. If both neighbours match, the next neighbour wins because it is checked
            // second.
            int direction = 0;
            int nearIndex = 0;
            nearIndex = indexOfOrigin == 0 ? indexOfOrigin - 1 + Points.Count : indexOfOrigin - 1;
            Vector3 nearPoint = Points[nearIndex];
            if (nearPoint == pointEndOfLine)
            {
                direction = -1;
            }
            int nextIndex = indexOfOrigin == Points.Count - 1 ? indexOfOrigin + 1 - Points.Count : indexOfOrigin + 1;
            nearPoint = Points[nextIndex];
            if (nearPoint == pointEndOfLine)
            {
                nearIndex = nextIndex;
                direction = 1;
            }

            // Steps one beyond the end. Example: 6 points, start 2, end 3 gives direction 1 and a
            // first index of 4; with the nearest vertex at 5 the result is [P4, P5]. With end 1
            // instead, direction is -1, the walk starts at 0, and the result is [P0, P5].
            nearIndex = (nearIndex + direction + Points.Count) % Points.Count;
            int forIndex = nearIndex;
            // Collects the points from beyond the line's end up to and including the nearest one.
            while (direction != 0)
            {
                // Adding Count before the modulo keeps indices valid when forIndex goes negative
                // while stepping by -1.
                pointsPassBy.Add(Points[(Points.Count + forIndex) % Points.Count]);
                if ((Points.Count + forIndex) % Points.Count == indexOfMinDistance)
                    break;
                forIndex += direction;
            }

            return pointsPassBy;
        }
        
        //获取图案内点
        public IEnumerable<Vector2> GetShapePoint()
        {
            // Passes the rectangle's min corner plus its width and depth. Each grid position is
            // read as (x, z) at y 0 and yielded only if it lies inside; the work is deferred until
            // enumeration.
            foreach (var pos in TilePostion.GetWorldIntPos2(Rectangle.x, Rectangle.y, Rectangle.z - Rectangle.x, Rectangle.w - Rectangle.y))
            {
                Vector3 v3Pos = new Vector3(pos.x, 0, pos.y);
                if (InShape(v3Pos))
                    yield return pos;
            }
        }

        public bool InShape(Vector3 point)
        {
            // An open shape contains no points.
            if (!m_close)
            {
                return false;
            }

            // Half-open bounds test: a point on the max x or max z edge returns false here, even
            // if it lies on a polygon edge. Example: with bounds (0,0,4,4), the point (4, 0, 2) is
            // rejected.
            if (!(Rectangle.x <= point.x && (point.x < Rectangle.z) &&
                Rectangle.y <= point.z && (point.z < Rectangle.w)))
            {
                return false;
            }

            //  射线法
            var pointOfMaxX = new Vector3(int.MaxValue, 0, point.z);
            var crossPointCount = 0;

            // The do-while visits each edge once, including the closing edge from the last point
            // back to the first, and stops when i wraps back to 0.
            var i = 0;
            var n = Points.Count;
            var currentPoint = Points[i];
            do
            {
                i = (i + 1) % n;
                var nextPoint = Points[i];
                // 点在线上
                if (IsPointInLine(point, currentPoint, nextPoint))
                {
                    return true;
                }

                // 线段平行x轴
                if (currentPoint.z == nextPoint.z)
                {
                    // 射线上
                }
                else if (IsPointInLine(currentPoint, point, pointOfMaxX))
                {
                    // When the ray passes through a vertex, an edge counts only if that vertex is
                    // its higher-z end. A peak is then counted twice, a valley zero times, and a
                    // pass-through vertex once, which keeps the parity right.
                    if (currentPoint.z > nextPoint.z)
                    {
                        crossPointCount++;
                    }
                }
                else if (IsPointInLine(nextPoint, point, pointOfMaxX))
                {
                    if (nextPoint.z > currentPoint.z)
                    {
                        crossPointCount++;
                    }
                }
                else if (IsLineSegmentIntersect(pointOfMaxX, point, currentPoint, nextPoint))
                {
                    // Horizontal edges are excluded by the branch above, so only edges the ray
                    // actually crosses reach this test.
                    crossPointCount++;
                }
                currentPoint = nextPoint;
            }
            while (i > 0);

            // An odd number of crossings means the point is inside.
            if (crossPointCount % 2 == 0)
            {
                return false;
            }

            return true;
        }

        public void ReplacePoint(Vector3 originalPoint, Vector3 newPoint)
        {
            // Replaces only the first vertex equal under Unity's approximate ==. The rectangle and
            // the cached center are not updated.
            bool isfind = false;
            for (int idx = 0; idx < Points.Count; idx++)
            {
                if (Points[idx] == originalPoint)
                {
                    isfind = true;
                    Points[idx] = newPoint;
                    break;
                }
            }
        }

        /// <summary>
        /// Filled on the first GetCenterPoint call after closing; once set it is returned as is,
        /// and nothing in this class clears it.
        /// </summary>
        private Vector3? m_centerPoint = null;
        public Vector3 GetCenterPoint()
        {
            if (!m_close)
            {
                return Vector3.zero;
            }

            if (m_centerPoint == null)
            {
                m_centerPoint = CalCenterPoint();
            }

            return m_centerPoint.Value;
        }

        public Vector3 CalCenterPoint()
        {
            // Shoelace centroid over every point in the list, not just the closed vertex count. A
            // is the signed area, and because its sign cancels in the division, either winding
            // gives the same result. Example: the square (0,0),(2,0),(2,2),(0,2) gives A = 4 and
            // both sums 24, so 24/24 puts the center at (1, 0, 1).
            double A = 0.0;
            Vector3 c = Vector3.zero;
            for (int idx = 0; idx < Points.Count; idx++)
            {
                Vector3 point1 = Points[idx];
                Vector3 point2 = Points[(idx + 1) % Points.Count];

                A += (point1.x * point2.z - point2.x * point1.z) / 2.0f;
                c.x += (point1.x * point2.z - point2.x * point1.z) * (point1.x + point2.x);
                c.z += (point1.x * point2.z - point2.x * point1.z) * (point1.z + point2.z);
            }

            c.x = c.x / (float)(6.0 * A);
            c.z = c.z / (float)(6.0 * A);
            return c;
        }

        // 判断线断是否相交
        bool IsLineSegmentIntersect(Vector3 pointStartOfLineA, Vector3 pointEndOfLineA, Vector3 pointStartOfLineB, Vector3 pointEndOfLineB)
        {
            // A cheap bounding-box rejection runs first. It also rules out collinear segments that
            // do not overlap, which the cross-product products alone would accept.
            if (!IsLineSegmentExclusive(pointStartOfLineA, pointEndOfLineA, pointStartOfLineB, pointEndOfLineB))
            {
                return false;
            }

            // 判断A起点在线段B的哪边
            double multA = CrossProduct(pointStartOfLineA.x - pointStartOfLineB.x, pointStartOfLineA.z - pointStartOfLineB.z, pointEndOfLineB.x - pointStartOfLineB.x, pointEndOfLineB.z - pointStartOfLineB.z);
            // 判断A终点在线段B的哪边
            double multB = CrossProduct(pointEndOfLineA.x - pointStartOfLineB.x, pointEndOfLineA.z - pointStartOfLineB.z, pointEndOfLineB.x - pointStartOfLineB.x, pointEndOfLineB.z - pointStartOfLineB.z);
            // 判断B起点在线段A的哪边
            double multC = CrossProduct(pointStartOfLineB.x - pointStartOfLineA.x, pointStartOfLineB.z - pointStartOfLineA.z, pointEndOfLineA.x - pointStartOfLineA.x, pointEndOfLineA.z - pointStartOfLineA.z);
            // 判断B终点在线段A的哪边
            double multD = CrossProduct(pointEndOfLineB.x - pointStartOfLineA.x, pointEndOfLineB.z - pointStartOfLineA.z, pointEndOfLineA.x - pointStartOfLineA.x, pointEndOfLineA.z - pointStartOfLineA.z);

            // A product ≤ 0 means the two endpoints lie on opposite sides of the other segment or
            // touch it, so segments that merely touch count as intersecting.
            return (multA * multB <= 0) && (multC * multD <= 0);
        }

        // 判断两条线段的外接矩形是否相交
        bool IsLineSegmentExclusive(Vector3 pointStartOfLineA, Vector3 pointEndOfLineA, Vector3 pointStartOfLineB, Vector3 pointEndOfLineB)
        {
            Vector4 rectangleA = new Vector4(Mathf.Min(pointStartOfLineA.x, pointEndOfLineA.x), Mathf.Min(pointStartOfLineA.z, pointEndOfLineA.z), Mathf.Max(pointStartOfLineA.x, pointEndOfLineA.x), Mathf.Max(pointStartOfLineA.z, pointEndOfLineA.z));
            Vector4 rectangleB = new Vector4(Mathf.Min(pointStartOfLineB.x, pointEndOfLineB.x), Mathf.Min(pointStartOfLineB.z, pointEndOfLineB.z), Mathf.Max(pointStartOfLineB.x, pointEndOfLineB.x), Mathf.Max(pointStartOfLineB.z, pointEndOfLineB.z));
            return IsRectIntersect(rectangleA, rectangleB);
        }

        // 判断两个四边形是否相交
        bool IsRectIntersect(Vector4 rectangleA, Vector4 rectangleB)
        {
            // The comparisons are inclusive, so boxes that only share an edge or a corner count as
            // intersecting.
            if ((rectangleA.z >= rectangleB.x && rectangleB.z >= rectangleA.x) && (rectangleA.w >= rectangleB.y && rectangleB.w >= rectangleA.y))
            {
                return true;
            }
            return false;
        }

        // 计算向量叉乘
        double CrossProduct(float x1, float y1, float x2, float y2)
        {
            // The z component of the 2D cross product. Its sign tells which side of the second
            // vector the first lies on, and zero means collinear.
            return (x1 * y2) - (x2 * y1);
        }

        // 判断点是否在线段上
        bool IsPointInLine(Vector3 point, Vector3 pointStartOfLine, Vector3 pointEndOfLine)
        {
            // Range check first, so that a point that is collinear but lies outside the segment is
            // rejected.
            if (!(point.x >= Mathf.Min(pointStartOfLine.x, pointEndOfLine.x) && point.x <= Mathf.Max(pointStartOfLine.x, pointEndOfLine.x) &&
                point.z >= Mathf.Min(pointStartOfLine.z, pointEndOfLine.z) && point.z <= Mathf.Max(pointStartOfLine.z, pointEndOfLine.z)))
            {
                return false;
            }

            // 三点共线
            double mult = CrossProduct(pointStartOfLine.x - point.x, pointStartOfLine.z - point.z, pointEndOfLine.x - point.x, pointEndOfLine.z - point.z);
            // Requires the float cross product to be exactly zero to count as collinear.
            if (mult != 0)
            {
                return false;
            }
            return true;
        }
    }
}
