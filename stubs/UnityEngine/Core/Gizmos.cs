// Stand-in for Unity's Gizmos (engine stand-in: editor drawing, nothing is drawn).
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
