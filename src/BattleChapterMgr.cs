/*
 * Static entry point for the battle chapter scene, with every call gated on the load state of its
 * asset bundle. StartLoadStage moves the state from None to Loading and asks BundleManager to
 * load. OnStageLoadEnd marks it Loaded and notifies Lua, or carries out a destroy requested in the
 * meantime. Once loaded, SetShowBattleChapter creates the stage on first use and swaps the island
 * and camera over to it, or back again. The remaining methods pass map, camera and selection calls
 * on to the BattleChapterStage component.
 */
using UnityEngine;

public static class BattleChapterMgr
{
    static LoadState m_loadState;
    static GameObject m_battleChapterStage;
    private static BattleChapterStage stage;
    public static float recordMainCameraDis;
    static BattleChapterMgr()
    {
    }
    /// <summary>
    /// Forgets the stage and load state without destroying anything, so the next StartLoadStage
    /// loads again from None.
    /// </summary>
    public static void OnRestart()
    {
        m_loadState = LoadState.None;
        m_battleChapterStage = null;
        stage = null;
    }

    /// <summary>
    /// A request after loading fires the load-end event again; a request while Loading or
    /// NeedDestroy is ignored.
    /// </summary>
    static public void StartLoadStage()
    {
        if (m_loadState == LoadState.Loaded)
        {
            OnStageLoadEnd();
            return;
        }
        if (m_loadState != LoadState.None)
            return;
        m_loadState = LoadState.Loading;
        BundleManager.Instance.LoadBattleChapter();
    }

    static public void OnStageLoadEnd()
    {
        // A destroy requested during loading is carried out here, once the bundle is marked loaded.
        if (m_loadState == LoadState.NeedDestroy)
        {
            // Set before DestroyStageInternal because SetShowBattleChapter returns early unless
            // the state is Loaded.
            m_loadState = LoadState.Loaded;
            DestroyStageInternal();
            return;
        }
        m_loadState = LoadState.Loaded;
        var event_load_end = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnCustomBundleLoadEnd>(LuaMessageID.OnCustomBundleLoadEnd);
        if (null != event_load_end)
            event_load_end("BattleChapter", string.Empty);
    }
    public static void UpdateChapterSeaDepth()
    {
        if(stage)
            stage.UpdateSeaDepth();
    }
    public static void UpdateSeaDepth()
    {
        CustomResManager.UpdateSeaDepth();
        UpdateChapterSeaDepth();
    }
    /// <summary>
    /// Hides the stage and clears its map contents but keeps the instantiated stage object, which
    /// InitBattleChapter then reuses.
    /// </summary>
    static private void DestroyStageInternal()
    {
        SetShowBattleChapter(false);
        if (m_battleChapterStage)
            stage.map.ClearAllEnv();
        UpdateSeaDepth();
    }

    /// <summary>
    /// While loading, the destroy is only recorded and OnStageLoadEnd performs it; before any load
    /// has started it does nothing.
    /// </summary>
    static public void DestroyStage()
    {
        if(m_loadState == LoadState.Loading)
        {
            m_loadState = LoadState.NeedDestroy;
            return;
        }
        if (m_loadState != LoadState.Loaded)
            return;
        DestroyStageInternal();
    }

    public static void InitBattleChapter()
    {
        if (m_loadState != LoadState.Loaded)
            return;
        if (!m_battleChapterStage)
        {
            // Placed at the configured show position; MoveStageToBattle later moves it to a fixed
            // position.
            m_battleChapterStage = Object.Instantiate(BundleManager.Instance.GetObject("BattleChapter", "BattleChapterStage", true)) as GameObject;
            m_battleChapterStage.transform.position = GlobalConfig.BattleChapterConfig.k_ShowPos;
            stage = m_battleChapterStage.GetComponent<BattleChapterStage>();
        }
    }

