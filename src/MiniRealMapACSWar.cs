/*
 * A mini-map icon tinted with a colour looked up from the point's owner. While the point's state
 * equals the Lua constant SA_AllianceCSWarPosState.CS_BUILD_FIGHT, Update ramps the logo's alpha
 * down and up, each ramp lasting time seconds; in any other state alpha is held at 1. SetIcon
 * picks the base icon and, only when isRealMiniMap is set, also builds the name bar on the
 * RealMiniMap layer and shows it according to whether the real mini map is open.
 */
using UnityEngine;

public class MiniRealMapACSWar : MiniMapBaseIcon
{
    float m_t = 0;
    float m_alpha;
    public bool isRealMiniMap = false;
    float time = 1f;
    bool m_playAniType = true;

    public Vector3 playerIconOff = new Vector3(0f, -0.28f, 0f);
    public Vector3 eulerAngles = new Vector3(90f, 135f, 0f);
    public Vector3 localScale = new Vector3(1f, 1f, 1f);

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// 设置小地图名字显示
    /// </summary>
    public void SetInfoBar()
    {
        Color color = Singleton<MiniMapMgr>.Instance.GetACSWarIconColor(m_data.owner);
        
        InitInfoBar();
        SetBuildName(color, m_data.name);
        SetBuildStateColor(color);
        SetBuildStateName(string.Empty);
        SetDiplomacyIcon(-1);
        SetMiniMapInfoBarLevelIcon(false);
        SetMiniMapInfoPos(playerIconOff, eulerAngles, localScale);
        int layer = LayerMask.NameToLayer("RealMiniMap");
        SetMiniMapInfoLayer(layer);
        SetMiniMapInfoBar();
        SetInfoBar(NewMiniMapMgr.Instance.IsOpenRealMiniMap);
    }

    public void Init()
    {
        m_t = 0;
        m_alpha = 1f;
        // Starting with m_playAniType false makes the first fight ramp fade alpha down from 1.
        m_playAniType = false;
    }

    void Update()
    {
        if (m_data.state != InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_FIGHT"))
        {
            Init();
        }
        else
        {
            if (m_t > time)
            {
                m_t = 0f;
                m_playAniType = !m_playAniType;
            }
            // val is the share of one ramp covered this frame: with time 1 and a 0.02 s frame,
            // alpha moves by 0.02, so a full ramp spans about one alpha unit.
            float val = Time.deltaTime / time;
            m_alpha += !m_playAniType ? -val : val;
            m_t += Time.deltaTime;
        }

        SetAlpha(m_alpha);
    }

    public override void SetIcon()
    {
        int id = m_data.type - 3;

        Color color = Singleton<MiniMapMgr>.Instance.GetACSWarIconColor(m_data.owner);
        
        SetBaseIcon(id, color);

        if (isRealMiniMap)
        {
            SetInfoBar();
        }
    }

    public override void SetCheckPoint(int _owner)
    {

    }

    public override void SetText(string txt)
    {
    }

    public override void SetScale(float s)
    {
    }

    /// <summary>
    /// Renderer.material gives this renderer its own material instance, so the alpha is not applied
    /// to other icons using the same material.
    /// </summary>
    public override void SetAlpha(float a)
    {
        logo.GetComponent<Renderer>().material.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }

}
