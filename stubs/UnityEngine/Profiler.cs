// Stand-in for Unity 5's UnityEngine.Profiler: sample markers are counted, nothing is measured.
namespace UnityEngine
{
    public sealed class Profiler
    {
        static int s_depth;

        public static bool enabled { get; set; }

        /// <summary>How many samples are open.</summary>
        internal static int depth
        {
            get { return s_depth; }
        }

        public static void BeginSample(string name)
        {
            s_depth++;
        }

        public static void BeginSample(string name, Object targetObject)
        {
            s_depth++;
        }

        public static void EndSample()
        {
            if (s_depth > 0)
            {
                s_depth--;
            }
        }
    }
}
