/*
 * Holds inspector-tuned minimap colour and highlight tables and, on Awake, pushes them into the
 * two minimap managers, which get no colours from this component before that.
 */
using UnityEngine;

public class MiniMapSetting : MonoBehaviour
{
    public Color[] area;
    public Color[] icon;
    public Color[] iconBG;
    public Color[] glow;
    public float[] areaHighlight;
    public float[] glowHighlight;
    //边框颜色
    public Color borderColor;

    public Color[] hydra;
    public Color[] hydraGlow;
    //海怪攻击后area高亮系数
    public float[] hydraHighlight;
    //海怪提示区高亮系数
    public float[] hydraGowHighlight;

    public Color[] selectServer;
    public Color[] selectServerGlow;
    public float[] selectServerHighlight;
    public float[] selectServerGlowHighlight;

    //小地图图表颜色
    public Color[] minimapIconOwnerColor;
    public Color[] minimapIconAllianceCSWarOwnerColor;

    void Awake()
    {
        // Only the two owner-colour arrays go to MiniMapMgr; the rest go to NewMiniMapMgr by
        // position, so the argument order must match that method's parameter order.
        Singleton<MiniMapMgr>.Instance.SetColor(minimapIconOwnerColor, minimapIconAllianceCSWarOwnerColor);
        NewMiniMapMgr.Instance.SetColor(this.area, this.icon, this.iconBG, this.glow, this.areaHighlight, this.glowHighlight,
            this.borderColor, this.hydra, this.hydraGlow,
            this.hydraHighlight, this.hydraGowHighlight, this.selectServer, this.selectServerGlow, this.selectServerHighlight, this.selectServerGlowHighlight);
    }
}
