// Stand-in for the Unity engine (UnityEngine.Mesh, UnityEngine.MeshFilter): plain, state only.
namespace UnityEngine
{
    public class Mesh : Object
    {
        [SerializeField] private Bounds m_Bounds;

        public Mesh() { }

        // Host side: a placeholder mesh of that name and local bounds.
        public Mesh(string name, Bounds bounds) { this.name = name; m_Bounds = bounds; }

        public Bounds bounds { get { return m_Bounds; } }

        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name + " Instance";
            m.m_Bounds = m_Bounds;
            return m;
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;
        [SerializeField] private bool m_Instanced;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Instanced = false; } }

        // Like the engine: the first read makes this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!m_Instanced && m_Mesh != null) { m_Mesh = m_Mesh.Copy(); m_Instanced = true; }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Instanced = true; }
        }
    }
}
