/*
 * Draws a swirl-point icon that swaps the logo material by swirl type. It attaches one pooled
 * "Swirl" child, and that child's SwirlControl is given the same type. The child is spawned only
 * once, set to the MiniMapIcon layer and parented at the icon's centre, so later SetIcon calls
 * only retype it.
 */
using UnityEngine;

public class MiniMapIconSwirl : MiniMapBaseIcon
{
    SwirlControl m_ObjSwirl;
    public override SwirlControl ObjSwirl { get { return m_ObjSwirl; } }

    public override void SetIcon()
    {
        SetIconByType();
        SetSwirl();
    }
    public void SetSwirl()
    {
        // Spawning only when the field is null keeps exactly one swirl child per icon across
        // repeated SetIcon calls.
        if (m_ObjSwirl == null)
        {
            GameObject obj = PoolManager.Spawn("Swirl", false);
            int layer = LayerMask.NameToLayer("MiniMapIcon");
            obj.TraverseSetLayer(layer);
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            SwirlControl sc = obj.GetComponent<SwirlControl>();
            m_ObjSwirl = sc;
        }
        m_ObjSwirl.SetSwirlType(m_data.type);
    }

    public void SetIconByType()
    {
        // swirlMaterials is indexed from zero while the type is reduced by one, so type 1 uses
        // element 0 and type 0 would fall outside the array.
        logo.GetComponent<Renderer>().sharedMaterial = Singleton<MiniMapMgr>.Instance.swirlMaterials[m_data.type - 1];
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
        // Keeps the scale between 0.1 and 0.25 whatever s is passed, so 0.5 is drawn as 0.25 and
        // 0.05 as 0.1.
        s = Mathf.Clamp(s, 0.1f, 0.25f);
        base.SetScale(s);
    }
    public override void SetAlpha(float a)
    {

    }
}
