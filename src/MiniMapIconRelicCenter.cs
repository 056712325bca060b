/*
 * Draws a relic-center icon that tints the logo by owner and shows a lock marker only for the
 * locked-unoccupied owner. It also keeps one light-effect child whose prefab depends on the lock
 * state reported by WorldMapMgr. SetLightEffect destroys the effect only when that state flips.
 * InitLightEffect then loads the blue prefab for locked or the red one otherwise from the MiniMap
 * bundle, so repeated SetIcon calls with an unchanged state reuse the existing effect. SetScale
 * resizes the icon and the effect together, so it needs SetIcon to have created the effect first.
 */
using UnityEngine;

public class MiniMapIconRelicCenter : MiniMapBaseIcon
{
    RelicCenterLightEffect m_lightEffect;
    /// <summary>
    /// m_isLock starts false, so a first SetLightEffect(false) skips the destroy step and simply
    /// creates the red effect.
    /// </summary>
    bool m_isLock;
    public GameObject m_obj_lock;
    protected override RelicCenterLightEffect lightEffect { get { return m_lightEffect; } }
    public override void SetIcon()
    {
        Color c = MiniMapMgr.GetIconColorByOwner(m_data.owner, false);
        SetLogoColor(c);
        ShowLockObj(m_data.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.UnoccupiedLock"));

        bool isLock = WorldMapMgr.CheckIsLock(m_data.state);
        SetLightEffect(isLock);
    }

    public void ShowLockObj(bool show)
    {
        m_obj_lock.SetActive(show);
    }

    public override void SetCheckPoint(int _owner)
    {
        base.SetCheckPoint(owner);
    }

    public override void SetText(string txt)
    {
    }

    public override void SetScale(float s)
    {
        base.SetScale(s);

        // The effect is scaled by a value MiniMapMgr derives from s, not by s itself.
        // m_lightEffect must already exist at this point.
        float scale = MiniMapMgr.GetNewIconScaleAddPercent(s);
        m_lightEffect.SetScale(scale, false);
    }
    public override void SetAlpha(float a)
    {

    }

    public void InitLightEffect(bool isLock)
    {
        if (m_lightEffect == null)
        {
            string effectStr = isLock ? "RelicCenterEffectBlue" : "RelicCenterEffectRed";
            GameObject obj = Object.Instantiate(BundleManager.Instance.GetObject("MiniMap", effectStr, true)) as GameObject;
            obj.name = "lightEffect";
            // Parenting under the icon at local zero keeps the effect centred on the icon and
            // moving with it.
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            m_lightEffect = obj.GetComponent<RelicCenterLightEffect>();
        }
    }

    public void SetLightEffect(bool isLock)
    {
        if (m_isLock != isLock)
        {
            m_isLock = isLock;
            if (m_lightEffect != null)
            {
                Destroy(m_lightEffect.gameObject);
                m_lightEffect = null;
            }
        }

        InitLightEffect(isLock);
    }
}
