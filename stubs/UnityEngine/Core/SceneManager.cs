// Stand-in for Unity's SceneManager and Scene (engine stand-in: scenes are the build list registered with Engine.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_name;
        readonly int m_buildIndex;

        internal Scene(string name, int buildIndex)
        {
            m_name = name;
            m_buildIndex = buildIndex;
        }

        public string name { get { return m_name; } }

        public int buildIndex { get { return m_buildIndex; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(Engine.SceneName(Engine.activeSceneIndex), Engine.activeSceneIndex);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }
    }
}
