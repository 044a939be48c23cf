// Stand-in for Unity's ParticleSystem (the emission switch as plain data; no particles are simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;

        public void Play() { }
        public void Stop() { }
        public void Emit(int count) { }
    }
}
