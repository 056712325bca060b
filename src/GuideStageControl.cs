/*
 * Slides a guide character on or off screen while fading a black backdrop, with positions and
 * scale chosen for the current camera aspect. A caller sets a GuideStageState through SetState,
 * which resets the timer, sets the rotation for the left or right side and applies the first
 * frame. Update then advances UpdateStageDisplay until the show or hide time runs out and the
 * state returns to k_Stop. Stay states snap to the end pose at once, and a finished hide
 * deactivates this object.
 */
using UnityEngine;

public class GuideStageControl : MonoBehaviour {
    public GameObject guideGirl;

    public Vector3 m_leftStartPos16X9;
	public Vector3 m_leftStartPos2X1;
	public Vector3 m_leftStartPos4X3;
	public Vector3 m_leftEndPos16X9;
	public Vector3 m_leftEndPos2X1;
	public Vector3 m_leftEndPos4X3;

    public Vector3 m_rightStartPos16X9;
	public Vector3 m_rightStartPos2X1;
	public Vector3 m_rightStartPos4X3;
	public Vector3 m_rightEndPos16X9;
	public Vector3 m_rightEndPos2X1;
	public Vector3 m_rightEndPos4X3;

	public Vector3 m_scale16X9;
	public Vector3 m_scale2X1;
	public Vector3 m_scale4X3;


    public float m_blackAlpha;
    public float m_showTime;
    public float m_hideTime;
    public AnimationCurve showCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public AnimationCurve hideCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    public Material m_blackMaterial;

    /// <summary>
    /// Copy of the material colour taken in Awake; SetBGAlpha changes only its alpha, so the RGB
    /// the material had at Awake is kept.
    /// </summary>
    Color c;
    #region 时间系统
    public float m_t = 0.0f;
    #endregion

    #region 转换方法
    //转换显隐状态
    public int m_state = GuideStageState.k_Stop;


    /// <summary>
    /// Aspects other than 16:9, 4:3 and 2:1 fall back to the 16:9 value, and the four position
    /// properties below follow the same rule.
    /// </summary>
    public Vector3 m_scale {

		get { 
			EScreenAspect curAspect = GameUtils.GetCurCamAspect ();

			if (curAspect == EScreenAspect.is16X9) {
				return m_scale16X9;
			} else if (curAspect == EScreenAspect.is4X3) {
				return m_scale4X3;
			} else if (curAspect == EScreenAspect.is2X1) {
				return m_scale2X1;
			} else {
				return m_scale16X9;
			}
		}
	}

    public Vector3 m_leftStartPos {

        get { 
			EScreenAspect curAspect = GameUtils.GetCurCamAspect ();

			if (curAspect == EScreenAspect.is16X9) {
				return m_leftStartPos16X9;
			} else if (curAspect == EScreenAspect.is4X3) {
				return m_leftStartPos4X3;
			} else if (curAspect == EScreenAspect.is2X1) {
				return m_leftStartPos2X1;
			} else {
				return m_leftStartPos16X9;
			}
		}
	}

	public Vector3 m_leftEndPos {

        get { 
			EScreenAspect curAspect = GameUtils.GetCurCamAspect ();

			if (curAspect == EScreenAspect.is16X9) {
				return m_leftEndPos16X9;
			} else if (curAspect == EScreenAspect.is4X3) {
				return m_leftEndPos4X3;
			} else if (curAspect == EScreenAspect.is2X1) {
				return m_leftEndPos2X1;
			} else {
				return m_leftEndPos16X9;
			}
		}
	}

	public Vector3 m_rightStartPos {

		get { 
			EScreenAspect curAspect = GameUtils.GetCurCamAspect ();

			if (curAspect == EScreenAspect.is16X9) {
				return m_rightStartPos16X9;
			} else if (curAspect == EScreenAspect.is4X3) {
				return m_rightStartPos4X3;
			} else if (curAspect == EScreenAspect.is2X1) {
				return m_rightStartPos2X1;
			} else {
				return m_rightStartPos16X9;
			}
		}
	}

	public Vector3 m_rightEndPos {

		get { 
			EScreenAspect curAspect = GameUtils.GetCurCamAspect ();

			if (curAspect == EScreenAspect.is16X9) {
				return m_rightEndPos16X9;
			} else if (curAspect == EScreenAspect.is4X3) {
				return m_rightEndPos4X3;
			} else if (curAspect == EScreenAspect.is2X1) {
				return m_rightEndPos2X1;
			} else {
				return m_rightEndPos16X9;
			}
		}
	}
    #endregion
    void Awake()
    {
		c = m_blackMaterial.color;
		// Scale is chosen once, from the aspect at Awake, while positions are read again from the
		// aspect on every frame.
		guideGirl.transform.localScale = m_scale;
    }

    void Update()
    {
        UpdateStageDisplay();
    }

