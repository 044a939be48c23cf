// Stand-in for Unity's RemoteSettings (nothing is fetched: Updated is never raised).
namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;
    }
}
