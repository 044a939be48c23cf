// Stand-in for Unity's Rigidbody (data plus gravity and velocity moving non-kinematic bodies in Physics.Step; no collision response).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        // Every body made, in creation order (Physics moves these).
        internal static readonly System.Collections.Generic.List<Rigidbody> all = new System.Collections.Generic.List<Rigidbody>();

        public Rigidbody()
        {
            all.Add(this);
        }

        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        Vector3 velocity;

        // Forces added since the last physics step (ForceMode.Force, on a body of mass 1).
        Vector3 pendingForce;

        public void AddForce(Vector3 force)
        {
            pendingForce += force;
        }

        internal void Integrate(float dt)
        {
            if (isKinematic)
            {
                pendingForce = Vector3.zero;
                return;
            }
            Vector3 v = velocity + pendingForce * dt;
            if (useGravity)
                v += Physics.gravity * dt;
            pendingForce = Vector3.zero;
            velocity = v;
            transform.position += v * dt;
        }
    }
}
