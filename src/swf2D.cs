using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XLua;

/// <summary>
/// The start component of the first scene. It creates the Lua state with its loader, loads the
/// game's Lua side and sets the auto-update and path flags that BundleLoaderComponent waits for.
/// Without an auto-update server the check ends at once with nothing updated.
/// </summary>
public class swf2D : MonoBehaviour
{
    public static LuaEnv xLuaEnv;

    //AutoUpdate的Dll是否已经检测加载完毕
    public static bool IsCheckLoadAutoUpdate = false;

    //本次启动是否进行了Bundle更新
    public static bool IsBundleAutoUpdated = false;

    //Android的存放路径是否已经设置好
    public static bool IsAndroidPathSet = false;

    public static bool is3DTo2DEnable = true;

    /// <summary>
    /// Folders searched by the Lua loader, in order; the Lua folder of the data path comes first.
    /// </summary>
    public static List<string> luaSearchPaths = new List<string>();

    /// <summary>
    /// Lua modules required once the Lua state exists: the constants and texts, then the entry
    /// script of the Lua side.
    /// </summary>
    public string[] luaStartModules = new string[] { "LuaConst", "GameText" };
    public string luaMainModule = "main";

    private const string k_autoUpdateFile = "autoupdate.txt";
    private const float k_luaTickTime = 1.0f;
    private float m_lastTickTime;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Paths first: bundle and document folders are read through CustomResManager.
        CustomResManager.InitPath();
        IsAndroidPathSet = true;

        CheckAutoUpdate();

        InitLuaEnv();
    }

    void InitLuaEnv()
    {
        if (xLuaEnv != null)
        {
            return;
        }

        xLuaEnv = new LuaEnv();
        xLuaEnv.AddLoader(LoadLuaFile);

        for (int i = 0; i < luaStartModules.Length; i++)
        {
            xLuaEnv.DoString("require '" + luaStartModules[i] + "'", "swf2D", null);
        }

        if (!string.IsNullOrEmpty(luaMainModule))
        {
            xLuaEnv.DoString("require '" + luaMainModule + "'", "swf2D", null);
        }
    }

    /// <summary>
    /// Finds "a.b" as "a/b.lua" in the search folders; the file name is handed back so Lua error
    /// messages name the file.
    /// </summary>
    public static byte[] LoadLuaFile(ref string filepath)
    {
        string relative = filepath.Replace('.', '/') + ".lua";
        List<string> folders = new List<string>();
        folders.Add(Path.Combine(Application.dataPath, "Lua"));
        folders.AddRange(luaSearchPaths);

        for (int i = 0; i < folders.Count; i++)
        {
            string path = Path.Combine(folders[i], relative);
            if (File.Exists(path))
            {
                filepath = path;
                return File.ReadAllBytes(path);
            }
        }

        return null;
    }

    /// <summary>
    /// No update server exists: the check finishes without downloading, and a bundle update is
    /// reported only when an earlier run saved one.
    /// </summary>
    void CheckAutoUpdate()
    {
        string path = Path.Combine(CustomResManager.docResPath, k_autoUpdateFile);
        IsBundleAutoUpdated = File.Exists(path) && File.ReadAllText(path).Trim() == "1";
        IsCheckLoadAutoUpdate = true;
    }

    /// <summary>
    /// Records that bundles came from the update folder, so the next start waits for the update
    /// handshake before preloading.
    /// </summary>
    public static void SaveAutoUpdate()
    {
        IsBundleAutoUpdated = true;
        try
        {
            Directory.CreateDirectory(CustomResManager.docResPath);
            File.WriteAllText(Path.Combine(CustomResManager.docResPath, k_autoUpdateFile), "1");
        }
        catch (Exception e)
        {
            Debug.LogError("SaveAutoUpdate: " + e.Message);
        }
    }

    void Update()
    {
        if (xLuaEnv == null)
        {
            return;
        }

        // Releases delegates and tables Lua no longer references, about once a second.
        if (Time.realtimeSinceStartup - m_lastTickTime > k_luaTickTime)
        {
            m_lastTickTime = Time.realtimeSinceStartup;
            xLuaEnv.Tick();
        }

        // The background sound follows the scene every frame (city/map BGM rotation, ambience).
        SoundManager.Update();
    }

    void OnDestroy()
    {
        // The cached Lua functions go first, as they hold references into this Lua state.
        LuaMessageWrapper.Instance.Clear();
        InvokeLua.Instance.Clear();
        LuaMessageMgr.Clear();

        if (xLuaEnv != null)
        {
            try
            {
                xLuaEnv.Dispose();
            }
            catch (Exception e)
            {
                Debug.LogError("swf2D dispose LuaEnv: " + e.Message);
            }
            xLuaEnv = null;
        }
    }
}
