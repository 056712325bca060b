/*
 * Animates a city sinking into or rising out of the water, using a temporary object whose Update
 * steps through a state machine. StartUp places this object below the target, hides the real base,
 * and moves the given mesh under this object. The object then runs WaitUp, Up, Jump and Fall,
 * after which EndUp shows the base again and destroys the object. Down and DownScale move and
 * shrink the object, then destroy it. StartDive only stores the mesh and plays its down clip; it
 * leaves m_State unchanged. Each state counts m_time up from zero.
 */
using UnityEngine;

public class CityDive : MonoBehaviour
{
    enum EDiveState
    {
        Normal,
        Down,		//下潜到水中
        DownScale,	//下潜过程中缩小经典
        WaitUp,		//潜在水里等待上浮
        Up,			//上浮
        Jump,		//跳出水面
        Fall,		//回归城堡
    }

    public float m_DiveTime;
    public float m_DiveDepth;
    public float m_UpTime;
    public float m_UpFromDepth;
    public float m_UpHeight;

    float m_time = 0;

    Vector3 m_startPos;
    Vector3 m_endPos;

    ForDemoFakeBase m_Base;
    GameObject m_Mesh;

    EDiveState m_State = EDiveState.Normal;

    /// <summary>
    /// Up takes this fraction of m_UpTime, and Jump and Fall split the rest 60/40. For example,
    /// m_UpTime 2 gives 0.2, 1.08 and 0.72 seconds.
    /// </summary>
    static float s_DiveUpRate = 0.10f;			//上浮前召唤整个过程的0.1
    static float s_DiveDownRate = 0.10f;		//下沉最后剂量的过程的0.1
    static float s_CityHeight = 0.8f;			//城堡在水里的深度

    void Update()
    {
        // This check comes before any state work, so it applies in every state, including Normal.
        if ((m_Base && !m_Base.IsSpawned) || !Loading.IsMap)
        {
            GameObject.Destroy(gameObject);

            return;
        }

        if (m_State == EDiveState.Down)
        {
            // Down lasts 10% of m_DiveTime. When it ends, the object snaps to m_endPos, and
            // DownScale is set up to sink a further m_DiveDepth while drifting 1.5 units.
            float t = m_DiveTime * s_DiveDownRate;
            if (m_time < t)
            {
                m_time += Time.deltaTime;
                if (m_time >= t)
                {
                    m_State = EDiveState.DownScale;
                    m_time = 0;

                    transform.position = m_endPos;
                    m_startPos = m_endPos;

                    m_endPos.y -= m_DiveDepth;

                    Vector3 forward = Camera.main.transform.forward;
                    // The negated forward, flattened to y = 0, points back toward the camera
                    // horizontally. If the camera looks straight down, the flattened vector is
                    // zero, Normalize leaves it zero, and there is no drift.
                    forward = -forward;
                    forward.y = 0;
                    forward.Normalize();

                    m_endPos = m_endPos + forward * 1.5f;
                }
                else
                {
                    float factor = m_time / t;
                    factor = Mathf.Clamp(factor, 0, 1);

                    Vector3 position = m_startPos + (m_endPos - m_startPos) * factor;
                    transform.position = position;
                }
            }
        }
        else if (m_State == EDiveState.DownScale)
        {
            // DownScale uses the remaining 90% of m_DiveTime. The scale is 1 - f³ with f clamped
            // from 0.02; for example, halfway through, the scale is 0.875. At the end the object
            // is destroyed without restoring any base.
            float t = m_DiveTime * (1 - s_DiveDownRate);
            if (m_time < t)
            {
                m_time += Time.deltaTime;
                if (m_time >= t)
                {
                    GameObject.Destroy(gameObject);
                }
                else
                {
                    float factor		= m_time/t;
					factor				= Mathf.Clamp(factor,0.02f,1);

                    float factorScale	= factor * factor * factor;

                    float scale			= 1.0f - factorScale;

                    transform.localScale = new Vector3(scale, scale, scale);

                    Vector3 position	= m_startPos + (m_endPos-m_startPos)*factor;

                    transform.position	= position;
                }
            }
        }
        else if (m_State == EDiveState.WaitUp)
        {
            // WaitUp waits the full m_DiveTime with the mesh hidden and the object at 0.02 scale,
            // then shows the mesh.
            if (m_time < m_DiveTime)
            {
                m_time += Time.deltaTime;
                if (m_time >= m_DiveTime)
                {
                    m_State = EDiveState.Up;
                    m_time = 0;

					m_Mesh.SetActive(true);
                }
            }
        }
        else if (m_State == EDiveState.Up)
        {
            float t = m_UpTime * s_DiveUpRate;
            if (m_time < t)
            {
                m_time += Time.deltaTime;

                // When hideObjectForBattle is set, any rising state ends at once: the base is
                // restored and its text stays hidden.
                if (WorldMapMgr.getInstance().hideObjectForBattle)
                {
                    EndUp();

                    return;
                }
                else if (m_time >= t)
                {
                    m_State = EDiveState.Jump;
                    m_time = 0;

                    // The Jump target first raises the point by s_CityHeight back to the original
                    // y, then adds m_UpHeight above that.
                    m_startPos = m_endPos;
                    m_endPos.y += s_CityHeight;

                    m_endPos.y += m_UpHeight;

                    transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    // Position eases in with f² while scale grows linearly. For example, halfway
                    // through, the object is 25% of the way along the path at scale 0.5.
                    float factor = m_time / t;
                    if (factor > 1)
                        factor = 1;

                    float factorScale = factor;

                    factor = factor * factor;

                    Vector3 position = m_startPos + (m_endPos - m_startPos) * factor;
                    transform.position = position;

                    transform.localScale = new Vector3(factorScale, factorScale, factorScale);

                }
            }
        }
        else if (m_State == EDiveState.Jump)
        {
            float t = m_UpTime * (1 - s_DiveUpRate) * 0.6f;
            if (m_time < t)
            {
                m_time += Time.deltaTime;

                if (WorldMapMgr.getInstance().hideObjectForBattle)
                {
                    EndUp();

                    return;
                }
                else if (m_time >= t)
                {
                    m_State = EDiveState.Fall;
                    m_time = 0;

                    m_startPos = m_endPos;
                    // Fall lands at world height 0, not at the y of the position passed to
                    // StartUp.
                    m_endPos.y = 0;
                }
                else
                {
                    float factor = m_time / t;
                    if (factor > 1)
                        factor = 1;

                    // The square root eases out, so the jump starts fast and slows near the top.
                    // For example, halfway through, the object is 0.707 of the way up.
                    factor = Mathf.Sqrt(factor);

                    Vector3 position = m_startPos + (m_endPos - m_startPos) * factor;
                    transform.position = position;

                }
            }
        }
        else if (m_State == EDiveState.Fall)
        {
            float t = m_UpTime * (1 - s_DiveUpRate) * 0.4f;
            if (m_time < t)
            {
                m_time += Time.deltaTime;
                if (m_time >= t || WorldMapMgr.getInstance().hideObjectForBattle)
                {
                    EndUp();

                    return;
                }
                else
                {
                    float factor = m_time / t;
                    if (factor > 1)
                        factor = 1;

                    // Squaring the factor makes the fall accelerate.
                    factor *= factor;

                    Vector3 position = m_startPos + (m_endPos - m_startPos) * factor;
                    transform.position = position;

                }
            }
        }
    }

