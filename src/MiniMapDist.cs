/*
 * Represents one map area. It builds the area's mesh, paints every vertex with one color scaled by
 * a highlight value, and shows the area's labels, union icon and lock state. SetArea must be
 * called first, because the color, highlight and collider methods use m_mesh or objArea. Update
 * repaints when m_color or m_areaHilght change from outside, and it drives a timed pulse started
 * by StartBlink. Deselection restores the color and highlight saved by SetColor and
 * SetAreaHilighting.
 */
using UnityEngine;

public class MiniMapDist : MonoBehaviour {

	public GameObject objBase;

	public TextMesh gameText;
	public TextMesh gameTextBig;		// added for ResMap
    public TextMesh gameTextBigCenter;  //world map
    

	public GameObject LockIcon;

	// 旗帜
	public UnionIcon objIcon;

	// 区块
	public GameObject objArea;


	/// <summary>
	/// Cached x scale of objBase, so SetScale can skip writing an unchanged value.
	/// </summary>
	private float scale;


    private const float k_blinkFreq = 0.1f;
    private const float k_hilightPackFactor = 0.1f;
    private float m_blinkTime;
    private float m_blinkStartTime;
    Material blinkMat;
                
    /// <summary>
    /// Elapsed pulse time fed into |sin(pi*t)|, which repeats every second. It is reset to 0 when a
    /// blink ends.
    /// </summary>
    private float m_t;                                  // 选中动画
    private bool isSelect;

    Mesh m_mesh;

    public Color m_color = NewMiniMapMgr.Instance.cHydra;
    /// <summary>
    /// Last color written to the mesh. Update compares it with m_color to detect outside changes.
    /// </summary>
    Color m_colorPrev = NewMiniMapMgr.Instance.cHydra;

    public float m_areaHilght = 1f;                                 // 区块选中的时候、高亮的颜色值
    float m_areaHilghtPrev = 1f;

    public int m_mapAreaLevel = 0;

    // 默认
    Color m_originColor = NewMiniMapMgr.Instance.cHydra;
    float m_originHilght = 1f;
    public int m_id = 0;
    public bool m_isLock = false;
    public int m_UnionFlag = -1;

    void Start()
    {
        scale = objBase.transform.localScale.x;
    }


    /// <summary>
    /// The area mesh is created per instance in SetArea, so it is destroyed here. DestroyImmediate
    /// is used outside play mode, where Destroy is not allowed.
    /// </summary>
    void OnDestroy()
    {
        if (Application.isPlaying)
        {
            Destroy(m_mesh);
        }
        else
        {
            DestroyImmediate(m_mesh);
        }
    }

    void Update()
    {
        if (m_colorPrev != m_color)
            SetAreaColor(m_color, true);

        if (!Mathf.Approximately(m_areaHilghtPrev, m_areaHilght))         // 修正区块颜色的高亮值
            SetAreaHilight(m_areaHilght, true);

        if (m_blinkTime <= 0) return;
        m_blinkTime -= Time.deltaTime;

        // The blink has finished. Clear the pulse clock and repaint with the stored base
        // highlight. For a level 5 area, notify Lua with OnFTEBlinkEnd unless FTEIsOnBlinkEnd is
        // set.
        if (m_blinkTime <= 0)
        {
            m_t = 0;
            SetAreaHilight(m_areaHilght, true);

            if (!NewMiniMapMgr.Instance.FTEIsOnBlinkEnd)
            {
                if (this.m_mapAreaLevel == 5)   // is hydra
                {
                    LuaMessageMgr.SendMessage("OnFTEBlinkEnd", string.Empty);
                }
            }
        }
        else if (m_blinkTime <= this.m_blinkStartTime)                                // 动画开始时间
        {
            // The amplitude added to the base highlight is 0.5 for level 2, about 0.67 for level
            // 3, 1.25 for level 4 and 1 for level 5. Passing false keeps m_areaHilght as the base.
            // Other levels do not pulse.
            switch (this.m_mapAreaLevel)
            {
                case 2:
                    SetAreaHilight(Mathf.Abs(Mathf.Sin(m_t * 3.1415926f) * 0.5f) + m_areaHilght, false);                     // sin
                    break;
                case 3:
                    SetAreaHilight(Mathf.Abs(Mathf.Sin(m_t * 3.1415926f) / 1.5f) + m_areaHilght, false);                   // sin
                    break;
                case 4:
                    SetAreaHilight(Mathf.Abs(Mathf.Sin(m_t * 3.1415926f) / 0.8f) + m_areaHilght, false);                  // sin
                    break;
                case 5:
                    SetAreaHilight(Mathf.Abs(Mathf.Sin(m_t * 3.1415926f) * 1f) + m_areaHilght, false);                  // sin
                    break;
            }

            m_t += Time.deltaTime;
        }
    }

