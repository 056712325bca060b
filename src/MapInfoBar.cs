/*
 * Holds the text and union-icon parts of one world-map info bar. It has three text meshes, picked
 * by index, and one UnionIcon whose look and visibility callers set.
 */
using UnityEngine;

/// <summary>
/// 世界地图掠夺战 上 玩家名 联盟 都属于这个状态
/// </summary>
public class MapInfoBar : MonoBehaviour
{
    public UnionIcon icon;              //玩家联盟东东

    public TextMesh textMesh1;          //显示玩家名
    public TextMesh textMesh2;          //显示玩家联盟
    public TextMesh textMesh3;          //显示玩家联盟
    /// <summary>
    /// Indexes 1 to 3 select textMesh1 to textMesh3. Any other index, such as 0 or 4, falls back to
    /// textMesh1, so a wrong index overwrites the first line instead of failing.
    /// </summary>
    public TextMesh GetTextMesh(int index)
    {
        switch(index)
        {
            case 1: return textMesh1;
            case 2: return textMesh2;
            case 3: return textMesh3;
        }

        return textMesh1;
    }

    /// <summary>
    /// Sets visibility, text and color together on the mesh that GetTextMesh picks, so an
    /// out-of-range index changes textMesh1.
    /// </summary>
    public void SetText(int index, string str, bool show, Color c)
    {
        TextMesh mesh = GetTextMesh(index);
        mesh.gameObject.SetActive(show);
        mesh.text = str;
        mesh.color = c;
    }

    /// <summary>
    /// 通过 logo 和 背景 设置 联盟的标志样式
    /// </summary>
    public void SetUnionIcon(int logo, int bg)
    {
        this.icon.SetIcon(logo, bg);
    }

    /// <summary>
    /// 设置联盟图标 颜色
    /// </summary>
    public void SetUnionColor(Color color)
    {
        // One color is passed for both arguments, so the icon gets a single uniform color.
        this.icon.SetColor(color, color);
    }

    public void SetShowUnionIcon(bool isShow)
    {
        this.icon.gameObject.SetActive(isShow);
    }

    public void UpdateSpecialState()
    {
    }

    /// <summary>
    /// A positive logo index shows the icon and passes styling to WorldMapMgr. Zero or negative
    /// leaves the active state alone and applies fixed icon arguments in red.
    /// </summary>
    public void SetIcon(int logoIndex)
    {
        if(logoIndex > 0 )
        {
            icon.gameObject.SetActive(true);
            WorldMapMgr.SetUnionIcon(icon, logoIndex);
        }
        else
        {
            icon.SetIcon(-1, 16);
            icon.SetColor(Color.red, Color.red);
        }
    }
}
