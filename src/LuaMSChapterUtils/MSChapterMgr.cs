/*
 * Lets Lua drive a chapter map made of one area object and up to three scroll objects.
 * MSChapterUtils exposes static pass-throughs to Lua through XLua, and these forward to
 * MSChapterMgr, which keeps the instantiated objects in static fields. Lua asks for a bundle load.
 * The load-end handlers instantiate the prefab once and report back through the Lua
 * OnCustomBundleLoadEnd function, and Lua then places and fills the objects with the Set methods.
 * Clicks on chapter items go back to Lua as a type plus either an item id or a column number.
 */
using UnityEngine;

namespace LuaMSChapterUtils
{
    //MSChapterUtils
    [XLua.LuaCallCSharpAttribute(XLua.GenFlag.No)]
    public static class MSChapterUtils
    {
        public static void StartLoadArea()
        {
            MSChapterMgr.StartLoadArea();
        }

        public static void StartLoadScroll(int index)
        {
            MSChapterMgr.StartLoadScroll(index);
        }

        public static void SetAreaData(int pos, int index)
        {
            MSChapterMgr.SetAreaData(pos, index);
        }

        public static void SetTempLeft(int index)
        {
            MSChapterMgr.SetTempLeft(index);
        }

        public static void SetShowChapterArea(bool isShow)
        {
            MSChapterMgr.SetShowChapterArea(isShow);
        }

        public static void SetScrollData(int index, int coord, ChapterScrollData data)
        {
            MSChapterMgr.SetScrollData(index, coord, data);
        }

        public static void HideChapterScroll()
        {
            MSChapterMgr.HideChapterScroll();
        }
    }
}

public static class MSChapterMgr
{
    private static GameObject m_areaObj;

    /// <summary>
    /// Scroll index from the most recent StartLoadScroll; ClickItem uses it to pick the scroll that
    /// a background click belongs to.
    /// </summary>
    private static int m_index;

    /// <summary>
    /// Callers use 1-based scroll indexes, so scroll n lives in slot n - 1 and only indexes 1 to 3
    /// fit.
    /// </summary>
    private static GameObject[] m_scrollObjs = new GameObject[3];

    /// <summary>
    /// Drops the reference without destroying the object, so the next OnAreaLoadEnd instantiates a
    /// fresh area.
    /// </summary>
    public static void OnRestart()
    {
        m_areaObj = null;
    }

    public static void StartLoadArea()
    {
        BundleManager.Instance.LoadMSChapterArea();
    }

    public static void StartLoadScroll(int index)
    {
        m_index = index;
        BundleManager.Instance.LoadMSChapterScroll(index);
    }

    /// <summary>
    /// Instantiates the area prefab only when no live instance is held, so repeated load ends reuse
    /// one object; Lua is notified every time.
    /// </summary>
    public static void OnAreaLoadEnd()
    {
        if (!m_areaObj)
        {
            m_areaObj = Object.Instantiate(BundleManager.Instance.GetObject("BattleChapter", "MSChapterArea", true)) as GameObject;
        }

        LuaOnCustomBundleLoadEnd lf = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnCustomBundleLoadEnd>(LuaMessageID.OnCustomBundleLoadEnd);
        if (lf != null)
        {
            lf.Invoke("MSChapterArea", string.Empty);
        }
    }

    /// <summary>
    /// Works per scroll: index 2 loads prefab "MSChapterScroll_2" into slot 1 and passes "2" to
    /// Lua.
    /// </summary>
    public static void OnScrollLoadEnd(int index)
    {
        if (!m_scrollObjs[index - 1])
        {
            m_scrollObjs[index - 1] = Object.Instantiate(BundleManager.Instance.GetObject("BattleChapter", "MSChapterScroll_" + index, true)) as GameObject;
        }

        LuaOnCustomBundleLoadEnd lf = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnCustomBundleLoadEnd>(LuaMessageID.OnCustomBundleLoadEnd);
        if (lf != null)
        {
            lf.Invoke("MSChapterScroll", index.ToString());
        }
    }

    public static void SetShowChapterArea(bool isShow)
    {
        if (m_areaObj)
        {
            GameUtils.TrySetAcitve(m_areaObj, isShow);
        }
    }

