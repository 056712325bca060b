/*
 * Draws one troop route segment as a plane placed at the start point, turned toward the target and
 * stretched along z to the segment length. Its vertex colors come from TroopLineMgr by troop type,
 * with a stored alpha. Its second UV channel is rewritten so texture repeat follows length, LOD
 * scale and a y multiplier. LodUpdate picks the LOD scale from a threshold table, sets
 * m_isInLodView and scales the plane by camera distance. Renderer, material and mesh are fetched
 * lazily and cached; OnFetchFromPool and OnDestroy reset state between uses.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class TroopLine : LodControlBase
{
    public enum ETroopBelong_Type
    {
        TroopBelong_Alliance = 0,        // 本城与盟军
        TroopBelong_Enemy,                      // 敌人
        TroopBelong_Self,
    }; 

	public GameObject m_showPlane;
    public float m_showPlaneMaxScale = 2.6f;
    public Vector3 m_fromPos;
    public Vector3 m_targetPos;
    public Material m_troopRelationMaterial;

    public int Index = -1;
	/// <summary>
	/// Lift above the ground applied to both end points; replaced by maxHeight when that is
	/// positive.
	/// </summary>
	Vector3 offPos = new Vector3(0, 0.01f, 0);
	
    private float m_scale;
	private float m_prevScale;
	private float m_prevScaleY;
	private float m_uvScale;
	public float m_standard_camera_distance = 60.0f;

    Vector2 m_uvOff;
    float m_uvSpeed = 1;
    public float m_alpha = 1;
    Vector2 m_uvDir = new Vector2(0, -1);
    /// <summary>
    /// Starting v coordinate of the texture for this line, chosen at random per instance unless
    /// SetUVOff replaces it.
    /// </summary>
    float _randomUVOffset = UnityEngine.Random.Range(0.0f, 1.0f);

    private Renderer _planeRenderer;
    public Renderer planeRenderer
    {
        get
        {
            if (_planeRenderer == null)
                _planeRenderer = this.m_showPlane.renderer;
            return _planeRenderer;
        }
    }
    public bool isVisibled
    {
        get { return planeRenderer.isVisible; }
    }

    private Material _planeMaterial;
    public Material planeMaterial
    {
        get
        {
            // Renderer.material gives this renderer its own material copy, which is then cached.
            if (_planeMaterial == null)
                _planeMaterial = planeRenderer.material;
            return _planeMaterial;
        }
    }

    private Mesh _planeMesh;
    public Mesh planeMesh
    {
        get
        {
            if (_planeMesh == null)
            {
                // MeshFilter.mesh gives a per-object mesh copy; MarkDynamic suits its frequent
                // color and UV rewrites.
                _planeMesh = planeRenderer.GetComponent<MeshFilter>().mesh;
                if (_planeMesh != null)
                {
					_planeMesh.MarkDynamic();
                }
            }
            return _planeMesh;
        }
    }

    private Material _planeSharedMaterial;
    public Material planeSharedMaterial
    {
        get
        {
            if (_planeSharedMaterial == null)
                _planeSharedMaterial = planeRenderer.sharedMaterial;
            return _planeSharedMaterial;
        }
    }

    private int m_troopType = -1;
    private float m_width = 1;

    public void SetAndShowTroopLine(Vector3 fromPos, Vector3 targetPos, float maxHeight, int troopType)
    {
        if (maxHeight > 0)
        {
            offPos.y = maxHeight;
        }

        float distance = (targetPos - fromPos).sqrMagnitude;
        float minDis = 0.2f;
        // Segments shorter than 0.2 (squared length under 0.04) are deactivated and zero-scaled
        // instead of drawn.
        if (distance < minDis * minDis)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                this.transform.localScale = Vector3.zero;
            }
            return;
        }
        else
        {
            if (gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
            }
            this.transform.localScale = Vector3.one;
        }
        planeRenderer.sharedMaterial = m_troopRelationMaterial;

        ShowTroopLine(fromPos, targetPos, 0.5f);
        Color col = TroopLineMgr.GetColor(troopType);
        SetColor(col);
        SetTroopType(troopType);
    }

    public void SetTroopType(int troopType)
    {
        m_troopType = troopType;
    }

    public void OnFetchFromPool()
    {
        // Clears the offset and the stored scales so SetScale's change check cannot skip the first
        // update of a reused line.
        offPos = new Vector3(0, 0.01f, 0);
        m_uvScale = 0;
        m_prevScale = 0;
        m_prevScaleY = 0;
    }

    public void ShowTroopLine(Vector3 fromPos, Vector3 targetPos, float width)
    {
        this.m_fromPos = fromPos + offPos;
        this.m_targetPos = targetPos + offPos;
        this.transform.localPosition = m_fromPos;
        // The z scale is four times the world distance; for example, 2.5 units gives z scale 10.
        this.m_scale = Vector3.Distance(m_fromPos, m_targetPos) * 4;

        this.transform.localScale = new Vector3(width, 1, m_scale);
        this.transform.localPosition = m_fromPos;
        this.transform.forward = m_targetPos - m_fromPos;
        
        this.m_width = width;

        if (WorldMapMgr.getInstance().hideObjectForBattle)
        {
            planeRenderer.enabled = false;
        }

        // Makes the next LodUpdate recompute UVs and plane scale even if the LOD level is
        // unchanged.
        isNeedUpdateOnce = true;
    }

    public void UpdateTroopType(int troopType)
    {
        Color col = TroopLineMgr.GetColor(troopType);
        SetColor(col);
        SetTroopType(troopType);
    }

    public void SetColor(Color col)
    {
        Mesh mesh = planeMesh;
        if (mesh != null)
        {
            Color[] colors = mesh.colors;
            // A mesh without at least four vertex colors gets four white ones before they are
            // overwritten. Only the first four entries are set, each with m_alpha.
            if (colors == null || colors.Length < 4)
            {
                colors = new Color[] { Color.white, Color.white, Color.white, Color.white };
            }
            for (int i = 0; i < 4; ++i)
            {
                col.a = m_alpha;
                colors[i] = col;
            }
            mesh.colors = colors;
        }
    }
    const float scaleToNormalize = 4.0f;
    public void SetScale(float scale)
    {
        // Skips the UV rewrite when the LOD scale, length and y multiplier all match the last
        // applied values.
        if (Mathf.Approximately(scale, m_uvScale) && Mathf.Approximately(m_scale, m_prevScale) && Mathf.Approximately(mScaleY, m_prevScaleY))
        {
            return;
        }

        m_uvScale = scale;
        m_prevScale = m_scale;
        m_prevScaleY = mScaleY;
        Mesh mesh = planeMesh;
        if (mesh != null)
        {
            Vector2[] uvs = mesh.uv;
            uvs[0].y = uvs[2].y = _randomUVOffset;
            // Vertices 0 and 2 start at the offset and 1 and 3 end further along. For example, LOD
            // scale 0.4, length scale 10 and y 1 gives a span of 4 texture repeats.
            uvs[1].y = uvs[3].y = _randomUVOffset + scale * this.m_scale * mScaleY;
            mesh.uv2 = uvs;
        }
    }

    public void SetUVOff(float off)
    {
        // Takes effect the next time SetScale actually rewrites the UVs.
        _randomUVOffset = off;
    }

    public void OnDisable()
    {}

    public void OnDestroy()
    {
        if (_troop != null)
        {
            // Removes this line from its troop's list before base cleanup.
            _troop.DestroyTroopLine(this);
        }

        base.OnDestroy();

        offPos = new Vector3(0, 0.01f, 0);
        _planeRenderer = null;
        _planeSharedMaterial = null;
    }

    public void UpdateAlphaOfLineInMap(float lineAlpha)
    {
        Mesh mesh = planeMesh;

        // Also stored, so later SetColor calls keep this alpha. Every vertex color is updated, not
        // only the first four.
        SetAlpha(lineAlpha);
        if (mesh != null)
        {
            Color[] colors = mesh.colors;
            for (int i = 0; i < colors.Length; i++)
            {
                Color col = colors[i];

                col.a = lineAlpha;

                colors[i] = col;
            }

            mesh.colors = colors;
        }
    }

    public void SetLineState(int state)
    {
        // State 1 dims the line to 0.3 alpha; any other state restores full opacity.
        if (1 == state)
            UpdateAlphaOfLineInMap(0.3f);
        else
            UpdateAlphaOfLineInMap(1);
    }

    public void SetAlpha(float alpha)
    {
        m_alpha = alpha;
    }

    public void SetLineType(int lineType)
    {
        SetColor(TroopLineMgr.GetColor(lineType));
    }

    const float m_update_scale_hide = 10f;
    const float m_update_scale_flod__1 = 105f;
    const float m_update_scale_flod_0 = 160f;
    const float m_update_scale_flod_1 = 180f;
    const float m_update_scale_flod_2 = 190f;
    const float m_update_scale_flod_3 = 200f;
    const float m_update_scale_flod_4 = 280f;

    private float m_curLod = m_update_scale_flod_0;

    static Dictionary<float, float> lodScale = new Dictionary<float, float>()
                                                {
		                                            {m_update_scale_flod_4, 5f},
                                                    {m_update_scale_flod_3, 2.8f},
                                                    {m_update_scale_flod_2, 1.6f},
                                                    {m_update_scale_flod_1, 0.8f},
													{m_update_scale_flod_0, 0.4f},
													{m_update_scale_flod__1, 0.15f},
                                                    {0f, 0.05f}
                                                };
    /// <summary>
    /// Walks the table in enumeration order and returns the scale of the first threshold not above
    /// newflod. With entries listed from high to low, flod 185 gives 0.8. A negative flod matches
    /// nothing and gets the 0 entry, 0.05.
    /// </summary>
    private float GetLodScale(float newflod)
    {
        var keys = lodScale.GetEnumerator();
        while (keys.MoveNext())
        {
            var scale = keys.Current.Key;
            if (newflod >= scale)
            {
                return lodScale[scale];
            }
        }
        return lodScale[0f];
    }

    public override void LodUpdate(LodInfo oldInfo, LodInfo newInfo)
    {
	    if (!base.enabled) 
	    { 
		    return; 
	    }

	    if (isNeedUpdateOnce || oldInfo.flod != newInfo.flod)
	    {
            m_curLod = newInfo.flod;
		    isNeedUpdateOnce = false;
            float scale = GetLodScale(newInfo.flod);
            SetScale(scale);
            // Type 7 counts as in view only for flod between 10 and 160; every other type counts
            // as in view from 160 upward.
            if (m_troopType == 7)
            {
                if (newInfo.flod >= m_update_scale_hide
                    && newInfo.flod <= m_update_scale_flod_0)
                {
                    if (!m_isInLodView)
                    {
                        m_isInLodView = true;
                    }
                }
                else
                {
                    m_isInLodView = false;
                }
            }
            else
            {
                if (newInfo.flod >= m_update_scale_flod_0)
                {
                    if (!m_isInLodView)
                    {
                        m_isInLodView = true;
                    }
                }
                else
                {
                    m_isInLodView = false;
                }
            }
            
		    DoUpdateScale();
	    }
    }

    private void DoUpdateScale()
    {
        if (planeSharedMaterial)
        {
            // Plane z scale is camera distance over the standard distance, capped at
            // m_showPlaneMaxScale. For example, 90/60 gives 1.5, and 200/60 is capped at 2.6.
            float newScale = MainCameraController.Instance.curCameraDis / m_standard_camera_distance;
            newScale = Mathf.Min(newScale, m_showPlaneMaxScale);

            Vector3 localScale = m_showPlane.transform.localScale;
            localScale.z = newScale;
            m_showPlane.transform.localScale = localScale;
        }
    }

    private float mScaleY = 1;
    public void SetScaleY(float scaleY)
    {
        this.mScaleY = scaleY;
        if (this.planeSharedMaterial == null)
        {
            return;
        }
        Vector3 scale = this.transform.localScale;
        // Stretches the plane's z to length × scaleY, then reapplies the UVs for the current LOD
        // so they match the new length.
        scale.z = m_scale * mScaleY;
        this.transform.localScale = scale;

		var lodScale = GetLodScale(m_curLod);
		this.SetScale(lodScale);
    }

    private TroopBase _troop;
    /// <summary>
    /// Owning troop, set when the troop creates the line; used by OnDestroy to unregister.
    /// </summary>
    public TroopBase troop
    {
        set { _troop = value; }
        get { return _troop; }
    }
}
