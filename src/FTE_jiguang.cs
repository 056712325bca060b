/*
 * Runs a timer once isUpdate is set and fires timed events on the battle stage. After baozhaTime
 * it destroys the city at pointIndex unless isSelf is set, after refreshTime it asks for the next
 * boom, and after jiguangTime it deactivates jiguang.
 */
using UnityEngine;

public class FTE_jiguang : MonoBehaviour {

    public float m_time = 0.0f;
    public bool isUpdate = false;
    public float baozhaTime;
    public float jiguangTime;
    public float existTime;
    public float refreshTime;

    public GameObject baozha;
    public GameObject jiguang;

    private bool isRefresh = false;
    private bool isDestroyCity = false;
    public bool isSelf = false;
    public int pointIndex;
    public FTEBattleStage m_battleStage;

    void Update()
    {
        if (isUpdate)
        {
            m_time += Time.deltaTime;
            if (!isDestroyCity && m_time > baozhaTime) {
                if (!isSelf) {
                    m_battleStage.DestroyBoomCity(pointIndex);
                }
                isDestroyCity = true;
            }
            // The flags make the first two events fire once each, while the deactivation repeats
            // on every later frame.
            if (!isRefresh && m_time > refreshTime) {
                isRefresh = true;
                m_battleStage.ShowNextBoom(isSelf);
            }
            if (m_time > jiguangTime)
            {
                GameUtils.TrySetAcitve(jiguang, false);
            }
        }
    }


}
