/*
 * Makes a portal object bob up and down, scale its shadow with its height, and drive a portal
 * light effect through two components of a material vector. Each frame Update first moves the
 * object by an offset that slowly swings between -hoverOffMax and +hoverOffMax. It then writes the
 * fast effect values while needUpdateEffect is set. A click asks MSChapterMgr whether the chapter
 * is unlocked. If it is, the click sets needUpdateEffect and calls EnterChapter after effectTime
 * seconds through Invoke; EnterChapter restores the slow values and sends an EnterChapter message
 * to Lua. lockClick ignores further clicks until then.
 */
using UnityEngine;

public class PortalControl : MonoBehaviour {
	private const float effectValueZSlow = -0.15f;
	private const float effectValueZFast = -2.0f;

	private const float effectValueWSlow = 0.0f;
	private const float effectValueWFast = -1.5f;

	private const float effectTime = 0.5f;
	public GameObject particleObj;

	private const float hoverStep = 0.000025f; 
	private const float hoverOffMax = 0.001f;
    private int m_hoverStepDir = 1;
	private const float hoverShadowScale = 1.0f;
	public Transform  m_shadow;
	public Vector3  m_shadowInitScale;
	public float  m_initYPos;
	public Material effectMat;
	private float effectValueZ;
	private float effectValueW;

	private bool needUpdateEffect;

	//狀態顯示 /////////////////////////////////////////////////////

	private float m_hoverOffY;
	
	//資料抓取 	/////////////////////////////////////////////////////
	public long playerID;
	//功能變數 //////////////////////////////////////////////////////
	private bool lockClick;

	/// <summary>
	/// m_shadow must be assigned before Awake runs, because its starting scale is cached here as
	/// the base that UpdateHoverEffect scales from.
	/// </summary>
	void Awake()
	{
		m_shadowInitScale = m_shadow.localScale;
		m_initYPos = this.transform.localPosition.y;
	}
	
	void Update () {
		UpdateHoverEffect();
		UpdateLightEffect ();
	}

	void Start () {
		needUpdateEffect = false;
		ChangeLightEffect (effectValueZSlow, 0.0f);
		lockClick = false;
	}

	public void UpdateLightEffect ()
	{
		if (needUpdateEffect) {
			// effectTime is a fixed 0.5, so this always lands halfway: Z = -0.15 + (-2.0 + 0.15) *
			// 0.5 = -1.075 and W = -0.75.
			effectValueZ = Mathf.Lerp (effectValueZSlow, effectValueZFast, effectTime);
			effectValueW = Mathf.Lerp (effectValueWSlow, effectValueWFast, effectTime);
			ChangeLightEffect (effectValueZ, effectValueW);
		}
	}

	public void ChangeLightEffect (float z, float w)
	{
		if (effectMat != null) {
			// Only z and w are replaced; x and y are read back and kept as they are.
			int tmp_type = PropertyToId.Property_ID_XYDIFFUSE_TILINGZWDIFFUSE_SPEED;
			Vector4 tmp_vec4 = effectMat.GetVector (tmp_type);
			tmp_vec4.z = z;
			tmp_vec4.w = w;
			effectMat.SetVector (tmp_type, tmp_vec4);
		}
	}

	public void UpdateHoverEffect()
	{
		Vector3 pos = new Vector3 ();
		pos = this.transform.localPosition;
		// The current offset is added to the current height each frame, so the offset acts as a
		// velocity that ramps up and down.
		var yy = pos.y + m_hoverOffY;
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, yy, this.transform.localPosition.z);

		// 往上時，陰影會依比例縮小
		var shadowScale = 1.0f - (yy - this.m_initYPos) * hoverShadowScale;
		// Example: when the object is 0.01 above its starting height, the shadow is scaled by
		// 0.99.
		m_shadow.localScale = this.m_shadowInitScale * shadowScale;
		
		if (m_hoverOffY >= hoverOffMax)
			m_hoverStepDir = -1;
		else if (m_hoverOffY <= -hoverOffMax)
			m_hoverStepDir = 1;
		
		// The step is 0.000025, so moving from one limit (±0.001) to the other takes about 80
		// frames.
		m_hoverOffY += hoverStep * m_hoverStepDir;
	}
	
	public void EnterChapter()
	{
		lockClick = false;
		needUpdateEffect = false;
		ChangeLightEffect (effectValueZSlow, 0.0f);
		LuaMessageMgr.SendMessage ("EnterChapter", string.Empty);
	}
	
	public void HandleClickPortal () {
		if (!lockClick) {
			lockClick = true;
			needUpdateEffect = MSChapterMgr.GetChapterUnlock ();
			if (needUpdateEffect)
				this.Invoke ("EnterChapter", effectTime);
			else
				lockClick = false;
		}
	}
}
