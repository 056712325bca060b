// Stand-in for Unity's Renderer and its kinds: which materials an object is drawn with, its shadows, its world bounds and whether a camera sees it (no drawing).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component, IFrameRendered
    {
        Material[] m_materials = new Material[0];
        // The materials this renderer made or was given as its own; a copy of the renderer owns none of them yet.
        [System.NonSerialized] HashSet<Material> m_instances;
        bool m_enabled = true;
        [System.NonSerialized] bool m_wasVisible;

        public Renderer()
        {
            FrameComponents.RegisterRendered(this);
        }

        /// <summary>Sends OnBecameVisible / OnBecameInvisible to the object's scripts when the cameras' view of it changes.</summary>
        void IFrameRendered.RenderFrame()
        {
            bool visible = isVisible;
            if (visible != m_wasVisible)
            {
                m_wasVisible = visible;
                gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
            }
        }

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Seen by some camera: enabled, on an active object, on a layer the camera draws, and with its bounds not wholly
        /// outside the camera's view (left, right, below, above, nearer than the near plane or beyond the far one).
        /// </summary>
        public bool isVisible
        {
            get
            {
                if (!m_enabled || gameObject == null || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                Bounds b = bounds;
                foreach (Camera cam in Camera.allCameras)
                {
                    if ((cam.cullingMask & (1 << gameObject.layer)) != 0 && InView(cam, b))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        static bool InView(Camera cam, Bounds b)
        {
            Vector3 min = b.min;
            Vector3 max = b.max;
            int left = 0, right = 0, below = 0, above = 0, near = 0, far = 0;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
                Vector3 v = cam.WorldToViewportPoint(corner);
                if (v.z < cam.nearClipPlane)
                {
                    near++;
                    continue;
                }
                if (v.z > cam.farClipPlane) far++;
                if (v.x < 0f) left++;
                if (v.x > 1f) right++;
                if (v.y < 0f) below++;
                if (v.y > 1f) above++;
            }
            return near < 8 && far < 8 && left + near < 8 && right + near < 8 && below + near < 8 && above + near < 8;
        }

        /// <summary>Unity 4's switch for casting shadows.</summary>
        public bool castShadows { get; set; } = true;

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
    }

    public class ParticleSystemRenderer : Renderer
    {
        /// <summary>How far stretched particles are drawn along their velocity.</summary>
        public float lengthScale { get; set; } = 2f;
    }
}
