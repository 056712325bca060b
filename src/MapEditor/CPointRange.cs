/*
 * Wraps a list of points. Clone returns a new instance with its own copy of the list, so adding or
 * removing points on one leaves the other unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MapEditor
{
    public class CPointRange : ScriptableObject
    {
        private List<Vector3> m_Points = new List<Vector3>();

        public CPointRange()
        { }

        private CPointRange(List<Vector3> points)
        {
            m_Points = new List<Vector3>(points);
        }

        public List<Vector3> Points
        {
            get { return m_Points; }
        }

        public CPointRange Clone()
        {
            CPointRange dst = new CPointRange(m_Points);

            return dst;
        }

    }
}
