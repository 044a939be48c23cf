// Stand-in for Unity's Light component (its range as plain data; nothing is lit).
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float range { get; set; } = 10f;
    }
}
