// Stand-in for Unity's Application (engine stand-in: level loading through Engine, a fixed player platform, OpenURL only logs).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        public static string persistentDataPath { get { return Engine.DataPath; } }

        public static int loadedLevel { get { return Engine.activeSceneIndex; } }

        public static string loadedLevelName { get { return Engine.activeSceneName; } }

        public static bool isLoadingLevel { get { return false; } }

        public static void LoadLevel(int index)
        {
            Engine.RequestLoad(index);
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }
}
