/*
 * Gives Lua a static entry point to a separately loaded battle scene. OctBattleDelegate only
 * forwards each call to the OctBattleMgr singleton, which holds one OctBattleScene reference.
 * LoadScene asks the bundle manager to load the scene. OnSceneLoadEnd instantiates it, disables
 * the main camera and notifies Lua. UnloadScene, which is also registered as the scene's exit
 * callback, undoes all of this. Calls that reach the scene do nothing while no scene is held.
 */
using UnityEngine;
using XLua;

/// <summary>
/// xLua attribute that exposes these static methods to Lua scripts.
/// </summary>
[LuaCallCSharp(XLua.GenFlag.No)]
public static class OctBattleDelegate
{
    public static void LoadScene()
    {
        OctBattleMgr.Instance.LoadScene();
    }

    public static void UnloadScene()
    {
        OctBattleMgr.Instance.UnloadScene();
    }

    public static void ShowMonster(bool show)
    {
        OctBattleMgr.Instance.ShowMonster(show);
    }

    public static void Shot(float hitTime, float accumTime = 0f, bool autoRelease = true)
    {
        OctBattleMgr.Instance.Shot(hitTime, accumTime, autoRelease);
    }

    public static void StopShot()
    {
        OctBattleMgr.Instance.StopShot();
    }

    public static void SwitchWeapon(string weaponName)
    {
        OctBattleMgr.Instance.SwitchWeapon(weaponName);
    }

    public static void SetMonsterAnimState(OctMonster.eAnimState animState)
    {
        OctBattleMgr.Instance.SetMonsterAnimState(animState);
    }
}

public class OctBattleMgr : Singleton<OctBattleMgr>
{
    private OctBattleScene scene;

    public void LoadScene()
    {
        // Unity's bool test on the component is false once the component is destroyed, so a load
        // is requested only when no live scene is held.
        if (scene)
            return;

        BundleManager.Instance.LoadOctBattle();
    }

    public void UnloadScene()
    {
        if (scene)
        {
            GameObject.Destroy(scene.gameObject);
            scene = null;
            BundleManager.Instance.DisposeBundleDeeply("OctBattle");
            LuaMessageMgr.EnableCamera(true);
        }
    }

    public void ShowMonster(bool show)
    {
        if (scene)
            scene.ShowMonster(show);
    }

    public void OnSceneLoadEnd()
    {
        Object obj = BundleManager.Instance.GetObject("OctBattle", "OctBattleScene");
        if (obj)
        {
            GameObject go = Object.Instantiate(obj) as GameObject;
            go.transform.position = new Vector3(10000, 10000, 0);
            scene = go.GetComponent<OctBattleScene>();
            // Exiting from inside the scene runs UnloadScene, which destroys the scene, releases
            // its bundle and re-enables the camera.
            scene.RegisterExitCallback(UnloadScene);
            LuaMessageMgr.EnableCamera(false);
            LuaMessageMgr.SendMessage("OctBattleLoadEnd", string.Empty);
        }
    }

    public void Shot(float hitTime = 0.5f, float accumTime = 0f, bool autoRelease = true)
    {
        if (scene)
            scene.Shot(hitTime, accumTime, autoRelease);
    }

    public void StopShot()
    {
        if (scene)
            scene.StopShot();
    }

    public void SwitchWeapon(string weaponName)
    {
        if (scene)
            scene.SwitchWeapon(weaponName);
    }

    public void SetMonsterAnimState(OctMonster.eAnimState animState)
    {
        if (scene)
            scene.monster.SetAnimState(animState);
    }
}
