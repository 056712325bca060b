using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main-ship screen's objects: the stage (bundle "MainShipStage"), the ship model shown on it
/// (one bundle per model), and the equipment models taken from bundle "MainShipWeapon", which are
/// kept by key and reused.
/// </summary>
public static class MainShipMgr
{
    private static GameObject s_stage;
    private static bool s_showStage;
    private static GameObject s_ship;
    private static int s_shipModel = -1;
    private static bool s_weaponLoaded;

    private static Dictionary<int, GameObject> s_usedWeapons = new Dictionary<int, GameObject>();
    private static Dictionary<int, GameObject> s_freeWeapons = new Dictionary<int, GameObject>();

    public static string GetModelGroupName(int model)
    {
        return "MainShip_" + model;
    }

    public static string GetModelName(int model)
    {
        return "MainShip_" + model;
    }

    /// <summary>
    /// The stage bundle is in: the stage is made once, shown as last asked.
    /// </summary>
    public static void OnStageLoadEnd()
    {
        if (s_stage == null)
        {
            Object prefab = BundleManager.Instance.GetObject("MainShipStage", "MainShipStage");
            if (prefab == null)
            {
                Debug.LogError("MainShipStage not found");
                return;
            }
            s_stage = Object.Instantiate(prefab) as GameObject;
        }
        s_stage.SetActive(s_showStage);
    }

    public static void SetShowStage(bool isShow)
    {
        s_showStage = isShow;
        if (s_stage != null)
        {
            s_stage.SetActive(isShow);
        }
    }

    /// <summary>
    /// The model's bundle is in: it replaces the ship shown on the stage.
    /// </summary>
    public static void OnSingleMainShipLoadEnd(int model)
    {
        if (s_ship != null && s_shipModel == model)
        {
            return;
        }
        Object prefab = BundleManager.Instance.GetObject(GetModelGroupName(model), GetModelName(model));
        if (prefab == null)
        {
            Debug.LogError("main ship model not found: " + model);
            return;
        }
        if (s_ship != null)
        {
            Object.Destroy(s_ship);
        }
        s_ship = Object.Instantiate(prefab) as GameObject;
        s_shipModel = model;
        if (s_stage != null)
        {
            s_ship.transform.parent = s_stage.transform;
            s_ship.transform.localPosition = Vector3.zero;
        }
    }

    public static void OnWeaponLoadEnd()
    {
        s_weaponLoaded = true;
    }

    /// <summary>
    /// The 2D (battle) model name of the equipment, from Lua.
    /// </summary>
    public static string Get2DEquipNameDir(MainShipEquData equData)
    {
        LuaGet2DEquipNameDir func = LuaMessageWrapper.Instance.GetLuaFunction<LuaGet2DEquipNameDir>(LuaMessageID.Get2DEquipNameDir);
        if (func == null)
        {
            return string.Empty;
        }
        return func(equData.group, equData.type, equData.index);
    }

    /// <summary>
    /// The 3D model name of the equipment (piece pos, or -1 for the whole), from Lua.
    /// </summary>
    public static string GetEquipNameDir(MainShipEquData equData)
    {
        LuaGetEquipNameDir func = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetEquipNameDir>(LuaMessageID.GetEquipNameDir);
        if (func == null)
        {
            return string.Empty;
        }
        return func(equData.group, equData.type, equData.quality, equData.index, equData.pos);
    }

    /// <summary>
    /// The equipment model for key: the one put back under that key if any, else a new one.
    /// </summary>
    public static GameObject GetWeapon(int key, string prefabName)
    {
        GameObject weapon;
        if (s_freeWeapons.TryGetValue(key, out weapon) && weapon != null)
        {
            s_freeWeapons.Remove(key);
        }
        else
        {
            Object prefab = BundleManager.Instance.GetObject("MainShipWeapon", prefabName, true);
            weapon = Object.Instantiate(prefab) as GameObject;
        }
        s_usedWeapons[key] = weapon;
        return weapon;
    }

    /// <summary>
    /// Hides every equipment model in use and keeps it for reuse.
    /// </summary>
    public static void ClearWeaponToPool()
    {
        foreach (KeyValuePair<int, GameObject> item in s_usedWeapons)
        {
            if (item.Value == null)
            {
                continue;
            }
            item.Value.SetActive(false);
            item.Value.transform.parent = null;
            s_freeWeapons[item.Key] = item.Value;
        }
        s_usedWeapons.Clear();
    }
}
