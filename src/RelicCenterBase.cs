using UnityEngine;

/// <summary>
/// The relic centre's mesh: its clips by ERelicCenterAnim, and the locked or the open model.
/// </summary>
public class RelicCenterBase : ClipAnimPlayer<RelicCenterBase, ERelicCenterAnim>
{
    public GameObject m_lockMesh;
    public GameObject m_openMesh;

    public void SetMesh(bool isLock)
    {
        GameUtils.TrySetAcitve(m_lockMesh, isLock);
        GameUtils.TrySetAcitve(m_openMesh, !isLock);
    }
}
