/*
 * Plays a boat's frame animation by one of three routes: shifting a material's texture offset
 * across a grid of frames, rewriting the four UVs of a quad mesh, or seeking a Spine skeleton to
 * the time of the frame. The Play* methods pick a frame range from UVAnimConfig for the boat type
 * and pass it to SetPlayUVAnim or SetPlayUVAnimOnce, which reset the playhead and call
 * UpdateUVAnim. UpdateUVAnim is driven by Update or by an owner through SelfUpdate. It moves a
 * float playhead by m_playSpeed per call, handles wraps, reverse bounces, idle waits and once-end
 * callbacks, and draws through SetAnimByIndex, which also fires the shot when an attack animation
 * reaches its configured frame.
 */
using UnityEngine;

//16*16 uv动图控制 最大256帧
public class MapBattleBoatUVAnim : MonoBehaviour
{
	public FVNormalShipHandle m_handle;
	public float uv_width;
	public float uv_height;
	public int m_uvAnim;					//当前UV的帧
	/// <summary>
	/// Init sets this to -1 so the first SetAnimByIndex call is never skipped as a repeat of the
	/// frame already shown.
	/// </summary>
	public int m_uvDisplayAnim;				//显示用
	/// <summary>
	/// With m_playSpeed 0.5 the playhead needs two updates to move one frame.
	/// </summary>
	public float m_uvAnimPlay;				//当前UV的帧，float
	public int m_uvAnimCount;				//总帧数
	/// <summary>
	/// Counts down in seconds; a value of zero or below means no wait, and UpdateUVAnim sets it to
	/// -1 once a wait has run out.
	/// </summary>
	public float m_waitTime;				//idle时的等待
	public int m_uvAnimStart;				//当前动画播放的开始与结束，第一帧是0帧
	public int m_uvAnimEnd;
	public float m_playSpeed;				//每一帧播放的速度，1则每一帧都播放，默认1，可以出现小数让动作更流畅
	public float m_intervalTimeMin;			//idle动作之间的间隔
	public float m_intervalTimeMax;
	public bool m_isPlayOnce;				//是否只执行操作一次
	public bool m_needBackToStart;			//到达动作最大后是否返回起始位置
	public bool m_isPlayEnd;				//是否播放结束，只限动作没设置回起始且循环
	public delegate void AnimEndCallback(); //播放动画结束回调
	/// <summary>
	/// In mesh-UV mode this is the renderer's shared material; otherwise it is the renderer's own
	/// instance from Renderer.material, which RefreshMaterial and OnDestroy destroy.
	/// </summary>
	private Material m_myMaterial;
	private AnimEndCallback animEndCallback;

	/// <summary>
	/// Size of the frame grid. Frames are numbered row by row from the top-left cell, and Init
	/// derives the frame count and the UV size of one cell from these values.
	/// </summary>
	public int texture_width = 5;
	public int texture_height = 5;

	public UVAnimBoatType m_boatType;

	public bool m_isStop;

	public GameObject m_target;

	private bool m_isInit;

	public bool isPlayAttack;

	public bool isNeedReverseCycle;

	/// <summary>
	/// Set while the playhead runs backwards, either for a reversed once-play or on the return leg
	/// of a reverse cycle.
	/// </summary>
	private bool isPlayReverse;

	public bool m_useSpineAnim;

	public SkeletonAnimation m_skeletonAnimation;

	public SkeletonDataControl m_spineAnimControl;

	public SkeletonAnimation m_spineEffect;

	/// <summary>
	/// Seconds added up by Update or SelfUpdate; in the boatFight debug mode it times when
	/// SetAnimByIndex restarts the attack Spine animation.
	/// </summary>
	private float m_spineAnimPastTime;

	private Mesh m_mesh;

	/// <summary>
	/// Mirrors the frame horizontally in mesh-UV mode; only SetAnimByIndex with isforce changes it.
	/// </summary>
	public bool m_needFlip;

