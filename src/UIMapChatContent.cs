/*
 * Shows a chat bubble whose background is resized every frame to the text rect plus fixed padding.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapChatContent : MonoBehaviour
{
    public RectTransform m_popBg;
    public RectTransform m_TextRect;
    public Text m_text;
    public GameObject m_base;

    long m_key;
    float m_startScaleX = 25;
    float m_startScaleY = 12;

    void Update()
    {
        ReSetTextPos();
    }

    public void ReSetTextPos()
    {
        Vector2 s = m_TextRect.sizeDelta;
        // The padding is 25 wide and 12 tall, so a text 100 by 20 gives a background 125 by 32.
        // The size is written only when either side changes.
        float rectNewX = s.x + m_startScaleX;

        float rectOldX = m_popBg.sizeDelta.x;
        float rectNewY = s.y + m_startScaleY;
        float rectOldY = m_popBg.sizeDelta.y;

        if (rectOldX != rectNewX || rectOldY != rectNewY)
        {
            m_popBg.sizeDelta = new Vector2(rectNewX, rectNewY);
        }
    }

    //设置面板内容
    public void SetText(string txt)
    {
        m_text.text = txt;
    }

    void OnDestroy()
    {
    }
}
