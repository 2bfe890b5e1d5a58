// Stand-in for the Unity engine (UnityEngine.Mesh, UnityEngine.MeshFilter): plain, state only.
namespace UnityEngine
{
    public class Mesh : Object
    {
        [SerializeField] private Bounds m_Bounds;
        [SerializeField] private Vector3[] m_Vertices = new Vector3[0];

        public Mesh() { }

        // Host side: a placeholder mesh of that name and local bounds.
        public Mesh(string name, Bounds bounds) { this.name = name; m_Bounds = bounds; }

        public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
        public int vertexCount { get { return m_Vertices.Length; } }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
            m_Bounds = b;
        }

        public void RecalculateNormals() { }

        public void Clear() { m_Vertices = new Vector3[0]; m_Bounds = new Bounds(); }

        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name + " Instance";
            m.m_Bounds = m_Bounds;
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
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
