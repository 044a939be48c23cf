// Stand-in for Unity's Renderer and MeshRenderer (enabled flag, one material and world bounds; nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public Material sharedMaterial { get; set; }

        // Reading material(s) gives this renderer its own copy of the shared material, made once
        // (Unity's "(Instance)" material); setting it makes the given material this renderer's own.
        public Material material
        {
            get { return sharedMaterial = Instanced(sharedMaterial); }
            set
            {
                sharedMaterial = value;
                if (value != null)
                    value.owner = this;
            }
        }

        public Material[] materials { get { return new[] { material }; } }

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

        // World-space box around the mesh bounds (a unit box without a mesh) moved by the transform.
        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                Bounds local = mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                return Physics.WorldBounds(transform, local.center, local.size);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
