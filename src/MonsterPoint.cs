/*
 * Monster marker on the world map, built on ForDemoFakeBase and given point type 3 after init.
 * UpdateMonsterFlag works out which war icon to show from WorldMapMgr's resume flag,
 * hide-for-battle flag and headquarters camera state, together with this point's strategySide.
 * Spawn reactivates the mesh before the base spawn logic runs.
 */
using UnityEngine;

public class MonsterPoint : ForDemoFakeBase
{
    public int level = 0;
    public Texture2D friendlyFlag;
    public GameObject txt;
    public int strategySide;

    private void Awake()
    {
        init();
        m_type = 3;
    }

    void Update()
    {
        if (IsSpawned)
        {

        }
    }

    void UpdateMonsterFlag()
    {
        // Mirrors the manager's needResume flag locally. When the manager starts needing a resume,
        // IsFlagShow is also cleared.
        if( WorldMapMgr.getInstance().needResume && !needResume)
        {
            needResume = true;
            IsFlagShow = false;
        }
        else if(!WorldMapMgr.getInstance().needResume && needResume)
        {
            needResume = false;
        }

        // Falls back to Normal when there is no headquarters, so only a real NearToNormal camera
        // state hides icons.
        BattleObjCreator.CameraState cs = BattleObjCreator.CameraState.Normal;
        if (WorldMapMgr.getInstance().headquater != null)
        {
            cs = WorldMapMgr.getInstance().headquater.m_cameraState;
        }

        // While objects are hidden for battle, or the camera is moving from near to normal, every
        // war icon is hidden and side checks are skipped.
        if (WorldMapMgr.getInstance().hideObjectForBattle || cs == BattleObjCreator.CameraState.NearToNormal)
        {
            HideAllIconWar();
            return;
        }
        bool isAttacker = false;
        bool isThird = false;
        // The side constants are read from Lua on each call. Attacker shows the enemy icon and
        // third side shows the third-party icon. Any other side hides the icon only if a flag is
        // currently shown.
        if (strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER"))
        {
            isAttacker = true;
        }
        else if (strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID"))
        {
            isThird = true;
        }

        if (isAttacker)
        {
            ShowIconWarEnemy("Monster");
        }
        else if (isThird)
        {
            ShowIconWarThird();
        }
        else if (IsFlagShow)
        {
            HideIconWar();
        }
    }

    public override void SendMessageToFlash()
    {
    }

    public override void HideText()
    {
        if (txt != null)
        {

        }
    }

    public override void ShowText()
    {
        if (txt != null)
        {

        }
    }
    
    /// <summary>
    /// 在世界地图中出现的时候被调用。用于动态创建对象的时候初始化数据
    /// </summary>
    public override void OnSpawn()
    {
        //用于动态创建对象的时候初始化数据
        if (mesh != null)
        {
            // The mesh is reactivated before the base spawn, since a pooled instance may come back
            // with it inactive.
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }
    
    /// <summary>
    /// 在世界地图SERIVCE 减去的时候被调用，用于对象回池之前的数据data清空
    /// </summary>
    public override void OnDespawn()
    {
        //用于回池之前的数据data清空
        if (mesh != null)
        {

        }

        base.OnDespawn();
    }

}
