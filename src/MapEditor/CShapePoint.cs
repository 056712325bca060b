/*
 * A point that several shapes can share. It holds its position, the circle points computed from
 * its x and z with 1.0f for drawing, and the set of shape IDs that use it.
 */
using System.Collections.Generic;
using SerializableCollections;
using UnityEngine;

namespace MapEditor
{
    public class CShapePoint : ScriptableObject
    {
        public class ShapeStoreTuple : SerializableDictionary2<int, bool>
        {

        }

        public CShapePoint(Vector3 point)
        {
            m_Position = point;
            m_circlePoints = new List<Vector3>(MapUtils.GetGizmosCircle(point.x, point.z, 1.0f));
        }

        private CShapePoint(Vector3 point, List<Vector3> circlePoints)
        {
            m_Position = point;
            m_circlePoints = circlePoints;
        }

        public Vector3 Position
        {
            get { return m_Position; }
        }

        public List<Vector3> CirclePoints
        {
            get { return m_circlePoints; }
        }

        public Dictionary<int, bool>.KeyCollection GetShapeIDs()
        {
            return m_Shapes.Keys;
        }

        //用来实现点共享
        public int GetCount()
        {
            return m_Shapes.Count;
        }

        /// <summary>
        /// Registers a shape on this point; true means it is the first one.
        /// </summary>
        public bool CountRef(int shapeID)
        {
            m_Shapes.Add(shapeID, true);
            return 1 == m_Shapes.Count;
        }

        /// <summary>
        /// Unregisters a shape; true means no shape uses the point any more.
        /// </summary>
        public bool ReleaseRef(int shapeID)
        {
            m_Shapes.Remove(shapeID);
            return 0 == m_Shapes.Count;
        }

        /// <summary>
        /// Recomputes the circle points so they follow the new position.
        /// </summary>
        public void SetPosition(Vector3 point)
        {
            m_Position = point;
            m_circlePoints = new List<Vector3>(MapUtils.GetGizmosCircle(point.x, point.z, 1.0f));
        }

        public CShapePoint Clone()
        {
            // The copy gets the same circle point list object; SetPosition on either point
            // replaces that list rather than editing it. Shape IDs are added to the copy one by
            // one.
            CShapePoint dst = new CShapePoint(Position, m_circlePoints);
            foreach (int shapeKey in m_Shapes.Keys)
            {
                dst.CountRef(shapeKey);
            }
            return dst;
        }

        private Vector3 m_Position;
        private List<Vector3> m_circlePoints;
        private ShapeStoreTuple m_Shapes = new ShapeStoreTuple();
    }
}