	public void StartBlink(float time)
	{
        // Higher levels wait longer before pulsing. With time 1, level 2 totals 1.5 s and pulses
        // once 1 s remains, a 0.5 s delay; level 5 totals 4.5 s, a 3.5 s delay.
        this.m_blinkTime = time * (this.m_mapAreaLevel - 1) + 0.5f;
        this.m_blinkStartTime = time;
	}

	public void SetArea(int areaID)
	{
		objArea = NewMiniMapMgr.Instance.CreateAreaObject();
		objArea.name = "area" + areaID;

        MeshFilter mf = objArea.GetComponent<MeshFilter>();
		// The mesh is kept in m_mesh, which the color methods rewrite and OnDestroy frees.
		mf.sharedMesh = NewMiniMapMgr.Instance.CreateAreaMesh(areaID);
		mf.sharedMesh.name = "area" + areaID;

		// 记录 Mesh
		m_mesh = mf.sharedMesh;


		objArea.transform.parent = this.gameObject.transform;
	}

	public void SetSelect(bool isSelect)
	{
        // Locked areas ignore selection, and a call with the current state does nothing.
        if (m_isLock)
            return;

        if (this.isSelect != isSelect)
        {
            this.isSelect = isSelect;

            if (this.isSelect)
            {
                Animation anim = this.gameObject.GetComponent<Animation>();
                if(anim == null)
                {
                    anim = this.gameObject.AddComponent<Animation>();
                }
                AnimationClip clip = BundleManager.Instance.GetObject("MiniMap", "areaAnim", true) as AnimationClip;
                anim.AddClip(clip, clip.name);
                anim.clip = clip;
                anim.Play(clip.name);
            }
            else
            {
                Animation anim = this.gameObject.GetComponent<Animation>();
                if (anim != null)
                {
                    Destroy(anim);
                }
                OnCancelSelect();
            }
        }
			
	}

	public void AddCollionBox()
	{
		MeshCollider collider = objArea.GetComponent<MeshCollider>();
		if (collider == null)
		{
			// 增加碰撞盒
			objArea.AddComponent<MeshCollider>();
		}
	}

	public void SetColor(Color areaColor, Color logoColor, Color bgColor)
	{
		SetAreaColor(areaColor);
		objIcon.SetColor(logoColor, bgColor);
        // m_color keeps areaColor's alpha while the mesh and m_colorPrev hold alpha 0. So a
        // nonzero alpha makes the next Update repaint once. m_originColor is what OnCancelSelect
        // restores.
        m_color = areaColor;
        m_originColor = areaColor;
	}

	public void SetAreaColor(Color areaColor, bool forceSet = false)
	{
        // An unchanged color is skipped unless forceSet is true. Update passes true because
        // m_color already holds the new value there.
        if (!forceSet && m_color == areaColor)
            return;

        areaColor.a = 0;

		// 设置颜色
		Color[] colors = m_mesh.colors;
		int vertexCount= m_mesh.vertexCount;
		if (colors.Length == 0)
		{
			colors = new Color[vertexCount];
		}

        // Alpha is zeroed and RGB is scaled by highlight times 0.1, so red (1,0,0) at highlight 2
        // stores (0.2,0,0,0) on every vertex. An empty colors array is first sized to the vertex
        // count.
        Color c = areaColor * this.m_areaHilght * k_hilightPackFactor;
		for (int i = 0; i < vertexCount; i++)
		{

			colors[i] = c;
		}

		m_mesh.colors = colors;

        this.m_color = areaColor;
        this.m_colorPrev = this.m_color;
	}

	public void SetAreaHilight(float areaHilght, bool changeValue = true)
	{
        // Blink pulses pass false, so the base value survives and is restored when the blink ends.
        if (changeValue)
        {
            this.m_areaHilght = areaHilght;
        }

		// 设置颜色
		Color[] colors = m_mesh.colors;
		int vertexCount= m_mesh.vertexCount;
		if (colors.Length == 0)
		{
			colors = new Color[vertexCount];
		}

		Color c = this.m_color;
        c = c * areaHilght * k_hilightPackFactor;          // alpha = 0
		for (int i = 0; i < vertexCount; i++)
		{

			colors[i] = c;
		}

		m_mesh.colors = colors;

        this.m_areaHilghtPrev = this.m_areaHilght;
	}

