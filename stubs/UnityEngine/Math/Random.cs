// Stand-in for Unity's Random (engine stand-in: one shared System.Random, reseeded by InitState for tests).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // Uniform in [0, 1], both ends included.
        public static float value { get { return generator.Next(0, 16777217) / 16777216f; } }

        // min and max both included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min included, max excluded; min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return min + generator.Next(max - min);
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    float sqr = p.sqrMagnitude;
                    if (sqr <= 1f && sqr > 1e-6f) return p / Mathf.Sqrt(sqr);
                }
            }
        }

        // Uniformly distributed rotation.
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, u2 = value * 2f * Mathf.PI, u3 = value * 2f * Mathf.PI;
                float a = Mathf.Sqrt(1f - u1), b = Mathf.Sqrt(u1);
                return new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3));
            }
        }
    }
}