    /// <summary>
    /// The area must already be instantiated; the 2D map position goes onto the ground plane, with
    /// its y used as world z.
    /// </summary>
    public static void SetAreaData(int coord, int index)
    {
        GameUtils.TrySetAcitve(m_areaObj, true);

        Vector2 pos = WorldMapConfig.CoordinateToPos(coord);
        m_areaObj.transform.position = new Vector3(pos.x, 0, pos.y);
        MSChapterArea area = m_areaObj.GetComponent<MSChapterArea>();
        area.SetAreaData(index);
    }

    public static void SetTempLeft(int index)
    {
        MSChapterArea area = m_areaObj.GetComponent<MSChapterArea>();
        area.SetTempLeft(index);
    }

    public static void ClickItem(MSChapterItem item, Vector3 v_pos, Vector3 point)
    {
        if ("ScrollBG" == item.type)
        {
            // Converts the world hit point into the current scroll's local space so the column can
            // be read from local x.
            Vector3 p = m_scrollObjs[m_index - 1].transform.InverseTransformPoint(point);
            MSChapterScroll area = m_scrollObjs[m_index - 1].GetComponent<MSChapterScroll>();
            // Columns are h wide and start at local x = -3h; with h = 2, x = -5 gives ceil(0.5) =
            // 1 and x = 0 gives ceil(3) = 3.
            int i = Mathf.CeilToInt((p.x + area.h * 3) / area.h);

            LuaClickMSChapterItem lf = LuaMessageWrapper.Instance.GetLuaFunction<LuaClickMSChapterItem>(LuaMessageID.ClickMSChapterItem);
            if (lf != null)
            {
                lf.Invoke(item.type, i, v_pos.x, v_pos.y);
            }
        }
        else
        {
            LuaClickMSChapterItem lf = LuaMessageWrapper.Instance.GetLuaFunction<LuaClickMSChapterItem>(LuaMessageID.ClickMSChapterItem);
            if (lf != null)
            {
                lf.Invoke(item.type, item.id, v_pos.x, v_pos.y);
            }
        }
    }

    public static void SetScrollData(int index, int coord, LuaMSChapterUtils.ChapterScrollData data)
    {
        // Activates only the requested scroll and hides every other loaded one.
        for (int i = 0; i < m_scrollObjs.Length; i++)
        {
            if (m_scrollObjs[i])
            {
                GameUtils.TrySetAcitve(m_scrollObjs[i], i == (index - 1));
            }
        }

        // If that scroll has not loaded yet, the call only hides the others and sets no data.
        if (m_scrollObjs[index - 1])
        {
            Vector2 pos = WorldMapConfig.CoordinateToPos(coord);
            m_scrollObjs[index - 1].transform.position = new Vector3(pos.x, 0, pos.y);
            MSChapterScroll area = m_scrollObjs[index - 1].GetComponent<MSChapterScroll>();
            area.SetScrollData(data);
        }
    }

    public static void HideChapterScroll()
    {
        for (int i = 0; i < m_scrollObjs.Length; i++)
        {
            if (m_scrollObjs[i])
            {
                GameUtils.TrySetAcitve(m_scrollObjs[i], false);
            }
        }
    }

    public static GameObject GetAreaObj()
    {
        return m_areaObj;
    }

    public static GameObject[] GetScrollObjs()
    {
        return m_scrollObjs;
    }

    /// <summary>
    /// The fields are not cleared, but Unity's null test treats destroyed objects as missing, so
    /// the next load end instantiates them again.
    /// </summary>
    public static void DestroyChapter()
    {
        Object.Destroy(m_areaObj);
        for (int i = 0, imax = m_scrollObjs.Length; i < imax; ++i)
            Object.Destroy(m_scrollObjs[i]);
    }

    /// <summary>
    /// Returns false when Lua has not registered the GetChapterUnlock function.
    /// </summary>
    public static bool GetChapterUnlock()
    {
        LuaGetChapterUnlock lf = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetChapterUnlock>(LuaMessageID.GetChapterUnlock);
        return lf != null && lf.Invoke();
    }
}
