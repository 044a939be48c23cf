// Stand-in for Unity's Camera and GeometryUtility (camera settings as data, a real perspective projection and view-frustum test; nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.All)
                {
                    if (!go.activeInHierarchy || !go.CompareTag("MainCamera"))
                        continue;
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                        return camera;
                }
                return null;
            }
        }

        // Screen pixels from the bottom left; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 offset = position - t.position;
            float z = Vector3.Dot(offset, t.forward);
            float pixels = PixelsPerUnitAt(z);
            return new Vector3(Screen.width * 0.5f + Vector3.Dot(offset, t.right) * pixels, Screen.height * 0.5f + Vector3.Dot(offset, t.up) * pixels, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float pixels = PixelsPerUnitAt(position.z);
            return t.position + t.forward * position.z + t.right * ((position.x - Screen.width * 0.5f) / pixels) + t.up * ((position.y - Screen.height * 0.5f) / pixels);
        }

        float PixelsPerUnitAt(float distance)
        {
            return Screen.height * 0.5f / (distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad));
        }
    }

    public static class GeometryUtility
    {
        // The six planes of the camera's view frustum (left, right, bottom, top, near, far), normals
        // pointing inwards; the clip planes are Unity's defaults, 0.3 and 1000.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 pos = t.position, f = t.forward, u = t.up, r = t.right;
            float halfV = camera.fieldOfView * 0.5f * Mathf.Deg2Rad;
            float halfH = Mathf.Atan(Mathf.Tan(halfV) * ((float)Screen.width / Screen.height));
            return new[]
            {
                new Plane(r * Mathf.Cos(halfH) + f * Mathf.Sin(halfH), pos),
                new Plane(-r * Mathf.Cos(halfH) + f * Mathf.Sin(halfH), pos),
                new Plane(u * Mathf.Cos(halfV) + f * Mathf.Sin(halfV), pos),
                new Plane(-u * Mathf.Cos(halfV) + f * Mathf.Sin(halfV), pos),
                new Plane(f, pos + f * 0.3f),
                new Plane(-f, pos + f * 1000f),
            };
        }

        // True unless the box lies wholly behind one of the planes.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center, e = bounds.extents;
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal;
                Vector3 farthest = new Vector3(c.x + (n.x >= 0 ? e.x : -e.x), c.y + (n.y >= 0 ? e.y : -e.y), c.z + (n.z >= 0 ? e.z : -e.z));
                if (plane.GetDistanceToPoint(farthest) < 0f)
                    return false;
            }
            return true;
        }
    }
}
