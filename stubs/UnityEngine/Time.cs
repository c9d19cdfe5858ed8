// Stand-in for UnityEngine.Time: frame time advanced by UnityHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double current;
        internal static double unscaledCurrent;

        public static float time => (float)current;

        public static float deltaTime { get; internal set; }

        public static float unscaledTime => (float)unscaledCurrent;

        public static float unscaledDeltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; internal set; }
    }
}
