/*
 * Repeats a one-shot UV animation with random pauses. Once a play ends, the animation is paused
 * and hidden, and a delay between m_intervalMin and m_intervalMax is drawn. When the delay runs
 * out, the animation restarts and is shown again.
 */
using UnityEngine;

public class Easter_EggRabControl : MonoBehaviour
{
    public MapBattleBoatUVAnim m_anim;
    public float m_intervalMin;
    public float m_intervalMax;

    public float m_t = 0;

    // Use this for initialization
    void Awake()
    {
        // -1 marks that no delay is running, so the first finished play starts a new delay; it
        // overrides any inspector value.
        m_t = -1;
    }

    void Start()
    {
        m_anim.SetPlayUVAnim(UVAnimConfig.Easter_Rabbit_Anim, false, false,false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_anim.m_isPlayEnd)
            return;

        if (m_t > 0)
        {
            m_t -= Time.deltaTime;
            if (m_t <= 0)
            {
                m_t = -1;
                m_anim.SetPlayUVAnim(UVAnimConfig.Easter_Rabbit_Anim, false, false, false);
                GameUtils.TrySetAcitve(m_anim.gameObject, true);               
            }
        }
        else
        {
            m_anim.SetPausePlay(true);
            GameUtils.TrySetAcitve(m_anim.gameObject, false);
            m_t = UnityEngine.Random.Range(m_intervalMin, m_intervalMax);
        }
    }
}
