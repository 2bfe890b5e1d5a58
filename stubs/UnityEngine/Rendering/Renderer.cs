// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, TrailRenderer): plain, state only.
using System;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        [SerializeField] private bool m_Instanced;
        [SerializeField] private ShadowCastingMode m_ShadowCastingMode = ShadowCastingMode.On;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public ShadowCastingMode shadowCastingMode { get { return m_ShadowCastingMode; } set { m_ShadowCastingMode = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { SetFirst(value); m_Instanced = false; }
        }

        // Like the engine: the first read makes this renderer its own copies ("NAME (Instance)") of the shared
        // materials; a material assigned here is used as it is.
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { SetFirst(value); m_Instanced = true; }
        }

        private void SetFirst(Material value)
        {
            if (m_Materials.Length == 0) m_Materials = new Material[1];
            else m_Materials = (Material[])m_Materials.Clone();
            m_Materials[0] = value;
        }

        private void Instance()
        {
            if (m_Instanced) return;
            Material[] copies = new Material[m_Materials.Length];
            for (int i = 0; i < copies.Length; i++)
            {
                Material m = m_Materials[i];
                if (m == null) continue;
                copies[i] = new Material(m);
                copies[i].name = m.name + " (Instance)";
            }
            m_Materials = copies;
            m_Instanced = true;
        }

        // Local-space bounds: the mesh's bounds (MeshFilter, or a SkinnedMeshRenderer's sharedMesh).
        public Bounds localBounds
        {
            get
            {
                Mesh mesh = GetLocalMesh();
                return mesh != null ? mesh.bounds : new Bounds();
            }
        }

        internal virtual Mesh GetLocalMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter != null ? filter.sharedMesh : null;
        }

        // World-space axis-aligned box around the local bounds moved, turned and scaled by the transform.
        public Bounds bounds
        {
            get
            {
                Bounds local = localBounds;
                Vector3 c = local.center, e = local.extents;
                Bounds world = new Bounds(transform.TransformPoint(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z));
                    world.Encapsulate(transform.TransformPoint(corner));
                }
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] private Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

        internal override Mesh GetLocalMesh() { return m_Mesh; }
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] private Vector3[] m_Positions = new Vector3[2];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
        }

        public float widthMultiplier { get; set; } = 1f;

        /// <summary>
        /// An index outside positionCount throws IndexOutOfRangeException here, where Unity logs an
        /// error and leaves the positions unchanged.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }

    public class TrailRenderer : Renderer
    {
    }
}
