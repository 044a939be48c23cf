// Stand-in for Unity's AnimationCurve (engine stand-in: the type of an inspector field that nothing reads).
namespace UnityEngine
{
    public class AnimationCurve
    {
    }
}
