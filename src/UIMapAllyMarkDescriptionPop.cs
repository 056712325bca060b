/*
 * Shows a popup for an alliance map mark that owns two pooled objects, both placed at this popup's
 * world position. One is a MapAllyMark effect under MiniMapMgr's mask parent, and the other is a
 * MiniRealMapAllyMark under the real-map parent. SetMaskObj stores the description as the original
 * text, and SetTransText toggles between it and a translation set earlier with SetTranslateText.
 * Every frame the background width is recomputed from the text rect. Destroy, which OnDestroy also
 * calls, returns both pooled objects.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIMapAllyMarkDescriptionPop : MonoBehaviour
{
    public RectTransform popBg;
    public RectTransform TransBtn;
    public RectTransform TextRect;
    public Text text;
    float offsetY = 0;
    long m_key;
    GameObject m_markEffectObj;
    public GameObject markEffectObj { get { return m_markEffectObj; } }
    GameObject m_realMiniMapObj;
    public GameObject m_base;

    string originalText;
    string translateText;

    /// <summary>
    /// startScale is the background's base width, and bigScale is the width added per 22 units of
    /// text width in ReSetTextPos.
    /// </summary>
    public float startScale = 60;
    public float bigScale = 15;

    bool isTrans;
    public void SetTranslateText(string translate)
    {
        translateText = translate;
    }

    void Update()
    {
        ReSetTextPos();
    }

    public void ReSetTextPos()
    {
        Vector2 s = TextRect.sizeDelta;
        // The width grows by bigScale per 22 units of text width. With the defaults, a text 110
        // wide gives 110 / 22 * 15 = 75, plus 60, for a total of 135. The height is fixed at 43.
        float ff = (s.x / 22) * bigScale;

        float rectOldX = popBg.sizeDelta.x;
        float rectNewX = ff + startScale;

        // Assigning only when the width differs avoids rewriting sizeDelta every frame while the
        // text is unchanged.
        if (rectOldX != rectNewX)
        {
            popBg.sizeDelta = new Vector2(rectNewX, 43f);
        }
    }

    //设置面板内容
    public void SetText(string txt)
    {
        text.text = txt;
    }

    public void SetTransText()
    {
        // Without a translation the call does nothing. Since isTrans starts false, the first call
        // shows the translation and the next one restores the original.
        if (translateText != null)
        {
            isTrans = !isTrans;
            SetText(isTrans ? translateText : originalText);
        }
    }

    public void SetRealMiniMapObj(int type)
    {
        // The pooled real-map mark is spawned only once and kept; later calls only move and
        // recolor it.
        if (m_realMiniMapObj == null)
        {
            GameObject obj = PoolManager.Spawn("MiniRealMapAllyMark", false);
            obj.transform.parent = Singleton<MiniMapMgr>.Instance.realMapAllyMarkParent.transform;
            m_realMiniMapObj = obj;
        }

        if (m_realMiniMapObj != null)
        {
            // The mark is moved to this popup's current world position on each call.
            m_realMiniMapObj.transform.position = transform.position;
            MiniRealMapAllyMark m = m_realMiniMapObj.GetComponent<MiniRealMapAllyMark>();
            if (m != null)
            {
                m.SetIcon(type);
            }
        }
    }

    public void SetMaskObj(string logo, string des = "", bool isTrans = false)
    {
        if (m_markEffectObj == null)
        {
            GameObject obj = PoolManager.Spawn("MapAllyMark", false);
            obj.transform.parent = Singleton<MiniMapMgr>.Instance.mapAllyMaskParent.transform;
            m_markEffectObj = obj;
        }
        if (m_markEffectObj != null)
        {
            // The text is stored so SetTransText can switch back to it, and the label shows the
            // original right after this call.
            originalText = des;
            SetText(des);
            m_markEffectObj.transform.position = transform.position;
            MapAllyMask m = m_markEffectObj.GetComponent<MapAllyMask>();
            if (m != null)
            {
                m.SetMaskObj(logo);
            }
        }
        // A LodUIMapAllyMark must be on the same object; its update-once flag is raised after the
        // new content is set.
        LodUIMapAllyMark mark = GetComponent<LodUIMapAllyMark>();
        mark.isNeedUpdateOnce = true;
    }

    public void SetOffsetY(float o)
    {
        offsetY = o;
    }
    public float GetOffsetY()
    {
        return offsetY;
    }

    public void SetKey(long key)
    {
        m_key = key;
    }
    public long GetKey()
    {
        return m_key;
    }
    void OnDestroy()
    {
        Destroy();
    }

    public void Destroy()
    {
        // MapAllyMask gets to run its own Destroy before its object returns to the pool. The
        // fields are nulled, so a second call, such as OnDestroy after an explicit Destroy, does
        // nothing.
        if (m_markEffectObj != null)
        {
            MapAllyMask m = m_markEffectObj.GetComponent<MapAllyMask>();
            if (m != null)
            {
                m.Destroy();
            }
            PoolManager.Despawn(m_markEffectObj);
            m_markEffectObj = null;
        }

        if (m_realMiniMapObj != null)
        {
            PoolManager.Despawn(m_realMiniMapObj);
            m_realMiniMapObj = null;
        }
    }

    public void OnClickTrans()
    {
        // Nothing is translated here; the tap and this popup are only recorded on MiniMapMgr.
        Singleton<MiniMapMgr>.Instance.isTouchBtnTranslate = true;
        Singleton<MiniMapMgr>.Instance.BtnTranslateCom = this;
    }
}
