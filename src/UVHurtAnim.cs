/*
 * Plays a short scale pulse on m_boatQuad. StartHurtShake arms a timer, and each Update scales the
 * quad by m_scaleAnim at the elapsed fraction of m_hurtTime, then restores unit scale and stops.
 */
using UnityEngine;

public class UVHurtAnim : MonoBehaviour {
    public Transform m_boatQuad;
    public float m_angleFactor;
    public float m_hurtTime;
    public float m_t;

    //定义一个动画曲线
    public AnimationCurve m_scaleAnim = new AnimationCurve(new Keyframe(0, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
    public AnimationCurve m_rotYAnim = new AnimationCurve(new Keyframe(0, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
	// Use this for initialization
    void Awake()
    {
        // A negative time means no shake is running.
        m_t = -1f;
    }

    public void StartHurtShake()
    {
        m_t = 0f;
    }

	// Update is called once per frame
	void Update () {
        UpdateHurtShake();
	}

    //更新伤害抖动
    void UpdateHurtShake()
    {
        if (m_t < 0f)
        {
            return;
        }
        m_t += Time.deltaTime;
        // With m_hurtTime of zero, the shake ends on the first frame before any division.
        if (m_t > m_hurtTime)
        {
            m_t = -1f;
            m_boatQuad.localScale = Vector3.one;
            return;
        }
        else
        {
            float p = m_t / m_hurtTime;
            m_boatQuad.localScale = Vector3.one * m_scaleAnim.Evaluate(p);
        }
    }
}