    #region 对外方法
    /// <summary>
    /// Show states blend from start to end with showCurve and raise alpha toward m_blackAlpha. Hide
    /// states use 1 minus hideCurve, so the character moves from end back toward start and alpha
    /// falls toward 0. With m_showTime 0.5 and m_t 0.25, the default curve gives 0.5, so the
    /// character sits halfway and alpha is half of m_blackAlpha.
    /// </summary>
    public void UpdateStageDisplay()
    {
        if (m_state == GuideStageState.k_Stop)
        {
            return;
        }
        // Time is added before the check, so a show or hide time of 0 finishes on the first call.
        m_t += Time.deltaTime;

        float curBlackAlpha = 0.0f;
        float t = 0.0f;
        Vector3 curPos = Vector3.zero;
        switch (m_state)
        {
            case GuideStageState.k_LeftShow:
                {
                    if (m_t > m_showTime)
                    {
                        // SetState here resets m_t and sets k_Stop, but the rest of this frame
                        // still runs, so the final position and alpha below are applied.
                        SetState(GuideStageState.k_Stop);
                        curPos = m_leftEndPos;
                        curBlackAlpha = m_blackAlpha;
                    }
                    else {
                        t = showCurve.Evaluate(m_t / m_showTime);
                        curPos = m_leftStartPos + (m_leftEndPos - m_leftStartPos) * t;
                        curBlackAlpha = m_blackAlpha * t;
                    }
                    break;
                }
            case GuideStageState.k_LeftHide:
                {
                    if (m_t > m_hideTime)
                    {
                        SetState(GuideStageState.k_Stop, true);
                        curPos = m_leftEndPos;
                        curBlackAlpha = m_blackAlpha;
                    }
                    else {
                        t = 1 - hideCurve.Evaluate(m_t / m_hideTime);
                        curPos = m_leftStartPos + (m_leftEndPos - m_leftStartPos) * t;
                        curBlackAlpha = m_blackAlpha * t;
                    }
                    break;
                }
            case GuideStageState.k_RightShow:
                {
                    if (m_t > m_showTime)
                    {
                        SetState(GuideStageState.k_Stop);
                        curPos = m_rightEndPos;
                        curBlackAlpha = m_blackAlpha;
                    }
                    else {
                        t = showCurve.Evaluate(m_t / m_showTime);
                        curPos = m_rightStartPos + (m_rightEndPos - m_rightStartPos) * t;
                        curBlackAlpha = m_blackAlpha * t;
                    }
                    break;
                }
            case GuideStageState.k_RightHide:
                {
                    if (m_t > m_hideTime)
                    {
                        SetState(GuideStageState.k_Stop, true);
                        curPos = m_rightEndPos;
                        curBlackAlpha = m_blackAlpha;
                    }
                    else {
                        t = 1 - hideCurve.Evaluate(m_t / m_hideTime);
                        curPos = m_rightStartPos + (m_rightEndPos - m_rightStartPos) * t;
                        curBlackAlpha = m_blackAlpha * t;
                    }
                    break;
                }
        }
        // A state outside the four cases leaves curPos at zero and alpha at 0; SetState itself
        // never leaves a Stay state stored in m_state.
        SetBGAlpha(curBlackAlpha);
        guideGirl.transform.position = curPos;
    }

    //动作状态控制器,isHide参数用来控制消失后是否隐藏
    public void SetState(int state, bool ishide = false)
    {
        //比较状态是否变化
        if (state == m_state)
        {
            // Asking for the current state again does nothing, so a running show or hide is not
            // restarted.
            return;
        }

        //状态变化则重置时间变量
        m_t = 0;

        m_state = state;

        if (state == GuideStageState.k_Stop)
        {
            
        }
        //显示启动函数
        else if (state < GuideStageState.k_RightShow)
        {
            // Left states (1 to 3) sort below k_RightShow and get one rotation, while right states
            // (4 to 6) get the other.
            guideGirl.transform.eulerAngles = new Vector3(-90,0,0);
        }
        else {
            guideGirl.transform.eulerAngles = new Vector3(90,180,0);
        }

        switch (state)
        {
            // Stay states apply the final pose at once and store k_Stop directly, skipping the
            // Stop case. The object therefore stays active, and a later Stay request is not
            // ignored as a repeat.
            case GuideStageState.k_LeftStay:
                {
                    //背景变化
                    SetBGAlpha(m_blackAlpha);
                    //位置变化
                    guideGirl.transform.position = m_leftEndPos;
                    //改变状态到空
                    m_state = GuideStageState.k_Stop;
                    break;
                }
            case GuideStageState.k_RightStay:
                {
                    //背景变化
                    SetBGAlpha(m_blackAlpha);
                    //位置变化
                    guideGirl.transform.position = m_rightEndPos;
                    //改变状态到空
                    m_state = GuideStageState.k_Stop;
                    break;
                }
            case GuideStageState.k_Stop:
                {
                    if (ishide)
                    {
                        GameUtils.TrySetAcitve(gameObject, false);
                    }
                    break;
                }
            default:
                {
                    // Show and hide states apply their first frame now instead of waiting for the
                    // next Update. That call adds one Time.deltaTime to m_t, and the following
                    // Update adds another.
                    UpdateStageDisplay();
                    break;
				}
        }
    }

	public void SetBGAlpha(float blackAlpha)
	{
        c.a = blackAlpha;
        // Writes to the Material object itself, so every renderer using that same material sees
        // the new alpha.
        m_blackMaterial.color = c;

    }
    #endregion
}

/// <summary>
/// The values are ordered so that every left state sorts below k_RightShow, which SetState relies
/// on to pick the rotation.
/// </summary>
public class GuideStageState
{
    public const int k_Stop = 0;
    public const int k_LeftShow = 1;
    public const int k_LeftHide = 2;
    public const int k_LeftStay = 3;
    public const int k_RightShow = 4;
    public const int k_RightHide = 5;
    public const int k_RightStay = 6;
}
