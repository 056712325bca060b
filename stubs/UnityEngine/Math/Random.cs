// Stand-in for Unity's Random: a seeded generator (seed 0 at start and again at the engine loop's reset, so runs repeat) with Unity's range rules.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random(0);
        static int s_Seed;

        public static int seed
        {
            get { return s_Seed; }
            set
            {
                s_Seed = value;
                s_Random = new System.Random(value);
            }
        }

        public static void InitState(int seed)
        {
            Random.seed = seed;
        }

        // 0..1 inclusive of both ends, as Unity's value
        public static float value { get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); } }

        // float range: min and max both inclusive
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // int range: min inclusive, max exclusive; returns min when max <= min
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_Random.Next(min, max);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, Mathf.PI * 2f);
                float radius = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = Range(0f, Mathf.PI * 2f);
                float r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), z);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0);
            }
        }

        public static Quaternion rotation
        {
            get
            {
                return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
            }
        }

        public static Color ColorHSV()
        {
            return Color.HSVToRGB(value, value, value);
        }
    }
}
