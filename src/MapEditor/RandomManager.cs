/*
 * Lazily created singleton that forwards to UnityEngine.Random.Range, where the int overload
 * excludes max and the float overload includes it.
 */
using UnityEngine;

namespace MapEditor
{
    public class RandomManager
    {
        private static RandomManager m_intance;

        public static RandomManager Instance
        {
            get
            {
                if (m_intance == null)
                {
                    m_intance = new RandomManager();
                }
                return m_intance;
            }
        }

        public int Range(int min, int max)
        {
            return Random.Range(min, max);
        }
        public float Range(float min, float max)
        {
            return Random.Range(min, max);
        }
    }
}
