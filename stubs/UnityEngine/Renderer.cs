// Stand-in for Unity's Renderer and its kinds: which materials an object is drawn with, its sorting and its world bounds (no drawing).
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        // The materials this renderer made or was given as its own; a copy of the renderer owns none of them yet.
        [System.NonSerialized] HashSet<Material> m_instances;
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>Shown when enabled on an object active in the hierarchy (no camera culling without drawing).</summary>
        public bool isVisible
        {
            get { return m_enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        public int sortingOrder { get; set; }

        public int sortingLayerID { get; set; }

        public string sortingLayerName
        {
            get { return SortingLayer.IDToName(sortingLayerID); }
            set { sortingLayerID = SortingLayer.NameToID(value); }
        }

        public int lightmapIndex { get; set; } = -1;

        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

        public bool useLightProbes { get; set; }

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        /// <summary>Unity 4's switch for casting shadows; the same state as shadowCastingMode.</summary>
        public bool castShadows
        {
            get { return shadowCastingMode != ShadowCastingMode.Off; }
            set { shadowCastingMode = value ? ShadowCastingMode.On : ShadowCastingMode.Off; }
        }

        public bool receiveShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set
            {
                if (m_materials.Length == 0)
                {
                    m_materials = new Material[1];
                }
                m_materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_materials.Clone(); }
            set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>This renderer's own copy of the first material, made on first access as the engine does.</summary>
        public Material material
        {
            get
            {
                if (m_materials.Length == 0)
                {
                    return null;
                }
                m_materials[0] = OwnInstance(m_materials[0]);
                return m_materials[0];
            }
            set
            {
                sharedMaterial = value;
                if (value != null)
                {
                    Instances().Add(value);
                }
            }
        }

        /// <summary>This renderer's own copies of all its materials.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_materials.Length; i++)
                {
                    m_materials[i] = OwnInstance(m_materials[i]);
                }
                return (Material[])m_materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                foreach (Material mat in m_materials)
                {
                    if (mat != null)
                    {
                        Instances().Add(mat);
                    }
                }
            }
        }

        HashSet<Material> Instances()
        {
            if (m_instances == null)
            {
                m_instances = new HashSet<Material>();
            }
            return m_instances;
        }

        Material OwnInstance(Material mat)
        {
            if (mat == null || Instances().Contains(mat))
            {
                return mat;
            }
            Material copy = new Material(mat);
            copy.name = mat.name + " (Instance)";
            Instances().Add(copy);
            return copy;
        }

        /// <summary>The local box this renderer draws: the mesh's bounds for mesh renderers.</summary>
        internal virtual bool TryGetLocalBounds(out Bounds local)
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter != null && filter.sharedMesh != null)
            {
                local = filter.sharedMesh.bounds;
                return true;
            }
            TextMesh text = GetComponent<TextMesh>();
            if (text != null)
            {
                local = text.LocalBounds();
                return true;
            }
            local = new Bounds();
            return false;
        }

        /// <summary>The world-space box around the local bounds' eight corners placed by the transform.</summary>
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Bounds local;
                if (!TryGetLocalBounds(out local))
                {
                    return new Bounds(t.position, Vector3.zero);
                }
                Vector3 min = local.min;
                Vector3 max = local.max;
                Bounds world = new Bounds(t.TransformPoint(min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
                    world.Encapsulate(t.TransformPoint(corner));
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
        public Mesh sharedMesh { get; set; }

        public Transform rootBone { get; set; }

        public Transform[] bones { get; set; } = new Transform[0];

        public bool updateWhenOffscreen { get; set; }

        internal override bool TryGetLocalBounds(out Bounds local)
        {
            if (sharedMesh != null)
            {
                local = sharedMesh.bounds;
                return true;
            }
            return base.TryGetLocalBounds(out local);
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;

        public float startWidth { get; set; } = 1f;

        public float endWidth { get; set; } = 1f;

        public bool autodestruct { get; set; }

        public void Clear()
        {
        }
    }

    public enum ParticleSystemRenderMode
    {
        Billboard = 0,
        Stretch = 1,
        HorizontalBillboard = 2,
        VerticalBillboard = 3,
        Mesh = 4
    }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }

        public Mesh mesh { get; set; }

        public float lengthScale { get; set; } = 2f;

        public float velocityScale { get; set; }

        public float maxParticleSize { get; set; } = 0.5f;
    }

    /// <summary>Stand-in for Unity's SortingLayer: the project's sorting layers by name and id.</summary>
    public struct SortingLayer
    {
        static readonly List<string> s_names = new List<string> { "Default" };

        internal static string IDToName(int id)
        {
            return id >= 0 && id < s_names.Count ? s_names[id] : "";
        }

        public static int NameToID(string layerName)
        {
            int id = s_names.IndexOf(layerName ?? "");
            if (id < 0)
            {
                s_names.Add(layerName);
                id = s_names.Count - 1;
            }
            return id;
        }
    }
}
