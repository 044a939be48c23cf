// Stand-in for Unity's Collider and BoxCollider (boxes as data for Physics' raycasts and trigger checks; no collision response).
namespace UnityEngine
{
    public class Collider : Component
    {
        // Every collider made, in creation order: Physics looks through these rather than every object.
        internal static readonly System.Collections.Generic.List<Collider> all = new System.Collections.Generic.List<Collider>();

        public Collider()
        {
            all.Add(this);
        }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // World-space axis-aligned box around the collider.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // Distance along the ray to the collider's surface, or -1 when missed (or starting inside).
        internal virtual float Raycast(Ray ray, float maxDistance)
        {
            return -1f;
        }

        // Whether the two colliders overlap: their world boxes (oriented boxes for two BoxColliders).
        internal virtual bool Overlaps(Collider other)
        {
            return bounds.Intersects(other.bounds);
        }
    }

    public class BoxCollider : Collider
    {
        // A new box takes the mesh bounds of the object's MeshFilter (a unit box without one); it is
        // sized on first use, so a MeshFilter added in the same build step still counts.
        bool sized;
        Vector3 m_Center;
        Vector3 m_Size;

        public Vector3 center
        {
            get { EnsureSized(); return m_Center; }
            set { EnsureSized(); m_Center = value; }
        }

        public Vector3 size
        {
            get { EnsureSized(); return m_Size; }
            set { EnsureSized(); m_Size = value; }
        }

        void Awake()
        {
            EnsureSized();
        }

        void EnsureSized()
        {
            if (sized)
                return;
            sized = true;
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter != null && filter.sharedMesh != null)
            {
                m_Center = filter.sharedMesh.bounds.center;
                m_Size = filter.sharedMesh.bounds.size;
            }
            else
            {
                m_Center = Vector3.zero;
                m_Size = Vector3.one;
            }
        }

        public override Bounds bounds { get { return Physics.WorldBounds(transform, center, size); } }

        // Separating axis test of the two oriented boxes (their faces' normals and the cross products of their edges).
        internal override bool Overlaps(Collider other)
        {
            BoxCollider box = other as BoxCollider;
            if (box == null)
                return base.Overlaps(other);
            Vector3[] a = HalfAxes(), b = box.HalfAxes();
            Vector3 d = box.transform.TransformPoint(box.center) - transform.TransformPoint(center);
            var axes = new System.Collections.Generic.List<Vector3>(a);
            axes.AddRange(b);
            foreach (Vector3 u in a)
                foreach (Vector3 v in b)
                    axes.Add(Vector3.Cross(u, v));
            foreach (Vector3 axis in axes)
            {
                if (axis.sqrMagnitude < 1e-8f)
                    continue;
                Vector3 l = axis.normalized;
                float reach = 0f;
                for (int k = 0; k < 3; k++)
                    reach += Mathf.Abs(Vector3.Dot(a[k], l)) + Mathf.Abs(Vector3.Dot(b[k], l));
                if (Mathf.Abs(Vector3.Dot(d, l)) > reach)
                    return false;
            }
            return true;
        }

        // The box's three half edges in world space.
        Vector3[] HalfAxes()
        {
            Quaternion r = transform.rotation;
            Vector3 half = Vector3.Scale(size * 0.5f, transform.lossyScale);
            return new[] { r * new Vector3(half.x, 0f, 0f), r * new Vector3(0f, half.y, 0f), r * new Vector3(0f, 0f, half.z) };
        }

        // Slab test in the box's local space. The ray's end points are carried into local space, so
        // the ray parameter stays the world distance.
        internal override float Raycast(Ray ray, float maxDistance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Mathf.Abs(d[axis]) < 1e-8f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis])
                        return -1f;
                    continue;
                }
                // Entering through the min face when moving up the axis, else through the max face.
                float t1 = ((d[axis] > 0f ? min[axis] : max[axis]) - o[axis]) / d[axis];
                float t2 = ((d[axis] > 0f ? max[axis] : min[axis]) - o[axis]) / d[axis];
                tMin = Mathf.Max(tMin, t1);
                tMax = Mathf.Min(tMax, t2);
            }
            if (tMin > tMax || tMin < 0f || tMin > maxDistance)
                return -1f;
            return tMin;
        }
    }
}
