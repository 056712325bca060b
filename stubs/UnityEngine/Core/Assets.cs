// Stand-in for Unity's asset loading: AssetBundle (a folder of that name), Resources (a root folder), WWW (local files, or an HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); }
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }

    public sealed class AssetBundle : Object
    {
        private readonly AssetFolder m_Folder;

        private AssetBundle(string folder)
        {
            m_Folder = new AssetFolder(folder);
            name = Path.GetFileName(folder);
        }

        // The bundle file is read as a folder of that name; a missing folder gives null, as a missing file does.
        public static AssetBundle CreateFromFile(string path)
        {
            return Directory.Exists(path) ? new AssetBundle(path) : null;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return CreateFromFile(path);
        }

        public Object mainAsset
        {
            // Always null here; Unity gives the bundle's main asset when it was built with one.
            get { return null; }
        }

        public bool Contains(string name)
        {
            return m_Folder.FindByName(name) != null;
        }

        public Object Load(string name)
        {
            return Load(name, typeof(Object));
        }

        public Object Load(string name, Type type)
        {
            return m_Folder.Load(m_Folder.FindByName(name), type);
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return Load(name, typeof(T)) as T;
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            Object asset = Load(name, type);
            return new AssetBundleRequest { m_Assets = asset != null ? new[] { asset } : new Object[0] };
        }

        public Object[] LoadAll()
        {
            return LoadAll(typeof(Object));
        }

        public Object[] LoadAll(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (string file in m_Folder.Files(null))
            {
                Object asset = m_Folder.Load(file, type);
                if (asset != null)
                    list.Add(asset);
            }
            return list.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in LoadAll())
                    asset.m_Destroyed = true;
            }
            m_Folder.Forget();
            m_Destroyed = true;
        }
    }

    public static class Resources
    {
        private static string s_RootPath;
        private static AssetFolder s_Folder;

        // The folder Resources.Load reads (default: Application.dataPath + "/Resources").
        public static string RootPath
        {
            get { return s_RootPath ?? Application.dataPath + "/Resources"; }
            set { s_RootPath = value; }
        }

        private static AssetFolder Folder
        {
            get
            {
                if (s_Folder == null || s_Folder.Root != RootPath)
                    s_Folder = new AssetFolder(RootPath);
                return s_Folder;
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return Folder.Load(Folder.FindFile(path), systemTypeInstance);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest { m_Asset = Load(path, type) };
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            foreach (string file in Folder.Files(path))
            {
                Object asset = Folder.Load(file, systemTypeInstance);
                if (asset != null)
                    list.Add(asset);
            }
            return list.ToArray();
        }

        // Editor form: a path from the project folder ("Assets/..."), with extension.
        public static T LoadAssetAtPath<T>(string assetPath) where T : Object
        {
            string projectRoot = Path.GetDirectoryName(Application.dataPath.TrimEnd('/', '\\'));
            string file = Path.Combine(projectRoot ?? "", assetPath);
            return File.Exists(file) ? AssetFolder.LoadFile(file, typeof(T)) as T : null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Frees nothing here; Unity unloads the assets nothing references.
            return new AsyncOperation();
        }
    }

    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }
    }

    // Reads local paths (file:// or plain) at once; http(s) is a real GET, done when its answer has come.
    public class WWW : IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient();
        private byte[] m_Bytes = new byte[0];
        private readonly AssetBundle m_Bundle;
        private Task<HttpResponseMessage> m_Get;
        private string m_Error;

        public WWW(string url)
        {
            this.url = url;
            responseHeaders = new Dictionary<string, string>();
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                m_Get = s_Http.GetAsync(url);
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            if (Directory.Exists(path))
                m_Bundle = AssetBundle.CreateFromFile(path);
            else if (File.Exists(path))
                m_Bytes = File.ReadAllBytes(path);
            else
                error = "Couldn't open file " + path;
            if (error == null)
                responseHeaders["STATUS"] = "HTTP/1.1 200 OK";
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version is ignored and nothing is cached here; Unity keeps the download in its
            // cache under that version.
            return new WWW(url);
        }

        // Takes in the GET's answer once it has come; until then error, bytes and headers stay empty.
        private bool Received()
        {
            if (m_Get == null || !m_Get.IsCompleted)
                return m_Get == null;
            if (m_Get.IsFaulted)
                m_Error = m_Get.Exception.GetBaseException().Message;
            else
            {
                HttpResponseMessage response = m_Get.Result;
                m_Bytes = response.Content.ReadAsByteArrayAsync().Result;
                responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                if (!response.IsSuccessStatusCode)
                    m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            m_Get = null;
            return true;
        }

        public string url { get; private set; }

        public string error
        {
            get { Received(); return m_Error; }
            private set { m_Error = value; }
        }

        public Dictionary<string, string> responseHeaders { get; private set; }

        public bool isDone
        {
            get { return Received(); }
        }

        public float progress
        {
            // Jumps from 0 to 1 here; Unity's rises as the data arrives.
            get { return isDone ? 1f : 0f; }
        }

        public byte[] bytes
        {
            get { Received(); return m_Bytes; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
        }

        public AssetBundle assetBundle
        {
            // Null here for http(s) answers and plain files; Unity builds a bundle from the
            // downloaded bytes.
            get { return m_Bundle; }
        }

        /// <summary>
        /// Does nothing here; Unity's aborts the download and frees its data.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
