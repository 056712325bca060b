using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clone-officer models: which origin bundles are loaded and the instances made from them. A model
/// number is its origin model times k_ModelVariantFactor plus a variant (0 for the origin itself);
/// all variants of one origin share the bundle "CloneOfficer_origin", and each variant's prefab
/// in it is named "CloneOfficer_model". Lua learns of finished loads through
/// OnCustomBundleLoadEnd.
/// </summary>
public static class CloneOfficerMgr
{
    public const int k_ModelVariantFactor = 100;

    /// <summary>
    /// model -> its instance.
    /// </summary>
    public static Dictionary<int, GameObject> m_loadedCloneOfficers = new Dictionary<int, GameObject>();

    /// <summary>
    /// origin model -> load state of its bundle.
    /// </summary>
    public static Dictionary<int, LoadState> m_allBundle = new Dictionary<int, LoadState>();

    /// <summary>
    /// Splits a model number; returns the variant and gives the origin model in cloneModelOrigin.
    /// A model below k_ModelVariantFactor is an origin itself.
    /// </summary>
    public static int DecCloneOfficerModel(int model, out int cloneModelOrigin)
    {
        if (model < k_ModelVariantFactor)
        {
            cloneModelOrigin = model;
            return 0;
        }
        cloneModelOrigin = model / k_ModelVariantFactor;
        return model % k_ModelVariantFactor;
    }

    public static string GetModelName(int model)
    {
        return "CloneOfficer_" + model;
    }

    public static string GetModelGroupName(int model)
    {
        int cloneModelOrigin;
        DecCloneOfficerModel(model, out cloneModelOrigin);
        return "CloneOfficer_" + cloneModelOrigin;
    }

    public static void OnStageLoadEnd()
    {
        LuaOnCustomBundleLoadEnd luaFun = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnCustomBundleLoadEnd>(LuaMessageID.OnCustomBundleLoadEnd);
        if (luaFun != null)
        {
            luaFun("CloneOfficerStage", string.Empty);
        }
    }

    /// <summary>
    /// The model's bundle is in: its origin is marked Loaded, an instance is made once (a destroyed
    /// one is made again) and Lua is told with the group name and the model.
    /// </summary>
    public static void OnSingleCloneOfficerLoadEnd(int model)
    {
        int cloneModelOrigin;
        DecCloneOfficerModel(model, out cloneModelOrigin);
        m_allBundle[cloneModelOrigin] = LoadState.Loaded;

        GameObject obj;
        if (m_loadedCloneOfficers.TryGetValue(model, out obj) && obj == null)
        {
            m_loadedCloneOfficers.Remove(model);
        }
        if (!m_loadedCloneOfficers.ContainsKey(model))
        {
            GameObject prefab = BundleManager.Instance.GetObject(GetModelGroupName(model), GetModelName(model), true) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("OnSingleCloneOfficerLoadEnd error " + model);
                return;
            }
            m_loadedCloneOfficers.Add(model, Object.Instantiate(prefab) as GameObject);
        }

        LuaOnCustomBundleLoadEnd luaFun = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnCustomBundleLoadEnd>(LuaMessageID.OnCustomBundleLoadEnd);
        if (luaFun != null)
        {
            luaFun(GetModelGroupName(model), model.ToString());
        }
    }
}