	/// <summary>
	/// Only SetPlayUVAnim's isAtkAnim argument sets this, so any later play call without that
	/// argument turns attack-frame detection off.
	/// </summary>
	public bool m_isAtkAnim;

	/// <summary>
	/// Cached vertex indices of the quad corners, in the order top-left, top-right, bottom-left,
	/// bottom-right in UV space; CheckQuadUVMap builds it once.
	/// </summary>
	int[] uvMap;

	/// <summary>
	/// False when there is no handle, so the component then drives itself from Update.
	/// </summary>
	public bool isPassiveUpdate
	{
		get
		{
			if (m_handle == null)
			{
				return false;
			}
			return m_handle.isPassiveUpdate;
		}
	}

	void Awake()
	{
		Init();
	}

	/// <summary>
	/// Disabling the component while it is off-screen stops Update, but an owner calling SelfUpdate
	/// still advances the animation.
	/// </summary>
	void OnBecameVisible()
	{
		enabled = true;
	}

	void OnBecameInvisible()
	{
		enabled = false;
	}

	/// <summary>
	/// Returns the component-wise minimum of all UVs, or zero for a null or empty array.
	/// </summary>
	Vector2 CalculateMinUV(Vector2[] uvs)
	{
		if (uvs == null || uvs.Length == 0)
		{
			return Vector2.zero;
		}
		Vector2 min = uvs[0];
		for (int i = 1, imax = uvs.Length; i < imax; ++i)
		{
			min = Vector2.Min(min, uvs[i]);
		}
		return min;
	}

