/*
 * Forwards animation-end and attack-effect events to the assigned NewNPCDepotBBase; with no base
 * assigned they do nothing.
 */
using UnityEngine;

public class ScyllaGuardAnim : MonoBehaviour {
    public NewNPCDepotBBase m_base;
    public void OnAnimEnd(ENPCDepotBAnim sta)
    {
        if (m_base != null)
        {
             m_base.OnAnimEnd(sta);
        }
    }
    public void PlayAttackEff()
    {
        if (m_base != null)
        {
            m_base.SetAttack();
        }
    }
}
