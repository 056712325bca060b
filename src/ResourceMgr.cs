/*
 * Caches Resources.Load results by asset path in one static dictionary shared by Load, Load<T> and
 * Instantiate. LoadOnce reads that cache but never adds to it. UnloadAsset and Clear only forget
 * cache entries. A path missing from Resources gives null and is not cached, so each later request
 * for it calls Resources again.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ResourceMgr
{
    /// <summary>
    /// Keyed by path only, not by type. If the same path is later asked for as another type, the
    /// cached object goes through "as T" and can come back null.
    /// </summary>
    static Dictionary<string, Object> _assets = new Dictionary<string, Object>();

    public static Object Load(string assetPath)
    {
        Object obj = null;
        if (string.IsNullOrEmpty(assetPath))
        {
            return obj;
        }

        // A cached hit is returned as is, even if the engine has since destroyed the object.
        if (_assets.TryGetValue(assetPath, out obj))
        {
            return obj;
        }

        obj = Resources.Load(assetPath);
        if (obj != null)
        {
            _assets.Add(assetPath, obj);
        }

        return obj;
    }

    public static T Load<T>(string assetPath) where T : Object
    {
        Object obj = null;
        if (string.IsNullOrEmpty(assetPath))
        {
            return null;
        }

        if (_assets.TryGetValue(assetPath, out obj))
        {
            return obj as T;
        }

        obj = Resources.Load<T>(assetPath);
        if (obj != null)
        {
            _assets.Add(assetPath, obj);
        }

        return obj as T;
    }

    /// <summary>
    /// Uses a cached object if one exists. Otherwise it loads without storing the result, so
    /// repeated calls reload each time.
    /// </summary>
    public static T LoadOnce<T>(string assetPath) where T : Object
    {
        if (string.IsNullOrEmpty(assetPath))
        {
            return null;
        }

        Object obj = null;
        if (_assets.TryGetValue(assetPath, out obj))
        {
            return obj as T;
        }

        obj = Resources.Load<T>(assetPath);
        return obj as T;
    }

    /// <summary>
    /// The template comes from the cache through Load&lt;T&gt;, and each call returns a new clone
    /// the caller owns.
    /// </summary>
    public static T Instantiate<T>(string assetPath) where T : Object
    {
        T t = Load<T>(assetPath);
        if (t == null)
        {
            return null;
        }

        T obj = Object.Instantiate(t) as T;
        return obj;
    }

    /// <summary>
    /// Only removes the path from the dictionary, so the next Load calls Resources.Load again.
    /// </summary>
    public static void UnloadAsset(string assetPath)
    {
        _assets.Remove(assetPath);
    }

    public static void Clear()
    {
        _assets.Clear();
    }
}
