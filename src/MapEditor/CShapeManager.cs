/*
 * Keeps the editor's polygon shapes in three serialized tables: shapes by ID, shape points by
 * position along with the shapes that use each point, and a grid of 50-unit cells on the XZ plane
 * that lists the points in each cell for nearby lookups. The Can methods check a proposed edit
 * against distance rules, and the matching methods then apply it. A point enters m_Points and its
 * grid cell together and leaves them together. Edited shapes, points and cells are taken through
 * Clone, changed and stored back under their key. Gate placement snaps a click to a tile, finds
 * the nearest edge of a shape, inserts the point into every shape sharing that edge and computes
 * offset vectors for the shapes on each side.
 */
using UnityEngine;
using System.Collections.Generic;
using SerializableCollections;

namespace MapEditor
{
    [System.Serializable]
    public class CShapeManager : ScriptableObject
    {
        [System.Serializable]
        public class ShapeIndexTuple : SerializableDictionary2<int, CShape>
        { }


        /// <summary>
        /// 存放所有形状点的关联关系
        /// ，是形状点的检索表
        /// </summary>
        [System.Serializable]
        public class PointIndexTuple : SerializableDictionary2<Vector3, CShapePoint>
        { }

        /// <summary>
        /// Grid of point cells keyed by (floor(x / 50), floor(z / 50)), the same key
        /// AddPointToRange and the removal code build.
        /// </summary>
        [System.Serializable]
        public class PointRangeTuple : SerializableDictionary2<Vector2, CPointRange>
        { }


        /// <summary>
        /// 记录上次最大的形状ID
        /// </summary>
        [SerializeField]
        private int m_ShapeID;


        /// <summary>
        /// 存放所有形状的区域
        /// 为了效率考虑，暂时启用代替形状数组
        /// </summary>
        [SerializeField]
        private ShapeIndexTuple m_Shapes = new ShapeIndexTuple();

        /// <summary>
        /// 存放所有形状点的关联关系
        /// 是形状点的检索表
        /// </summary>
        [SerializeField]
        private PointIndexTuple m_Points = new PointIndexTuple();

        /// <summary>
        /// 存放所有形状点的临近坐标
        /// 方便快速查找形状点
        /// </summary>
        [SerializeField]
        private PointRangeTuple m_Ranges = new PointRangeTuple();

        /// <summary>
        /// Returns a read-only live view of the shape table, so shapes added or removed later
        /// through this manager show up in it.
        /// </summary>
        public Dictionary<int, CShape>.ValueCollection GetShapes()
        {
            return m_Shapes.Values;
        }
        /// <summary>
        /// Positions of all shape points; GetShapePoints gives the matching point records.
        /// </summary>
        public Dictionary<Vector3, CShapePoint>.KeyCollection GetPoints()
        {
            return m_Points.Keys;
        }

        public Dictionary<Vector3, CShapePoint>.ValueCollection GetShapePoints()
        {
            return m_Points.Values;
        }

        /// <summary>
        /// Returns the table itself, so changes made through it bypass the point and cell tables.
        /// </summary>
        public Dictionary<int, CShape> GetAllShapes()
        {
            return m_Shapes;
        }

        /// <summary>
        /// True when both ends are used by the same number of shapes and that number is above one:
        /// counts 2 and 2 give true, while 2 and 3 or 1 and 1 give false. Both positions must be
        /// keys of m_Points or the lookup throws KeyNotFoundException.
        /// </summary>
        public bool IsRefencedLine(Vector3 pointStartOfLine, Vector3 pointEndOfLine)
        {
            int nStartCount = m_Points[pointStartOfLine].GetCount();
            int nEndCount = m_Points[pointEndOfLine].GetCount();
            return (nStartCount == nEndCount && nStartCount > 1);
        }

        /// <summary>
        /// AddPointToShape increments before use, so after SetNextShapeID(5) the next new shape
        /// gets ID 6.
        /// </summary>
        public void SetNextShapeID(int nextID)
        {
            m_ShapeID = nextID;
        }


        public CShape GetShape(int shapeID)
        {
            return m_Shapes[shapeID];
        }


