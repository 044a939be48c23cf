// Stand-in for Unity's Renderer, MeshRenderer and SkinnedMeshRenderer (enabled flag, materials and world bounds; nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                    m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }

        // Reading material(s) gives this renderer its own copies of the shared materials, made once
        // (Unity's "(Instance)" materials); setting it makes the given material this renderer's own.
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0)
                    m_Materials = new Material[1];
                m_Materials[0] = Instanced(m_Materials[0]);
                return m_Materials[0];
            }
            set
            {
                sharedMaterial = value;
                if (value != null)
                    value.owner = this;
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                    m_Materials[i] = Instanced(m_Materials[i]);
                return (Material[])m_Materials.Clone();
            }
        }

        Material Instanced(Material shared)
        {
            if (shared != null && ReferenceEquals(shared.owner, this))
                return shared;
            Material own = shared != null
                ? new Material(shared) { name = shared.name + " (Instance)" }
                : new Material(Shader.Find("Standard")) { name = "Default-Material (Instance)" };
            own.owner = this;
            return own;
        }

        internal virtual Mesh boundsMesh
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                return filter != null ? filter.sharedMesh : null;
            }
        }

        // World-space box around the mesh bounds (a unit box without a mesh) moved by the transform.
        public Bounds bounds
        {
            get
            {
                Mesh mesh = boundsMesh;
                Bounds local = mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                return Physics.WorldBounds(transform, local.center, local.size);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        internal override Mesh boundsMesh { get { return sharedMesh; } }
    }
}