	/// <summary>
	/// Returns false when there are fewer than four UVs, and SetAnimByIndex then leaves the mesh
	/// alone. On the first call it sorts the first four UVs against their bounding box: a vertex
	/// whose x is within 0.00001 of the minimum is a left corner, otherwise a right one, and the
	/// same test on y picks bottom or top. Later calls reuse that mapping without reading the UVs
	/// again.
	/// </summary>
	bool CheckQuadUVMap(Vector2[] uvs)
	{
		if (uvs == null || uvs.Length < 4)
		{
			return false;
		}
		if (uvMap == null)
		{
			uvMap = new int[4];
			Vector2 min = uvs[0];
			Vector2 max = uvs[0];
			for (int i = 1; i < 4; ++i)
			{
				min = Vector2.Min(min, uvs[i]);
				max = Vector2.Max(max, uvs[i]);
			}
			for (int i = 0; i < 4; ++i)
			{
				Vector2 db = uvs[i];
				if (Mathf.Abs(db.x - min.x) < 0.00001f)
				{
					if (Mathf.Abs(db.y - min.y) < 0.00001f) //min
					{
						uvMap[2] = i;
					}
					else // max
					{
						uvMap[0] = i;
					}
				}
				else
				{
					if (Mathf.Abs(db.y - min.y) < 0.00001f) //min
					{
						uvMap[3] = i;
					}
					else // max
					{
						uvMap[1] = i;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Resets playback to frame 0 with speed 1 and an empty range, and sets the cell size (0.2 for
	/// the default 5x5 grid). It then picks the material and mesh for the active render mode, draws
	/// frame 0 and leaves the animation stopped until a play call.
	/// </summary>
	void Init()
	{
		m_uvAnimPlay = 0;
		m_uvAnim = 0;
		m_uvDisplayAnim = -1;
		m_uvAnimStart = 0;
		m_uvAnimEnd = 0;
		m_playSpeed = 1.0f;
		m_intervalTimeMin = 0;
		m_intervalTimeMax = 0;
		m_waitTime = -1;
		m_needBackToStart = false;
		m_isPlayEnd = false;

		m_uvAnimCount = texture_width * texture_height;
		uv_width = 1.0f / texture_width;
		uv_height = 1.0f / texture_height;

		if (!m_useSpineAnim)
		{
            if (DebugUI.IsMeshUVAnim())
            {
                // Mesh-UV mode keeps the shared material and takes the MeshFilter's own mesh,
                // which is marked dynamic because its UVs are rewritten on each frame change.
                m_myMaterial = GetComponent<Renderer>().sharedMaterial;
				MeshFilter meshFilter = GetComponent<MeshFilter>();
				if (meshFilter)
				{
					m_mesh = meshFilter.mesh;
					if (m_mesh)
					{
						m_mesh.MarkDynamic();
					}
				}
            }
            else
            {
                m_myMaterial = GetComponent<MeshRenderer>().material;
            }
		}

		SetAnimByIndex(m_uvAnim);
        // When both interval bounds are zero this gives a wait of 0, so the first update after a
        // play call does not pause.
        GenerateWaitTime();

        m_isStop = true;
		isPlayAttack = false;
		isPlayReverse = false;
		isNeedReverseCycle = false;
		m_isInit = true;

		if (m_spineEffect)
		{
			GameUtils.TrySetAcitve(m_spineEffect.gameObject, false);
		}
	}
		
	/// <summary>
	/// Skipped when the owner reports passive update; that owner must then call SelfUpdate every
	/// frame.
	/// </summary>
	void Update()
	{
		if (!isPassiveUpdate)
		{
			UpdateUVAnim();
			m_spineAnimPastTime += Time.deltaTime;
		}
	}

	//在外部手动驱动动画，不然就要创建多个Array对象，太耗内存
	public void SelfUpdate()
	{
		UpdateUVAnim();
		m_spineAnimPastTime += Time.deltaTime;
	}

	//执行一次动作，执行完停止并删除该动作
	public void SetPlayUVAnimOnce(UVAnimStruct anim, AnimEndCallback animEndCallback = null, bool isPlayReverse = false)
	{ 
		// Building_Default works as a marker value: passing it keeps the range, speed and
		// intervals already set.
		if (!anim.Equals(UVAnimConfig.Building_Default))
		{
			initUVAnimConfig(anim);
		}
		m_isPlayOnce = true;
		if (!m_isInit)
		{
			Init();
		}
		m_isStop = false;
		m_isPlayEnd = false;
		this.isPlayReverse = isPlayReverse;
		this.animEndCallback = animEndCallback;

		// A reversed once-play starts at the end frame and finishes when the playhead drops below
		// the start frame.
		if (isPlayReverse)
		{
			m_uvAnim = m_uvAnimEnd;
			m_uvAnimPlay = m_uvAnimEnd;
		}
		else
		{
			m_uvAnim = m_uvAnimStart;
			m_uvAnimPlay = m_uvAnimStart;
		}
		// Draws the first frame at once instead of on the next Update.
		UpdateUVAnim();
	}

	/// <summary>
	/// The callback is cleared after it runs, so it fires at most once per SetPlayUVAnimOnce call.
	/// </summary>
	void OnUVAnimOnceEnd()
	{
		m_isStop = true;
		m_isPlayOnce = false;
		m_isPlayEnd = true;

		if (animEndCallback != null)
		{
			animEndCallback();
			animEndCallback = null;
		}
	}

	/// <summary>
	/// Starts a looping play of the range. needReverseCycle makes the loop bounce back and forth
	/// instead of restarting, needRandomStart places the playhead at a random point of the range,
	/// and isAtkAnim turns on the attack-frame check.
	/// </summary>
	public void SetPlayUVAnim(UVAnimStruct anim, bool needReverseCycle = false, bool needRandomStart = false, bool isAtkAnim = false)
	{
		if (!anim.Equals(UVAnimConfig.Building_Default))
		{
			initUVAnimConfig(anim);
		}
		m_isPlayOnce = false;
		isNeedReverseCycle = needReverseCycle;
		m_isAtkAnim = isAtkAnim;

		if (!m_isInit)
		{
			Init();
		}

		m_isStop = false;

		if (needRandomStart)
		{
			// For a range of 2 to 6 this can give 4.7, so drawing starts at frame 4 and the
			// fraction is kept for the next step.
			m_uvAnimPlay = Random.Range((float)m_uvAnimStart, m_uvAnimEnd);
			m_uvAnim = Mathf.FloorToInt(m_uvAnimPlay);
		}
		else
		{
			m_uvAnim = m_uvAnimStart;
			m_uvAnimPlay = m_uvAnimStart;
		}
		m_isPlayEnd = false;
		UpdateUVAnim();
	}

	//在动画不播放的情况下切换账号时出现材质为null的情况，这里重新初始化材质
	public void RefreshMaterial(Material mat = null)
	{
		if (m_useSpineAnim)
		{
			return;
		}

		if (!DebugUI.IsMeshUVAnim())
		{
            // The old per-renderer instance is destroyed before a new one is fetched.
            DestroyImmediate(m_myMaterial);
		}
        if ( mat == null )
        {
            Renderer rend = GetComponent<Renderer>();
            if (rend)
            {
                m_myMaterial = DebugUI.IsMeshUVAnim() ? rend.sharedMaterial : rend.material;
            }
            else
            {
                Debug.LogError("Renderer component not found on gameObject: " + gameObject.name);
            }
        }
        else
        {
            m_myMaterial = mat;
        }

		// The shader receives the width of one cell, which is 0.2 for the default grid of 5
		// columns.
		if( m_myMaterial )
        	m_myMaterial.SetFloat(PropertyToId.Property_ID_WIDTH, 1.0f / texture_width);
	}

	public void SetPlayUVAnimSingleFrame(int frame)
	{
		// Clears any pending idle wait so that the UpdateUVAnim call inside SetPlayUVAnim draws
		// the frame at once.
		m_waitTime = -1;
		SetPlayUVAnim(anim: new UVAnimStruct(frame, frame, 0, 0, 0, false));
	}

	void initUVAnimConfig(UVAnimStruct anim)
	{
		m_uvAnimStart = anim.UVstart;
		m_uvAnimEnd = anim.UVend;
		m_playSpeed = anim.UVspeed;
		m_intervalTimeMin = anim.UVintervalMin;
		m_intervalTimeMax = anim.UVintervalMax;
		m_needBackToStart = anim.UVneedReturn;
	}

	/// <summary>
	/// Each call first draws the current integer frame and then moves the playhead for the next
	/// call. With range 0 to 3 and speed 0.5, frames 0,0,1,1,2,2,3,3 are drawn; the playhead then
	/// reaches 4, past the end, and the loop wraps or the once-play ends.
	/// </summary>
	public void UpdateUVAnim()
	{
		// While the animation is stopped or paused, its idle wait does not count down either.
		if (m_isStop)
		{
			return;
		}

		if (m_waitTime > 0.0f)
		{
			m_waitTime -= Time.deltaTime;
			return;
		}

		m_waitTime = -1;

		SetAnimByIndex(m_uvAnim);

		//只有一帧的话整个位移偏移不需要执行动作切换
		//把这个放到这里避免只有一帧的时候无法初始化位置
		if (m_uvAnimStart == m_uvAnimEnd)
		{
			return;
		}

		if (!isPlayReverse)
		{
			m_uvAnimPlay += m_playSpeed;
			m_uvAnim = Mathf.FloorToInt(m_uvAnimPlay);
			// m_isPlayEnd is set on every forward wrap, not only for once-plays.
			if (m_uvAnim > m_uvAnimEnd)
			{
				m_isPlayEnd = true;
				if (m_isPlayOnce)
				{
					OnUVAnimOnceEnd();
					return;
				}
				else
				{
					// Looping forward play restarts from the start frame; unless needBackToStart
					// or a reverse cycle applies, that frame is drawn only after the idle wait.
					m_uvAnim = m_uvAnimStart;
					m_uvAnimPlay = m_uvAnimStart;
					if (m_needBackToStart)
					{
						SetAnimByIndex(m_uvAnimStart);
					}
					else
					{
						if (isNeedReverseCycle)
						{
							isPlayReverse = true;
							// The end frame was already drawn in this call, so the reverse leg
							// starts one frame earlier.
							m_uvAnim = m_uvAnimEnd - 1;
							m_uvAnimPlay = m_uvAnimEnd;
							SetAnimByIndex(m_uvAnim);
						}
					}
				}
				// Each forward loop pauses for a random time between m_intervalTimeMin and
				// m_intervalTimeMax seconds.
				GenerateWaitTime();
			}
		}
		else
		{
			m_uvAnimPlay -= m_playSpeed;
			m_uvAnim = Mathf.FloorToInt(m_uvAnimPlay);

			// The reverse leg has no idle wait; a looping bounce turns forward again at start + 1
			// because the start frame has already been shown.
			if (m_uvAnim < m_uvAnimStart)
			{
				if (m_isPlayOnce)
				{
					OnUVAnimOnceEnd();
					return;
				}
				else
				{
					isPlayReverse = false;
					m_uvAnim = m_uvAnimStart + 1;
					m_uvAnimPlay = m_uvAnimStart + 1;
					SetAnimByIndex(m_uvAnim);
				}

			}
			else
			 	SetAnimByIndex(m_uvAnim);
		}
	}

	/// <summary>
	/// Redraws only when index differs from the frame last drawn; isforce redraws anyway.
	/// Attack-frame detection runs only when the index actually changes, so a shot fires once each
	/// time the playhead arrives at that frame.
	/// </summary>
	public void SetAnimByIndex(int index, bool isforce = false, bool need_flip = false)
	{
		if (!isforce)
		{
			if (index == m_uvDisplayAnim)
			{
				return;
			}
		}
		if (isforce)
		{
			m_needFlip = need_flip;
		}

		if (index != m_uvDisplayAnim)
		{
			JudageAttckFrame(index);

		}
		m_uvDisplayAnim = index;


		// Frame 0 is the top-left cell because UV y grows upwards. With the default 5x5 grid,
		// frame 7 gives row 3 and column 2, which is an offset of (0.4, 0.6).
		int row = texture_height - 1 - m_uvDisplayAnim / texture_width;
		int column = m_uvDisplayAnim % texture_width;

		if (m_useSpineAnim)
		{
			if (m_skeletonAnimation != null)
			{
				//马上要播的动画有特殊情况
				if (DebugUI.boatFight)
				{
					// In the boatFight debug mode the Spine animation restarts each time the
					// attack duration has passed, switching between the attack animation and
					// shoot_idle.
					string anim_name = DebugUI.useSkeletonAnimFixedFrame ? UVAnimConfig.SKAtkAnimName2 : UVAnimConfig.SKAtkAnimName;
					float anim_duration = DebugUI.useSkeletonAnimFixedFrame ? UVAnimConfig.SKAtkAnimDuraion2 : UVAnimConfig.SKAtkAnimDuraion1;
					if (m_spineAnimPastTime >= anim_duration)
					{
						m_spineAnimPastTime = 0;
						if (m_spineAnimControl.m_animName != "shoot_idle")
						{
							anim_name = "shoot_idle";
						}
						m_skeletonAnimation.addTime = 0;
						m_spineAnimControl.SetPlayAnim(anim_name, true, true);
					}
				}

				// The skeleton does not advance on its own; its time is set from the frame index
				// plus 0.01.
				m_skeletonAnimation.SetTimeNow(m_uvDisplayAnim * UVAnimConfig.TimePerFrame + 0.01f);
				m_skeletonAnimation.ToUpdate();
			}
		}
		else
		{
			if (DebugUI.IsMeshUVAnim())
			{
                if( ! m_myMaterial )
                    return;
				// In this mode the frame is chosen by rewriting the mesh UVs, so the material's
				// scale and offset are reset to identity.
				m_myMaterial.SetTextureScale("_MainTex", Vector2.one);
				m_myMaterial.SetTextureOffset("_MainTex", Vector2.zero);

				if (m_mesh)
				{
					Vector2[] uvs = m_mesh.uv;
					bool mapped = CheckQuadUVMap(uvs);

					if (!mapped)
					{
						return;
					}

					// Flipping swaps the left and right x values of the cell, which mirrors the
					// frame horizontally.
					if (m_needFlip)
					{
						uvs[uvMap[0]].x = (column + 1) * uv_width;
						uvs[uvMap[0]].y = (row + 1) * uv_height;
						uvs[uvMap[1]].x = (column + 0) * uv_width;
						uvs[uvMap[1]].y = (row + 1) * uv_height;
						uvs[uvMap[2]].x = (column + 1) * uv_width;
						uvs[uvMap[2]].y = (row + 0) * uv_height;
						uvs[uvMap[3]].x = (column + 0) * uv_width;
						uvs[uvMap[3]].y = (row + 0) * uv_height;
					}
					else
					{
						uvs[uvMap[0]].x = (column + 0) * uv_width;
						uvs[uvMap[0]].y = (row + 1) * uv_height;
						uvs[uvMap[1]].x = (column + 1) * uv_width;
						uvs[uvMap[1]].y = (row + 1) * uv_height;
						uvs[uvMap[2]].x = (column + 0) * uv_width;
						uvs[uvMap[2]].y = (row + 0) * uv_height;
						uvs[uvMap[3]].x = (column + 1) * uv_width;
						uvs[uvMap[3]].y = (row + 0) * uv_height;
					}
					m_mesh.uv = uvs;
				}
			}
            else
            {
                // This mode selects the cell by texture offset alone; the flip property is written
                // only when need_flip is true.
                m_myMaterial.SetTextureOffset("_MainTex", new Vector2(column * uv_width, row * uv_height));
				if (need_flip)
				{
					m_myMaterial.SetFloat(PropertyToId.Property_ID_FLIP, -1);

				}
            }
		}
    }

    /// <summary>
    /// Re-applies the material through RefreshMaterial, then forces a redraw of the current frame
    /// with need_flip even though its index has not changed.
    /// </summary>
    public void RefreshAnimNow(bool need_flip)
    {
        RefreshMaterial(m_myMaterial);
        SetAnimByIndex(m_uvAnim, true, need_flip);
    }

	// 生成idle时等待时间
	void GenerateWaitTime()
	{
		// The float overload of Random.Range can return either bound, and equal bounds give
		// exactly that value.
		m_waitTime = Random.Range(m_intervalTimeMin, m_intervalTimeMax);
	}

	/// <summary>
	/// Destroys the material and mesh instances this component owns; the shared material used in
	/// mesh-UV mode is left alone.
	/// </summary>
	void OnDestroy()
	{
		if (m_useSpineAnim)
		{
			return;
		}

		if (!DebugUI.IsMeshUVAnim())
		{
			DestroyImmediate(m_myMaterial);
            if (GetComponent<Renderer>())
            {
                DestroyImmediate(GetComponent<Renderer>().material);
            }
        }
		if (m_mesh)
		{
			DestroyImmediate(m_mesh);
		}
	}

	public void PlayTestAnim(string animName)
	{
		 SetPlayUVAnim(UVAnimConfig.motherShip, false, true);
		if (m_spineAnimControl != null)
		{
			m_spineAnimControl.SetPlayAnim(animName, true);
		}
	}

	/// <summary>
	/// Each move range starts at a random frame; octopus boats and unlisted types keep their
	/// current animation.
	/// </summary>
	public void PlayMove()
	{
		switch (m_boatType)
		{
			case UVAnimBoatType.gunboat:
				SetPlayUVAnim(UVAnimConfig.gunboat_move, false, true);
				if (m_spineAnimControl != null)
				{
					m_spineAnimControl.SetPlayAnim("Move", true);
				}
				break;
			case UVAnimBoatType.submarine:
				SetPlayUVAnim(UVAnimConfig.submarine_move, false, true);
				if (m_spineAnimControl != null)
				{
					m_spineAnimControl.SetPlayAnim("Move", true);
				}
				break;
			case UVAnimBoatType.destroyer:
				SetPlayUVAnim(UVAnimConfig.destroyer_move, false, true);
				if (m_spineAnimControl != null)
				{
					m_spineAnimControl.SetPlayAnim("Move", true);
				}
				break;
			case UVAnimBoatType.aircraft:
				SetPlayUVAnim(UVAnimConfig.aircraft_move, false, true);
				if (m_spineAnimControl != null)
				{
					m_spineAnimControl.SetPlayAnim("Move", true);
				}
				break;
			case UVAnimBoatType.octopus:
				break;
		}
	}
	/// <summary>
	/// Only gunboats and destroyers have this idle; other types keep their current animation, but
	/// isPlayAttack is still cleared.
	/// </summary>
	public void PlaySpecialIdle()//特殊编队去吃的待机动画
	{
		isPlayAttack = false;
		switch (m_boatType)
		{
			case UVAnimBoatType.gunboat:
				SetPlayUVAnim(UVAnimConfig.gunboat_special_stop, false, true);
				if (m_spineAnimControl != null) m_spineAnimControl.SetPlayAnim("alertness", true, true);
				break;
			case UVAnimBoatType.destroyer:
				SetPlayUVAnim(UVAnimConfig.destroye_special_stop, false, true);
				if (m_spineAnimControl != null) m_spineAnimControl.SetPlayAnim("alertness", true, true);
				break;
		}
	}


	/// <summary>
	/// isInBattle only matters for gunboats, which then play the battle stop range from its start
	/// frame with no random offset.
	/// </summary>
	public void PlayStop(bool isInBattle = false)
	{
		isPlayAttack = false;
		switch (m_boatType)
		{
			case UVAnimBoatType.gunboat:
				if (m_spineAnimControl != null)
				{
					if (isInBattle)
					{
						m_spineAnimControl.SetPlayAnim("Attack_Idle", true, true);
					}
					else
					{
						if (DebugUI.boatFight)
						{
							string anim_name = DebugUI.useSkeletonAnimFixedFrame ? UVAnimConfig.SKAtkAnimName2 : UVAnimConfig.SKAtkAnimName;
							m_spineAnimControl.SetPlayAnim(anim_name, true, true);
							m_spineAnimPastTime = 0;
						}
						else
						{
							m_spineAnimControl.SetPlayAnim("Idle", true, true);
						}
					}
				}
				if (isInBattle)
				{
					SetPlayUVAnim(UVAnimConfig.gunboat_stop_battle);
				}
				else
				{
					SetPlayUVAnim(UVAnimConfig.gunboat_stop, false, true);
				}
				break;
			case UVAnimBoatType.submarine:
				SetPlayUVAnim(UVAnimConfig.submarine_stop, false, true);
				if (m_spineAnimControl != null) m_spineAnimControl.SetPlayAnim("Idle", true, true);
				break;
			case UVAnimBoatType.destroyer:
				SetPlayUVAnim(UVAnimConfig.destroyer_stop, false, true);
				if (m_spineAnimControl != null) m_spineAnimControl.SetPlayAnim("Idle", true, true);
				break;
			case UVAnimBoatType.aircraft:
				SetPlayUVAnim(UVAnimConfig.aircraft_stop, false, true);
				if (m_spineAnimControl != null) m_spineAnimControl.SetPlayAnim("Idle", true, true);
				break;
			case UVAnimBoatType.octopus:
				break;
		}
	}

	/// <summary>
	/// Attack ranges play with isAtkAnim true and no random start, so the shot fires when the
	/// attack frame comes up. Gunboats also reset their effect skeleton and play atkeffect once.
	/// </summary>
	public void PlayAttack()
	{
		isPlayAttack = true;
		switch (m_boatType)
		{
			case UVAnimBoatType.gunboat:
				if (m_spineAnimControl != null)
				{
					m_spineAnimControl.SetPlayAnim("Attack", true);
					if (m_spineEffect)
					{
						GameUtils.TrySetAcitve(m_spineEffect.gameObject, true);
						m_spineEffect.Reset();
						m_spineEffect.state.TimeScale = 1;
						m_spineEffect.state.SetAnimation(0, "atkeffect", false);
					}
				}
				SetPlayUVAnim(UVAnimConfig.gunboat_fireLoop, false, false, true);
				break;
			case UVAnimBoatType.submarine:
				if (m_spineAnimControl != null)
				{
					m_spineAnimControl.SetPlayAnim("Attack", true);
				}
				SetPlayUVAnim(UVAnimConfig.submarine_fire, false, false, true);
				break;
			case UVAnimBoatType.destroyer:
				if (m_spineAnimControl != null)
				{
					m_spineAnimControl.SetPlayAnim("Attack", true);
				}
				SetPlayUVAnim(UVAnimConfig.destroyer_fire, false, false, true);
				break;
			case UVAnimBoatType.aircraft:
				if (m_spineAnimControl != null)
				{
					m_spineAnimControl.SetPlayAnim("Attack", true);
				}
				SetPlayUVAnim(UVAnimConfig.aircraft_fire, false, false, true);
				break;
			case UVAnimBoatType.octopus:
				break;
		}
	}

	/// <summary>
	/// Octopus boats reuse the destroyer's fire frame; any other type keeps -1 and never fires.
	/// </summary>
	public void JudageAttckFrame(int frame)
	{
		int attack_frame = -1;
		if (!m_isAtkAnim)
		{
			return;
		}

		switch (m_boatType)
		{
			case UVAnimBoatType.gunboat:
				attack_frame = UVAnimConfig.gunboat_atk_frame;
				break;
			case UVAnimBoatType.submarine:
				attack_frame = UVAnimConfig.submarine_atk_frame;
				break;
			case UVAnimBoatType.destroyer:
				attack_frame = UVAnimConfig.destroyer_fire_frame;
				break;
			case UVAnimBoatType.aircraft:
				attack_frame = UVAnimConfig.aircraft_fire_frame;
				break;
			case UVAnimBoatType.octopus:
				attack_frame = UVAnimConfig.destroyer_fire_frame;
				break;
		}

		if (frame == attack_frame)
		{
			SetAttack();
		}
	}

	public void SetAttack()
	{
		// transform.parent.parent is read directly, so this object must have a grandparent.
		var handle = transform.parent.parent.GetComponent<FVNormalShipShootBase>(); //因为这个被嵌套在一个预制体里面所以要这么写
		if (handle != null)
		{
			handle.ShootTargetByAnim(m_target);
		}
		else
		{
			// The older fleets' boats (ShipGroupZoom) carry a UVShootBase, which finds this sprite
			// with GetComponentInChildren.
			UVShootBase uvShoot = GetComponentInParent<UVShootBase>();
			if (uvShoot != null)
			{
				uvShoot.ShootTargetByAnim(m_target);
			}
		}
	}

	/// <summary>
	/// Out-of-range indices are ignored; an accepted frame is drawn by the next UpdateUVAnim.
	/// </summary>
	public void GotoFrame(int index)
	{
		if (index >= m_uvAnimStart && index <= m_uvAnimEnd)
		{
			m_uvAnimPlay = index;
			m_uvAnim = index;
		}
	}

	public void SetPausePlay(bool pause)
	{
		m_isStop = pause;
	}

}