    public void SetHilightOn()
    {
        SetAreaHilight(2f);
    }

    public void SetHilightOff()
    {
        SetAreaHilight(1f);
    }

	public void SetAlpha(float alpha)
	{
        // The argument is overwritten, so this only repaints the area with alpha 0, and only when
        // m_color's alpha is not already 0.
        alpha = 0;               // 区块默认透明

		if (m_color.a != alpha)
		{
			Color c = m_color;
			c.a = alpha;
			SetAreaColor(c);
		}
	}

	public void SetTextAlpha(float alpha)
	{
		Color c = gameText.color;
		c.a = alpha;
		gameText.color = c;
	}

    public void SetTextBigAlpha(float alpha)
    {
        if (gameTextBig != null)
        {
            Color c = gameTextBig.color;
            c.a = alpha;
            gameTextBig.color = c;
        }
    }

    public void SetTextBigCenterAlpha(float alpha)
    {
        if (gameTextBigCenter != null)
        {
            Color c = gameTextBigCenter.color;
            c.a = alpha;
            gameTextBigCenter.color = c;
        }
    }
    

	public void SetText(string txt, Vector3 pos, int arealevel)
	{
		gameText.gameObject.SetActive(true);
		gameText.text = txt;
		gameText.transform.position = pos;

		// Areas of the Lua-defined AroundArea type get the larger 210 font; all others get 140.
		if (arealevel == (int)InvokeLua.Instance.GetLuaConst("SA_SelectAreaType.AroundArea"))
		{
			gameText.fontSize = 210;
		}
		else
		{
			gameText.fontSize = 140;
		}
	}

	public void SetTextBig(string txt, Vector3 pos)
	{
        gameTextBig.gameObject.SetActive(true);
        gameTextBig.text = txt;
        gameTextBig.transform.localPosition = pos;
    }

    public void SetTextBigCenter(string txt, Vector3 pos)
    {
        gameTextBigCenter.gameObject.SetActive(true);
        gameTextBigCenter.text = txt;
        gameTextBigCenter.transform.localPosition = pos;
    }
    
    public void SetTextActive(bool isAcitve)
    {
        gameText.gameObject.SetActive(isAcitve);
    }

	public void SetIcon(int logo, int bg)
	{
		objIcon.gameObject.SetActive(true);
		objIcon.SetIcon(logo, bg);
	}

	public void SetIconActive(bool isActive)
	{
		objIcon.gameObject.SetActive(isActive);
	}

	public void SetPos(int tilePos)
	{
		int sx, sy;
		// The tile key is decoded into map coordinates, then converted to a world position on the
		// XZ plane at height 0.
		WorldMapConfig.DecMapKey(tilePos, out sx, out sy);


		Vector2 pos = WorldMapConfig.CoordinateToPos(sx, sy);

		objBase.transform.position = new Vector3(pos.x, 0, pos.y);
	}

	public void SetScale(float s)
	{
		if (s == scale) return;
		scale = s;
        objBase.transform.localScale = new Vector3(s, 1, s);

	}

    //==================================
    // 集结战
    //==================================

    public void SetUnionFlag(int flag)
    {
        this.m_UnionFlag = flag;
    }

    public void SetAreaHilighting(int areaLevel, int colorIndex = 0)
    {
        m_mapAreaLevel = areaLevel;
        MeshRenderer areaRenderer = objArea.GetComponent<MeshRenderer>();
        
        // 九龙战高亮辨别
        if (this.m_UnionFlag < 0)
        {
            // With no union flag, the highlight comes from the hydra table at areaLevel minus 2,
            // so level 2 reads entry 0. Otherwise it comes from GetAreaHighlight by colorIndex.
            // Either value becomes the highlight that OnCancelSelect restores.
            float h = (float)WorldMapMgr.GetHydraHighlight(areaLevel - 2);           // 除去初始九个区块
            this.m_areaHilght = h;
            SetAreaHilight(h);
            this.m_originHilght = h;
        }
        else
        {
            float h = (float)WorldMapMgr.GetAreaHighlight(colorIndex);
            SetAreaHilight(h);
            this.m_originHilght = h;
        }
        
    }

    public void SetID(int id)
    {
        this.m_id = id;
    }

    public void SetLock(bool isLock)
    {
        this.m_isLock = isLock;
    }

    public void OnCancelSelect()
    {
        this.SetAreaColor(m_originColor);
        this.SetAreaHilight(m_originHilght);
    }

}
