// Stand-in for Unity's Application (engine stand-in: level loading through Engine, a fixed player platform, OpenURL only logs).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        IPhonePlayer = 8
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        public static int loadedLevel { get { return Engine.activeSceneIndex; } }

        public static bool isLoadingLevel { get { return false; } }

        public static void LoadLevel(int index)
        {
            Engine.RequestLoad(index);
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }
}
