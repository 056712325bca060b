// Stand-in for Unity's Material: a shader with named properties and keywords, kept by name (no drawing).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps property values in per-name tables and never consults the shader for them, so
    /// HasProperty is true only for names set on this material, and nothing is ever bound or drawn.
    /// </summary>
    public class Material : Object
    {
        Dictionary<string, object> m_props = new Dictionary<string, object>();
        Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();
        List<string> m_keywords = new List<string>();
        Shader m_shader;
        int m_renderQueue = -1;

        // A blank material as a placeholder asset is made: no shader, no properties.
        Material()
        {
            name = "";
        }

        public Material(Shader shader)
        {
            m_shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            name = source.name;
            m_shader = source.m_shader;
            m_renderQueue = source.m_renderQueue;
            CopyPropertiesFromMaterial(source);
        }

        public Material(string contents)
        {
            m_shader = Shader.Find(contents);
            name = "";
        }

        public Shader shader
        {
            get { return m_shader; }
            set { m_shader = value; }
        }

        /// <summary>The queue set on the material, else the shader's default (Geometry, 2000).</summary>
        public int renderQueue
        {
            // With no queue set, 2000 comes back whatever the shader is, whereas Unity returns the
            // shader's own render queue in that case.
            get { return m_renderQueue >= 0 ? m_renderQueue : 2000; }
            set { m_renderQueue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        static string N(int nameID)
        {
            return Shader.IDToProperty(nameID);
        }

        T Get<T>(string propertyName, T fallback)
        {
            object value;
            if (propertyName != null && m_props.TryGetValue(propertyName, out value) && value is T)
            {
                return (T)value;
            }
            return fallback;
        }

        void Set(string propertyName, object value)
        {
            m_props[propertyName] = value;
        }

        public bool HasProperty(string propertyName)
        {
            return propertyName != null && (m_props.ContainsKey(propertyName) || m_offsets.ContainsKey(propertyName) || m_scales.ContainsKey(propertyName));
        }

        public bool HasProperty(int nameID)
        {
            return HasProperty(N(nameID));
        }

        public void SetFloat(string propertyName, float value) { Set(propertyName, value); }
        public void SetFloat(int nameID, float value) { Set(N(nameID), value); }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public float GetFloat(int nameID) { return GetFloat(N(nameID)); }

        public void SetInt(string propertyName, int value) { Set(propertyName, (float)value); }
        public void SetInt(int nameID, int value) { SetInt(N(nameID), value); }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
        public int GetInt(int nameID) { return GetInt(N(nameID)); }

        public void SetColor(string propertyName, Color value) { Set(propertyName, value); }
        public void SetColor(int nameID, Color value) { Set(N(nameID), value); }

        /// <summary>A colour property; one set as a vector reads back as the same four numbers.</summary>
        public Color GetColor(string propertyName)
        {
            object value;
            if (propertyName != null && m_props.TryGetValue(propertyName, out value))
            {
                if (value is Color)
                {
                    return (Color)value;
                }
                if (value is Vector4)
                {
                    Vector4 v = (Vector4)value;
                    return new Color(v.x, v.y, v.z, v.w);
                }
            }
            return new Color(0f, 0f, 0f, 0f);
        }

        public Color GetColor(int nameID) { return GetColor(N(nameID)); }

        public void SetVector(string propertyName, Vector4 value) { Set(propertyName, value); }
        public void SetVector(int nameID, Vector4 value) { Set(N(nameID), value); }

        public Vector4 GetVector(string propertyName)
        {
            object value;
            if (propertyName != null && m_props.TryGetValue(propertyName, out value))
            {
                if (value is Vector4)
                {
                    return (Vector4)value;
                }
                if (value is Color)
                {
                    Color c = (Color)value;
                    return new Vector4(c.r, c.g, c.b, c.a);
                }
            }
            return new Vector4(0f, 0f, 0f, 0f);
        }

        public Vector4 GetVector(int nameID) { return GetVector(N(nameID)); }

        public void SetMatrix(string propertyName, Matrix4x4 value) { Set(propertyName, value); }
        public void SetMatrix(int nameID, Matrix4x4 value) { Set(N(nameID), value); }
        public Matrix4x4 GetMatrix(string propertyName) { return Get(propertyName, Matrix4x4.identity); }

        public void SetTexture(string propertyName, Texture value) { Set(propertyName, value); }
        public void SetTexture(int nameID, Texture value) { Set(N(nameID), value); }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public Texture GetTexture(int nameID) { return GetTexture(N(nameID)); }

        public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }
        public void SetTextureOffset(int nameID, Vector2 offset) { SetTextureOffset(N(nameID), offset); }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return m_offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f);
        }

        public void SetTextureScale(string propertyName, Vector2 scale) { m_scales[propertyName] = scale; }
        public void SetTextureScale(int nameID, Vector2 scale) { SetTextureScale(N(nameID), scale); }

        public Vector2 GetTextureScale(string propertyName)
        {
            Vector2 v;
            return m_scales.TryGetValue(propertyName, out v) ? v : new Vector2(1f, 1f);
        }

        public void EnableKeyword(string keyword)
        {
            if (!m_keywords.Contains(keyword))
            {
                m_keywords.Add(keyword);
            }
        }

        public void DisableKeyword(string keyword) { m_keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_keywords.Contains(keyword); }

        /// <summary>Copies every property and keyword of the source onto this material (the shader stays).</summary>
        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null || mat == this)
            {
                return;
            }
            m_props = new Dictionary<string, object>(mat.m_props);
            m_offsets = new Dictionary<string, Vector2>(mat.m_offsets);
            m_scales = new Dictionary<string, Vector2>(mat.m_scales);
            m_keywords = new List<string>(mat.m_keywords);
        }

        /// <summary>Nothing is drawn, so a pass is always ready.</summary>
        public bool SetPass(int pass)
        {
            // Binds nothing and returns true for any pass number, whereas Unity's SetPass
            // activates the pass for drawing and can return false when that pass should not
            // render.
            return true;
        }
    }
}