    void ProcessMesh()
    {
		// Parenting the mesh makes it follow this object's position and scale. Its layer is set to
		// RefractInWater through Common.TraverseSetLayer.
		m_Mesh.transform.parent = transform;
        m_Mesh.transform.position = transform.position;
        Common.TraverseSetLayer(m_Mesh.gameObject,LayerMask.NameToLayer("RefractInWater"));
    }

    void EndUp()
    {
        if(m_Base)
        {
            m_Base.SetBaseActive(true);
            m_Base.mesh.SetActive(true);
            if(!WorldMapMgr.getInstance().hideObjectForBattle)
            {
                m_Base.ShowText();
            }
        }
        GameObject.Destroy(gameObject);
    }
    
    public void StartDive(Vector3 pos, GameObject mesh)
    {
        m_Mesh = mesh;

		Transform trans			= GameUtils.TraverseFindChildObjByName(mesh.transform,"Headquarters");
		trans.animation.Play("ResHeadquarter_T1_down");;
    }
    
    /// <summary>
    /// The start point is m_UpFromDepth below the target waterline depth and 1.5 units toward the
    /// camera horizontally. For example, pos.y 0, s_CityHeight 0.8 and m_UpFromDepth 2 give an end
    /// y of -0.8 and a start y of -2.8.
    /// </summary>
    public void StartUp(Vector3 pos, GameObject mesh, ForDemoFakeBase point)
    {
        m_time = 0;
        
        m_endPos = pos;
        m_endPos.y -= s_CityHeight;
        
        m_startPos = m_endPos;
        m_startPos.y -= m_UpFromDepth;
        
        Vector3 forward = Camera.main.transform.forward;
        forward = -forward;
        forward.y = 0;
        forward.Normalize();
        
        m_startPos = m_startPos + forward * 1.5f;
        
        transform.position = m_startPos;
        
        m_State = EDiveState.WaitUp;
        
        m_Base = point;
        m_Mesh = mesh;
        if(m_Base)
        {
            m_Base.HideText();
            m_Base.SetBaseActive(false);
            m_Base.mesh.SetActive(false);
        }
        ProcessMesh();
        m_Mesh.SetActive(false);
        
        transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
    }

}
