using UnityEngine;

/// <summary>
/// The newer NPC depot mesh: the model below it forwards its animation events (ScyllaGuardAnim);
/// the attack event starts the attack effect.
/// </summary>
public class NewNPCDepotBBase : ClipAnimPlayer<NewNPCDepotBBase, ENPCDepotBAnim>
{
    public ParticleSystem m_attackEffect;

    public void SetAttack()
    {
        if (m_attackEffect != null)
        {
            m_attackEffect.gameObject.SetActive(true);
            m_attackEffect.Play(true);
        }
    }
}
