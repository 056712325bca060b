/*
 * Base component for one minimap point icon. SetShowData stores a MiniMapIconData record, and
 * subclasses override SetIcon, SetScale and SetAlpha to read it and call the shared helpers here.
 * The helpers tint or swap the logo mesh, and lazily create optional children: a gather marker, an
 * info bar, a player head and an alliance-building state marker. They also place an alliance info
 * popup whose Transform is cached in UIManager by map position. Owner- and state-indexed tables in
 * MiniMapMgr supply colors and materials, so those values must be valid indices. OnDespawn
 * releases the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using XLuaStruct;

// 有一定变化区间的
public class MiniMapBaseIcon : MonoBehaviour
{
    /// <summary>
    /// A negative owner hides the logo in SetBaseIcon; a non-negative one selects a pooled mesh.
    /// </summary>
    public int owner = (-1);

    /// <summary>
    /// Grid size used both ways: InitMeshPool divides UVs by it, and SetBaseIcon passes it twice to
    /// IconMeshPoolMgr.GetMesh, giving a 3 by 3 layout.
    /// </summary>
    public const int k_rectCount = 3;

    private const float k_off = 1f / (float)(k_rectCount * 1f);

    /// <summary>
    /// Static, so it is shared by every icon and filled once by InitMeshPool.
    /// </summary>
    private static Vector2[] uv
    {
        get;
        set;
    }

    public GameObject logo;
    public GameObject txtObj;
    public TextMesh txtMesh;
    public UnionIcon objIcon;
    public GameObject mIcon;
    public GameObject mIconBG;
    public GameObject objBase;

    private MiniMapGatherIcon m_resStateObj;  
    private float curScale;
    private Mesh m_mesh;
    private Mesh m_sharedMesh;
    private MeshFilter m_meshFilter;
    private static Mesh[] m_meshPool;

    protected MiniMapIconData m_data;
    protected MiniMapInfoBar m_InfoBar;
    protected PlayerHead m_playerHead;

    public int pointType
    {
        get
        {
            return m_data.pointType;
        }
    }

    public int pos
    {
        get
        {
            return m_data.pos ;
        }
    }

    public PlayerHead playerHead
    {
        get
        {
            return m_playerHead;
        }
    }

    public Renderer[] m_needSetAlphaObjects;

    private Color m_ColorLOGO;

    /// <summary>
    /// Fetched lazily through MeshFilter.mesh, which gives this renderer its own mesh instance, so
    /// vertex color writes do not alter the shared asset.
    /// </summary>
    private Mesh m_meshLOGO;

    /// <summary>
    /// Subclasses that own a relic light override this; with null, SetRelicCenterEffect does
    /// nothing.
    /// </summary>
    protected virtual RelicCenterLightEffect lightEffect
    {
        get { return null; }
    }
 
    public void SetShowData(XLuaStruct.MiniMapIconData data)
    {
        m_data = data;
    }

    /// <summary>
    /// Passing false drops the alliance popup and removes its cached Transform from UIManager.
    /// </summary>
    public virtual void OnDespawn()
    {
        SetAllianceInfoUI(false);
    }

    private GameObject m_ABuildStateIcon;
    private MiniMapABuildStateIcon m_ABuildStateIconCom;

    private void Start()
    {
        Init();
    }
    /// <summary>
    /// Runs its body once for all icons, because the pool is static. It clones the shared mesh nine
    /// times, then stores the first clone's UVs divided by k_rectCount in uv. For example, a corner
    /// at (1,1) becomes (0.333,0.333), which is one cell of a 3 by 3 grid.
    /// </summary>
    private void InitMeshPool()
    {
        if (m_meshPool == null)
        {
            // 创建
            m_meshPool = new Mesh[9];
            int i = 0;
            int count = m_meshPool.Length;
            for (; i < count; i++)
            {
                m_meshPool[i] = Instantiate(m_sharedMesh) as Mesh;
            }

            // 修改uv
            Vector2[] oldUv = m_meshPool[0].uv;
            uv = new Vector2[oldUv.Length];
            for (int j = 0; j < oldUv.Length; j++)
            {
                ref Vector2 aim = ref uv[j];
                aim = oldUv[j] / k_rectCount;
            }
        }
    }

    /// <summary>
    /// Called from Start and again at the top of every SetBaseIcon, so m_meshFilter is set even if
    /// SetBaseIcon runs before Start.
    /// </summary>
    private void Init()
    {
        if (logo != null)
        {
            m_meshFilter = logo.GetComponent<MeshFilter>();
            m_sharedMesh = m_meshFilter.sharedMesh;
            Singleton<IconMeshPoolMgr>.Instance.Init(m_sharedMesh);
        }
    }

    public virtual void SetIcon()
    {

    }

    /// <summary>
    /// 配置颜色
    /// 目前一些颜色设置比较麻烦而且不一致，单独做个 
    /// </summary>
    /// <param name="owner"></param>
    public void SetBaseIconColor(int owner)
    {
        // owner indexes MiniMapMgr.onwerColor directly, so it must be within that array.
        Color LOGOColor = Singleton<MiniMapMgr>.Instance.onwerColor[owner];
        SetLogoColor(LOGOColor);
    }

    public void SetLogoColor(Color LOGOColor)
    {
        if (m_ColorLOGO == LOGOColor)
        {
            return;
        }

        if(m_meshLOGO == null)
        {
            m_meshLOGO = logo.GetComponent<MeshFilter>().mesh;
        }

        Color[] meshColorsLOGO = m_meshLOGO.colors;
        int vertexLengthLOGO = m_meshLOGO.vertexCount;
        // A mesh without vertex colors returns an empty array. In that case one color slot per
        // vertex is allocated before every vertex is filled with the same color.
        if (meshColorsLOGO == null || meshColorsLOGO.Length == 0)
        {
            meshColorsLOGO = new Color[vertexLengthLOGO];
        }
        for (int i = 0; i < vertexLengthLOGO; i++)
        {
            meshColorsLOGO[i] = LOGOColor;
        }

        m_meshLOGO.colors = meshColorsLOGO;
   
    }

    public void SetBaseIcon(int owner)
    {
        // The default tint is opaque white.
        SetBaseIcon(owner, new Color(1, 1, 1, 1));
    }

    public void SetBaseIcon(int owner, Color c)
    {
        // Init has to run first, because m_meshFilter is used below.
        Init();
        this.owner = owner;
        // init后面必须执行的代码 
        if (owner >= 0)
        { 
            // 根据当前owner选择mesh构造
            m_mesh = Singleton<IconMeshPoolMgr>.Instance.GetMesh(owner, c, k_rectCount, k_rectCount);
            // The mesh comes from IconMeshPoolMgr, keyed on owner, color and the grid size. It is
            // assigned through sharedMesh, so icons with the same key can share one mesh.
            m_meshFilter.sharedMesh = m_mesh;
            logo.SetActive(true);
        }
        else
        {
            logo.SetActive(false);
        }
    }

    public virtual void SetCheckPoint(int _owner)
    {
        this.owner = _owner;
    }

    public virtual void SetText(string txt)
    {

    }

    public virtual SwirlControl ObjSwirl
    {
        get { return null; }
    }
    /// <summary>
    /// When a swirl child exists, the swirl and objBase are shown mutually exclusively, and the
    /// shown swirl follows m_data.type. Without a swirl, objBase is always shown.
    /// </summary>
    public void SetSwirlShow(bool show)
    {
        if (ObjSwirl != null)
        {
            ObjSwirl.gameObject.SetActive(show);
            objBase.SetActive(!show);
            if (show)
            {
                ObjSwirl.SetSwirlTypeShow(m_data.type);
            }
        }
        else
        {
            objBase.SetActive(true);
        }
    }

    public virtual void SetScale(float s)
    {
        // curScale starts at 0, so the first call with any non-zero s is applied.
        if (s == curScale)  //不同时重置会导致syncpos不设置尺寸 底图缩小
            return;
        curScale = s;
        // Y stays 1 and only the X/Z footprint scales; for example, s=0.5 gives (0.5, 1, 0.5).
        objBase.transform.localScale = new Vector3(s, 1f, s);
    }

    public virtual void SetAlpha(float a)
    {

    }

    /// <summary>
    /// The text is visible only if the caller asks for it and the last SetTxtLevel allowed the
    /// level.
    /// </summary>
    public void SetTxtShow(bool show)
    {
        if (txtObj != null)
        {
            txtObj.SetActive(show && m_showLevel);
        }
    }

    private bool m_showLevel = true;
    /// <summary>
    /// Only stores the flag for SetTxtShow; this method does not toggle txtObj itself.
    /// </summary>
    public void SetTxtLevel(int level, bool showLevel = true)
    {
        m_showLevel = showLevel;
        txtMesh.text = level.ToString();
    }

    /// <summary>
    /// Creates the marker once per icon as a sibling of the logo, raised 0.34 and doubled in X and
    /// Z. Its renderers are registered through MiniMapMgr.AddAlphaMaterial.
    /// </summary>
    public void InitGatherIcon()
    {
        if (m_resStateObj == null)
        {
            GameObject gom = Instantiate(BundleManager.Instance.GetObject("MiniMap", "MiniMapGatherIcon", true)) as GameObject;
            gom.name = "GatherIcon";
            gom.transform.parent = logo.transform.parent;
            gom.transform.localPosition = new Vector3(0, 0.34f, 0);
            gom.transform.localScale = new Vector3(2, 1, 2);
            m_resStateObj = gom.GetComponent<MiniMapGatherIcon>();
            // 收集矿点的材质控制
            Singleton<MiniMapMgr>.Instance.AddAlphaMaterial(m_resStateObj.m_needSetAlphaObjects);
        }
    }

    /// <summary>
    /// The marker is created only when first shown, so hiding it before it exists creates nothing.
    /// owner indexes resStateMaterials only when showing, and a null entry hides the marker.
    /// </summary>
    public void SetResStateIcon(bool show, int owner)
    {
        if (m_resStateObj == null)
        {
            if (show)
            {
                InitGatherIcon();
            }
        }

        if (m_resStateObj != null)
        {
            if (show && Singleton<MiniMapMgr>.Instance.resStateMaterials[owner] != null)
            {
                m_resStateObj.gameObject.SetActive(true);
                m_resStateObj.resMaterial.sharedMaterial = Singleton<MiniMapMgr>.Instance.resStateMaterials[owner];
            }
            else
            {
                m_resStateObj.gameObject.SetActive(false);
            }
        }
    }

    public void SetRelicCenterEffect(bool show)
    {
        if (lightEffect != null)
        {
            lightEffect.gameObject.SetActive(show);
        }
    }

    public void SetInfoBar(bool show)
    {
        if (m_InfoBar != null)
        {
            m_InfoBar.gameObject.SetActive(show);
        }      
    }

    /// <summary>
    /// Creates the bar once under objBase. SetBuildName, SetBuildStateColor, SetBuildStateName and
    /// SetBuildUnionIcon use m_InfoBar without a null check, so this must run before them.
    /// </summary>
    public void InitInfoBar()
    {
        if (m_InfoBar == null)
        {
            GameObject gom = Instantiate(BundleManager.Instance.GetObject("MiniMap", "MiniMapInfoBar", true)) as GameObject;
            gom.name = "buildInfo";
            gom.transform.parent = objBase.transform;
            m_InfoBar = gom.GetComponent<MiniMapInfoBar>();
        }
    }

    public void SetBuildName(Color color, string buildName)
    {
        TxtBtn txtBtn = m_InfoBar.playerTxt.GetComponent<TxtBtn>();
        txtBtn.SetColor(color);
        txtBtn.ChangeName("", buildName);
    }

    public void SetBuildStateColor(Color color)
    {
        TxtBtn txtBtn = m_InfoBar.StateTxt.GetComponent<TxtBtn>();
        txtBtn.SetColor(color);
    }

    public void SetBuildStateName(string name)
    {
        // An empty name stays empty; any other name is wrapped, so Idle becomes (Idle). The state
        // background is hidden in both cases.
        name = name.Equals(string.Empty) ? string.Empty : "(" + name + ")";
        m_InfoBar.StateTxtBg.gameObject.SetActive(false);
        TxtBtn txtBtn = m_InfoBar.StateTxt.GetComponent<TxtBtn>();
        txtBtn.ChangeName("", name);
    }

    /// <summary>
    /// 0 hides the union icon. -1 shows an icon set with SetIcon(-1, 16) and colored red. Any other
    /// value goes through WorldMapMgr.SetUnionIcon.
    /// </summary>
    public void SetBuildUnionIcon(int unionIcon)
    {
        if (unionIcon == 0)
        {
            m_InfoBar.unionIconBase.SetActive(false);
            return;
        }       

        UnionIcon uIcon = m_InfoBar.unionIconBase.GetComponent<UnionIcon>();
        uIcon.SetShowIcon(true);
        m_InfoBar.unionIconBase.SetActive(true);
        
        if (unionIcon == -1)
        {
            //外族
            uIcon.SetIcon(-1, 16);  //设置最大的时候
            uIcon.SetColor(Color.red, Color.red);
        }
        else
        {
            WorldMapMgr.SetUnionIcon(uIcon, unionIcon);
        }
    }

    public void SetMiniMapInfoBarLevelIcon(bool show, int level = 0)
    {
        if (m_InfoBar != null)
        {
            m_InfoBar.SetShowLevelIcon(show, level);
        }
    }

    public void SetMiniMapInfoPos(Vector3 iconOff, Vector3 angles, Vector3 scale)
    {
        if (m_InfoBar != null)
        {
            m_InfoBar.SetMiniMapInfoPos(iconOff, angles, scale);
        }
    }

    public void SetMiniMapInfoLayer(int layer)
    {
        if (m_InfoBar != null)
        {
            Common.TraverseSetLayer(m_InfoBar.gameObject, layer);
        }
    }

    public void SetMiniMapInfoBar()
    {
        if (m_InfoBar != null)
        {
            m_InfoBar.InitMiniMapInfo();
        }
    }

    public void SetMilitaryIcon(int icon)
    {
        if (m_InfoBar != null)
        {
            m_InfoBar.SetMilitaryIcon(icon);
        }
    }

    public void SetDiplomacyIcon(int icon)
    {
        if (m_InfoBar != null)
        {
            m_InfoBar.SetDiplomacyIcon(icon); 
        }
    }

    /// <summary>
    /// Only the icon at the current role's position gets a head. It is created on first need, then
    /// scaled to 3, turned 180 degrees about Y and raised 0.4. A head left on an icon whose
    /// position no longer matches is destroyed.
    /// </summary>
    public void InitPlayerHead()
    {
        // 给角色添加头像
        if (m_playerHead == null && m_data.pos == RoleMgr.CurrentRole.pos)
        {
            GameObject gom = Instantiate(BundleManager.Instance.GetObject("MiniMap", "PlayerHead", true)) as GameObject;
            gom.name = "PlayerHead";
            gom.transform.parent = logo.transform.parent;
            m_playerHead = gom.GetComponent<PlayerHead>();
        }

        if (m_playerHead != null)
        {
            if (m_data.pos == RoleMgr.CurrentRole.pos)
            {
                m_playerHead.gameObject.SetActive(m_data.pos == RoleMgr.CurrentRole.pos );
                m_playerHead.transform.localScale = Vector3.one * 3;
                m_playerHead.transform.localEulerAngles = new Vector3(0, 180, 0);
                m_playerHead.transform.localPosition = new Vector3(0, 0.4f, 0);
            }
            else
            {
                Destroy(m_playerHead.gameObject);
                m_playerHead = null;
            }
        }
    }

    /// <summary>
    /// Does nothing unless InitPlayerHead has created a head.
    /// </summary>
    public void SetPlayerHead()
    {
        if (m_playerHead != null)
        {
            m_playerHead.SetHeadIcon(m_data.headIcon);
            m_playerHead.InitPlayerInfo();
        }
    }

    static float minScale = 0.1f;
    static float maxScale = 0.6f;
    public void SetPlayerHeadScale(float scale)
    {
        if (m_playerHead != null)
        {
            // t maps scale from [0.1, 0.6] onto [0, 1] without clamping, and s = 3 + 0.75(1+t)².
            // For example, scale 0.1 gives 3.75, 0.35 gives 4.6875 and 0.6 gives 6.
            float t = (scale - minScale) / (maxScale - minScale);
            float s = 3 + (1 + t) * (1 + t) * 0.75f;
            m_playerHead.transform.localScale = new Vector3(s, s, s);
        }
    }

    /// <summary>
    /// IsSelfUnion returns false, so the result equals IsSelfABuildShowState.
    /// </summary>
    public bool IsNeedAlwaysShow()
    {
        return IsSelfUnion() || IsSelfABuildShowState();
    }

    public bool IsSelfUnion()
    {
        return false;
    }

    // 判断是否自己联盟建造物(需要状态显示)
    public bool IsSelfABuildShowState()
    {
        // True only for a friendly-owned fortress, flag, depot, turret or dock whose state is not
        // ABuildShowStateOther. Each constant is read from Lua on every call.
        if (m_data.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly")
            && (
                m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFortress")
                || m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFlag")
                || m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceDepot")
                || m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceTurret")
                || m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceDock")
               )
           && m_data.state != MiniMapMgr.ABuildShowStateOther)
        {
            return true;
        }
        
        return false;
    }

    // 设置联盟建造物状态图标
    public void SetABuildStateIcon()
    {
        // The logo layer is updated on every call, whichever branch follows.
        ChangeLogoLayerAboutABuild();

        // 关闭
        if (MiniMapMgr.ABuildShowStateOther == m_data.state || !IsSelfABuildShowState())
        {
            // 关闭状态icon
            if (m_ABuildStateIcon != null)
            {
                m_ABuildStateIcon.SetActive(false);
            }
        }
        else
        {
            // 初始bg
            if (m_ABuildStateIcon == null)
            {
                // Spawned from the pool once per icon under objBase, 0.4 up. Its background
                // material is registered with MiniMapMgr.AddAlphaMaterial.
                GameObject gom = PoolManager.Spawn("MiniMapABuildStateIcon", false);
                MiniMapABuildStateIcon iconOjb = gom.GetComponent<MiniMapABuildStateIcon>();
                gom.transform.parent = this.objBase.transform;
                gom.transform.localScale = Vector3.one;
                gom.transform.localEulerAngles = new Vector3(0, 0, 0);
                gom.transform.localPosition = new Vector3(0, 0.4f, 0);
                m_ABuildStateIcon = gom;
                m_ABuildStateIconCom = iconOjb;

                // 管理透明度
                Material cur = iconOjb.stateBGMaterial.sharedMaterial;
                Singleton<MiniMapMgr>.Instance.AddAlphaMaterial(cur);
            }

            // 更新
            if (m_ABuildStateIconCom.state != m_data.state)
            {
                // m_data.state indexes ABuildStateIconMaterials, so it must be a valid index. The
                // material is assigned only when the state differs from the component's stored
                // state.
                m_ABuildStateIconCom.stateIconMaterial.sharedMaterial = Singleton<MiniMapMgr>.Instance.ABuildStateIconMaterials[m_data.state];
            }

            // 开启ab Icon状态
            m_ABuildStateIcon.SetActive(true);
        }
    }

    #region 联盟信息相关设置

    private UIMapAllianceInfoPop allianceInfoUIPop;
    
    /// <summary>
    /// Popup offset: zero for a fortress. For the tower point type, 0.1 up when m_data.type is 0
    /// and 0.33 up otherwise. Zero for every other point type.
    /// </summary>
    public Vector3 GetAllianceInfoOffPos()
    {
        Vector3 pos = Vector3.zero;

        // 联盟基地，根据攻略正常显示联盟基地上的联盟信息, 其他地方都要缩小，然后重新修改位置
        if (m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFortress"))
        {
            pos = Vector3.zero;
        }
        else if (m_data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.STowerM"))
        {
            // 供奉的联盟信息
            if (m_data.type == 0)
            {
                // 普通供奉
                pos = new Vector3(0, 0.1f, 0);
            }
            else
            {
                // 供奉塔 => 1
                pos = new Vector3(0, 0.33f, 0);
            }
        }
        return pos;
    }

    /// <summary>
    /// One popup Transform is kept per map position in UIManager.MiniMapAFUITrans, so icons at the
    /// same position reuse it. Adding looks up or creates that Transform, records this object as
    /// its m_transformParent, then refreshes it. Removing drops the local reference, then destroys
    /// and unregisters the Transform for the position.
    /// </summary>
    public void SetAllianceInfoUI(bool isAdd)
    {
        if (isAdd)
        {
            // 添加
            int icon = m_data.icon;
            int pos = m_data.pos;
            string unionName = m_data.unionName;

            if (allianceInfoUIPop == null)
            {
                Transform uiTrans;
                if (UIManager.GetInstance().MiniMapAFUITrans.ContainsKey(pos))
                {
                    uiTrans = UIManager.GetInstance().MiniMapAFUITrans[pos];
                }
                else
                {
                    uiTrans = UIManager.GetInstance().GetMapAllianceInfoUIObj().transform;
                    UIManager.GetInstance().MiniMapAFUITrans.Add(pos, uiTrans);
                }

                UIMapAllianceInfoPop uiPop = uiTrans.GetComponent<UIMapAllianceInfoPop>();
                if (uiPop != null)
                {
                    uiPop.m_transformParent = this.gameObject;
                    this.allianceInfoUIPop = uiPop;
                }
            }

            if (allianceInfoUIPop != null)
            {
                // 更新显示
                var posTag = WorldMapConfig.CoordinateToPos(pos);
                // The map y becomes world Z, and the result is shifted half a unit in +X and -Z.
                allianceInfoUIPop.transform.position = new Vector3(posTag.x, 0, posTag.y) + new Vector3(0.5f, 0, -0.5f);

                // An icon of -1 hides the popup's base, while the offset, text and icon are still
                // set.
                allianceInfoUIPop.m_base.SetActive(icon != -1);
  
                Vector3 offPos = GetAllianceInfoOffPos();
                allianceInfoUIPop.SetPos(offPos);
                allianceInfoUIPop.SetText(unionName);
                allianceInfoUIPop.SetUnionIcon(icon);
            }
        }
        else
        {
            // 取消
            if (allianceInfoUIPop != null)
            {
                allianceInfoUIPop = null;

                // This pos is the property reading m_data.pos, so m_data must still describe the
                // same point when removing.
                if (UIManager.GetInstance().MiniMapAFUITrans.ContainsKey(pos))
                {
                    Transform uiTrans = UIManager.GetInstance().MiniMapAFUITrans[pos];
                    if (uiTrans != null)
                    {
                        Destroy(uiTrans.gameObject);
                    }
                    UIManager.GetInstance().MiniMapAFUITrans.Remove(pos);
                }
            }
        }
        
    }
    #endregion

    public void ChangeLogoLayerAboutABuild()
    {
        // Own alliance buildings that show state go on the MiniMap layer and everything else on
        // MiniMapIcon. The layer is written only when it changes.
        int layer = IsSelfABuildShowState() ? LayerMask.NameToLayer("MiniMap") : LayerMask.NameToLayer("MiniMapIcon");
        if (logo.layer != layer)
        {
            logo.layer = layer;
        }
    }
}
