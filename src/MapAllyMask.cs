/*
 * Keeps one pooled mask prefab under m_base and drives its center-light particle system.
 * SetMaskObj swaps the pooled instance only when the prefab name changes, and caches that
 * instance's MapAllyMaskEffect. Every SetMaskObj call also sets isNeedUpdateOnce on the sibling
 * LodMapAllyMask. SetScale maps a 0 to 1 percent onto the light's height, size, speed and
 * emission, then restarts it. Destroy returns the instance to the pool and clears the remembered
 * name.
 */
using UnityEngine;

public class MapAllyMask : MonoBehaviour {
    // UI相关
    public GameObject m_base; //mask基础
    private GameObject m_maskObj; // mask实例
    private MapAllyMaskEffect effect;
    //提示相关
    private string baseText;
    private string tranText;
    private TipPos m_tip;
    private string curMaskType = string.Empty;


    void OnEnable() {
        ResetEffect();
    }

    /**
     * @brief 设置当前使用的遮罩preName
     */
    public void SetMaskObj(string preName) {
        // With the same name, the current instance is kept and only the LOD flag below is set.
        if (curMaskType != preName) {
            curMaskType = preName;
            if (m_maskObj != null) {
                PoolManager.Despawn(m_maskObj);
                m_maskObj = null;
            }

            GameObject maskObj = PoolManager.Spawn(preName, false);
            maskObj.transform.parent = m_base.transform;
            maskObj.transform.localScale = Vector3.one;
            maskObj.transform.localPosition = Vector3.zero;

            this.effect = maskObj.GetComponent<MapAllyMaskEffect>();
            this.m_maskObj = maskObj;
        }

        LodMapAllyMask lodControl = this.GetComponent<LodMapAllyMask>();
        lodControl.isNeedUpdateOnce = true;
    }

    public void Destroy() {
        //destroy当前对象
        if (m_maskObj != null) {
            PoolManager.Despawn(m_maskObj);
            m_maskObj = null;
        }
        // Clearing the name makes the next SetMaskObj spawn again, even for the same prefab name.
        curMaskType = string.Empty;
    }

    public void ResetEffect() {
        if (effect != null) {
            // Simulate(1) restarts the particles and advances them by one second before Play, so
            // the effect starts already populated instead of from empty.
            effect.centerLight.Simulate(1.0f);
            effect.centerLight.Play();
        }
    }

    /**
     * [0,1]
     */
    public void SetScale(float percent) {
        if (null != effect) {
            var pos = (effect.centerLight).transform.localPosition;
            // Worked example: percent 0 gives height 25, size 1, speed -1 and rate 1. Percent 1
            // gives height 21, size 5.5, speed -7 and rate 7.
            float lightHeight = 25 - 4 * percent;
            pos = new Vector3(pos.x, lightHeight, pos.z);
            (effect.centerLight).transform.localPosition = pos;
            effect.centerLight.startSize = 1 + 4.5f * percent;
            effect.centerLight.startSpeed = -1 - 6 * percent;
            effect.centerLight.emissionRate = 1 + 6 * percent;

            ResetEffect();
        }
    }
}
