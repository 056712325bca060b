/*
 * Shows a map unit facing a given y angle by picking one of 8 or 16 direction sectors. It then
 * either tells a Spine control which direction to play, or swaps the renderer's material and
 * rotates the boat object. The sector bounds are static tables built once per direction count and
 * shared by every instance; Awake sizes the count from the material array and builds the tables.
 * SetMatAndLocalRotByAngle skips repeated angles until Reset, which the pool despawn handler
 * calls, so a reused object re-applies its first angle.
 */
using UnityEngine;

public class P_MapMonsterChangeMat : MonoBehaviour {
	
	public Material[] m_changeMaterial;//白天换材质的数组
	/// <summary>
	/// Set from m_changeMaterial.Length in Awake; 8 selects the 8-sector tables and any other value
	/// selects the 16-sector ones.
	/// </summary>
	public int m_changeMaterialLength;//白天换材质数组的长度
	public GameObject p_Obj;
	public GameObject m_Boat;
	
	public bool m_isInit=false;			//只处理第一次
	
	public float m_lastAngle=0;
	/// <summary>
	/// Static, so the first instance with a given direction count fills these tables and later
	/// instances reuse them.
	/// </summary>
	public static float[] s_8dirRotTop;//白天8方向比例计算的角度范围的最上值
	public static float[] s_8dirRotDown;//白天8方向比例计算的角度范围的最下值
	public static float[] s_8dirRotAngle;//白天8方向相较当前要显示的角度
	
	public static float[] s_16dirRotTop;//16方向比例计算的角度范围的最上值
	public static float[] s_16dirRotDown;//16方向比例计算的角度范围的最下值
	public static float[] s_16dirRotAngle;//白天16方向相较当前要显示的角度

	public MapBattleBoatUVAnim m_anim = null;

    public Material m_myMaterial;	//保存自己用的材质(需要销毁处理)

    public bool m_useSpineAnim = false;
    public SkeletonDataControl m_spineAnimControl;

    /// <summary>
    /// Last 8-direction sector used for materials; a change marks the ship animation for a refresh.
    /// </summary>
    public int m_lastMatIndex = -1;
	
	/// <summary>
    /// 第一次调用时初始化(八方向和16方向的范围都算)
    /// </summary>
    void CheckInitRotRange()
	{
		if(m_changeMaterialLength == 8)
		{
			//已算完
			if(s_8dirRotTop != null)
			{
				return;
			}
			s_8dirRotTop = new float[8];
			s_8dirRotDown = new float[8];
			s_8dirRotAngle = new float[8];
			
			float angle = 0f;
			for(int i=0; i<8; i++)
			{
				// Sector i is centred on i×45 and covers (centre-22.5, centre+22.5]. Sector 0 gets
				// a bottom of 337.5 and a top of 22.5, sector 1 covers 22.5 to 67.5, and the
				// stored angle is the negated centre, such as -45.
				angle = i *45;
				s_8dirRotTop[i] = angle + 22.5f;
				s_8dirRotDown[i] = GetAngle(angle - 22.5f);
				s_8dirRotAngle[i] = -angle;
			}
		}
		else
		{
			//已算完
			if(s_16dirRotTop != null)
			{
				return;
			}
			s_16dirRotTop = new float[16];
			s_16dirRotDown = new float[16];
			s_16dirRotAngle = new float[16];
			
			float angle = 0f;
			for(int i=0; i<16; i++)
			{
				// Same layout at 22.5° steps with an 11.25° half-width, so sector 0 spans 348.75
				// to 11.25 across zero.
				angle = i * 22.5f;
				s_16dirRotTop[i] = angle + 11.25f;
				s_16dirRotDown[i] = GetAngle(angle - 11.25f);
				s_16dirRotAngle[i] = -angle;
			}
		}
	}
	
	private float GetAngle(float angle)
	{
		//变换为正角度
		if(angle < 0f)
		{
			return 360f + angle;
		}
		return angle;
	}
	
	//弱事件：生怕别人没初始化，先初始化
	void Awake()
	{
        m_isInit = false;
        // Taken from the assigned array, so the inspector value is replaced before the tables are
        // chosen.
        m_changeMaterialLength = m_changeMaterial.Length;
		CheckInitRotRange();
        m_lastMatIndex = -1;
		if(m_anim == null)
		{
			m_anim = GetComponentInChildren<MapBattleBoatUVAnim> ();
		}
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
	}
	
	/// <summary>
    /// 出生
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnSpawn(object sender, System.EventArgs e)
    {
		if(m_anim != null)
		{
			// Resumes the UV animation when the object is reused.
			m_anim.SetPausePlay(false);
		}
    }
	
