// Stand-in for Unity's RectTransform (the Transform of a uGUI object; the scripts only look it up, so it adds no layout data).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
    }
}
