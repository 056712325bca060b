// Stand-in for Unity's Time: clocks advanced by EngineLoop in fixed steps.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_DeltaTime;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float deltaTime
        {
            get { return EngineLoop.InFixedUpdate ? fixedDeltaTime : s_DeltaTime; }
        }

        public static float smoothDeltaTime
        {
            get { return s_DeltaTime; }
        }

        /// <summary>
        /// Clocks move only by the given step, not by the wall clock, and the step is not clamped
        /// to maximumDeltaTime, as Unity clamps deltaTime.
        /// </summary>
        internal static void BeginFrame(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            s_DeltaTime = step * timeScale;
            time += s_DeltaTime;
            timeSinceLevelLoad += s_DeltaTime;
            unscaledTime += step;
            realtimeSinceStartup += step;
        }

        internal static void Reset()
        {
            s_DeltaTime = 0f;
            time = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = fixedTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}
