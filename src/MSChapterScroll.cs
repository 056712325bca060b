/*
 * Fills a scroll's items from Lua data and reveals its unlocked part through a map cover and lock
 * objects.
 */
using UnityEngine;

public class MSChapterScroll : MonoBehaviour
{
    public MSChapterItemScroll[] items;
    public GameObject[] locks;
    public Transform itemRoot;
    public MapCover m_layerCover;
    public float w = 0;
    public float h = 0;
    public GameObject center;

    void Awake()
    {
        // Items are collected in itemRoot child order; a child without MSChapterItemScroll leaves
        // a null slot.
        items = new MSChapterItemScroll[itemRoot.childCount];
        for (var i = 0; i < itemRoot.childCount; i++)
        {
            Transform tran = itemRoot.GetChild(i);
            items[i] = tran.GetComponent<MSChapterItemScroll>();
        }
    }

    public void SetScrollData(LuaMSChapterUtils.ChapterScrollData data)
    {
        var i = 0;
        // Only the shorter of the two arrays is filled, so extra scene items keep their earlier
        // content.
        var j = Mathf.Min(items.Length, data.items.Length);
        LuaMSChapterUtils.ChapterItemData cid;
        for (; i < j; ++i)
        {
            cid = data.items[i];
            items[i].SetItemID(cid.id);
            items[i].SetText(cid.txt);
            items[i].SetShowState(cid.type, cid.state);
        }

        GameUtils.TrySetAcitve(m_layerCover.gameObject, true);
        m_layerCover.SetType(MapCover.coverType.BattleChapterSceneLevel2);
        // One cover entry per unlocked slot, with x set to 0 through unlock - 1 and the other
        // fields left at default.
        XLuaStruct.CoverData[] coverData = new XLuaStruct.CoverData[data.unlock];
        for (var l = 0; l < coverData.Length; l++)
        {
            coverData[l].x = l;
        }
        m_layerCover.SetShowPos(coverData);
        m_layerCover.ReSetTexturePos(false);
        UpdateLock(coverData.Length);
    }

    /// <summary>
    /// Shows each lock whose index is at or past unlock; with unlock 2 and four locks, locks 2 and
    /// 3 are shown.
    /// </summary>
    void UpdateLock(int unlock)
    {
        if (locks == null) return;
        var l = locks.Length;
        for (var i = 0; i < l; ++i)
            GameUtils.TrySetAcitve(locks[i], i >= unlock);
    }
}
