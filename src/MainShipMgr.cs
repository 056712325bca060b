using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main-ship stage (bundle and prefab "MainShipStage"), the single ship models (bundle and
/// prefab "MainShip_model") and the equipment weapons (bundle "MainShipWeapon"). Weapons are
/// handed out by key and kept for reuse by prefab name once cleared. Lua names the equipment
/// prefabs (GetEquipNameDir, Get2DEquipNameDir) and learns of finished loads through
/// OnCustomBundleLoadEnd.
/// </summary>
public static class MainShipMgr
{
    static LoadState m_stageState;
    static GameObject m_stage;
    static Dictionary<int, GameObject> m_usedWeapons = new Dictionary<int, GameObject>();
    static Dictionary<GameObject, string> m_weaponPrefabNames = new Dictionary<GameObject, string>();
    static Dictionary<string, Stack<GameObject>> m_freeWeapons = new Dictionary<string, Stack<GameObject>>();

    public static void OnRestart()
    {
        m_stageState = LoadState.None;
        m_stage = null;
        m_usedWeapons.Clear();
        m_weaponPrefabNames.Clear();
        m_freeWeapons.Clear();
    }

    public static string GetModelName(int model)
    {
        return "MainShip_" + model;
    }

    public static string GetModelGroupName(int model)
    {
        return "MainShip_" + model;
    }

    static void SendLoadEnd(string bundleName, string arg)
    {
        LuaOnCustomBundleLoadEnd luaFun = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnCustomBundleLoadEnd>(LuaMessageID.OnCustomBundleLoadEnd);
        if (luaFun != null)
        {
            luaFun(bundleName, arg);
        }
    }

    #region stage
    /// <summary>
    /// A loaded stage replays its load end; a load in progress is left alone.
    /// </summary>
    public static void StartLoadStage()
    {
        if (m_stageState == LoadState.Loaded)
        {
            OnStageLoadEnd();
            return;
        }
        if (m_stageState != LoadState.None)
        {
            return;
        }
        m_stageState = LoadState.Loading;
        BundleManager.Instance.LoadMainShipStage();
    }

    public static void OnStageLoadEnd()
    {
        if (m_stageState == LoadState.NeedDestroy)
        {
            m_stageState = LoadState.Loaded;
            DestroyStage();
            return;
        }
        m_stageState = LoadState.Loaded;
        SendLoadEnd("MainShipStage", string.Empty);
    }

    /// <summary>
    /// Shows the stage (made from its prefab on first show) or hides it; nothing before it loaded.
    /// </summary>
    public static void SetShowStage(bool isShow)
    {
        if (m_stageState != LoadState.Loaded)
        {
            return;
        }
        if (isShow && !m_stage)
        {
            GameObject prefab = BundleManager.Instance.GetObject("MainShipStage", "MainShipStage", true) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("SetShowStage: no MainShipStage prefab");
                return;
            }
            m_stage = Object.Instantiate(prefab) as GameObject;
        }
        if (m_stage)
        {
            GameUtils.TrySetAcitve(m_stage, isShow);
        }
    }

    public static void DestroyStage()
    {
        if (m_stageState == LoadState.Loading)
        {
            m_stageState = LoadState.NeedDestroy;
            return;
        }
        ClearWeaponToPool();
        if (m_stage)
        {
            Object.Destroy(m_stage);
            m_stage = null;
        }
    }
    #endregion

    #region ship model
    public static void LoadSingleMainShip(int model)
    {
        BundleManager.Instance.LoadSingleMainShip(model);
    }

    public static void OnSingleMainShipLoadEnd(int model)
    {
        SendLoadEnd(GetModelGroupName(model), model.ToString());
    }
    #endregion

    #region weapons
    public static void StartLoadWeapon()
    {
        BundleManager.Instance.LoadMainShipWeapon();
    }

    public static void OnWeaponLoadEnd()
    {
        SendLoadEnd("MainShipWeapon", string.Empty);
    }

    /// <summary>
    /// Mounts the equipment on the stage's sockets.
    /// </summary>
    public static void CreateWeaponNew(MainShipEquData equData)
    {
        if (!m_stage)
        {
            return;
        }
        MainShipEquipSocket socket = m_stage.GetComponentInChildren<MainShipEquipSocket>();
        if (socket)
        {
            socket.CreateWeapons(equData);
        }
    }

    /// <summary>
    /// The equipment model's prefab name, from Lua (null without a Lua answer).
    /// </summary>
    public static string GetEquipNameDir(MainShipEquData equData)
    {
        LuaGetEquipNameDir luaFun = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetEquipNameDir>(LuaMessageID.GetEquipNameDir);
        if (luaFun == null)
        {
            return null;
        }
        return luaFun(equData.group, equData.type, equData.quality, equData.index, equData.pos);
    }

    /// <summary>
    /// The 2D equipment's pool prefab name, from Lua (null without a Lua answer).
    /// </summary>
    public static string Get2DEquipNameDir(MainShipEquData equData)
    {
        LuaGet2DEquipNameDir luaFun = LuaMessageWrapper.Instance.GetLuaFunction<LuaGet2DEquipNameDir>(LuaMessageID.Get2DEquipNameDir);
        if (luaFun == null)
        {
            return null;
        }
        return luaFun(equData.group, equData.type, equData.index);
    }

    /// <summary>
    /// The weapon for key: the one already out under that key if it is of prefabName, else a
    /// cleared one of prefabName, else a new one from the weapon bundle.
    /// </summary>
    public static GameObject GetWeapon(int key, string prefabName)
    {
        GameObject weapon;
        if (m_usedWeapons.TryGetValue(key, out weapon))
        {
            if (weapon && m_weaponPrefabNames[weapon] == prefabName)
            {
                return weapon;
            }
            m_usedWeapons.Remove(key);
            PutToPool(weapon);
        }

        weapon = null;
        Stack<GameObject> free;
        if (m_freeWeapons.TryGetValue(prefabName, out free))
        {
            while (free.Count > 0 && !weapon)
            {
                weapon = free.Pop();
            }
        }
        if (!weapon)
        {
            GameObject prefab = BundleManager.Instance.GetObject("MainShipWeapon", prefabName, true) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("GetWeapon: no weapon " + prefabName);
                return null;
            }
            weapon = Object.Instantiate(prefab) as GameObject;
            m_weaponPrefabNames[weapon] = prefabName;
        }
        m_usedWeapons[key] = weapon;
        return weapon;
    }

    static void PutToPool(GameObject weapon)
    {
        if (!weapon)
        {
            return;
        }
        GameUtils.TrySetAcitve(weapon, false);
        weapon.transform.parent = null;
        string prefabName = m_weaponPrefabNames[weapon];
        Stack<GameObject> free;
        if (!m_freeWeapons.TryGetValue(prefabName, out free))
        {
            free = new Stack<GameObject>();
            m_freeWeapons.Add(prefabName, free);
        }
        free.Push(weapon);
    }

    /// <summary>
    /// Takes every weapon off its socket and keeps it for reuse.
    /// </summary>
    public static void ClearWeaponToPool()
    {
        foreach (GameObject weapon in m_usedWeapons.Values)
        {
            PutToPool(weapon);
        }
        m_usedWeapons.Clear();
    }
    #endregion
}
