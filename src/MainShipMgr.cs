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
    /// <summary>
    /// Lua opens the main-ship screen at its navigation chapter and area: the stage bundle is
    /// loaded and shown (OnStageLoadEnd), with the ship of that chapter on it.
    /// </summary>
    public static void StartLoadStage(int navigationChapter, int navigationArea, bool showDetail = false)
    {
        s_showStage = true;
        BundleManager.Instance.LoadMainShipStage();
        LoadSingleMainShip(navigationChapter, navigationArea);
    }

    public static void DestroyStage()
    {
        RemoveOutMainShip();
        if (s_stage != null)
        {
            Object.Destroy(s_stage);
            s_stage = null;
        }
        s_showStage = false;
    }

    /// <summary>
    /// The ship model of a chapter (model = chapter); it replaces the one on the stage once loaded.
    /// </summary>
    public static void LoadSingleMainShip(int chapter)
    {
        BundleManager.Instance.LoadSingleMainShip(chapter);
    }

    public static void LoadSingleMainShip(int chapter, int area)
    {
        LoadSingleMainShip(chapter);
    }

    public static void LoadSingleMainShip(int chapter, int area, int position)
    {
        LoadSingleMainShip(chapter);
    }

    /// <summary>
    /// Shows the ship on the stage only while it is the model of that chapter.
    /// </summary>
    public static void SetShowSingeShip(int chapter)
    {
        if (s_ship != null)
        {
            s_ship.SetActive(s_shipModel == chapter);
        }
    }

    /// <summary>
    /// First-time tutorial: the stage's shipyard moves the stage to its target.
    /// </summary>
    public static void StartFTEMove()
    {
        if (s_stage == null)
        {
            return;
        }
        FTEShipyard shipyard = s_stage.GetComponentInChildren<FTEShipyard>();
        if (shipyard != null)
        {
            shipyard.StageMove();
        }
    }

    public static void RemoveOutMainShip()
    {
        ClearWeaponToPool();
        if (s_ship != null)
        {
            Object.Destroy(s_ship);
            s_ship = null;
            s_shipModel = -1;
        }
    }

    public static void StartLoadWeapon()
    {
        BundleManager.Instance.LoadMainShipWeapon();
    }

    /// <summary>
    /// Puts the equipment pieces on the ship's sockets (the weapon bundle must be in).
    /// </summary>
    public static void CreateWeaponNew(MainShipEquData weaponData)
    {
        if (s_ship == null || !s_weaponLoaded)
        {
            return;
        }
        MainShipEquipSocket socket = s_ship.GetComponentInChildren<MainShipEquipSocket>();
        if (socket != null)
        {
            socket.CreateWeapons(weaponData);
        }
    }
}
