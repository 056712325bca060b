/*
 * Moves the maskRoot hierarchy to the Distort layer when flod is above 160 and to the MiniMap
 * layer when it is at or below 160. When m_AutoScale is on, it also rescales the children of
 * effectRoot whenever flod changes.
 */
using UnityEngine;

public class LodDarkSea : LodControlBase
{
    public const float k_ShieldHideMinimapLod = 176f;
    public const float k_ShieldHideCityLod = 300f;
    public const float k_changeMaskLayerLod = 160f;

    public Transform maskRoot;
    public bool m_AutoScale = true;

    Transform _effectRoot;
    Vector3 m_OriginalScale = Vector3.one;
    public float m_ScaleMax = 2f;
    public float m_ScaleMin = 1f;

    void ScaleUpdate()
    {
        float scale = 1f;
        scale = CameraUtils.Instance.GetScaleFromDic(24f);
        // Children get effectRoot's original local scale times a fifth of the distance scale for
        // height 24; a dictionary value of 5 leaves them at the original scale.
        scale *= 0.2f;
        SetScale(scale);
    }

    public Transform effectRoot
    {
        get { return _effectRoot; }
        // Setting effectRoot records its current scale as the base, so it must be set before an
        // auto-scale update runs.
        set { _effectRoot = value; InitScale(); }
    }

    void InitScale()
    {
        m_OriginalScale = effectRoot.localScale;
    }

    void SetScale(float scale)
    {
        foreach (Transform child in effectRoot)
        {
            child.localScale = m_OriginalScale * scale;
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        bool forceUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_changeMaskLayerLod);
        if (isNeedUpdateOnce || forceUpdate)
        {
            if (newLod.flod > k_changeMaskLayerLod)
            {
                Common.TraverseSetLayer(maskRoot.gameObject, LayerMask.NameToLayer("Distort"));
            }
            else
            {
                Common.TraverseSetLayer(maskRoot.gameObject, LayerMask.NameToLayer("MiniMap"));
            }
        }

        if (oldLod.flod != newLod.flod && m_AutoScale)
        {
            ScaleUpdate();
        }
        isNeedUpdateOnce = false;
    }
}
