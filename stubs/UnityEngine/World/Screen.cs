// Stand-in for Unity's Screen (a fixed 1024x768 screen; the stand-in may change the size internally).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static float dpi { get; internal set; } = 96f;
    }
}
