using UnityEngine;

/// <summary>
/// The light column over a relic centre: it grows toward the scale it is given (at once when
/// asked), a step each frame.
/// </summary>
public class RelicCenterLightEffect : MonoBehaviour
{
    public float m_speed = 2f;
    private float m_scale = 0f;
    private float m_targetScale = 0f;

    public void SetScale(float scale, bool immediate)
    {
        m_targetScale = scale;
        if (immediate)
        {
            m_scale = scale;
            transform.localScale = Vector3.one * m_scale;
        }
    }

    void Update()
    {
        if (m_scale != m_targetScale)
        {
            m_scale = Mathf.MoveTowards(m_scale, m_targetScale, m_speed * Time.deltaTime);
            transform.localScale = Vector3.one * m_scale;
        }
    }
}
