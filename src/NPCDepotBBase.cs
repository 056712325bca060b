using UnityEngine;

/// <summary>
/// The animated mesh of a large NPC depot and of the resource monsters: its clips by
/// ENPCDepotBAnim, and where its fire effect sits.
/// </summary>
public class NPCDepotBBase : ClipAnimPlayer<NPCDepotBBase, ENPCDepotBAnim>
{
    public Transform m_fireParent;
    public Transform m_fire;

    public void SetFirePosition(Vector3 pos)
    {
        if (m_fire != null)
        {
            m_fire.localPosition = pos;
        }
    }

    public void SetFireParentPosition(Vector3 pos)
    {
        if (m_fireParent != null)
        {
            m_fireParent.localPosition = pos;
        }
    }
}