	/// <summary>
	/// 消亡
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
    public void OnDespawn(object sender, System.EventArgs e)
    {
        if(m_anim != null && m_anim.m_spineAnimControl != null)
        {
            // Returns the Spine control to Idle with its direction data index cleared to -1,
            // before Reset forces a full refresh on next use.
            m_anim.m_spineAnimControl.m_animName = "Idle";
            m_anim.m_spineAnimControl.m_animDataIndex = -1;
        }
		
		Reset();
    }
	
	/// <summary>
	/// 重置数据
	/// </summary>
	public void Reset()
	{
		m_isInit = false;
	}
	
	public void SetMatAndLocalRotByAngle(float angleY, bool needRot=false)
	{
		// An angle equal to the last one is skipped only after the first call since Reset; that
		// first call always applies.
		if(m_isInit)
		{
			//角度一样
			if(angleY == m_lastAngle)
			{
				return;
			}
		}
		else
		{
			m_isInit = true;
		}
		m_lastAngle = angleY;
		
		// The boat is rotated by this negated angle when exact rotation is used.
		float angle = -angleY;
		float newAngle = 0;
        bool needPlayShipAnim = false;
		
		// In per-renderer material mode, the previous material is destroyed before a new one is
		// assigned below, so material instances do not pile up across calls.
		if(!m_useSpineAnim && !DebugUI.IsMeshUVAnim())
		{
			GameObject.DestroyImmediate(m_myMaterial);
            if (p_Obj)
            {
                if (p_Obj.renderer)
                    GameObject.DestroyImmediate(p_Obj.renderer.material);
            }
		}
		
		bool isFlip = false;
		// 8方向
		if(m_changeMaterialLength == 8)
		{
			for(int i=0; i<8; i++)
			{
				// 特殊情况
				if(i == 0)
				{
					// Sector 0 wraps around zero, so it matches either side: above 337.5 or up to
					// 22.5, which also takes negative angles.
					if(angleY > s_8dirRotDown[i] || angleY <= s_8dirRotTop[i])
					{
                        if (m_useSpineAnim && m_spineAnimControl != null)
                        {
                            m_spineAnimControl.SetAnimDataByDir(i);
                        }
                        else
                        {
                            if (i != m_lastMatIndex)
                            {
                                m_lastMatIndex = i;
                                needPlayShipAnim = true;
                            }

                            newAngle = s_8dirRotAngle[i];
                            // Sectors 0–2 reuse the mirrored materials 6, 5 and 4 and set isFlip;
                            // angleY 30 falls in sector 1, uses material 5 flipped, and records a
                            // snapped angle of -45.
                            i = Get8FlipIndex(i, out isFlip);
                            // In the shared-material UV mode, the material changes only when the
                            // sector changes; in the other mode it is reassigned on every call
                            // because the old one was just destroyed.
                            if (needPlayShipAnim || !DebugUI.IsMeshUVAnim())
                            {
                                if (DebugUI.IsMeshUVAnim())
                                {
                                    p_Obj.renderer.sharedMaterial = m_changeMaterial[i];
                                }
                                else
                                {
                                    p_Obj.renderer.material = m_changeMaterial[i];
                                }
                            }
                        }
						break;
					}
				}
				else
				{
					// Non-wrapping sectors use a half-open test, so a boundary such as 67.5
					// belongs to the lower sector 1.
					if(angleY > s_8dirRotDown[i] && angleY <= s_8dirRotTop[i])
					{
                        if (m_useSpineAnim && m_spineAnimControl != null)
                        {
                            // Spine mode passes the unflipped sector index and leaves materials
                            // and rotation alone.
                            m_spineAnimControl.SetAnimDataByDir(i);
                        }
                        else
                        {
                            if (i != m_lastMatIndex)
                            {
                                m_lastMatIndex = i;
                                needPlayShipAnim = true;
                            }

                            newAngle = s_8dirRotAngle[i];
                            i = Get8FlipIndex(i, out isFlip);
                            if (needPlayShipAnim || !DebugUI.IsMeshUVAnim())
                            {
                                if (DebugUI.IsMeshUVAnim())
                                {
                                    p_Obj.renderer.sharedMaterial = m_changeMaterial[i];
                                }
                                else
                                {
                                    p_Obj.renderer.material = m_changeMaterial[i];
                                }
                            }
                        }

                        break;
					}
				}
			}
		}
		// 16方向
		else
		{
			for(int i=0; i<16; i++)
			{
				if(i == 0)
				{
					if(angleY > s_16dirRotDown[i] || angleY <= s_16dirRotTop[i])
					{
                        if (m_useSpineAnim && m_spineAnimControl != null)
                        {
                            m_spineAnimControl.SetAnimDataByDir16(i);
                        }
                        else
                        {
                            newAngle = s_16dirRotAngle[i];
                            // 16-direction mode does no sector tracking, so it never sets
                            // needPlayShipAnim and the UV animation is not refreshed from here.
                            i = Get16FlipIndex(i, out isFlip);
                            if (DebugUI.IsMeshUVAnim())
                            {
                                p_Obj.renderer.sharedMaterial = m_changeMaterial[i];
                            }
                            else
                            {
                                p_Obj.renderer.material = m_changeMaterial[i];
                            }
                            break;
                        }
					}
				}
				else
				{
					if(angleY > s_16dirRotDown[i] && angleY <= s_16dirRotTop[i])
					{
                        if (m_useSpineAnim && m_spineAnimControl != null)
                        {
                            m_spineAnimControl.SetAnimDataByDir16(i);
                        }
                        else
                        {
                            newAngle = s_16dirRotAngle[i];
                            i = Get16FlipIndex(i, out isFlip);
                            if (DebugUI.IsMeshUVAnim())
                            {
                                p_Obj.renderer.sharedMaterial = m_changeMaterial[i];
                            }
                            else
                            {
                                p_Obj.renderer.material = m_changeMaterial[i];
                            }
                            break;
                        }
					}
				}
			}
		}

        if (!m_useSpineAnim)
        {
            if (DebugUI.IsMeshUVAnim())
            {
                // Remembers the material now on the renderer so the next call or OnDestroy can
                // release it.
                m_myMaterial = p_Obj.renderer.sharedMaterial;
            }
            else
            {
                m_myMaterial = p_Obj.renderer.material;
            }
        }
		
		if (needPlayShipAnim) 
		{
			// Reached only in 8-direction mode after a sector change; isFlip tells the animation
			// to mirror.
			m_anim.RefreshAnimNow (isFlip);
		}

        if (!m_useSpineAnim)
        {
            // needRot snaps the boat to the sector's centre, -45 for angleY 30; otherwise it turns
            // by the exact -30.
            if (needRot)
            {
                m_Boat.transform.localRotation = Quaternion.Euler(new Vector3(0, newAngle));
            }
            else
            {
                m_Boat.transform.localRotation = Quaternion.Euler(new Vector3(0, angle));
            }
        }
	}

