// Stand-in for Unity's Shader: a named shader object, global properties and keywords, stable property ids.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        static readonly List<string> s_names = new List<string>();
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, object> s_globals = new Dictionary<string, object>();
        static readonly HashSet<string> s_globalKeywords = new HashSet<string>();

        Shader()
        {
        }

        Shader(string shaderName)
        {
            name = shaderName;
        }

        public bool isSupported
        {
            // Always true in this stub, whereas Unity reports whether the shader can run on the
            // current hardware.
            get { return true; }
        }

        /// <summary>The shader of that name; the first call for a name makes it and later calls return the same one.</summary>
        public static Shader Find(string shaderName)
        {
            if (shaderName == null)
            {
                return null;
            }
            Shader shader;
            // Any name that is not null gives a shader here, made on the first call and reused
            // after that. Unity instead returns null for a shader it cannot find.
            if (!s_shaders.TryGetValue(shaderName, out shader))
            {
                shader = new Shader(shaderName);
                s_shaders[shaderName] = shader;
            }
            return shader;
        }

        public static int PropertyToID(string propertyName)
        {
            int id;
            if (!s_ids.TryGetValue(propertyName, out id))
            {
                id = s_names.Count;
                s_names.Add(propertyName);
                s_ids[propertyName] = id;
            }
            return id;
        }

        internal static string IDToProperty(int id)
        {
            return id >= 0 && id < s_names.Count ? s_names[id] : "";
        }

        public static void EnableKeyword(string keyword)
        {
            s_globalKeywords.Add(keyword);
        }

        public static void DisableKeyword(string keyword)
        {
            s_globalKeywords.Remove(keyword);
        }

        public static bool IsKeywordEnabled(string keyword)
        {
            return s_globalKeywords.Contains(keyword);
        }

        public static void SetGlobalTexture(string propertyName, Texture tex)
        {
            s_globals[propertyName] = tex;
        }

        public static void SetGlobalTexture(int nameID, Texture tex)
        {
            SetGlobalTexture(IDToProperty(nameID), tex);
        }

        public static Texture GetGlobalTexture(string propertyName)
        {
            object value;
            return s_globals.TryGetValue(propertyName, out value) ? value as Texture : null;
        }

        public static void WarmupAllShaders()
        {
        }
    }
}
