/*
 * Shows an alliance info panel that scales itself from the camera, positions an inner node, shows
 * a text label and displays an alliance emblem decoded from a packed integer. SetUnionIcon hides
 * the emblem for 0 and shows a red placeholder for -1. For any other value it unpacks the integer
 * through GlobalSetting into glyph and color keys and then configures UIUnionIcon.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XLuaStruct;

public class UIMapAllianceInfoPop : MonoBehaviour
{
    /// <summary>
    /// This is the reference height passed to the camera scale lookup in SetScale.
    /// </summary>
    const float k_UISuperMineScaleOneHeight = 45f;
    public Text text;
    public GameObject unionIconBase;
    public GameObject m_base;
    public GameObject m_basePos;

    public GameObject m_transformParent;

    //设置面板缩放
    public void SetScale()
    {
        // The camera gives a scale for the fixed reference height, and only the clamp to 1.8
        // through 30 is applied to m_base. For example, 0.9 becomes 1.8 and 40 becomes 30.
        float s = CameraUtils.Instance.GetScaleFromDic(k_UISuperMineScaleOneHeight);

        s = Mathf.Clamp(s, 1.8f, 30);
        float s1 = Mathf.Clamp(s, 1.8f, 24.5f);
        m_base.transform.localScale = new Vector3(s, s, s);
    }

    //设置面板偏移
    public void SetPos(Vector3 pos)
    {
        m_basePos.transform.localPosition = pos;
    }

    //设置面板内容
    public void SetText(string txt)
    {
        if (text != null)
        {
            text.text = txt;
        }
        else
        {
            Debug.LogError("UIMapAllianceInfoPop text is null");
        }
    }

    public void SetUnionIcon(int unionIcon)
    {
        // A value of 0 means no emblem, so the whole emblem object is hidden.
        if (unionIcon == 0)
        {
            unionIconBase.SetActive(false);
        }
        else
        {
            UIUnionIcon uiUnionIcon = unionIconBase.GetComponent<UIUnionIcon>();
            uiUnionIcon.SetShowIcon(true);
            // Every key starts at 1 and is filled by reference. DecLogoKey splits the packed value
            // into three keys, and DecLogoKeyEX turns the first two into the four values used
            // below.
            int logoFourKey = 1;
            int logoThreeKey = 1;
            int logoTowKey = 1;
            int logoOneKey = 1;
            int logoGB = 1;
            int logoBG = 1;
            int logoBGColor = 1;
            GlobalSetting.DecLogoKey(unionIcon,ref logoFourKey,ref logoThreeKey,ref logoTowKey);
            GlobalSetting.DecLogoKeyEX(logoFourKey,logoThreeKey,ref logoOneKey,ref logoGB,ref logoBG,ref logoBGColor);

            unionIconBase.SetActive(true);
            // The decode also runs for -1, but its results are ignored there in favour of icon -1,
            // 999 and red colors.
            if (unionIcon == -1)
            {
                uiUnionIcon.SetIcon(-1,999);
                uiUnionIcon.SetColor(Color.red,Color.red);
            }
            else
            {
                uiUnionIcon.SetIcon(logoOneKey,logoGB);
                uiUnionIcon.SetColor(WorldMapMgr.GetUnionLogoColor(logoBG), WorldMapMgr.GetUnionLogoBGColor(logoBGColor));
            }
        }
    }
}
