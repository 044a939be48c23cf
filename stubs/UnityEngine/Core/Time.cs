// Stand-in for Unity's Time (engine stand-in: fixed frames of 1/30 s advanced by Engine.Step).
namespace UnityEngine
{
    public static class Time
    {
        const double FrameSeconds = 1.0 / 30.0;

        internal static double timeD;
        internal static double unscaledTimeD;

        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get { return (float)unscaledTimeD; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = (float)FrameSeconds;
            unscaledTimeD += FrameSeconds;
            deltaTime = (float)(FrameSeconds * timeScale);
            timeD += FrameSeconds * timeScale;
        }

        internal static void Reset()
        {
            timeD = 0;
            unscaledTimeD = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
