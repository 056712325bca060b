// Stand-in for the content of prefabs: the project ships no art, so a host says, by asset name,
// which children and components the prefab of that name carries. When an asset of that name loads
// as a GameObject template (a bundle or Resources file), its filler runs on the template. Templates
// and their children are not in the scene; Instantiate brings copies of them to life.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PrefabContents
    {
        private static readonly Dictionary<string, Action<GameObject>> s_Fillers = new Dictionary<string, Action<GameObject>>();

        /// <summary>What the prefab named assetName holds, added to its template when it loads.</summary>
        public static void Register(string assetName, Action<GameObject> fill)
        {
            s_Fillers[assetName] = fill;
        }

        public static bool IsRegistered(string assetName)
        {
            return s_Fillers.ContainsKey(assetName);
        }

        /// <summary>A template child (not in the scene) under parent, for fillers to build with.</summary>
        public static GameObject AddChild(GameObject parent, string name)
        {
            GameObject child = GameObject.CreateAsset(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        private static readonly Dictionary<string, Func<Object>> s_Assets = new Dictionary<string, Func<Object>>();

        /// <summary>What a non-GameObject asset of that name (a ScriptableObject, say) holds: made when it loads.</summary>
        public static void RegisterAsset(string assetName, Func<Object> make)
        {
            s_Assets[assetName] = make;
        }

        internal static Object MakeAsset(string assetName)
        {
            Func<Object> make;
            if (!s_Assets.TryGetValue(assetName, out make))
                return null;
            Object asset = make();
            if (asset != null)
                asset.name = assetName;
            return asset;
        }

        internal static void Fill(GameObject template)
        {
            Action<GameObject> fill;
            if (s_Fillers.TryGetValue(template.name, out fill))
                fill(template);
        }
    }
}
