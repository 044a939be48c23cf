// Stand-in for Unity's Mesh and MeshFilter (vertex data and bounds only; nothing is drawn).
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];

        public Mesh()
        {
            name = "";
        }

        public Bounds bounds { get; set; }
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];

        // Setting the vertices recomputes the bounds, as Unity does.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set
            {
                m_Vertices = (Vector3[])value.Clone();
                if (m_Vertices.Length == 0)
                {
                    bounds = new Bounds(Vector3.zero, Vector3.zero);
                    return;
                }
                Vector3 min = m_Vertices[0], max = m_Vertices[0];
                foreach (Vector3 v in m_Vertices)
                {
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }
                bounds = new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            // Reading mesh gives the shared mesh itself in this stub, whereas Unity makes a copy
            // of it that belongs to this filter.
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
