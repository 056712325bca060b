using UnityEngine;

/// <summary>
/// The sprite ship of a moving map object (troop, NPC, patrol): its picture follows the heading
/// through the direction materials of P_MapMonsterChangeMat.
/// </summary>
public class ShipUVAnim : MonoBehaviour
{
    public P_MapMonsterChangeMat m_changeMat;

    void Awake()
    {
        if (m_changeMat == null)
        {
            m_changeMat = GetComponentInChildren<P_MapMonsterChangeMat>();
        }
    }

    /// <summary>
    /// The next SetMatAndRot applies its angle even when it equals the last one.
    /// </summary>
    public void Reset()
    {
        if (m_changeMat != null)
        {
            m_changeMat.Reset();
        }
    }

    public void SetMatAndRot(float angle)
    {
        if (m_changeMat != null)
        {
            m_changeMat.SetMatAndLocalRotByAngle(angle, false);
        }
    }
}
