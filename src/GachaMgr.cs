/*
 * Owns a single GachaStage, taken from an instance of the GachaShowStage prefab and kept in a
 * static field, and forwards requests to it. LoadStage creates it once and makes a
 * LuaMessageMgr.EnableCamera call; UnloadStage calls OnExit and destroys it. Every forwarding
 * method does nothing while no stage exists. Clone officer models are loaded through
 * CloneOfficerMgr, which tracks a bundle state per cloneModelOrigin and a spawned object per
 * model. OnSingleCloneOfficerLoadEnd places the object on the stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaMgr : Singleton<GachaMgr>
{
    private static GachaStage m_gachaStage;//static, so only one instance

    public void LoadStage()
    {
        // Unity's bool conversion treats a destroyed stage as missing, so a stage destroyed
        // elsewhere is rebuilt here.
        if (m_gachaStage)
        {
            return;
        }
        var gachaShow = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "GachaShowStage", true)) as GameObject;
        m_gachaStage = gachaShow.GetComponent<GachaStage>();
        LuaMessageMgr.EnableCamera(false, true, false);
    }

    public void UnloadStage()
    {
        if (m_gachaStage)
        {
            // OnExit runs before the object is destroyed. Clearing the static field afterwards
            // lets LoadStage build a new stage.
            m_gachaStage.OnExit();
            UnityEngine.Object.Destroy(m_gachaStage.gameObject);
            m_gachaStage = null;
        }
    }

    public void ShowStage()
    {
        if (!m_gachaStage)
        {
            return;
        }
        m_gachaStage.EnableCamera(true);
        m_gachaStage.Reset();
    }

    public void HideStage()
    {
        if (!m_gachaStage)
        {
            return;
        }
    }

    public void BeginGacha()
    {
        if (m_gachaStage)
        {
            m_gachaStage.OnGachaBegin();
        }
    }

    /// <summary>
    /// 开启Halloween动画
    /// </summary>
    public void BeginHalloGacha()
    {
        if (m_gachaStage)
            m_gachaStage.StartHalloweenGacha();
    }

    /// <summary>
    /// 万圣节关闭界面
    /// </summary>
    public void CloseHalloRewardPanel()
    {
        if (m_gachaStage)
            m_gachaStage.CloseHalloRewardPanel();
    }

    /// <summary>
    /// 万圣节停留的时候，点击界面改变颜色
    /// </summary>
    /// <param name="textureIndex"></param>
    public void ChangeHalloBoxColor(int textureIndex)
    {
        if (m_gachaStage)
            m_gachaStage.ChangeHalloBoxColor(textureIndex);
    }

    /// <summary>
    /// 抽卡结束
    /// </summary>
    public void OnGachaEnd()
    {
        // The Lua GachaAniEnd handler runs only when a stage exists, and only after the stage has
        // handled the end.
        if (m_gachaStage)
        {
            m_gachaStage.OnGachaEnd();
            LuaGachaAniEnd luaGachaEnd = LuaMessageWrapper.Instance.GetLuaFunction<LuaGachaAniEnd>(LuaMessageID.GachaAniEnd);
            if (luaGachaEnd != null)
            {
                luaGachaEnd();
            }
        }
    }

    public void SetGachaFinished(bool finish)
    {
        if (!m_gachaStage)
        {
            return;
        }
        // true hides the adjutant; false shows the embryo instead.
        if (finish)
        {
            m_gachaStage.ShowAdjutant(false);
        }
        else
        {
            m_gachaStage.ShowEmbryo();
        }
    }

    public void SwitchBackground(int gachaStageType)
    {
        if (!m_gachaStage)
        {
            return;
        }
        m_gachaStage.SwitchBackground(gachaStageType);
    }

    public void StartLoadSingleCloneOfficer(int model)
    {
        // Bundle state is keyed by cloneModelOrigin, while spawned objects are keyed by model
        // itself.
        int cloneModelOrigin;
        CloneOfficerMgr.DecCloneOfficerModel(model, out cloneModelOrigin);
        // There are three cases. If the bundle is already Loaded, the officer is placed at once.
        // If there is no entry, it is marked Loading and requested. If an entry is still Loading,
        // nothing happens here.
        if (CloneOfficerMgr.m_allBundle.ContainsKey(cloneModelOrigin) &&
            CloneOfficerMgr.m_allBundle[cloneModelOrigin] == LoadState.Loaded)
        {
            //already loaded, no need to reload the bundle
            OnSingleCloneOfficerLoadEnd(model);
        }
        else if (!CloneOfficerMgr.m_allBundle.ContainsKey(cloneModelOrigin))
        {
            //start load bundle
            CloneOfficerMgr.m_allBundle.Add(cloneModelOrigin, LoadState.Loading);
            BundleManager.Instance.LoadSingleCloneOfficer(model, true);
        }
    }

    public static void OnSingleCloneOfficerLoadEnd(int model)
    {
        int cloneModelOrigin;
        CloneOfficerMgr.DecCloneOfficerModel(model, out cloneModelOrigin);
        // Marking Loaded first means later StartLoadSingleCloneOfficer calls for the same origin
        // skip the bundle request.
        CloneOfficerMgr.m_allBundle[cloneModelOrigin] = LoadState.Loaded;
        GameObject cloneObj = null;
        //clear null gameobject
        if (CloneOfficerMgr.m_loadedCloneOfficers.ContainsKey(model))
        {
            GameObject obj = CloneOfficerMgr.m_loadedCloneOfficers[model];
            // A cached object that Unity has destroyed compares equal to null, so it is dropped
            // and re-created below.
            if (obj == null)
            {
                CloneOfficerMgr.m_loadedCloneOfficers.Remove(model);
            }
        }

        if(!CloneOfficerMgr.m_loadedCloneOfficers.ContainsKey(model))
        {//not existed
            var objMesh = BundleManager.Instance.GetObject(CloneOfficerMgr.GetModelGroupName(model), CloneOfficerMgr.GetModelName(model), true) as GameObject;
            if(null == objMesh)
            {
                // If the bundle lacks the model, the error is logged and nothing is cached, so a
                // later call tries again.
                Debug.LogError("OnSingleCloneOfficerLoadEnd error " + model);
                return;
            }
            cloneObj = UnityEngine.Object.Instantiate(objMesh) as GameObject;
            if(null == cloneObj)
            {
                return;
            }
            CloneOfficerMgr.m_loadedCloneOfficers.Add(model, cloneObj);
        }
        else
        {//pre-loaded when loading scene
            cloneObj = CloneOfficerMgr.m_loadedCloneOfficers[model];
        }
        
        // The object is cached even when no stage is loaded, and it is only placed when a stage
        // exists.
        if (m_gachaStage != null)
        {
            m_gachaStage.SetOfficerPos(cloneObj, model);
        }
        
    }

    public void RemoveOfficer()
    {
        if (!m_gachaStage)
        {
            return;
        }
        m_gachaStage.RemoveOfficer();
    }

    public void SetOfficerGray(bool isGray)
    {
        if (!m_gachaStage)
        {
            return;
        }
        m_gachaStage.SetOfficerGray(isGray);
    }
}
