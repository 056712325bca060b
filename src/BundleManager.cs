/*
 * Manages Unity asset bundles: it registers named bundle groups, downloads each group's .tfb file
 * through the WWW cache using one shared version number, caches the objects taken from each
 * bundle, and unloads them again. Init builds the startup loaders (SExcuteLoad entries in
 * excuteLoaders, indexed by the k_ constants), and AddToBundleLoader queues them on
 * delegateScript. Features load on demand by building one-off loaders for delegateScript.ExLoad,
 * each with an OnEnd callback that notifies the feature. A bundle and its cached objects are kept
 * in bundleReference under the group name, so LoadBundle can store a bundle and GetObject can
 * return an object only for a group registered there. RestartGame tears this state down and
 * rebuilds the loaders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BundleManager
{
    #region property
    /// <summary>
    /// Per-group record in bundleReference: the downloaded WWW plus a cache of objects already
    /// loaded from it, keyed by asset name.
    /// </summary>
    private class SBundle
    {
        public WWW bundle;
        public Dictionary<string, UnityEngine.Object> objects;

        public SBundle()
        {
            Reset();
        }

        /// <summary>
        /// Assigns a new dictionary instead of clearing the old one, so anyone still holding the
        /// previous cache keeps its contents.
        /// </summary>
        public void Reset()
        {
            bundle = null;
            objects = new Dictionary<string, UnityEngine.Object>();
        }
    }

    /// <summary>
    /// Same shape as SBundle, but it holds an AssetBundle directly rather than a WWW wrapper.
    /// </summary>
    private class ABundle
    {
        public AssetBundle bundle;
        public Dictionary<string, UnityEngine.Object> objects;

        public ABundle()
        {
            Reset();
        }

        public void Reset()
        {
            bundle = null;
            objects = new Dictionary<string, UnityEngine.Object>();
        }
    }

    #region bundle load state
    /// <summary>
    /// Loader lifecycle values stored in SExcuteLoad.state and read back through GetBundleState;
    /// the delay-end coroutines below set k_StateDoEnd once their OnEnd has finished.
    /// </summary>
    public const int k_StateUnbegin = 0;
    public const int k_StateBegin = 1;
    public const int k_StateEnd = 2;
    public const int k_StateDoEnd = 3;

    /// <summary>
    /// A loader's state by name: BundleDone once its end has run (k_StateDoEnd).
    /// </summary>
    public enum BuildState
    {
        BundleDone = k_StateDoEnd,
    }
    #endregion

    #region const define
    public const bool k_useBundle = true;
    public const bool k_loadBundleAtOnce = false;
    #endregion

    #region bundle loader define
    /// <summary>
    /// Slot indices into excuteLoaders and values for SExcuteLoad.loadType; valid slots run from 0
    /// to k_Count - 1 (16), and k_Count sizes the array.
    /// </summary>
    public const int k_Unknow = -1;
    public const int k_Config = 0;
    public const int k_Public = 1;
    public const int k_Debug = 2;
    public const int k_Map = 3;
    public const int k_MapData = 4;
    public const int k_Sound = 5;
    public const int k_HeroBase = 6;
    public const int k_Hero = 7;
    public const int k_Pet = 8;
    public const int k_BattleChapter = 9;
    public const int k_MainShipStage = 10;
    public const int k_SingleMainShip = 11;
    public const int k_FTE = 12;
    public const int k_AllianceCSWar = 13;
    public const int k_CloneOfficerStage = 14;
    public const int k_CloneOfficer = 15;
    public const int k_OctBattle = 16;
    public const int k_Count = 17;
    #endregion


    /// <summary>
    /// Static flag raised by LoadBundle when a download reports an error or yields no assetBundle,
    /// but only while swf2D.IsBundleAutoUpdated is true; nothing in this class clears it.
    /// </summary>
    public static bool isBundleError = false;

    private Dictionary<string, Dictionary<string, UnityEngine.Object>> cacheObject =
     new Dictionary<string, Dictionary<string, UnityEngine.Object>>();

    
    /// <summary>
    /// Group name to SBundle. A group must have an entry here before LoadBundle can keep its WWW or
    /// GetObject can return anything; GetBundle's indexer throws KeyNotFoundException for a name
    /// that was never added.
    /// </summary>
    private Dictionary<string, SBundle> bundleReference = new Dictionary<string, SBundle>();

    /// <summary>
    /// Group name to a bit mask. It is public and not filled in this class; CalculateRequire ORs
    /// these masks together, and DisposeBundleDeeply clears a group's bits from bundle_loaded_bits.
    /// </summary>
    public Dictionary<string, long> bundleBits = new Dictionary<string, long>();
    /// <summary>
    /// Starts at -1, meaning unset. GetBundleVersion freezes it through hasSetVersion, and
    /// RestartGame unfreezes it.
    /// </summary>
    private int bundleVersion = -1;
    private bool hasSetVersion = false;
    /// <summary>
    /// Bit set of loaded groups built from bundleBits masks; Init resets it to 0.
    /// </summary>
    public long bundle_loaded_bits;
    /// <summary>
    /// Used as a set of file names; the bool values are never read. IsFromDlcDir looks names up
    /// with an "AssetsBundle/" prefix, so entries must be stored in that form.
    /// </summary>
    private Dictionary<string, bool> dlcFileList = new Dictionary<string, bool>();

    private static BundleManager m_instance = null;
    /// <summary>
    /// Holds the WWW from the most recent LoadBundle call, including one that failed.
    /// </summary>
    public static WWW tempBundle = null;

    public BundleLoaderComponent delegateScript;
    #endregion

    /// <summary>
    /// One loader per k_ slot. Only the slots filled by the Init* methods are non-null; the rest
    /// stay null.
    /// </summary>
    public SExcuteLoad[] excuteLoaders;

    #region instance
    /// <summary>
    /// Created lazily on first access; Init runs right after construction, so the startup loaders
    /// exist before any caller sees the instance.
    /// </summary>
    public static BundleManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BundleManager();
                m_instance.Init();
            }

            return m_instance;
        }
    }
    #endregion

    /// <summary>
    /// Allocates all k_Count slots but fills only seven: Config, MapData, Sound, Public,
    /// AllianceCSWar, Map and Pet. InitConfigLoad also registers "WorldMapConfig" in
    /// bundleReference, so Init must run only after ResetBundleReference (as RestartGame does); a
    /// second call without clearing would make bundleReference.Add throw on the duplicate key.
    /// </summary>
    void Init()
    {
        excuteLoaders = new SExcuteLoad[k_Count];
        
        bundle_loaded_bits = 0;
        bundleBits.Clear();

        InitConfigLoad();
        InitMapDataLoad();
        InitSoundLoad();
        InitPublicLoad();

        InitAllianceCSWarLoad();

        InitMapLoad();
        InitPetLoad();
    }


    #region commom interface
    /// <summary>
    /// type must be a slot that Init filled; for any other index the slot is null and reading
    /// .state throws NullReferenceException.
    /// </summary>
    public int GetBundleState(int type)
    {
        return excuteLoaders[type].state;
    }
    #endregion
    
    #region Delegate

    /// <summary>
    /// Walks the slots in index order and skips the null ones, so the queue receives Config,
    /// Public, Map, MapData, Sound, Pet and then AllianceCSWar. delegateScript must be assigned
    /// before this is called.
    /// </summary>
    public void AddToBundleLoader()
    {
        for (int i = 0; i < k_Count; i++)
        {
            if (excuteLoaders[i] != null)
            {
                delegateScript.loadQueue.Add(excuteLoaders[i]);
            }
        }
    }

    /// <summary>
    /// ORs the bit mask of selfBundle with the masks of every required group; names missing from
    /// bundleBits add nothing. Example: with bundleBits {A:1, B:4}, selfBundle A and requires [B,
    /// C] gives 1 | 4 = 5, and C is ignored. A null list returns just the self bits.
    /// </summary>
    public long CalculateRequire(string selfBundle, List<string> requireBundles)
    {
        long require = 0;
        long bits;
        
        if (bundleBits.TryGetValue(selfBundle, out bits))
        {
            require = require | bits;
        }

        if (requireBundles == null)
        {
            return require;
        }

        for (int i = 0, imax = requireBundles.Count; i < imax; ++i)
        {
            string requirePackage = requireBundles[i];
            if (bundleBits.TryGetValue(requirePackage, out bits))
            {
                require = require | bits;
            }
        }

        return require;
    }

    /// <summary>
    /// Array overload with the same result as the List version; with the default null array it
    /// returns only selfBundle's mask, or 0 if that name is unknown.
    /// </summary>
    public long CalculateRequire(string selfBundle, string[] requireBundles = null)
    {
        long require = 0;
        long bits;

        if (bundleBits.TryGetValue(selfBundle, out bits))
        {
            require = require | bits;
        }

        if (requireBundles == null)
        {
            return require;
        }

        for (int i = 0, imax = requireBundles.Length; i < imax; ++i)
        {
            string requirePackage = requireBundles[i];
            if (bundleBits.TryGetValue(requirePackage, out bits))
            {
                require = require | bits;
            }
        }

        return require;
    }
    #endregion


    #region Bundle Config Load
    IEnumerator OnConfigLoadBegin(SExcuteLoad el)
    {
        yield break;
    }

    /// <summary>
    /// Parses the bundle config that has just been downloaded, then registers an empty SBundle for
    /// each group the config lists. Groups that were not registered before this point could not
    /// store a loaded bundle or serve objects.
    /// </summary>
    IEnumerator OnConfigLoadEnd(SExcuteLoad el)
    {
        BundleConfigManager.Instance.LoadBundleConfigs();

       
        foreach (var key in BundleConfigManager.Instance.bundleInfoFromConfig.Keys)
        {
            // Skipping existing keys keeps "WorldMapConfig", which InitConfigLoad registers, from
            // making Add throw on a duplicate key.
            if (!bundleReference.ContainsKey(key))
            {
                bundleReference.Add(key, new SBundle());
            }
        }

        yield break;
    }

    void InitConfigLoad()
    {
        excuteLoaders[k_Config] = new SExcuteLoad();
        excuteLoaders[k_Config].loadType = k_Config;
        excuteLoaders[k_Config].tag = "Config";
        excuteLoaders[k_Config].queue = new string[] { "WorldMapConfig" };
        excuteLoaders[k_Config].OnBegin = (LoadEvent)OnConfigLoadBegin;
        excuteLoaders[k_Config].OnEnd = (LoadEvent)OnConfigLoadEnd;
        excuteLoaders[k_Config].loadObject = false;
        excuteLoaders[k_Config].disposBundle = false;
        excuteLoaders[k_Config].useSync = false;
        // Registered before the config exists because this group's own bundle must be stored so
        // that OnConfigLoadEnd can read it.
        bundleReference.Add("WorldMapConfig", new SBundle());
        Debug.Log("Init ConfigLoad");
    }
    #endregion

    #region Sound Load
    IEnumerator OnSoundLoadBegin(SExcuteLoad el)
    {
        yield break;
    }


    /// <summary>
    /// Marks sounds as cached and builds the clip-name-to-group map for both sound groups.
    /// CacheSoundInfo adds with Dictionary.Add, so a clip name that appears in both groups, or a
    /// second run without FreeCacheSound, throws ArgumentException.
    /// </summary>
    IEnumerator OnSoundLoadEnd(SExcuteLoad el)
    {
        BundleConfigManager.Instance.isSoundCached = true;
        CacheSoundInfo("SoundMain");
        CacheSoundInfo("SoundMain2");
        yield break;
    }

    /// <summary>
    /// Polls once per frame until the sound config flag is set, then runs this loader's OnEnd as a
    /// nested coroutine on delegateScript. The state moves to k_StateDoEnd only after that
    /// coroutine has finished.
    /// </summary>
    IEnumerator OnSoundLoadDelayEnd(SExcuteLoad el)
    {
        while (!SoundManager.m_isSoundConfigLoaded)
        {
            yield return null;
        }

        yield return delegateScript.StartCoroutine(el.OnEnd(el));
        el.state = k_StateDoEnd;
    }

    void InitSoundLoad()
    {
        excuteLoaders[k_Sound] = new SExcuteLoad();
        excuteLoaders[k_Sound].loadType = k_Sound;
        excuteLoaders[k_Sound].tag = "Sound";
        excuteLoaders[k_Sound].queue = new string[] { "SoundMain", "SoundMain2" };
        excuteLoaders[k_Sound].OnBegin = (LoadEvent)OnSoundLoadBegin;
        excuteLoaders[k_Sound].OnEnd = (LoadEvent)OnSoundLoadEnd;
        excuteLoaders[k_Sound].OnDelayEnd = (LoadEvent)OnSoundLoadDelayEnd;
        excuteLoaders[k_Sound].loadObject = false;
        excuteLoaders[k_Sound].disposBundle = false;
        excuteLoaders[k_Sound].useSync = false;
    }
    #endregion

    #region public Load I need it ALL in RAM

    IEnumerator OnFontLoadBegin(SExcuteLoad el)
    {
        yield break;
    }


    /// <summary>
    /// Waits, one frame at a time, until the bundle config has begun, the role is done and the
    /// world map border is set; all three flags must be true.
    /// </summary>
    IEnumerator OnMapDataLoadBegin(SExcuteLoad el)
    {
        while (!BundleConfigManager.Instance.isBegin || !BundleConfigManager.Instance.isRoleDone
            || !WorldMapConfig.isBorderSetDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Waits on the same three flags as OnMapDataLoadBegin, then runs OnEnd to completion before it
    /// marks the loader k_StateDoEnd.
    /// </summary>
    IEnumerator OnMapDataLoadDelayEnd(SExcuteLoad el)
    {
        while (!BundleConfigManager.Instance.isBegin || !BundleConfigManager.Instance.isRoleDone
            || !WorldMapConfig.isBorderSetDone)
        {
            yield return null;
        }

        yield return delegateScript.StartCoroutine(el.OnEnd(el));
        el.state = k_StateDoEnd;
    }

    /// <summary>
    /// Releases the WorldMapConfig bundle, whose data has already been parsed, and then builds the
    /// world map from the current role's map type and id. The steps run in the order written within
    /// a single frame, because nothing yields before the final yield break.
    /// </summary>
    IEnumerator OnMapDataLoadEnd(SExcuteLoad el)
    {
        DisposeBundle("WorldMapConfig");

        TerrainManager.getInstance().GetMapTypeInfo(RoleMgr.CurrentRole.mapType);
        TerrainManager.getInstance().LoadWaterData();
        WorldMapMgr.getInstance().SetMap(RoleMgr.CurrentRole.mapID, RoleMgr.CurrentRole.mapType);
        WorldMapMgr.getInstance().OnMapTypeChanged();

        TerrainManager.getInstance().LoadMetaData();

        TerrainManager.getInstance().LoadTerrainData();
        TerrainManager.getInstance().LoadIslandData();
        TerrainManager.getInstance().LoadTowerData();
        TerrainManager.getInstance().LoadDarkSeaData();
        TerrainManager.getInstance().LoadTradeIslandData();
        TerrainManager.getInstance().LoadColorOceanData();
        TerrainManager.getInstance().LoadReefData();

        // Runs after every terrain layer above has been loaded.
        TerrainManager.getInstance().GenerateBorder();
        TerrainManager.getInstance().LoadGateData();
        TerrainManager.getInstance().LoadRectAreaDecorateData();

        yield break;
    }

    /// <summary>
    /// No callbacks and loadObject true, so this startup loader only downloads the group and loads
    /// its objects; the LoadAllianceCSWar entry point queues its own loader later.
    /// </summary>
    void InitAllianceCSWarLoad()
    {
        excuteLoaders[k_AllianceCSWar] = new SExcuteLoad();
        excuteLoaders[k_AllianceCSWar].loadType = k_AllianceCSWar;
        excuteLoaders[k_AllianceCSWar].tag = "AllianceCSWar";
        excuteLoaders[k_AllianceCSWar].queue = new string[] { "AllianceCSWar" };
        excuteLoaders[k_AllianceCSWar].OnEnd = null;
        excuteLoaders[k_AllianceCSWar].OnDelayEnd = null;
        excuteLoaders[k_AllianceCSWar].loadObject = true;
        excuteLoaders[k_AllianceCSWar].disposBundle = false;
        excuteLoaders[k_AllianceCSWar].useSync = false;
    }

    /// <summary>
    /// No OnBegin is set; OnDelayEnd holds back OnEnd until the role and border flags are ready.
    /// </summary>
    void InitMapDataLoad()
    {
        excuteLoaders[k_MapData] = new SExcuteLoad();
        excuteLoaders[k_MapData].loadType = k_MapData;
        excuteLoaders[k_MapData].tag = "MapData";
        excuteLoaders[k_MapData].queue = new string[] { "WorldMapData" };
        excuteLoaders[k_MapData].OnEnd = (LoadEvent)OnMapDataLoadEnd;
        excuteLoaders[k_MapData].OnDelayEnd = (LoadEvent)OnMapDataLoadDelayEnd;
        excuteLoaders[k_MapData].loadObject = true;
        excuteLoaders[k_MapData].disposBundle = false;
        excuteLoaders[k_MapData].useSync = false;
    }

    IEnumerator OnMapLoadBegin(SExcuteLoad el)
    {
        yield break;
    }

    /// <summary>
    /// Picks the troop line prefab out of the map data once the 14 map groups are in place.
    /// </summary>
    IEnumerator OnMapLoadEnd(SExcuteLoad el)
    {
        WorldMapMgr.getInstance().troopLinePrefab = TerrainManager.getInstance().GetMapTroopPrefabByName("TroopLine");
        WorldMapMgr.getInstance().ExpandTexterSize();

        yield break;
    }

    /// <summary>
    /// loadObject is false, so objects from these groups are not preloaded; each one is loaded the
    /// first time GetObject asks for it.
    /// </summary>
    void InitMapLoad()
    {
        excuteLoaders[k_Map] = new SExcuteLoad();
        excuteLoaders[k_Map].loadType = k_Map;
        excuteLoaders[k_Map].tag = "Map";
        excuteLoaders[k_Map].queue = new string[] { "CityRelated", "WorldMapMotherShip", "WorldMapMotherShipEffect"
            , "WorldMapMonsterMSAndMSEqu", "WorldMapBattle_Boat", "WorldMapBattle_Other", "WorldMapBattle_OCT_SHOOT","WorldMapIsland", "WorldMapRes", "WorldMapParticle"
            , "MiniMap", "WorldMapEnv" , "Reef", "WorldMapUI" };
        excuteLoaders[k_Map].OnBegin = (LoadEvent)OnMapLoadBegin;
        excuteLoaders[k_Map].OnEnd = (LoadEvent)OnMapLoadEnd;
        excuteLoaders[k_Map].loadObject = false;
        excuteLoaders[k_Map].disposBundle = false;
        excuteLoaders[k_Map].useSync = false;
    }

    IEnumerator OnPublicLoadBegin(SExcuteLoad el)
    {
        yield break;
    }


    IEnumerator OnPublicLoadEnd(SExcuteLoad el)
    {
        yield break;
    }

    /// <summary>
    /// Loads six shared groups with no callbacks; they stay resident because disposBundle is false.
    /// </summary>
    void InitPublicLoad()
    {
        excuteLoaders[k_Public] = new SExcuteLoad();
        excuteLoaders[k_Public].loadType = k_Public;
        excuteLoaders[k_Public].tag = "Public";
        excuteLoaders[k_Public].queue = new string[] { "Font", "Shader", "Texture" , "Material", "Animation",  "Public"};
        excuteLoaders[k_Public].OnBegin = null;
        excuteLoaders[k_Public].OnEnd = null;
        excuteLoaders[k_Public].loadObject = false;
        excuteLoaders[k_Public].disposBundle = false;
        excuteLoaders[k_Public].useSync = false;
    }
    #endregion

    #region debug

    private IEnumerator OnDebugLoadBegin(SExcuteLoad el)
    {
        yield break;
    }

    /// <summary>
    /// Checks the Lua debug flag again, then instantiates the DebugUI prefab from the "Debug" group
    /// and marks it DontDestroyOnLoad, so the overlay survives scene changes.
    /// </summary>
    private IEnumerator OnDebugLoadEnd(SExcuteLoad el)
    {

        LuaGetDebugConfig luaFunc;
        luaFunc = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetDebugConfig>(LuaMessageID.GetDebugConfig);
        if (luaFunc != null)
        {
            if (luaFunc.Invoke("isDebugUI"))
            {
                UnityEngine.Object obj = BundleManager.Instance.GetObject("Debug", "DebugUI");
                GameObject debugUI = (UnityEngine.Object.Instantiate(obj)) as GameObject;

                UnityEngine.Object.DontDestroyOnLoad(debugUI);
            }
        }

        yield break;
    }
    /// <summary>
    /// Queues a one-off "Debug" loader only when the Lua debug flag is on and no DebugUI exists
    /// yet; if either check fails, nothing is loaded.
    /// </summary>
    public void LoadDebug()
    {
        LuaGetDebugConfig luaFunc;
        luaFunc = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetDebugConfig>(LuaMessageID.GetDebugConfig);
        if (luaFunc != null)
        {
            if (luaFunc.Invoke("isDebugUI"))
            {
                if (DebugUI.Instance == null)
                {
                    SExcuteLoad el;
                    el = new SExcuteLoad();
                    el.loadType = k_Debug;
                    el.tag = "Debug";
                    el.queue = new string[] { "Debug" };
                    el.OnEnd = (LoadEvent)OnDebugLoadEnd;
                    el.loadObject = false;
                    el.disposBundle = false;
                    el.useSync = false;
                    delegateScript.ExLoad(el);
                }
            }
        }
    }
    #endregion
    #region battle

    IEnumerator OnBattleBegin()
    {
        yield break;
    }

    /// <summary>
    /// Unloads every bundle with Unload(false), so objects already instantiated stay alive while
    /// all caches are emptied, then flags the battle bundles as loaded and builds the ship prefabs.
    /// </summary>
    IEnumerator OnBattleEnd()
    {
        RemoveAllLoaderBundle();
        WorldMapMgr.getInstance().m_isBattleBundleLoad = true;
        BattleObjCreator.InitShipTypePrefabs();
        yield break;
    }
    #endregion
    #region external interface

    public bool isBundleConfigLoaded
    {
        get
        {
            return BundleConfigManager.Instance.isBundleConfigLoaded;
        }
    }

    /// <summary>
    /// The first call freezes the version: after it, SetBundleVersion is ignored until RestartGame
    /// clears hasSetVersion. Reading the version before anyone has set it logs an error and still
    /// freezes -1.
    /// </summary>
    public int GetBundleVersion()
    {
        if (!hasSetVersion && bundleVersion == -1)
        {
            Debug.LogError("Not Set Bundle Version");
        }
        hasSetVersion = true;
        return bundleVersion;
    }

    /// <summary>
    /// Has no effect once GetBundleVersion has been called.
    /// </summary>
    public void SetBundleVersion(int version)
    {
        if (!hasSetVersion)
        {
            bundleVersion = version;
        }
    }

    /// <summary>
    /// Skips names that are already recorded; for a new name it calls swf2D.SaveAutoUpdate before
    /// adding the name.
    /// </summary>
    public void SetDlcFileList(string name)
    {
        if (dlcFileList.ContainsKey(name))
        {
            return;
        }
        swf2D.SaveAutoUpdate();
        dlcFileList.Add(name, true);
    }

    /// <summary>
    /// Prefixes "AssetsBundle/", so for example "Map.tfb" matches the stored entry
    /// "AssetsBundle/Map.tfb".
    /// </summary>
    public bool IsFromDlcDir(string bundleName)
    {
        if (dlcFileList.ContainsKey("AssetsBundle/" + bundleName))
        {
            return true;
        }
        return false;
    }

    #region get object
    /// <summary>
    /// Builds a new dictionary holding every asset in the group, loading any that are not cached
    /// yet. A value can be null when the group is unregistered or its bundle is not loaded.
    /// </summary>
    public Dictionary<string, UnityEngine.Object> GetObjects(string groupName)
    {
        BundleInfo bi = BundleConfigManager.Instance.GetPrefabInfo(groupName);
        Dictionary<string, UnityEngine.Object> objects = new Dictionary<string, UnityEngine.Object>();
        string prefabName;
        foreach (string assetName in bi.assets.Keys)
        {
            prefabName = assetName;
            objects.Add(prefabName, GetObject(groupName, prefabName, true));
        }
        return objects;
    }

    /// <summary>
    /// Merges SoundMain and SoundMain2 into one dictionary; a name present in both makes the second
    /// Add throw ArgumentException.
    /// </summary>
    public Dictionary<string, UnityEngine.Object> GetSoundObjects()
    {
        BundleInfo bi = BundleConfigManager.Instance.GetPrefabInfo("SoundMain");
        Dictionary<string, UnityEngine.Object> objects = new Dictionary<string, UnityEngine.Object>();
        string prefabName;
        foreach (string assetName in bi.assets.Keys)
        {
            prefabName = assetName;
            objects.Add(prefabName, GetObject("SoundMain", prefabName, true));
        }

        bi = BundleConfigManager.Instance.GetPrefabInfo("SoundMain2");

        foreach (string assetName in bi.assets.Keys)
        {
            prefabName = assetName;
            objects.Add(prefabName, GetObject("SoundMain2", prefabName, true));
        }

        return objects;
    }

    /// <summary>
    /// Maps each .ogg asset's name to bundleName so GetSoundObject can find the group from a clip
    /// name alone; other file types are skipped, and an unknown group does nothing.
    /// </summary>
    public void CacheSoundInfo(string bundleName)
    {
        BundleInfo bi = BundleConfigManager.Instance.GetPrefabInfo(bundleName);
        if (bi == null)
        {
            return;
        }
        foreach (KeyValuePair<string, string> kv in bi.assets)
        {
            string prefabName = kv.Key;
            string path = kv.Value;
            if (path.EndsWith(".ogg"))
            {
                SoundManager.getInstance().m_soundInfo.Add(prefabName, bundleName);
            }
        }
    }

    /// <summary>
    /// Returns null when the clip was never registered by CacheSoundInfo; otherwise it loads the
    /// clip through GetObject.
    /// </summary>
    public UnityEngine.Object GetSoundObject(string clipName)
    {
        UnityEngine.Object obj = null;
        string groupName;
        if (SoundManager.getInstance().m_soundInfo.TryGetValue(clipName, out groupName))
        {
            obj = GetObject(groupName, clipName);
        }
        return obj;
    }

    /// <summary>
    /// Checks the group's object cache first. On a miss with loadImmediate true it loads the asset
    /// from the bundle, which also caches it. It returns null for an unregistered group, and for a
    /// miss when loadImmediate is false.
    /// </summary>
    public UnityEngine.Object GetObject(string groupName, string prefabName, bool loadImmediate = true) {
        SBundle sb;
        if (bundleReference.TryGetValue(groupName, out sb)) {
            UnityEngine.Object obj;
            if (sb.objects.TryGetValue(prefabName, out obj)) {
                return obj;
            } else if (loadImmediate) {
                return LoadObjectFromBundle(groupName, prefabName);
            }
        }
        return null;
    }

    /// <summary>
    /// Resolves the group through the bundle config and always loads immediately on a cache miss.
    /// </summary>
    public UnityEngine.Object GetObject(string prefabName)
    {
        string groupName = BundleConfigManager.Instance.GetPrefabGroupName(prefabName);
        return GetObject(groupName, prefabName);
    }
    #endregion

    #region WWW,Init, Destroy
    /// <summary>
    /// Disposes any bundle the group already holds, waits each frame until Unity's cache is ready,
    /// then downloads "&lt;group&gt;.tfb" from the DLC directory or the normal location.
    /// LoadFromCacheOrDownload reuses a cached copy only when its version matches GetBundleVersion,
    /// so calling this also freezes the version.
    /// </summary>
    public IEnumerator LoadBundle(string groupName)
    {
        if (BundleConfigManager.Instance.k_useBundle)
        {
            DisposeBundle(groupName);

            string bundleName = groupName + ".tfb";
            bool isFromCache = IsFromDlcDir(bundleName);
            string bundlePath = CustomResManager.GetBundleFilePath(bundleName, isFromCache);

            Logly.Instance.BuglyLogCustom("StartLoadBundle: " + bundlePath);
            while(!Caching.ready)
            {
                yield return null;
            }
            WWW bundle = WWW.LoadFromCacheOrDownload(bundlePath, GetBundleVersion());
            yield return bundle;
            Logly.Instance.BuglyLogCustom("EndLoadBundle: " + bundlePath);

            // Errors are only recorded while the bundle is auto-updated; in either case the WWW is
            // still stored below.
            if (bundle.error != null && swf2D.IsBundleAutoUpdated)
            {
                Debug.LogError("FXXX bundle.error:" + bundle.error
                    + ";LoadBundle:" + bundleName
                    + ";isFromCache:" + isFromCache
                    + ";isObbExist:" + CustomResManager.isObbExist()
                    + ";isFileExist:" + System.IO.File.Exists(bundlePath)
                    + ";svn:" + CustomResManager.SVNVersion
                    + ";bundlePath:" + bundlePath
                    + ";error end"
                );
                
                isBundleError = true;
            }

            if (bundle.assetBundle == null && swf2D.IsBundleAutoUpdated)
            {
                isBundleError = true;
                
                Debug.LogError("FXXX LoadBundle:" + bundleName
                    + ";isFromCache:" + isFromCache
                    + ";bundlePath:" + bundlePath
                );
            }
            tempBundle = bundle;
            // The WWW is kept only if the group is registered in bundleReference.
            AddLoadedBundle(groupName, bundle);
        }
    }

    /// <summary>
    /// Synchronous variant that reads the file directly with AssetBundle.CreateFromFile; it logs an
    /// error when the file cannot be opened.
    /// </summary>
    public void LoadBundleFromFile(string groupName)
    {
        if (BundleConfigManager.Instance.k_useBundle)
        {
            string bundleName = groupName + ".tfb";
            bool isFromCache = IsFromDlcDir(bundleName);
            string bundlePath = CustomResManager.GetAssetBundleFilePath(bundleName, isFromCache);
            Logly.Instance.BuglyLogCustom("StartLoadBundle: " + bundlePath);

            AssetBundle bundle = AssetBundle.CreateFromFile(bundlePath);
            if (bundle != null)
            {
                AddLoadedBundle(groupName, bundle);
            }
            else
            {
                Debug.LogError(String.Format("LoadBundleFromFile Failed, bundle path = {0}", bundlePath));
            }
        }
    }


    /// <summary>
    /// unloadAllLoadedObjects false keeps objects already taken from the bundle alive, and the
    /// group's object cache is left as it is, so GetObject keeps serving cached objects after their
    /// bundle is gone. A NullReferenceException is logged with the group name and then rethrown.
    /// </summary>
    public void DisposeBundle(string groupName, bool unloadAllLoadedObjects = false) {
        try
        {
            SBundle sb;
            if (bundleReference.TryGetValue(groupName, out sb) && sb.bundle != null)
            {
                if (sb.bundle.assetBundle != null)
                {
                   sb.bundle.assetBundle.Unload(unloadAllLoadedObjects);
                }
                sb.bundle.Dispose();
                sb.bundle = null;
            }
        }
        catch (System.NullReferenceException e)
        {
            Debug.LogError(e.Message);
            Debug.LogError("FXXX DisposeBundle:" + groupName);
            throw;
        }
    }

    /// <summary>
    /// Full teardown of a group: it releases the pools named after its assets, unloads the bundle
    /// together with every object loaded from it, empties the cache, frees unused assets and clears
    /// the group's bits from bundle_loaded_bits. Example: loaded bits 0b111 with a group bit of
    /// 0b010 leaves 0b101.
    /// </summary>
    public void DisposeBundleDeeply(string groupName)
    {
        BundleInfo bi = BundleConfigManager.Instance.GetPrefabInfo(groupName);
        if (bi != null)
        {
            foreach (KeyValuePair<string, string> kv in bi.assets)
            {
                string prefabName = kv.Key;
                if (PoolManager.PoolExists(prefabName))
                {
                    PoolManager.ReleasePoolObject(prefabName);
                }
            }
        }

        SBundle sb;
        if (bundleReference.TryGetValue(groupName, out sb))
        {
            if (sb.bundle != null)
            {
                if (sb.bundle.assetBundle != null)
                {
                    sb.bundle.assetBundle.Unload(true);
                }
                sb.bundle.Dispose();
                sb.bundle = null;
            }
            sb.objects.Clear();
            Resources.UnloadUnusedAssets();
        }

        long bit = 0;
        if (Instance.bundleBits.TryGetValue(groupName, out bit))
        {
            bundle_loaded_bits &= ~bit;
        }
    }

    /// <summary>
    /// Loads every asset listed for the group into its cache. Each asset raises el.syncCount, and
    /// when useSync is on and the count reaches el.syncSpeed, that asset is loaded asynchronously
    /// and the counter resets. With syncSpeed 3, assets 1 and 2 load synchronously, asset 3
    /// asynchronously, then 4 and 5 synchronously. The group must be registered, and no asset may
    /// already be cached, because Dictionary.Add throws on a duplicate.
    /// </summary>
    public IEnumerator LoadObjectFromBundle(string groupName, SExcuteLoad el) {
        DateTime timeStamp = DateTime.Now;

        BundleInfo bi = BundleConfigManager.Instance.GetPrefabInfo(groupName);
        WWW bundle = GetBundle(groupName);

        Dictionary<string, string>.Enumerator iter = bi.assets.GetEnumerator();
        while (iter.MoveNext())
        {
            float beginTime = Time.realtimeSinceStartup;

            KeyValuePair<string, string> kv = iter.Current;
            string assetName = kv.Key;
            string path = iter.Current.Value;

            if (BundleConfigManager.Instance.k_useBundle)
            {
                el.syncCount++;

                if (el.syncCount >= el.syncSpeed && el.useSync)
                {
                    AssetBundleRequest request = bundle.assetBundle.LoadAsync(assetName, typeof(UnityEngine.Object));
                    yield return request;

                    bundleReference[groupName].objects.Add(assetName, request.asset);
                    el.syncCount = 0;
                }
                else
                {
                    try
                    {
                        UnityEngine.Object obj = bundle.assetBundle.Load(assetName);
                        bundleReference[groupName].objects.Add(assetName, obj);
                    }
                    catch (System.NullReferenceException e)
                    {
                        Debug.LogError(e.Message);
                        Debug.LogError(iter.Current);
                        Debug.LogError("FXXX LoadObjectFromBundle:" + groupName + " asset:" + assetName);
                        throw;
                    }

                }
            }
            else
            {
                // Without bundles, assets are read straight from their project paths.
                UnityEngine.Object obj = Resources.LoadAssetAtPath<UnityEngine.Object>(path);
                bundleReference[groupName].objects.Add(assetName, obj);
            }

            float endTime = Time.realtimeSinceStartup;
        }

        yield break;
    }

    /// <summary>
    /// Loads a single asset and caches it only when the result is non-null, so a failed load can be
    /// retried later. In bundle mode it returns null when the group's bundle is not loaded yet;
    /// otherwise it returns null when the config has no path. The group must be registered, as
    /// GetObject has already checked.
    /// </summary>
    public UnityEngine.Object LoadObjectFromBundle(string groupName, string prefabName)
    {
        if (BundleConfigManager.Instance.k_useBundle)
        {
            WWW bundle = GetBundle(groupName);
            if(null == bundle || null == bundle.assetBundle)
            {
                return null;
            }
            UnityEngine.Object obj = bundle.assetBundle.Load(prefabName, typeof(UnityEngine.Object));
            if (obj != null)
            {
                bundleReference[groupName].objects.Add(prefabName, obj);
            }
            return obj;
        }
        else
        {
            string path = BundleConfigManager.Instance.GetPrefabPath(groupName, prefabName);
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            else
            {
                UnityEngine.Object obj = Resources.LoadAssetAtPath<UnityEngine.Object>(path);
                if (obj != null)
                {
                    bundleReference[groupName].objects.Add(prefabName, obj);
                }
                return obj;
            }
        }
    }

    /// <summary>
    /// Only stores the bundle for groups that are already registered; a bundle for an unknown group
    /// is not kept here.
    /// </summary>
    private void AddLoadedBundle(string groupName, WWW bundle)
    {
        SBundle sb;
        if (bundleReference.TryGetValue(groupName, out sb))
        {
            sb.bundle = bundle;
        }
    }

    public IEnumerator LoadFromBundle(string groupName, SExcuteLoad el)
    {
        yield break;
    }
    public UnityEngine.Object LoadFromBundle(string groupName, string prefabName)
    {
        
        UnityEngine.Object o = null;

        

        return o;
    }

    private void AddLoadedBundle(string groupName, AssetBundle bundle) {
        
    }

    /// <summary>
    /// Disposes every group's bundle with Unload(false), so objects in use stay alive, and empties
    /// every cache. The group entries remain registered.
    /// </summary>
    public void RemoveAllLoaderBundle()
    {
        foreach (var bundle in bundleReference.Values)
        {
            if (bundle.bundle != null)
            {
                if (bundle.bundle.assetBundle != null)
                {
                    bundle.bundle.assetBundle.Unload(false);
                }
                bundle.bundle.Dispose();
                bundle.bundle = null;
            }

            bundle.objects.Clear();
        }
    }

    /// <summary>
    /// Drops all groups; GetObject returns null for everything until Init and OnConfigLoadEnd
    /// register them again.
    /// </summary>
    public void ResetBundleReference()
    {
        bundleReference.Clear();
    }

    /// <summary>
    /// Ordering matters here. Bundles are released before their references are cleared so that none
    /// is left undisposed, and ResetBundleReference must precede Init, which adds "WorldMapConfig"
    /// again and would otherwise throw on the duplicate key. Clearing hasSetVersion lets the next
    /// session set a new bundle version.
    /// </summary>
    public void RestartGame()
    {
        hasSetVersion = false;
        delegateScript.TryToDelayDestroy();
        RemoveAllLoaderBundle();
        ResetBundleReference();
        BundleConfigManager.Instance.isStart = false;
        PoolManager.Instance.hasSetConfig = false;
        Loading.isLoadingDataDone = false;
        BundleConfigManager.Instance.Init();
        Init();
        WorldMapConfig.isBorderSetDone = false;
        BundleConfigManager.Instance.isBundleConfigInit = false;
        SoundManager.getInstance().FreeCacheSound();
        // The on-demand scenes forget what they had loaded from the bundles unloaded above.
        BattleChapterMgr.OnRestart();
        MSChapterMgr.OnRestart();
        AllianceCSWarMgr.OnRestart();
        NewMiniMapMgr.Instance.OnRestart();
        MapDetailMgr.Instance.OnRestart();
    }
    #endregion

    /// <summary>
    /// Returns the group's WWW, or null when it is not downloaded. The group must be registered, or
    /// the indexer throws KeyNotFoundException.
    /// </summary>
    public WWW GetBundle(string groupName)
    {
        if (bundleReference[groupName] == null)
        {
            return null;
        }
        else
        {
            return bundleReference[groupName].bundle;
        }
    }

    public AssetBundle GetAssetBundle(string groupName)
    {
        return null;
    }
    #endregion

    #region Hero Base Load
    /// <summary>
    /// Uses the HeroShow prefab as a marker: if it can be obtained, the show is initialised right
    /// away; otherwise one loader is queued. m_isLoading stops a second call from queuing another
    /// load while one is in flight, and that call then does nothing itself.
    /// </summary>
    public void LoadHeroBase()
    {
        if (null == GetObject("WorldMapHeroShow", "/Hero/HeroShow"))
        {
            if (!NewHeroShowMgr.getInstance().m_isLoading)
            {
                NewHeroShowMgr.getInstance().m_isLoading = true;
                SExcuteLoad el = new SExcuteLoad();
                el.loadType = k_HeroBase;
                el.tag = "HeroBase";
                el.queue = new string[] { "WorldMapHeroShow" };
                el.loadObject = true;
                el.disposBundle = false;
                el.OnEnd = (LoadEvent)OnHeroBaseLoadEnd;
                delegateScript.ExLoad(el);
            }
        }
        else
        {
            OnHeroBaseLoadEnd2Lua();
        }
    }

    void OnHeroBaseLoadEnd2Lua()
    {
        NewHeroShowMgr.getInstance().InitHeroShow();
        LuaMessageMgr.SendMessage("HeroLoadingDone", string.Empty);
    }

    /// <summary>
    /// Clears the in-flight flag before notifying, so a later LoadHeroBase call can queue again if
    /// it needs to.
    /// </summary>
    IEnumerator OnHeroBaseLoadEnd(SExcuteLoad el)
    {
        NewHeroShowMgr.getInstance().m_isLoading = false;
        OnHeroBaseLoadEnd2Lua();
        yield break;
    }

    #endregion

    #region Hero Load
    /// <summary>
    /// Each hero model has its own group, named after the model. el.index carries heroIndex to
    /// OnHeroLoadEnd, and disposBundle true lets the loader release the bundle after the objects
    /// are loaded.
    /// </summary>
    public void LoadHero(int heroIndex)
    {
        string heroModelName = NewHeroShowMgr.getInstance().GetHeroNameByIndex(heroIndex);

        if (null == GetObject(heroModelName, heroModelName))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_Hero;
            el.tag = "Hero";
            el.queue = new string[] { heroModelName };
            el.loadObject = true;
            el.disposBundle = true;
            el.OnEnd = (LoadEvent)OnHeroLoadEnd;
            el.index = heroIndex;
            el.useSync = false;
            delegateScript.ExLoad(el);
        }
        else
        {
            OnHeroLoadEnd2Lua(heroIndex);
        }

    }

    void OnHeroLoadEnd2Lua(int heroIndex)
    {
        NewHeroShowMgr.getInstance().OnHeroLoad(heroIndex);
        LuaMessageMgr.SendMessage("HeroSingleLoadDone", string.Empty);
    }

    IEnumerator OnHeroLoadEnd(SExcuteLoad el)
    {
        OnHeroLoadEnd2Lua(el.index);
        yield break;
    }
    #endregion

    #region Pet Load
    public void LoadPet(int petid)
    {
    }
    IEnumerator OnPetLoadBegin(SExcuteLoad el)
    {
        yield break;
    }

    /// <summary>
    /// Builds one group name per pet id, for example 1000001 becomes "Pet_1000001". petIds is a
    /// field initializer, so it is already set when the constructor finishes and Init runs.
    /// </summary>
    void InitPetLoad()
    {
        excuteLoaders[k_Pet] = new SExcuteLoad();
        excuteLoaders[k_Pet].loadType = k_Pet;
        excuteLoaders[k_Pet].tag = "Pet";
        int count = petIds.Length;
        string[] bundleNames = new string[count];
        for (int i = 0; i < count; ++i)
        {
            bundleNames[i] = "Pet_" + petIds[i];
        }
        excuteLoaders[k_Pet].queue = bundleNames;
        excuteLoaders[k_Pet].OnDelayEnd = (LoadEvent)OnPetLoadDelayEnd;
        excuteLoaders[k_Pet].OnEnd = (LoadEvent)OnPetLoadEnd;
        excuteLoaders[k_Pet].loadObject = false;
        excuteLoaders[k_Pet].disposBundle = false;
        excuteLoaders[k_Pet].useSync = false;
    }


    /// <summary>
    /// Same wait as the sound loader: OnEnd runs only after the sound config flag is set, and then
    /// the state becomes k_StateDoEnd.
    /// </summary>
    IEnumerator OnPetLoadDelayEnd(SExcuteLoad el)
    {
        while (!SoundManager.m_isSoundConfigLoaded)
        {
            yield return null;
        }

        yield return delegateScript.StartCoroutine(el.OnEnd(el));
        el.state = k_StateDoEnd;
    }

    /// <summary>
    /// Loads each pet's sound and then reports that pet as loaded, in the order the ids are listed
    /// in petIds.
    /// </summary>
    IEnumerator OnPetLoadEnd(SExcuteLoad el)
    {
        int count = petIds.Length;
        for (int i = 0; i < count; ++i)
        {
            int petId = petIds[i];

            Singleton<PetManager>.getInstance().LoadPetSound(petId);
            Singleton<PetManager>.getInstance().OnPetLoadEnd(petId);
        }
        yield break;
    }

    private int[] petIds = new int[] { 1000001, 1000002, 1000003 };

    #endregion

    #region battle chapter load
    /// <summary>
    /// On-demand pattern shared by the loaders below: probe a marker object with GetObject, which
    /// also loads and caches it if the bundle is present. If it is missing, queue a one-off loader
    /// whose OnEnd notifies the manager; otherwise notify immediately. loadObject false leaves the
    /// other objects to be loaded lazily.
    /// </summary>
    public void LoadBattleChapter()
    {
        if (null == GetObject("BattleChapter", "BattleChapterStage"))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_BattleChapter;
            el.tag = "BattleChapterStage";
            el.queue = new string[] { "BattleChapter" };
            el.loadObject = false;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnBattleChapterLoadEnd;
            delegateScript.ExLoad(el);
        }
        else
        {
            BattleChapterMgr.OnStageLoadEnd();
        }
    }

    IEnumerator OnBattleChapterLoadEnd(SExcuteLoad el)
    {
        BattleChapterMgr.OnStageLoadEnd();
        yield break;
    }
    #endregion

    #region main ship
    public void LoadMainShipStage() {
        if (null == GetObject("MainShipStage", "MainShipStage")) {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_BattleChapter;
            el.tag = "MainShipStage";
            el.queue = new string[] { "MainShipStage" };
            el.loadObject = true;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnMainShipStageLoadEnd;
            delegateScript.ExLoad(el);
        } else {
            MainShipMgr.OnStageLoadEnd();
        }
    }

    IEnumerator OnMainShipStageLoadEnd(SExcuteLoad el) {
        MainShipMgr.OnStageLoadEnd();
        yield break;
    }
    #endregion

    #region Clone Officer Stage
    public void LoadCloneOfficerStage()
    {
        if (null == GetObject("CloneOfficerStage", "CloneOfficerStage"))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_CloneOfficerStage;
            el.tag = "CloneOfficerStage";
            el.queue = new string[] { "CloneOfficerStage" };
            el.loadObject = true;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnCloneOfficerStageEnd;
            delegateScript.ExLoad(el);
        }
        else
        {
            CloneOfficerMgr.OnStageLoadEnd();
        }
    }

    IEnumerator OnCloneOfficerStageEnd(SExcuteLoad el)
    {
        CloneOfficerMgr.OnStageLoadEnd();
        yield break;
    }
    #endregion

    #region Clone Officer
    /// <summary>
    /// Picks the gacha or the normal completion callback, and el.index carries the model id to it;
    /// when the model is already available, the matching manager is notified directly.
    /// </summary>
    public void LoadSingleCloneOfficer(int model, bool isGacha = false)
    {
        string modelName = CloneOfficerMgr.GetModelName(model);
        string modelGroupName = CloneOfficerMgr.GetModelGroupName(model);

        if (null == GetObject(modelGroupName, modelName))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_CloneOfficer;
            el.tag = "CloneOfficer";
            el.queue = new string[] { modelGroupName };
            el.loadObject = true;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnSingleCloneOfficerLoadEnd;
            if (isGacha)
            {
                el.OnEnd = (LoadEvent)OnSingleGachaOfficerLoadEnd;
            }


            el.index = model;
            el.useSync = false;
            delegateScript.ExLoad(el);
        }
        else
        {
            if (isGacha)
            {
                GachaMgr.OnSingleCloneOfficerLoadEnd(model);
            }
            else
            {
                CloneOfficerMgr.OnSingleCloneOfficerLoadEnd(model);
            }
        }

    }

    IEnumerator OnSingleCloneOfficerLoadEnd(SExcuteLoad el)
    {
        CloneOfficerMgr.OnSingleCloneOfficerLoadEnd(el.index);
        yield break;
    }
    IEnumerator OnSingleGachaOfficerLoadEnd(SExcuteLoad el)
    {
        GachaMgr.OnSingleCloneOfficerLoadEnd(el.index);
        yield break;
    }
    #endregion

    #region main ship
    /// <summary>
    /// el.index carries the model id to OnSingleMainShipLoadEnd.
    /// </summary>
    public void LoadSingleMainShip(int model)
    {
        string modelName = MainShipMgr.GetModelName(model);
        string modelGroupName = MainShipMgr.GetModelGroupName(model);

        if (null == GetObject(modelGroupName, modelName))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_Hero;
            el.tag = "SingleMainShip";
            el.queue = new string[] { modelGroupName };
            el.loadObject = true;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnSingleMainShipLoadEnd;
            el.index = model;
            el.useSync = false;
            delegateScript.ExLoad(el);
        }
        else
        {
            MainShipMgr.OnSingleMainShipLoadEnd(model);
        }
    }

    IEnumerator OnSingleMainShipLoadEnd(SExcuteLoad el)
    {
        MainShipMgr.OnSingleMainShipLoadEnd(el.index);
        yield break;
    }

    #endregion

    #region FTE
    public void LoadFTEStage()
    {
        if (null == GetObject("WorldMapFTE", "FTEStage"))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_FTE;
            el.tag = "WorldMapFTE";
            el.queue = new string[] { "WorldMapFTE" };
            el.loadObject = true;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnFTEStageLoadEnd;
            delegateScript.ExLoad(el);
        }
        else
        {
            TutorialMgr.getInstance().OnStageLoadEnd();
        }
    }

    IEnumerator OnFTEStageLoadEnd(SExcuteLoad el)
    {
        TutorialMgr.getInstance().OnStageLoadEnd();
        yield break;
    }
    #endregion
    #region load terrain
    /// <summary>
    /// The terrain asset name comes from the map id. The marker lookup is in WorldMapData, and
    /// el.index carries mapId to the completion callback.
    /// </summary>
    public void LoadTerrain(int mapId)
    {
        string terrainDataName = TerrainManager.getInstance().GetTerrainNameByMapId(mapId);
        if (null == GetObject("WorldMapData", terrainDataName))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_MapData;
            el.tag = "MapData";
            el.queue = new string[] { "WorldMapData" };
            el.loadObject = false;
            el.disposBundle = false;
            el.index = mapId;
            el.OnEnd = (LoadEvent)OnTerrainDataLoadEnd;
            delegateScript.ExLoad(el);
        }
        else
        {
            TerrainManager.getInstance().OnTerrainDataLoadEnd(mapId);
        }
    }

    IEnumerator OnTerrainDataLoadEnd(SExcuteLoad el)
    {
        TerrainManager.getInstance().OnTerrainDataLoadEnd(el.index);
        yield break;
    }
    #endregion
    #region main ship load
    public void LoadMSChapterArea()
    {
        if (null == GetObject("BattleChapter", "MSChapterArea"))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_BattleChapter;
            el.tag = "MSChapterArea";
            el.queue = new string[] { "BattleChapter" };
            el.loadObject = false;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnMSChapterAreaLoadEnd;
            delegateScript.ExLoad(el);
        }
        else
        {
            MSChapterMgr.OnAreaLoadEnd();
        }
    }

    IEnumerator OnMSChapterAreaLoadEnd(SExcuteLoad el)
    {
        MSChapterMgr.OnAreaLoadEnd();
        yield break;
    }
    #endregion

    #region AllianceCSWar
    public void LoadAllianceCSWar()
    {
        if (null == GetObject("AllianceCSWar", "Alliance_Jammer"))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_BattleChapter;
            el.tag = "AllianceCSWar";
            el.queue = new string[] { "AllianceCSWar" };
            el.loadObject = false;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnAllianceCSWarLoadEnd;
            delegateScript.ExLoad(el);
        }
        else
        {
            AllianceCSWarMgr.OnWarLoadEnd();
        }
    }

    IEnumerator OnAllianceCSWarLoadEnd(SExcuteLoad el)
    {
        AllianceCSWarMgr.OnWarLoadEnd();
        yield break;
    }


    #endregion

    #region main ship scroll load
    /// <summary>
    /// The group to load is built from the index, for example index 3 queues "MSChapterScroll_3";
    /// the index is passed through el.index.
    /// </summary>
    public void LoadMSChapterScroll(int index)
    {
        if (null == GetObject("BattleChapter", "MSChapterScroll_" + index))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_Hero;
            el.tag = "SingleMainScroll";
            el.queue = new string[] { "MSChapterScroll_" + index };
            el.loadObject = false;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnSingleChapterScrollLoadEnd;
            el.index = index;
            el.useSync = false;
            delegateScript.ExLoad(el);
        }
        else
        {
            MSChapterMgr.OnScrollLoadEnd(index);
        }
    }

    IEnumerator OnSingleChapterScrollLoadEnd(SExcuteLoad el)
    {
        MSChapterMgr.OnScrollLoadEnd(el.index);
        yield break;
    }
    #endregion


    #region main ship weapon load
    /// <summary>
    /// Tests whether the bundle is present rather than probing an object; "MainShipWeapon" must
    /// already be registered for GetBundle to succeed.
    /// </summary>
    public void LoadMainShipWeapon()
    {
        if (null == GetBundle("MainShipWeapon"))
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_Hero;
            el.tag = "MainShipWeapon";
            el.queue = new string[] { "MainShipWeapon" };
            el.loadObject = false;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnMainShipWeaponLoadEnd;
            el.useSync = false;
            delegateScript.ExLoad(el);
        }
        else
        {
            MainShipMgr.OnWeaponLoadEnd();
        }
    }

    IEnumerator OnMainShipWeaponLoadEnd(SExcuteLoad el)
    {
        MainShipMgr.OnWeaponLoadEnd();
        yield break;
    }
    #endregion

    #region oct battle
    /// <summary>
    /// Calls the same OnSceneLoadEnd whether the scene was already present or has just finished
    /// loading.
    /// </summary>
    public void LoadOctBattle()
    {
        if (GetObject("OctBattle", "OctBattleScene") == null)
        {
            SExcuteLoad el = new SExcuteLoad();
            el.loadType = k_OctBattle;
            el.tag = "OctBattleScene";
            el.queue = new string[] { "OctBattle" };
            el.loadObject = false;
            el.disposBundle = false;
            el.OnEnd = (LoadEvent)OnOctBattleLoadEnd;
            delegateScript.ExLoad(el);
        }
        else
        {
            Singleton<OctBattleMgr>.Instance.OnSceneLoadEnd();
        }
    }

    IEnumerator OnOctBattleLoadEnd(SExcuteLoad el)
    {
        Singleton<OctBattleMgr>.Instance.OnSceneLoadEnd();
        yield break;
    }
    #endregion
}
