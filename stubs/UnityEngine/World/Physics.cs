// Stand-in for Unity's Physics and RaycastHit (raycasts against box colliders; each frame Step moves falling bodies and sends OnTriggerEnter/OnTriggerExit for overlapping boxes).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        internal float distance;
    }

    public static class Physics
    {
        const int IgnoreRaycastLayer = 2;

        // Pairs (collider with a body or the trigger, the other one) that overlapped last frame.
        static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in Cast(ray, maxDistance))
            {
                if (!found || hit.distance < hitInfo.distance)
                    hitInfo = hit;
                found = true;
            }
            return found;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Cast(new Ray(origin, direction), maxDistance).ToArray();
        }

        // Every live collider (not on the Ignore Raycast layer) the ray meets within maxDistance;
        // a ray starting inside a box does not hit it.
        static List<RaycastHit> Cast(Ray ray, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders())
            {
                if (c.gameObject.layer == IgnoreRaycastLayer)
                    continue;
                float distance = c.Raycast(ray, maxDistance);
                if (distance >= 0f)
                    hits.Add(new RaycastHit { collider = c, distance = distance });
            }
            return hits;
        }

        static List<Collider> LiveColliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (Collider c in Collider.all)
                if (!c.destroyed && c.gameObject.activeInHierarchy)
                    colliders.Add(c);
            return colliders;
        }

        // World-space axis-aligned box around a local box (center, size) of a transform.
        internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 e = size * 0.5f;
            Vector3 first = t.TransformPoint(center - e);
            Bounds b = new Bounds(first, Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z);
                b.Encapsulate(t.TransformPoint(corner));
            }
            return b;
        }

        // Called by the core each frame after FixedUpdate: moves non-kinematic bodies, then sends
        // OnTriggerEnter to both sides of each new overlap of a trigger with a collider that has a
        // Rigidbody (on itself or a parent), and OnTriggerExit when they part or one is gone.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            Collider.all.RemoveAll(c => c.destroyed);
            Rigidbody.all.RemoveAll(b => b.destroyed);
            foreach (Rigidbody body in Rigidbody.all.ToArray())
            {
                if (body.gameObject.activeInHierarchy)
                    body.Integrate(dt);
            }

            List<Collider> colliders = LiveColliders();
            int count = colliders.Count;
            Bounds[] boxes = new Bounds[count];
            Rigidbody[] bodies = new Rigidbody[count];
            for (int i = 0; i < count; i++)
            {
                boxes[i] = colliders[i].bounds;
                bodies[i] = colliders[i].attachedRigidbody;
            }

            List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < count; i++)
            {
                if (bodies[i] == null)
                    continue;
                for (int j = 0; j < count; j++)
                {
                    if (i == j || (bodies[j] != null && j < i) || ReferenceEquals(bodies[i], bodies[j]))
                        continue;
                    if (!colliders[i].isTrigger && !colliders[j].isTrigger)
                        continue;
                    if (boxes[i].Intersects(boxes[j]) && colliders[i].Overlaps(colliders[j]))
                        now.Add(new KeyValuePair<Collider, Collider>(colliders[i], colliders[j]));
                }
            }

            List<KeyValuePair<Collider, Collider>> before = touching;
            touching = now;
            foreach (var pair in before)
            {
                if (!Contains(now, pair))
                    SendBoth("OnTriggerExit", pair);
            }
            foreach (var pair in now)
            {
                if (!Contains(before, pair))
                    SendBoth("OnTriggerEnter", pair);
            }
        }

        static bool Contains(List<KeyValuePair<Collider, Collider>> pairs, KeyValuePair<Collider, Collider> pair)
        {
            foreach (var p in pairs)
            {
                if ((ReferenceEquals(p.Key, pair.Key) && ReferenceEquals(p.Value, pair.Value)) ||
                    (ReferenceEquals(p.Key, pair.Value) && ReferenceEquals(p.Value, pair.Key)))
                    return true;
            }
            return false;
        }

        static void SendBoth(string message, KeyValuePair<Collider, Collider> pair)
        {
            Send(message, pair.Key, pair.Value);
            Send(message, pair.Value, pair.Key);
        }

        // To the collider's object and, when the collider sits below its Rigidbody, the body's object.
        static void Send(string message, Collider self, Collider other)
        {
            if (self == null)
                return;
            GameObject go = self.gameObject;
            Rigidbody body = self.attachedRigidbody;
            if (go != null)
                go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != go)
                body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        }
    }
}