    public static void ActiveStage(bool value)
    {
        if (m_battleChapterStage)
            GameUtils.TrySetAcitve(m_battleChapterStage, value);
    }
    public static void SetShowBattleChapter(bool isShow)
    {
        if (m_loadState != LoadState.Loaded)
            return;
        // The island and main camera control are switched off before the stage is created and
        // shown; the camera then zooms and moves over the stage's camera transform.
        if (isShow)
        {
            GameUtils.TrySetAcitve(ContainerMgr.Instance.Island, false);
            LuaMessageMgr.EnableCamera(false, false, false);
            MainCameraController.Instance.StopMove(false);
            InitBattleChapter();
            ActiveStage(true);
            CameraUtils.Instance.StopCamera();
            CameraUtils.Instance.ZoomToDis(CameraUtils.Instance.GetCurCityDis(),null,0.5f, 0.5f, 3.0f);
            //后面三个参数为修正值 因为angle = 18 fov = 16 with 60 height 24 所以推算出来结果
            CameraUtils.Instance.MoveToPosition(new Vector2(stage.GetCameraTrans().position.x, stage.GetCameraTrans().position.z), true, 0.2f, null, null, 0.5f, 0.5f);
        }
        else
        {
            //UI流程控制4：回城操作
            GameUtils.TrySetAcitve(ContainerMgr.Instance.Island, true);
            MainCameraController.Instance.RevertToMainCam();
            ActiveStage(false);
        }
        // Sea depth is refreshed after both showing and hiding.
        UpdateSeaDepth();
    }

    /// <summary>
    /// This and the forwarding methods below expect InitBattleChapter to have created the stage.
    /// </summary>
    public static void SetChapterData(LuaBattleChapterUtils.ChapterData data)
    {
        stage.SetBattleChapterMapData(data);
        UpdateSeaDepth();
    }

    public static void StartZoomInBattle()
    {
        var cameraCtrl = m_battleChapterStage.GetComponent<BattleChapterCameraCtrl>();
        cameraCtrl.StartZoomIn();
    }

    public static void StartZoomOutBattle()
    {

    }

    public static void MoveMainShipToStage(int index)
    {
        stage.MoveMainShipToStage(index);
    }

    public static void StartMoveCamera()
    {
        stage.StartMoveCamera();
    }
    public static void StopMoveCamera()
    {
        stage.StopMoveCamera();
    }

    public static void SetCameraMoveParam(float time, Vector3 start, Vector3 end)
    {
        stage.SetCameraMoveParam(time,start,end);
    }
    public static void SetCameraLimit(Vector3 limitDown, Vector3 limitUp)
    {
        stage.SetCameraLimit(limitDown,limitUp);
    }

    public static bool IsMainShipMoving()
    {
        return stage.IsMainShipMoving();
    }

    public static void OnSelectItem(Vector3 pos)
    {
        stage.OnSelectItem(pos);
    }

    public static void OnUnselectItem()
    {
        if (stage)
            stage.OnUnselectItem();
    }

    /// <summary>
    /// Returns without showing anything when there is no portal object.
    /// </summary>
    public static void SetShowChapterTip(bool isAlbe, string key1, string key2, string args, double dbID)
    {
        GameObject goPortal = WorldMapMgr.getInstance().GetMyPortal();
        if (null == goPortal)
        {
            return;
        }

        TipPos tipPos = goPortal.GetComponent<TipPos>();
        tipPos.Init(isAlbe, key1, key2, args, dbID, 0d, 0f, null, 0d, false, false);
    }

    public static Transform GetCameraTrans()
    {
        return stage.GetCameraTrans();
    }

    public static void MoveStageToBattle()
    {
        if (m_battleChapterStage)
            m_battleChapterStage.transform.position = new Vector3(798.0f, 0, 798.0f);
    }

    public static LoadState GetLoadState()
    {
        return m_loadState;
    }
    public static void GetChapterItemView(int index)
    {
        if (stage) stage.GetChapterItemView(index);
    }
    public static void ClickChapterItem(int index)
    {
        if (stage) stage.ClickChapterItem(index);
    }
}
