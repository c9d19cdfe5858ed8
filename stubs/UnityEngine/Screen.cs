// Stand-in for UnityEngine.Screen: a size and safe area set by the host (UnityHost.SetScreen / SetSafeArea).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 720;

        public static int height { get; internal set; } = 1280;

        public static Rect safeArea { get; internal set; } = new Rect(0f, 0f, 720f, 1280f);
    }
}