        /// <summary>
        /// 检查是否可以删除某个形状
        /// </summary>
        /// <param name="shapeID"></param>
        public bool CanRemoveShape(int shapeID)
        {
            // Only closed shapes may be removed; an unknown ID throws KeyNotFoundException.
            CShape shape = m_Shapes[shapeID];
            if (!shape.Close)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除指定形状
        /// </summary>
        /// <param name="shapeID"></param>
        public void RemoveShape(int shapeID)
        {
            CShape shape = m_Shapes[shapeID];
            // Each point drops this shape's reference. When ReleaseRef returns true, the point
            // leaves both m_Points and its grid cell, while points still held by other shapes
            // stay.
            foreach (Vector3 v in shape.Points)
            {
                CShapePoint sp = m_Points[v];
                if (sp.ReleaseRef(shapeID))
                {
                    m_Points.Remove(v);
                    Vector2 key = new Vector2(Mathf.FloorToInt(v.x / 50), Mathf.FloorToInt(v.z / 50));
                    m_Ranges[key].Points.Remove(v);
                }
            }
            m_Shapes.Remove(shapeID);
        }

        /// <summary>
        /// 检查是否可以闭合某个形状
        /// </summary>
        /// <param name="shapeID"></param>
        public bool CanCloseShape(int shapeID, Vector3 point, int minDistance)
        {
            CShape shape = m_Shapes[shapeID];
            int nPointsCount = shape.Points.Count;
            //如果少于3个点，不能闭合
            if (nPointsCount < 3)
            {
                return false;
            }

            //获取当前闭合段起始点
            Vector3 headPos = shape.GetHeadPoint();
            //如果指定的点离闭合段起始点太远，不允许闭合
            if (IsDistanceGreaterThan(headPos, point, minDistance))
            {
                return false;
            }
            // A point at exactly minDistance from the head still allows closing, because only a
            // strictly greater distance is rejected.
            return true;
        }

        public void CloseShape(int shapeID)
        {
            int nPointsCount = m_Points.Count;

            // The closed copy replaces the stored shape under the same ID.
            CShape shape = m_Shapes[shapeID].Clone();
            shape.CloseShape();
            m_Shapes[shapeID] = shape;
        }

        /// <summary>
        /// With allowSkipVerified the spacing check is skipped. Otherwise every stored point is
        /// tested, an empty table accepts any point, and a point at exactly minDistance from an
        /// existing one is rejected.
        /// </summary>
        public bool CanAddPointToShape(Vector3 point, int minDistance, bool allowSkipVerified)
        {
            if (allowSkipVerified)
            {
                return true;
            }

            foreach (Vector3 v in m_Points.Keys)
            {
                if (!IsDistanceGreaterThan(v, point, minDistance))
                {
                    return false;
                }
            }

            return true;
        }

        public bool CanAppendPointToShape(int shapeID, Vector3 point, int minDistance)
        {
            CShape shape = m_Shapes[shapeID];

            // Appending needs the new point to be strictly farther than minDistance from the
            // shape's tail point; headPos holds that tail point here.
            Vector3 headPos = shape.GetTailPoint();
            if (!IsDistanceGreaterThan(headPos, point, minDistance))
            {
                return false;
            }

            return true;
        }

        public bool CanMovePoint(Vector3 srcPoint, Vector3 destPoint, int minDistanced)
        {
            return true;
        }

        /// <summary>
        /// The per-axis test comes first: if any coordinate differs by more than minDistance, the
        /// straight-line distance must too, so the square root is skipped. Example with minDistance
        /// 4: A (0,0,0) and B (3,0,4) pass no axis test, and sqrt(9 + 16) = 5 &gt; 4 gives true;
        /// with minDistance 5 the result is false, since equal is not greater.
        /// </summary>
        private bool IsDistanceGreaterThan(Vector3 pointA, Vector3 pointB, int minDistance)
        {
            if (Mathf.Abs(pointA.x - pointB.x) > minDistance || Mathf.Abs(pointA.y - pointB.y) > minDistance || Mathf.Abs(pointA.z - pointB.z) > minDistance)
            {
                return true;
            }

            float fX = pointA.x - pointB.x;
            float fY = pointA.y - pointB.y;
            float fZ = pointA.z - pointB.z;
            if (Mathf.Sqrt(fX * fX + fY * fY + fZ * fZ) > minDistance)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 在画形状模式下时添加形状点
        /// </summary>
        /// <param name="point"></param>
        public int AddPointToShape(Vector3 point)
        {
            // Each call starts a new shape holding only this point and returns its ID.
            m_ShapeID++;
            CShape shape = new CShape(m_ShapeID);
            m_Shapes.Add(m_ShapeID, shape);

            CShapePoint sp = null;
            // A new position enters m_Points and its grid cell; an existing one is shared, and its
            // record gains this shape's reference.
            if (!m_Points.ContainsKey(point))
            {
                sp = new CShapePoint(point);
                m_Points.Add(point, sp);

                AddPointToRange(point);
            }
            else
            {
                sp = m_Points[point].Clone();
            }

            shape.AddPoint(point);
            sp.CountRef(m_ShapeID);
            // Stores the updated record back; for a new point this overwrites the entry added
            // above with the same record.
            m_Points[point] = sp;

            return m_ShapeID;
        }

        /// <summary>
        /// Adds the point at the end of an existing shape, sharing the point record if the position
        /// is already in use.
        /// </summary>
        public void AppendPointToShape(int shapeID, Vector3 point)
        {
            CShape shape = m_Shapes[shapeID].Clone();
            CShapePoint sp = null;
            if (m_Points.ContainsKey(point))
            {
                sp = m_Points[point].Clone();
            }
            else
            {
                sp = new CShapePoint(point);
                m_Points.Add(point, sp);

                AddPointToRange(point);
            }

            shape.AddPoint(point);
            sp.CountRef(shapeID);

            m_Shapes[shapeID] = shape;
            m_Points[point] = sp;
        }

        //计算一个形状的顶点
        private Vector3[] CalculateShapePoints()
        {
            int rows = CMap.Instance.nRows;
            int cols = CMap.Instance.nCols;
            EMapType type = CMap.Instance.mapType;

            Vector3[] points = new Vector3[4];
            // These are the corners of the tile grid one tile past the last row and column: (0,0),
            // (0,cols+1), (rows+1,cols+1) and (rows+1,0). They are converted to world positions
            // and laid on y = 0, with TPostoWPos's y used as z.
            Vector2 point1 = new Vector2(0, 0);
            Vector2 point2 = new Vector2(0, 1 + cols);
            Vector2 point3 = new Vector2(1 + rows, 1 + cols);
            Vector2 point4 = new Vector2(1 + rows, 0);

            point1 = TilePostion.TPostoWPos(point1);
            point2 = TilePostion.TPostoWPos(point2);
            point3 = TilePostion.TPostoWPos(point3);
            point4 = TilePostion.TPostoWPos(point4);

            points[0] = new Vector3(point1.x, 0, point1.y);
            points[1] = new Vector3(point2.x, 0, point2.y);
            points[2] = new Vector3(point3.x, 0, point3.y);
            points[3] = new Vector3(point4.x, 0, point4.y);
            return points;
        }
        public void AppendAllPointToShape(int shapeID)
        {
            // Adds a new empty shape under ID 1 first, and Dictionary.Add throws ArgumentException
            // if ID 1 already exists. If shapeID is 1, the shape cloned next is this empty one.
            CShape shape = new CShape(1);
            m_Shapes.Add(1, shape);

            shape = m_Shapes[shapeID].Clone();

            // The four map corners are appended in order, and each gains a reference from shapeID.
            Vector3[] points = CalculateShapePoints();
            for (int i = 0; i < 4; i++)
            {
                CShapePoint sp = null;
                if (m_Points.ContainsKey(points[i]))
                {
                    sp = m_Points[points[i]].Clone();
                    m_Points[points[i]] = sp;
                }
                else
                {
                    sp = new CShapePoint(points[i]);
                    m_Points.Add(points[i], sp);
                    AddPointToRange(points[i]);
                    m_Points[points[i]] = sp;
                }


                shape.AddPoint(points[i]);
                sp.CountRef(shapeID);
            }

            m_Shapes[shapeID] = shape;
        }

        public void AddCheckPointToShape(int shapeID, Vector3 point, float lengthMarch, float lengthGatePos)
        {
            // Converting world to tile and back to world snaps the click to its tile's world
            // position; y is then set to 0.
            Vector2 temp = TilePostion.WPostoTPos(new Vector2(point.x, point.z));
            Vector2 p = TilePostion.TPostoWPos(new Vector2(temp.x, temp.y));
            Vector3 v3Point = new Vector3(p.x, 0, p.y);

            // Finds the nearest edge, inserts the snapped point into every shape holding that edge
            // and collects their IDs. The insertion happens before the two-shape check below, so
            // it remains even when no gate is added.
            List<Vector3> vecStartAndEnd = GetLineStartAndEndPoint(shapeID, v3Point);
            List<int> things = SearchInShapesPoint(vecStartAndEnd, v3Point);
            List<Vector3> marchPoints = GetMarchPoints(shapeID, vecStartAndEnd, things, v3Point, lengthMarch);
            List<Vector3> gatePos = GetGatePos(shapeID, vecStartAndEnd, things, v3Point, lengthGatePos);
            // A gate is made only when exactly two shapes share the edge.
            if (things.Count == 2)
            {
                AddGateToArea(things, v3Point, marchPoints, gatePos);
            }
            else
            {
                Debug.Log("error add gate!!! ");
            }
        }

        //计算阵地外延偏移
        public List<Vector3> GetMarchPoints(int shapeID, List<Vector3> points, List<int> shapes, Vector3 clickPoint, float length)
        {
            // The offset runs along the bisector of the directions from the click to the two edge
            // ends. Example: directions (1,0,0) and (0,0,1) with length 2 give about (1.41, 0,
            // 1.41). The clicked shape gets the negated vector and every other shape the vector
            // itself, one entry per ID in shapes, in the same order.
            List<Vector3> vecList = new List<Vector3>();
            Vector3 v1 = points[0];
            Vector3 v2 = points[1];
            Vector3 vec1 = v1 - clickPoint;
            Vector3 vec2 = v2 - clickPoint;
            Vector3 v3 = vec1.normalized + vec2.normalized;
            Vector3 pos1 = length * v3.normalized;
            Vector3 pos2 = -length * v3.normalized;

            for (int i = 0; i < shapes.Count; i++)
            {
                if (shapes[i] == shapeID)
                {
                    vecList.Add(pos2);//点击形状要向形状内偏移
                }
                else
                {
                    vecList.Add(pos1);
                }
            }
            return vecList;
        }

        //计算阵地出口
        public List<Vector3> GetGatePos(int shapeID, List<Vector3> points, List<int> shapes, Vector3 clickPoint, float length)
        {
            // pos1 runs length units toward the first edge end and pos2 toward the second; the
            // clicked shape gets pos2 and every other shape gets pos1, in the order of shapes.
            List<Vector3> vecList = new List<Vector3>();
            Vector3 v1 = points[0];
            Vector3 v2 = points[1];
            Vector3 vec1 = v1 - clickPoint;
            Vector3 vec2 = v2 - clickPoint;
            Vector3 pos1 = length * vec1.normalized;
            Vector3 pos2 = length * vec2.normalized;

            for (int i = 0; i < shapes.Count; i++)
            {
                if (shapes[i] == shapeID)
                {
                    vecList.Add(pos2);
                }
                else
                {
                    vecList.Add(pos1);
                }
            }
            return vecList;
        }
        //点到直线的距离
        public float PointToLineDistance(Vector3 point, Vector3 startPoint, Vector3 endPoint)
        {
            //三角形面积/起点终点距离=点到直线距离
            Vector3 c = endPoint - startPoint;
            // |c × d| is the area of the parallelogram on the segment, so dividing by |c| leaves
            // the height to the infinite line. Example: start (0,0,0), end (4,0,0) and point
            // (1,0,3) give c × d = (0,-12,0), and 12 / 4 = 3. A zero-length segment gives 0 / 0,
            // which is NaN.
            Vector3 d = point - startPoint;
            float e = c.magnitude;
            Vector3 f = Vector3.Cross(c, d);
            float s = Mathf.Abs(f.magnitude) / e;
            return s;
        }

        //判断过点的起点、终点是否与直线相交
        public bool isCrossOutLine(Vector3 point, Vector3 startPoint, Vector3 endPoint)
        {
            //参数当中要用到极坐标角度，所以过点的所有向量都要舍弃y值，
            //向量转换为only X 和*only Z坐标系, 计算夹角
            Vector2 translateEndPoint = new Vector2(endPoint.x - startPoint.x, endPoint.z - startPoint.z);
            // Returns true when the point's XZ projection falls beyond either end of the segment,
            // that is, when the angle at either end is obtuse. Example with start (0,0) and end
            // (4,0): point (5,1) gives dots 20 and -4, so true; point (2,3) gives 8 and 8, so
            // false. A point level with an end gives 0 and counts as inside.
            Vector2 translatePointOne = new Vector2(point.x - startPoint.x, point.z - startPoint.z);
            Vector2 translatePointTwo = new Vector2(point.x - endPoint.x, point.z - endPoint.z);
            //向量内积等于向量模乘积乘以cos夹角
            float dotCos = Vector2.Dot(translateEndPoint, translatePointOne);
            float dotCos2 = Vector2.Dot(translatePointTwo, -translateEndPoint);
            //当向量夹角大于90度时为钝角，钝角向量会在直线外侧与直线相交不过
            bool bType = (dotCos2 >= 0 && dotCos >= 0);
            return !bType;
        }

        //求过区域内一点最近的一条线段
        public List<Vector3> GetLineStartAndEndPoint(int shapeID, Vector3 point)
        {
            // Checks every edge, including the closing edge from the last point back to the first,
            // and keeps the nearest edge whose perpendicular foot lies within it; an edge whose
            // distance is NaN never compares less and is passed over.
            CShape shape = m_Shapes[shapeID].Clone();
            List<Vector3> vecList = new List<Vector3>();
            int nPointsCount = shape.Points.Count;
            float fDistance = 999999;
            int nIndex = 0;

            for (int i = 0; i < shape.Points.Count; ++i)
            {
                Vector3 pointStart = shape.Points[i];
                Vector3 pointEnd = shape.Points[(i + 1) % nPointsCount];
                float distance = PointToLineDistance(point, pointStart, pointEnd);
                if (distance < fDistance && !isCrossOutLine(point, pointStart, pointEnd))
                {
                    fDistance = distance;
                    nIndex = i;
                }
            }

            // If no edge qualified, nIndex stays 0 and the first edge is returned. The list holds
            // the edge's first point, then the point after it.
            Vector3 vEnd = shape.Points[nIndex];
            Vector3 vStart = shape.Points[(nIndex + 1) % nPointsCount];
            vecList.Add(vEnd);
            vecList.Add(vStart);
            return vecList;
        }

        /// <summary>
        /// 从所有包含给定点的形状中删除该点
        /// </summary>
        /// <param name="point"></param>
        public void RemovePointFromShape(Vector3 point)
        {
            // Edited copies are gathered and written back after the loop, so m_Shapes is not
            // changed while its values are being enumerated.
            List<CShape> shapes = new List<CShape>();
            foreach (CShape shape in GetShapes())
            {
                if (!shape.ContainPoint(point))
                {
                    continue;
                }

                CShape result = shape.Clone();
                result.RemovePoint(point);

                //从point的列表删除引用
                if (m_Points.ContainsKey(point))
                {
                    m_Points.Remove(point);
                    Vector2 key = new Vector2(Mathf.FloorToInt(point.x / 50), Mathf.FloorToInt(point.z / 50));
                    m_Ranges[key].Points.Remove(point);
                }

                shapes.Add(result);
            }


            foreach (CShape shape in shapes)
            {
                m_Shapes[shape.ShapeID] = shape;
            }
        }

        /// <summary>
        /// 根据起点及终点判断对应的形状块
        /// 找到被切至的形状块
        /// </summary>
        /// <param name="vecList"></param>
        /// <param name="point"></param>
        public List<int> SearchInShapesPoint(List<Vector3> vecList, Vector3 point)
        {
            List<int> result = new List<int>();
            List<CShape> vs = new List<CShape>();

            Vector3 start = vecList[0];
            Vector3 end = vecList[1];
            // Visits every shape holding both edge ends, which for a shared edge means each shape
            // on either side of it.
            foreach (CShape shape in GetShapes())
            {
                if (!shape.ContainPoint(start) || !shape.ContainPoint(end))
                {
                    continue;
                }

                CShape vsResult = shape.Clone();
                int indexEnd = -1;
                int indexStart = -1;
                indexEnd = shape.Points.IndexOf(start);
                indexStart = shape.Points.IndexOf(end);
                int max = Mathf.Max(indexEnd, indexStart);
                int min = Mathf.Min(indexEnd, indexStart);
                // Adjacent indexes get the point between them. Otherwise, as for the closing edge
                // whose ends sit at the first and last index, the point goes after the larger
                // index. Example: a 5-point shape with ends at 4 and 0 inserts at 5, after the
                // last point, while ends at 2 and 3 insert at 3.
                if (max - min == 1)
                {
                    vsResult.InsertPoint(max, point);
                }
                else
                {
                    vsResult.InsertPoint(max + 1, point);
                }

                CShapePoint sp = null;
                //添加一个形状点关联的形状ID列表
                if (m_Points.ContainsKey(point))
                {
                    sp = m_Points[point].Clone();
                }
                else
                {
                    sp = new CShapePoint(point);
                    m_Points.Add(point, sp);

                    AddPointToRange(point);
                }

                // Each updated shape adds its own reference, so a point inserted into two shapes
                // ends this call with both their IDs.
                sp.CountRef(vsResult.ShapeID);
                m_Points[point] = sp;
                vs.Add(vsResult);
                result.Add(vsResult.ShapeID);
            }


            // Written back after the loop, so m_Shapes is not changed while GetShapes is being
            // enumerated.
            foreach (CShape shape in vs)
            {
                m_Shapes[shape.ShapeID] = shape;
            }

            return result;
        }

        public void MovePoint(Vector3 srcPoint, Vector3 destPoint)
        {

            { //删除范围点容器
                // The record moves to the new position with its shape references intact. destPoint
                // must not already be a key, because Dictionary.Add throws.
                CShapePoint sp = m_Points[srcPoint].Clone();
                m_Points.Remove(srcPoint);
                // Only the moved point leaves its cell; the cell's other points stay findable.
                Vector2 key = new Vector2(Mathf.FloorToInt(srcPoint.x / 50), Mathf.FloorToInt(srcPoint.z / 50));
                CPointRange pr = m_Ranges[key].Clone();
                pr.Points.Remove(srcPoint);
                m_Ranges[key] = pr;
                sp.SetPosition(destPoint);
                
                //添加目标点
                m_Points.Add(destPoint, sp);
                AddPointToRange(destPoint);
                
                // Every shape that referenced the old position has it replaced with the new one.
                foreach (int i in sp.GetShapeIDs())
                {
                    CShape shape = m_Shapes[i].Clone();
                    shape.ReplacePoint(srcPoint, destPoint);
                    m_Shapes[i] = shape;
                }
            }
        }

        public bool SelectShapeByPoint()
        {
            return false;
        }

        /// <summary>
        /// The cell key is (col, row) = (floor(x / 50), floor(z / 50)). Floor keeps negative
        /// positions in the right cell: x = -10 gives column -1, and x = 120 with z = 60 gives cell
        /// (2, 1).
        /// </summary>
        private void AddPointToRange(Vector3 point)
        {
            int row = Mathf.FloorToInt(point.z / 50);
            int col = Mathf.FloorToInt(point.x / 50);
            Vector2 key = new Vector2(col, row);
            CPointRange pr = null;
            // An existing cell is taken through Clone and stored back before the point is added to
            // it.
            if (m_Ranges.ContainsKey(key))
            {
                pr = m_Ranges[key].Clone();
                m_Ranges[key] = pr;
            }
            else
            {
                pr = new CPointRange();
                m_Ranges.Add(key, pr);
            }

            pr.Points.Add(point);
        }

        /// <summary>
        /// Finds the closest stored point strictly within minDistance, or returns null. Only the
        /// cell holding the query point is searched, since GetNearRanges returns one key, so a
        /// close point just across a cell border is not found.
        /// </summary>
        public Vector3? GetNearPoint(Vector3 point, int minDistance)
        {
            List<Vector2> ranges = GetNearRanges(point, minDistance);

            Vector3? result = null;
            float temp = int.MaxValue;
            foreach (Vector2 key in ranges)
            {
                if (m_Ranges.ContainsKey(key))
                {
                    CPointRange pr = m_Ranges[key];

                    float d = 0;
                    foreach (Vector3 p in pr.Points)
                    {
                        d = Vector3.Distance(p, point);
                        if (d < minDistance && temp > d)
                        {
                            temp = d;
                            result = p;
                        }
                    }
                }
            }

            return result;
        }

        private List<Vector2> GetNearRanges(Vector3 point, int minDistance)
        {
            int row = Mathf.FloorToInt(point.z / 50);
            int col = Mathf.FloorToInt(point.x / 50);
            List<Vector2> result = new List<Vector2>();
            result.Add(new Vector2(col, row));

            return result;
        }

        public void AddAreaContainer(int shapeID)
        {
        }

        public void DelteAreaContainer(int shapeID)
        {
        }

        public Vector3 GetCenterPoint(int shapeID)
        {
            CShape shape = m_Shapes[shapeID];
            return shape.GetCenterPoint();
        }

        public void AddGateToArea(List<int> shapeIds, Vector3 point, List<Vector3> marchPoints, List<Vector3> gatePos)
        {
        }
    }
}
