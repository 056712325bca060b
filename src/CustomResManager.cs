using UnityEngine;

/// <summary>
/// Where resources live (the application's bundle folder, the document folder that receives
/// downloaded bundles) and the quality switches for sea and fight effects.
/// </summary>
public static class CustomResManager
{
    public enum ShaderKeywordSea
    {
        DARKSEA = 0,
    }

    private const string k_bundleFolder = "AssetsBundle";

    //程序包内的资源路径
    public static string appResPath = string.Empty;

    //可写的文档路径，下载的资源放在这里
    public static string docResPath = string.Empty;

    //未打包的Bundle配置路径
    public static string rawBundlePath = string.Empty;

    public static string SVNVersion = "0";

    //低端设备关闭部分战斗特效
    public static bool optmizeFightFX = false;

    /// <summary>
    /// Sets the folders from the engine's paths; the document folder comes from the device and
    /// falls back to the engine's persistent data folder.
    /// </summary>
    public static void InitPath()
    {
        appResPath = Application.streamingAssetsPath;
        rawBundlePath = Application.dataPath + "/BundleRes/WorldMap/WorldMapConfig";

        string docPath = GameUtils.GetDocPath();
        if (string.IsNullOrEmpty(docPath))
        {
            docPath = Application.persistentDataPath;
        }
        docResPath = docPath;
    }

    /// <summary>
    /// Path of a bundle file for loading through WWW: downloaded bundles are in the document
    /// folder, the others in the application's folder.
    /// </summary>
    public static string GetBundleFilePath(string bundleName, bool isFromDlc)
    {
        return GetAssetBundleFilePath(bundleName, isFromDlc);
    }

    public static string GetAssetBundleFilePath(string bundleName, bool isFromDlc)
    {
        string root = isFromDlc ? docResPath : appResPath;
        return root + "/" + k_bundleFolder + "/" + bundleName;
    }

    /// <summary>
    /// On Android a split build runs from an expansion (.obb) file.
    /// </summary>
    public static bool isObbExist()
    {
        return Application.dataPath.Contains(".obb");
    }

    public static UnityEngine.Object Load(string path)
    {
        return Resources.Load(path);
    }

    /// <summary>
    /// Low-end devices use the old sea and skip optional fight effects.
    /// </summary>
    public static void SetResQuality(GlobalSetting.E_DEVICE_CLASS deviceClass)
    {
        GlobalSetting.m_DeviceClass = deviceClass;
        optmizeFightFX = deviceClass == GlobalSetting.E_DEVICE_CLASS.E_LowEnd_Device;
        RefreshSeaQuality();
    }

    public static void RefreshSeaQuality()
    {
        LodWater water = UnityEngine.Object.FindObjectOfType<LodWater>();
        if (water != null)
        {
            water.UseOldSea(GlobalSetting.m_DeviceClass == GlobalSetting.E_DEVICE_CLASS.E_LowEnd_Device);
        }
    }

    /// <summary>
    /// Asks the sea's depth effect to redraw, after objects that cover the sea changed.
    /// </summary>
    public static void UpdateSeaDepth()
    {
        LodWater water = UnityEngine.Object.FindObjectOfType<LodWater>();
        if (water != null)
        {
            water.UpdateSeaDepth();
        }
    }

    public static void SetShaderKeyword(bool enable, ShaderKeywordSea keyword)
    {
        if (enable)
        {
            Shader.EnableKeyword(keyword.ToString());
        }
        else
        {
            Shader.DisableKeyword(keyword.ToString());
        }
    }
}
