// Stand-in for Unity's asset storage: a folder whose files are assets named by their file name without extension.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Text-like files load as TextAsset with their bytes; an empty file stands for a piece of art and loads
    // as a blank placeholder of the asked type (a GameObject template when nothing narrower is asked; a sound
    // clip of k_BlankClipSeconds).
    internal sealed class AssetFolder
    {
        // Seconds a blank (empty-file) sound clip lasts.
        public const int k_BlankClipSeconds = 10;
        private static readonly string[] s_TextExtensions = { ".xml", ".txt", ".bytes", ".lua", ".json", ".csv" };
        private readonly string m_Root;
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        public AssetFolder(string root)
        {
            m_Root = root;
        }

        public string Root
        {
            get { return m_Root; }
        }

        // The file for an asset path "a/b/name" (with or without extension), or null.
        public string FindFile(string assetPath)
        {
            string rel = assetPath.Replace('\\', '/').TrimStart('/');
            string dir = Path.Combine(m_Root, Path.GetDirectoryName(rel) ?? "");
            string name = Path.GetFileName(rel);
            if (!Directory.Exists(dir))
                return null;
            string exact = Path.Combine(dir, name);
            if (File.Exists(exact))
                return exact;
            string loose = null;
            foreach (string file in Directory.GetFiles(dir))
            {
                string bare = Path.GetFileNameWithoutExtension(file);
                if (bare == name)
                    return file;
                if (loose == null && string.Equals(bare, name, StringComparison.OrdinalIgnoreCase))
                    loose = file;
            }
            return loose;
        }

        // Finds an asset by name anywhere under the root (as bundles are addressed by asset name).
        public string FindByName(string name)
        {
            string file = FindFile(name);
            if (file != null || !Directory.Exists(m_Root))
                return file;
            foreach (string f in Directory.GetFiles(m_Root, "*", SearchOption.AllDirectories))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                    return f;
            }
            return null;
        }

        public IEnumerable<string> Files(string subFolder)
        {
            string dir = Path.Combine(m_Root, subFolder ?? "");
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories) : new string[0];
        }

        public Object Load(string file, Type type)
        {
            if (file == null)
                return null;
            type = type ?? typeof(Object);
            string key = file + "|" + type.FullName;
            Object asset;
            if (m_Loaded.TryGetValue(key, out asset) && asset)
                return asset;
            asset = LoadFile(file, type);
            if (asset != null)
                m_Loaded[key] = asset;
            return asset;
        }

        public void Forget()
        {
            m_Loaded.Clear();
        }

        public static Object LoadFile(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            bool empty = new FileInfo(file).Length == 0;
            bool text = Array.IndexOf(s_TextExtensions, ext) >= 0;
            Object registered = PrefabContents.MakeAsset(name);
            if (registered != null && (type == typeof(Object) || type.IsInstanceOfType(registered)))
                return registered;
            if (type == typeof(TextAsset) || (type == typeof(Object) && (text || !empty)))
            {
                TextAsset ta = new TextAsset(File.ReadAllBytes(file));
                ta.name = name;
                return ta;
            }
            if (!empty && text)
                return null;
            Type made = type == typeof(Object) ? TypeFromExtension(ext) : type;
            if (made == typeof(GameObject))
            {
                GameObject template = GameObject.CreateAsset(name);
                PrefabContents.Fill(template);
                return template;
            }
            if (!typeof(Object).IsAssignableFrom(made) || made.IsAbstract || typeof(Component).IsAssignableFrom(made))
                return null;
            if (made == typeof(AudioClip))
            {
                // A blank sound lasts k_BlankClipSeconds, so what plays it hears it play and end.
                return AudioClip.Create(name, k_BlankClipSeconds * 44100, 1, 44100, false);
            }
            Object blank = CreateBlank(made);
            blank.name = name;
            return blank;
        }

        private static Type TypeFromExtension(string ext)
        {
            string typeName;
            switch (ext)
            {
                case ".mat": typeName = "UnityEngine.Material"; break;
                case ".png":
                case ".jpg":
                case ".tga":
                case ".psd": typeName = "UnityEngine.Texture2D"; break;
                case ".wav":
                case ".mp3":
                case ".ogg": typeName = "UnityEngine.AudioClip"; break;
                case ".anim": typeName = "UnityEngine.AnimationClip"; break;
                case ".shader": typeName = "UnityEngine.Shader"; break;
                default: return typeof(GameObject);
            }
            return typeof(Object).Assembly.GetType(typeName) ?? typeof(GameObject);
        }

        // A blank object of an engine type: its parameterless constructor, else the smallest one with default arguments.
        internal static Object CreateBlank(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return (Object)Activator.CreateInstance(type, true);
            ConstructorInfo best = null;
            foreach (ConstructorInfo c in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (best == null || c.GetParameters().Length < best.GetParameters().Length)
                    best = c;
            }
            if (best != null)
            {
                ParameterInfo[] ps = best.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
                try
                {
                    return (Object)best.Invoke(args);
                }
                catch (TargetInvocationException)
                {
                }
            }
            return (Object)RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
