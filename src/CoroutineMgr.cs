/*
 * CoroutineMgr is a single shared instance that runs coroutines on the component in
 * delegateScript, which has to be assigned before any method that starts one is called. Its main
 * job is batching ocean map points. UpdateOceanPoint and UpdateMiniMapOceanPoint collect points
 * per tile, and each "PointsEnd" call snapshots them and passes one snapshot at a time to the
 * world map or mini map manager. Calls that arrive while a batch is running are collapsed so that
 * only the newest snapshot runs next. The remaining methods wrap small timed actions: UI
 * visibility at end of frame, waits on animations and sounds, pet animation callbacks to Lua, and
 * an HTTP request timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;

public class CoroutineMgr
{
    /// <summary>
    /// Created eagerly when the class is first used; GetInstance always returns this same object.
    /// </summary>
    private static readonly CoroutineMgr m_instance = new CoroutineMgr();

    /// <summary>
    /// Host for every coroutine this class starts, so stopping coroutines on it (as OnRestart does)
    /// also cancels the batching chains and timed actions.
    /// </summary>
    public GameUtils delegateScript;
    private List<string> m_lst_set_mini_map_data = new List<string>();
    private bool m_is_setting_mini_map_data = false;

    /// <summary>
    /// View tile keys received while a world map batch is still running; only the last entry is
    /// ever used, and the list is cleared when it is consumed.
    /// </summary>
    private List<int> m_lst_view_tile_key = new List<int>();
    /// <summary>
    /// Pending world map points, keyed by tile key and then by position; a later point at the same
    /// position replaces the earlier one.
    /// </summary>
    private Dictionary<int, Dictionary<int, CPointBase>> m_next_ocean_point_info = new Dictionary<int, Dictionary<int, CPointBase>>();
    /// <summary>
    /// True while a DoUpdateOceanPointsEnd chain is running; it stops a second chain from starting
    /// until the queue has drained.
    /// </summary>
    private bool m_is_update_ocean_point_end = false;

    /// <summary>
    /// Snapshots kept in step with m_lst_view_tile_key: both are appended in the same call and
    /// cleared together, so their last entries match.
    /// </summary>
    private List<Dictionary<int, Dictionary<int, CPointBase>>> m_lst_view_point_info = new List<Dictionary<int, Dictionary<int, CPointBase>>>();

    /// <summary>
    /// Mini map counterparts of the queue, pending points, busy flag and snapshot list above,
    /// following the same rules.
    /// </summary>
    private List<int> m_lst_view_mini_map_tile_key = new List<int>();
    private Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>> m_next_ocean_mini_map_point_info = new Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>>();
    private bool m_is_update_ocean_mini_map_point_end = false;

    private List<Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>>> m_lst_view_mini_map_point_info = new List<Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>>>();

    /// <summary>
    /// Coroutine handles per pet id so StopWaitForPlayPetAnimEnd can cancel them; handles are only
    /// removed there, even after their coroutines finish.
    /// </summary>
    private Dictionary<int, List<Coroutine>> allPetAnimCoroutines = new Dictionary<int, List<Coroutine>>();
    public static CoroutineMgr GetInstance()
    {
        return m_instance;
    }

    /// <summary>
    /// Stopping every coroutine on the host ends any running batch chain before its busy flag is
    /// reset, so InitMapData has to clear those flags or later batches would never start.
    /// </summary>
    public void OnRestart()
    {
        delegateScript.StopAllCoroutines();
        InitMapData();
    }

    /// <summary>
    /// 移动到城市的位置,  speed是camera移动速度， Delay是服务端过来事件的延时
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="delay"></param>
    public void MapMoveAndZoomToMyCityDelay(float speed, float delay)
    {
        delegateScript.StartCoroutine(CameraUtils.Instance.EnterGameZoomToCityDelay(speed, delay));
    }

    /// <summary>
    /// 飞船镇楼相机移动
    /// </summary>
    public void FTECameraFollowShip(int assetID)
    {
        delegateScript.StartCoroutine(WorldMapMgr.getInstance().utilsMyCity.cityShipyard.FTECameraFollowShip(assetID));
    }

    public void TakePhoto(GameObject Obj)
    {

    }

    /// <summary>
    /// 设置血量条的显隐
    /// </summary>
    /// <param name="visible"></param>
    public void SetPlayerInfoVisible(bool visible, GameObject[] AtkPlayerInfos, GameObject[] DefPlayerInfos)
    {
        // The work is deferred so it runs after the current frame has rendered.
        delegateScript.StartCoroutine(SetPlayerInfoVisibleDelay(visible, AtkPlayerInfos, DefPlayerInfos));
    }

    private IEnumerator SetPlayerInfoVisibleDelay(bool visible, GameObject[] AtkPlayerInfos, GameObject[] DefPlayerInfos)
    {
        yield return new WaitForEndOfFrame();
        Vector3 scale = Vector3.zero;
        if (visible)
        {
            scale = Vector3.one;
        }
        // Each non-null entry's parent must carry a PlayerInfoUpdate; its position is
        // re-initialised before the visibility change; null entries are skipped, but null arrays
        // are not.
        foreach (GameObject obj in AtkPlayerInfos)
        {
            if (obj != null)
            {
                obj.transform.parent.GetComponent<PlayerInfoUpdate>().InitPosition();
                Common.SetObjectVisible(obj.transform, visible);
            }
        }
        foreach (GameObject obj in DefPlayerInfos)
        {
            if (obj != null)
            {
                obj.transform.parent.GetComponent<PlayerInfoUpdate>().InitPosition();
                Common.SetObjectVisible(obj.transform, visible);
            }
        }
    }

    /// <summary>
    /// Swaps in new collections and clears both busy flags, returning batching to its idle state.
    /// </summary>
    private void InitMapData()
    {
        m_lst_view_tile_key = new List<int>();
        m_next_ocean_point_info = new Dictionary<int, Dictionary<int, CPointBase>>();
        m_is_update_ocean_point_end = false;

        m_lst_view_point_info = new List<Dictionary<int, Dictionary<int, CPointBase>>>();

        m_lst_view_mini_map_tile_key = new List<int>();
        m_next_ocean_mini_map_point_info = new Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>>();
        m_is_update_ocean_mini_map_point_end = false;
        m_lst_view_mini_map_point_info = new List<Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>>>();
    }

    public void UpdateOceanMiniMapPointsEnd(int arg)
    {
        m_lst_view_mini_map_tile_key.Add(arg);
        // Shallow copy: the outer dictionary is new but the per-tile dictionaries are shared with
        // the pending map until DoUpdateOceanMiniMapPointsEnd removes those tiles from it.
        Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>> point_info = new Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>>(m_next_ocean_mini_map_point_info);
        m_lst_view_mini_map_point_info.Add(point_info);

        // When idle, the entry just added is also the last one, so it starts the chain right away;
        // when busy, it waits in the queue for the running chain to pick it up.
        if (!m_is_update_ocean_mini_map_point_end)
        {
            int data = m_lst_view_mini_map_tile_key[m_lst_view_mini_map_tile_key.Count - 1];
            m_lst_view_mini_map_tile_key.Clear();
            Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>> pointdatas = m_lst_view_mini_map_point_info[m_lst_view_mini_map_point_info.Count - 1];
            m_lst_view_mini_map_point_info.Clear();

            m_is_update_ocean_mini_map_point_end = true;
            delegateScript.StartCoroutine(DoUpdateOceanMiniMapPointsEnd(data, pointdatas));
        }
    }
    public void UpdateOceanPointsEnd(int arg)
    {
        // Example: if calls with keys 5, 7 and 9 arrive during a running batch, only key 9 and its
        // snapshot run next. That snapshot still holds the points gathered before calls 5 and 7,
        // because pending points are only removed when a batch starts.
        m_lst_view_tile_key.Add(arg);

        Dictionary<int, Dictionary<int, CPointBase>> point_info = new Dictionary<int, Dictionary<int, CPointBase>>(m_next_ocean_point_info);
        m_lst_view_point_info.Add(point_info);

        if (!m_is_update_ocean_point_end)
        {
            int data = m_lst_view_tile_key[m_lst_view_tile_key.Count - 1];
            m_lst_view_tile_key.Clear();

            Dictionary<int, Dictionary<int, CPointBase>> pointdatas = m_lst_view_point_info[m_lst_view_point_info.Count - 1];
            m_lst_view_point_info.Clear();

            m_is_update_ocean_point_end = true;
            delegateScript.StartCoroutine(DoUpdateOceanPointsEnd(data, pointdatas));
        }
    }

    private IEnumerator DoUpdateOceanPointsEnd(int viewTileKey, Dictionary<int, Dictionary<int, CPointBase>> tilePoints)
    {
        int frame = Time.frameCount;
        // The snapshot is stored on the manager before its coroutine starts, so the manager can
        // read it there.
        WorldMapMgr.getInstance().tmpMapInfo = tilePoints;
        // The snapshot's tiles are removed from the pending points once it is handed over, so points
        // gathered from here on, or on new tiles after the snapshot, belong to the next batch.
        foreach (int key in tilePoints.Keys)
        {
            m_next_ocean_point_info.Remove(key);
        }
        // Yielding on the nested coroutine suspends this one until the manager has fully finished
        // the batch.
        yield return delegateScript.StartCoroutine(WorldMapMgr.getInstance().UpdateOceanPointsEnd(viewTileKey));

        // If more calls arrived meanwhile, the chain goes on with the newest one and the busy flag
        // stays set; otherwise it is cleared so the next call starts a new chain.
        if (m_lst_view_tile_key.Count != 0)
        {
            int data = m_lst_view_tile_key[m_lst_view_tile_key.Count - 1];
            m_lst_view_tile_key.Clear();

            Dictionary<int, Dictionary<int, CPointBase>> pointdatas = m_lst_view_point_info[m_lst_view_point_info.Count - 1];
            m_lst_view_point_info.Clear();

            delegateScript.StartCoroutine(DoUpdateOceanPointsEnd(data, pointdatas));
        }
        else
        {
            m_is_update_ocean_point_end = false;
        }
    }

    private IEnumerator DoUpdateOceanMiniMapPointsEnd(int viewTileKey, Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>> tilePoints)
    {
        int frame = Time.frameCount;
        Singleton<MiniMapMgr>.getInstance().tmpMapInfo = tilePoints;
        // Like the world map version: tiles in this snapshot leave the pending map so later points
        // on them start fresh per-tile dictionaries.
        foreach (int key in tilePoints.Keys)
        {
            m_next_ocean_mini_map_point_info.Remove(key);
        }
        yield return delegateScript.StartCoroutine(Singleton<MiniMapMgr>.getInstance().UpdateOceanPointsEnd(viewTileKey));

        if (m_lst_view_mini_map_tile_key.Count != 0)
        {
            int data = m_lst_view_mini_map_tile_key[m_lst_view_mini_map_tile_key.Count - 1];
            m_lst_view_mini_map_tile_key.Clear();

            Dictionary<int, Dictionary<int, XLuaStruct.MiniMapIconData>> pointdatas = m_lst_view_mini_map_point_info[m_lst_view_mini_map_point_info.Count - 1];
            m_lst_view_mini_map_point_info.Clear();

            delegateScript.StartCoroutine(DoUpdateOceanMiniMapPointsEnd(data, pointdatas));
        }
        else
        {
            m_is_update_ocean_mini_map_point_end = false;
        }
    }

    public void UpdateMiniMapOceanPoint()
    {
        // Handles whatever point MiniMapMgr.mapDataInfo holds when the call is made; that value
        // must be filled in beforehand.
        XLuaStruct.MiniMapIconData data = Singleton<MiniMapMgr>.getInstance().mapDataInfo;

        if (!TutorialMgr.getInstance().IsMyCityOK())
        {
        }

        int tileKey1 = data.tileKey;
        // A missing or null per-tile dictionary is replaced, so the assignment below always has a
        // target.
        if (!m_next_ocean_mini_map_point_info.ContainsKey(tileKey1) || m_next_ocean_mini_map_point_info[tileKey1] == null)
        {
            m_next_ocean_mini_map_point_info[tileKey1] = new Dictionary<int, XLuaStruct.MiniMapIconData>();
        }
        m_next_ocean_mini_map_point_info[tileKey1][data.pos] = data;
    }

    public void UpdateOceanPoint()
    {
        // Takes a pooled clone of WorldMapMgr.mapDataInfo, so the stored point stays the same when
        // that field is later overwritten.
        CPointBase info = PointPoolMgr.Instance.Clone(WorldMapMgr.getInstance().mapDataInfo);
        // In offline tutorial mode only the player's own city is kept: it is moved to the fake
        // tutorial coordinate, given fixed island and slot values if it is a CPointCity, and
        // recorded on TutorialMgr.
        if (TutorialMgr.getInstance().IsTutorialOffLine())
        {
            if (!WorldMapMgr.getInstance().IsMyCity(info))
            {
                return;
            }
            info.pos = TutorialConfig.fakeMyCityCoord;
            CPointCity cityInfo = info as CPointCity;
            if (cityInfo != null)
            {
                cityInfo.islandType = 2001;
                cityInfo.slotId = 7;
            }
            TutorialMgr.getInstance().cityInfo = cityInfo;
        }
        if (info != null)
        {
            int tileKey = info.tileKey;
            if (!m_next_ocean_point_info.ContainsKey(tileKey) || m_next_ocean_point_info[tileKey] == null)
            {
                m_next_ocean_point_info[tileKey] = new Dictionary<int, CPointBase>();
            }
            m_next_ocean_point_info[tileKey][info.pos] = info;
            string pointType = info.pointType;
            // Alliance structures and RelicNPC register cover at their position with value 5,
            // Swirl with 9 and RelicCenter with 19, and each then calls UpdateSeaDepth; other
            // point types are only stored.
            switch (pointType)
            {
                case "AllianceRes":
                    TerrainManager.getInstance().AddCoverPos(info.pos, 5);
                    CustomResManager.UpdateSeaDepth();
                    break;
                case "AllianceFortress":
                    TerrainManager.getInstance().AddCoverPos(info.pos, 5);
                    CustomResManager.UpdateSeaDepth();
                    break;
                case "AllianceDepot":
                    TerrainManager.getInstance().AddCoverPos(info.pos, 5);
                    CustomResManager.UpdateSeaDepth();
                    break;
                case "AllianceTurret":
                    TerrainManager.getInstance().AddCoverPos(info.pos, 5);
                    CustomResManager.UpdateSeaDepth();
                    break;
                case "AllianceFlag":
                    TerrainManager.getInstance().AddCoverPos(info.pos, 5);
                    CustomResManager.UpdateSeaDepth();
                    break;
                case "RelicNPC":
                    TerrainManager.getInstance().AddCoverPos(info.pos, 5);
                    CustomResManager.UpdateSeaDepth();
                    break;
                case "Swirl":
                    TerrainManager.getInstance().AddCoverPos(info.pos, 9);
                    CustomResManager.UpdateSeaDepth();
                    break;
                case "RelicCenter":
                    TerrainManager.getInstance().AddCoverPos(info.pos, 19);
                    CustomResManager.UpdateSeaDepth();
                    break;
            }
        }

    }

    public void CreateFakeOceanInfoForTutorial(int tileKey)
    {
        CreateFakeBattlePoint(tileKey);
    }

    /// <summary>
    /// Stores the point under the tileKey passed in, not under info.tileKey, so it is sent with
    /// that tile's next snapshot.
    /// </summary>
    public void CreateFakeFriendBaseForTutorial(int tileKey, CPointBase info)
    {
        if (info != null)
        {
            if (!m_next_ocean_point_info.ContainsKey(tileKey) || m_next_ocean_point_info[tileKey] == null)
            {
                m_next_ocean_point_info[tileKey] = new Dictionary<int, CPointBase>();
            }
            m_next_ocean_point_info[tileKey][info.pos] = info;
        }
    }
    /// <summary>
    /// Builds a level 1 tutorial monster from the pool at TutorialConfig.fakeBattleCoord. It
    /// replaces any point already at that position and is sent with the next UpdateOceanPointsEnd
    /// snapshot for this tile.
    /// </summary>
    public void CreateFakeBattlePoint(int tileKey)
    {
        if (!m_next_ocean_point_info.ContainsKey(tileKey) || m_next_ocean_point_info[tileKey] == null)
        {
            m_next_ocean_point_info[tileKey] = new Dictionary<int, CPointBase>();
        }
        CPointMonster pointMonster;
        pointMonster = PointPoolMgr.Instance.Spawn("Monster") as CPointMonster;
        pointMonster.pointType = "Monster";
        pointMonster.tileKey = tileKey;
        pointMonster.pos = TutorialConfig.fakeBattleCoord;
        pointMonster.playerID = 0;
        pointMonster.name = " ";
        pointMonster.unionID = 0;
        pointMonster.unionFlag = string.Empty;
        pointMonster.battleID = 0;
        pointMonster.scoutState = 0;
        pointMonster.gameObjectName = string.Empty;
        pointMonster.gameObjectPrefName = string.Empty;
        pointMonster.level = 1;
        pointMonster.strategySide = 1;
        pointMonster.isElite = 0;
        pointMonster.isInMission = 0;
        pointMonster.TipType = string.Empty;
        pointMonster.TipArgs = string.Empty;
        pointMonster.TipTime = (double)0;
        pointMonster.displayArray = new int[5] { 1, 1, 1, 1, 0 };
        pointMonster.scoutState = 0;
        m_next_ocean_point_info[tileKey][pointMonster.pos] = pointMonster;
    }

    public void FTEStartMyCityBlink()
    {
        delegateScript.StartCoroutine(FTEStartMyCityBlinkDelay());
    }

    /// <summary>
    /// Adds a temporary Animation component and plays the bundled clip. It waits the clip length
    /// plus 0.1 s, removes the component, and then tells Lua the tutorial step is done; if the
    /// transform is null, no message is sent.
    /// </summary>
    private IEnumerator FTEStartMyCityBlinkDelay()
    {
        if (NewMiniMapMgr.Instance.MyCityTrans != null)
        {
            var ani = NewMiniMapMgr.Instance.MyCityTrans.gameObject.AddComponent<Animation>(); ;
            AnimationClip ac = BundleManager.Instance.GetObject("WorldMapUI", "FTEZooming", true) as AnimationClip;
            ac.name = "FTEZooming";
            float duration = ac.length;
            ani.AddClip(ac, ac.name);
            ani.clip = ac;
            ani.Play(ac.name);
            yield return new WaitForSeconds(duration + 0.1f);
            ani.Stop();
            ani.RemoveClip(ac.name);
            GameObject.Destroy(NewMiniMapMgr.Instance.MyCityTrans.GetComponent<Animation>());
            LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
        }
    }

    public void FTEStartCTowerBlink()
    {
        delegateScript.StartCoroutine(FTEStartCTowerBlinkDelay());
    }

    /// <summary>
    /// Same sequence as FTEStartMyCityBlinkDelay, applied to the CTower transform.
    /// </summary>
    private IEnumerator FTEStartCTowerBlinkDelay()
    {
        if (NewMiniMapMgr.Instance.CTowerTrans != null)
        {
            var ani = NewMiniMapMgr.Instance.CTowerTrans.gameObject.AddComponent<Animation>(); ;
            AnimationClip ac = BundleManager.Instance.GetObject("WorldMapUI", "FTEZooming", true) as AnimationClip;
            ac.name = "FTEZooming";
            float duration = ac.length;
            ani.AddClip(ac, ac.name);
            ani.clip = ac;
            ani.Play(ac.name);
            yield return new WaitForSeconds(duration + 0.1f);
            ani.Stop();
            ani.RemoveClip(ac.name);
            GameObject.Destroy(NewMiniMapMgr.Instance.CTowerTrans.GetComponent<Animation>());
            LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
        }
    }

    public void WaitForCityResAnimPlayOver(GameObject obj, float len)
    {
        delegateScript.StartCoroutine(WaitForCityResAnimPlayOverDelay(obj, len));
    }

    /// <summary>
    /// Ends 0.05 s before the given length. Only objects that have a UICity are unregistered from
    /// CityUITrans by building dbid and destroyed; other objects are left alone.
    /// </summary>
    private IEnumerator WaitForCityResAnimPlayOverDelay(GameObject obj, float len)
    {
        yield return new WaitForSeconds(len - 0.05f);
        if (obj != null)
        {
            UICity city = obj.GetComponent<UICity>();
            if (null != city)
            {
                long dbid = city.buildingDbid;
                UIManager.GetInstance().CityUITrans.Remove(dbid);
                GameObject.Destroy(obj);
            }
        }
    }

    public void WaitForEmojiPlayEnd(GameObject PopEmojiLogo, GameObject PopEmojiBoom, GameObject Pop, string name)
    {
        delegateScript.StartCoroutine(WaitForEmojiPlayEndDelay(PopEmojiLogo, PopEmojiBoom, Pop, name));
    }

    private IEnumerator WaitForEmojiPlayEndDelay(GameObject PopEmojiLogo, GameObject PopEmojiBoom, GameObject Pop, string name)
    {
        // The wait is the named animation state's length on PopEmojiLogo minus 0.05 s, read when
        // the coroutine starts, so PopEmojiLogo must exist at that point.
        yield return new WaitForSeconds(PopEmojiLogo.animation[name].length - 0.05f);

        if (PopEmojiBoom != null)
        {
            PopEmojiBoom.SetActive(false);
        }
        if (Pop != null)
        {
            Pop.SetActive(false);
        }
    }

    public void WaitForCityResShowPlayEnd(UICityPopBase cityPopBase)
    {
        delegateScript.StartCoroutine(WaitForCityResShowPlayEndDelay(cityPopBase));
    }

    private IEnumerator WaitForCityResShowPlayEndDelay(UICityPopBase cityPopBase)
    {
        // Clamped at zero so short clips don't give a negative wait; e.g. a 0.03 s show animation
        // waits 0 s.
        yield return new WaitForSeconds(Mathf.Max(0, cityPopBase.GetShowAnimLenth() - 0.05f));

        if (cityPopBase != null)
        {
            cityPopBase.IdleWithAnimation();
        }
    }

    public void WaitForPlayPetAnimEnd(AnimationClip[] acs, int petid, string name)
    {
        if (!allPetAnimCoroutines.ContainsKey(petid))
        {
            allPetAnimCoroutines[petid] = new List<Coroutine>();
        }

        // Several waits can be pending for the same pet; each handle is kept so all of them can be
        // cancelled together.
        List<Coroutine> coroutines = allPetAnimCoroutines[petid];
        Coroutine coroutine = delegateScript.StartCoroutine(WaitForPlayPetAnimEndDelay(acs, petid, name));
        coroutines.Add(coroutine);
    }

    private IEnumerator WaitForPlayPetAnimEndDelay(AnimationClip[] acs, int petid, string name)
    {
        // Total wait is the sum of the non-null clips, e.g. clips of 1.2 s and 0.8 s with a null
        // between them give 2.0 s.
        float lenth = 0;
        for (int i = 0; i < acs.Length; i++)
        {
            if(acs[i] != null)
            {
                lenth += acs[i].length;
            }
        }
        yield return new WaitForSeconds(lenth);

        // The Lua callback is fetched after the wait and only called if it is registered, with the
        // pet id and name passed in.
        LuaOnPetAnimPlayEnd func = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnPetAnimPlayEnd>(LuaMessageID.OnPetAnimPlayEnd);
        if (func != null)
        {
            func(petid, name);
        }
    }

    public void StopWaitForPlayPetAnimEnd(int petId)
    {
        // Unknown pet ids are ignored; stopping already finished handles is harmless, and the
        // whole entry is dropped afterwards.
        if (allPetAnimCoroutines.ContainsKey(petId))
        {
            List<Coroutine> coroutines = allPetAnimCoroutines[petId];
            for (int i = 0; i < coroutines.Count; i++)
            {
                delegateScript.StopCoroutine(coroutines[i]);
            }

            allPetAnimCoroutines.Remove(petId);
        }
    }

    public void WaitForPlayPetSound(PetSound ps, string name, float time)
    {
        delegateScript.StartCoroutine(WaitForPlayPetSoundDelay(ps, name, time));
    }

    private IEnumerator WaitForPlayPetSoundDelay(PetSound ps, string name, float time)
    {
        yield return new WaitForSeconds(time);

        // The sound plays only if the PetSound still exists when the delay ends.
        if (ps != null)
        {
            ps.PlaySound(name);
        }
    }

    public void HttpRequest(string url, int index)
    {
        delegateScript.StartCoroutine(WaitForHttpRequest(url, index));
    }

    private IEnumerator WaitForHttpRequest(string url, int index)
    {
        // Ticks count 100 ns units, so dividing by 10000 gives milliseconds; both timestamps use
        // the same offset, so only their difference is used.
        long startTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000;
        WWW www = new WWW(url);
        yield return www;

        Dictionary<string, string> headers = www.responseHeaders;
        long endTime = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000;

        // Success means an empty error string, so a response without an error counts as 1 whatever
        // its status.
        int isSuccess = 0;
        if (!string.IsNullOrEmpty(www.error))
        {
        }
        else
        {
            isSuccess = 1;
        }
        Debug.Log(endTime - startTime);
        // Lua receives "index|success|milliseconds", e.g. "3|1|250" for request 3 that succeeded
        // after 250 ms.
        LuaMessageMgr.SendMessage("HttpRequestEnd", index + "|" + isSuccess + "|" + (endTime - startTime));
    }
}
