/*
 * Holds a registry of bundle descriptions parsed from XML config files and answers lookups from
 * prefab names to bundle groups and asset paths. LoadBundleConfigs gets the config bundle from
 * BundleManager and passes three named XML documents through the LoadSingleConfig overloads. Each
 * parse adds to bundleInfoFromConfig and then rebuilds the reverse prefab-to-group map. Lookups
 * give results only after LoadBundleConfigs has run, and the public flags record that it finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class BundleConfigManager
{
    /// <summary>
    /// Created on first access to Instance, which also runs Init so both dictionaries exist before
    /// any lookup.
    /// </summary>
    private static BundleConfigManager m_instance;
    /// <summary>
    /// Keyed by the ID attribute of each AssetBundleInfo element; the first bundle parsed with a
    /// given ID is kept and later ones are dropped.
    /// </summary>
    public Dictionary<string, BundleInfo> bundleInfoFromConfig;
    /// <summary>
    /// Maps an asset key to the bundle that lists it, filled only for paths ending in .prefab, .mat
    /// or .ttf.
    /// </summary>
    private Dictionary<string, string> bundleGroupNameMapping;
    public bool isBundleConfigLoaded;
    public bool isBundleConfigInit;
    public bool isBundleInitForMap;
    public bool isSoundCached;
    public bool isStart;
    public bool isBegin;
    public bool isUserAgree;
    public bool isRoleDone;

    /// <summary>
    /// Always true, so LoadBundleConfigs takes the config-bundle branch.
    /// </summary>
    public bool k_useBundle
    {
        get
        {
            return true;
        }
    }

    public static BundleConfigManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BundleConfigManager();
                m_instance.Init();
            }

            return m_instance;
        }
    }

    public void Init()
    {
        this.bundleInfoFromConfig = new Dictionary<string, BundleInfo>();
        this.bundleGroupNameMapping = new Dictionary<string, string>();
    }



    public string GetPrefabPath(string groupName, string prefabName)
    {
        string result = null;

        // The dictionary indexer throws KeyNotFoundException for an unknown groupName; only a
        // missing prefab within a known group yields null.
        if (this.bundleInfoFromConfig[groupName].assets.TryGetValue(prefabName, out result) == true)
        {
            return result;
        }

        return null;
    }

    public BundleInfo GetPrefabInfo(string groupName)
    {
        BundleInfo result;

        if (this.bundleInfoFromConfig.TryGetValue(groupName, out result) == true)
        {
            return result;
        }

        Debug.LogError(string.Format("Bundle config info for <{0}> not found!", groupName));
        return null;
    }

    public string GetPrefabGroupName(string prefabName)
    {
        // The log does not end the lookup: the indexer below then throws KeyNotFoundException for
        // the same key.
        if (this.bundleGroupNameMapping.ContainsKey(prefabName) == false)
        {
            Debug.LogError(string.Format("GetPrefabGroupName for <{0}> not found!", prefabName));
        }

        return this.bundleGroupNameMapping[prefabName];
    }

    public bool IsPrefabInBundle(string prefabName)
    {
        if (this.bundleGroupNameMapping.ContainsKey(prefabName) == true)
        {
            return true;
        }

        return false;
    }

    private const string online_config = "WorldMapConfig";

    private const string world_map_config_group = "map";

    private const string sound_config_group = "sound_main";

    private const string sound_config_group_2 = "sound_main_2";

    public void LoadBundleConfigs()
    {
        if (k_useBundle == true)
        {
            WWW bundle = BundleManager.Instance.GetBundle(online_config);

            // Returning here leaves every flag false, so code polling isBundleConfigLoaded keeps
            // waiting.
            if (bundle.assetBundle == null)
            {
                return;
            }

            // Because earlier IDs win, a bundle defined in "map" shadows one with the same ID in
            // the sound files.
            LoadSingleConfig(bundle, world_map_config_group);
            LoadSingleConfig(bundle, sound_config_group);
            LoadSingleConfig(bundle, sound_config_group_2);
        }
        else
        {
            string basePath = CustomResManager.rawBundlePath;
            LoadSingleConfig(basePath, world_map_config_group);
            LoadSingleConfig(basePath, sound_config_group);
            LoadSingleConfig(basePath, sound_config_group_2);
        }

        this.isBundleConfigLoaded = true;
        this.isBundleConfigInit = true;
        this.isBundleInitForMap = true;
    }

    private void LoadSingleConfig(string path, string name)
    {
        path += "/" + name + ".xml";
        XmlTextReader reader = new XmlTextReader(path);
        // A null resolver stops the reader from fetching external DTDs or entities.
        reader.XmlResolver = null;
        this.LoadSingleConfig(reader, name);
    }
    private void LoadSingleConfig(UnityEngine.WWW bundle, string name)
    {
        var text = bundle.assetBundle.Load(name) as TextAsset;
        Stream stream = new MemoryStream(text.bytes);
        var reader = new XmlTextReader(stream);
        reader.XmlResolver = null;
        LoadSingleConfig(reader, name);
    }

    private void LoadSingleConfig(UnityEngine.AssetBundle bundle, string name)
    {
        var text = bundle.Load(name) as TextAsset;
        Stream stream = new MemoryStream(text.bytes);
        XmlTextReader reader = new XmlTextReader(stream);
        reader.XmlResolver = null;
        LoadSingleConfig(reader, name);
    }

    private void LoadSingleConfig(XmlReader reader, string name)
    {
        // Each ReadXml call consumes one bundle description; the loop ends on the first call that
        // reads no ID, as at end of input.
        while (true)
        {
            BundleInfo bi = new BundleInfo();
            bool nextDone = bi.ReadXml(reader);

            if (nextDone)
            {
                if (this.bundleInfoFromConfig.ContainsKey(bi.name) == false)
                {
                    this.bundleInfoFromConfig.Add(bi.name, bi);
                }
            }
            else
            {
                break;
            }
        }

        // Scans every bundle loaded so far, not only this file's; keys already mapped are skipped,
        // so the first owner in dictionary enumeration order is kept.
        foreach (string bundleName in this.bundleInfoFromConfig.Keys)
        {
            foreach (string prefabName in this.bundleInfoFromConfig[bundleName].assets.Keys)
            {
                if (this.bundleGroupNameMapping.ContainsKey(prefabName) == true)
                {
                    continue;
                }

                string path = this.bundleInfoFromConfig[bundleName].assets[prefabName];
                // The extension test ignores case, e.g. "UI/Panel.PREFAB" is mapped but
                // "UI/icon.png" is not, so IsPrefabInBundle reports false for it.
                if (path.ToLower().EndsWith(".prefab") 
                 || path.ToLower().EndsWith(".mat") 
                 || path.ToLower().EndsWith(".ttf"))
                {
                    this.bundleGroupNameMapping.Add(prefabName, bundleName);    
                }                
            }
        }
    }
}
