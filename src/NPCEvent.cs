/*
 * Ends an intro animation on a map object. OnFTEAnimEnd restores the scale stored by
 * SetDefaultData and disables Animator and Animation so they stop driving the object. It sets the
 * shared material's alpha to 1, destroys the stored point and sends NPCFTEPointDisappearEnd to
 * Lua.
 */
using UnityEngine;

public class NPCEvent : MonoBehaviour
{
    private GameObject m_ftePoint;
    private Vector3 m_defaultScale = Vector3.one;


    public void SetDefaultData(GameObject point, Vector3 scale)
    {
        m_ftePoint = point;
        m_defaultScale = scale;
    }

    public void OnFTEAnimEnd()
    {
        this.transform.localScale = m_defaultScale;
        
        Animator animator = this.gameObject.GetComponent<Animator>();
        Animation animation = this.gameObject.GetComponent<Animation>();
        if (animator)
        {
            animator.enabled = false;
        }
        if (animation)
        {
            animation.enabled = false;
        }

        this.gameObject.renderer.sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, 1.0f);
        
        if (m_ftePoint)
        {
            WorldMapMgr.getInstance().DestroyPoint(m_ftePoint, false);
        }
        m_ftePoint = null;
        
        LuaMessageMgr.SendMessage("NPCFTEPointDisappearEnd", string.Empty);
    }
}
