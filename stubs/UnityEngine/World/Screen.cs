// Stand-in for Unity's Screen (a fixed 1024x768 screen).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 1024;
        public static int height { get; } = 768;
    }
}
