/*
 * Drives a GVE boss point marker of type 11. On spawn it makes sure the mesh is active before the
 * base spawn logic runs. SendMessageToFlash, HideText and ShowText are overridden with empty
 * bodies, so calls through the base type do nothing for this point.
 */
using UnityEngine;

public class GveBossPoint : ForDemoFakeBase {
    public int level; // 等级
    public Texture2D friendlyFlag;  // 你们联盟
    public GameObject txt;
    public int strategySide; // 1/2/3:防守/攻击/第三方

    void Awake() {
        init();
        m_type = 11; // gve点类型
    }

    void Update() {
    }

    private void UpdateMonsterFlag() {
        if(WorldMapMgr.getInstance().needResume && !needResume) {
            needResume = true;
            IsFlagShow = false;
        } else if(!WorldMapMgr.getInstance().needResume && needResume) {
            needResume = false;
        }

        BattleObjCreator.CameraState lookState = BattleObjCreator.CameraState.Normal;
        if(WorldMapMgr.getInstance().headquater != null) {
            lookState = WorldMapMgr.getInstance().headquater.m_cameraState;
        }

        //战斗中状态隐藏
        if(WorldMapMgr.getInstance().hideObjectForBattle || lookState == BattleObjCreator.CameraState.NearToNormal)//NearToNormal 中间状态直接隐藏  防止世界地图隐藏后出现图标
        {
            HideAllIconWar();
            return;
        }

        bool isAttack = false;
        bool isThird = false;
        if(strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER")) {
            isAttack = true;
        } else if(strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID")) {
            isThird = true;
        }

        if(isAttack) // 攻击点
        {
            ShowIconWarEnemy("Monster");
        } else if(isThird) // 第三方
        {
            ShowIconWarThird();
        } else if(IsFlagShow) {
            HideIconWar();
        }
    }

    public override void SendMessageToFlash() {
    }

    public override void HideText() {
    }

    public override void ShowText() {
    }

    public override void OnSpawn() {
        // The mesh is reactivated before base.OnSpawn, so the base logic sees an active mesh.
        if(mesh != null) {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn() {
        base.OnDespawn();
    }
}