    /// <summary>
    /// 获取16个方位动作中左右对称的动作的索引
    /// </summary>
    /// <param name="i">当前索引</param>
    /// <param name="is_fliiped">是否Flip了</param>
    /// <returns>Flip 后的索引</returns>
    int Get16FlipIndex(int i, out bool is_fliiped)
    {
        is_fliiped = true;
        // Sectors 15 and 0–5 map to their mirror images, 13 and then 12 down to 7; sectors 6–14
        // keep their own material.
        if (i == 15)
        {
            return 13;
        }
        if (i == 0)
        {
            return 12;
        }
        if (i == 1)
        {
            return 11;
        }
        if (i == 2)
        {
            return 10;
        }
        if (i == 3)
        {
            return 9;
        }
        if (i == 4)
        {
            return 8;
        }
        if (i == 5)
        {
            return 7;
        }
        is_fliiped = false;
        return i;
    }

    /// <summary>
    /// 获取8个方位动作中左右对称的动作的索引
    /// </summary>
    /// <param name="i">当前索引</param>
    /// <param name="is_fliiped">是否Flip了</param>
    /// <returns>Flip 后的索引</returns>
    int Get8FlipIndex(int i, out bool is_fliiped)
    {
        is_fliiped = true;
        // Sectors 0, 1 and 2 mirror onto 6, 5 and 4, and sectors 3–7 keep their own, so only
        // materials 3–7 are applied in 8-direction mode.
        if (i == 0)
        {
            return 6;
        }
        if (i == 1)
        {
            return 5;
        }
        if (i == 2)
        {
            return 4;
        }
        is_fliiped = false;
        return i;
    }

    void OnDestroy()
    {
        // Releases the per-renderer material copies when the object is destroyed, in the same mode
        // that created them.
        if (!m_useSpineAnim && !DebugUI.IsMeshUVAnim())
        {
            GameObject.DestroyImmediate(m_myMaterial);
			
            if (p_Obj)
            {
                if (p_Obj.renderer)
                    GameObject.DestroyImmediate(p_Obj.renderer.material);
            }
        }
    }
}
