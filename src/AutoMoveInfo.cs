/*
 * Declares auto-move callback signatures and stores the current move target.
 */
using UnityEngine;

// 世界地图自动寻路消息回调类
public class AutoMoveInfo
{
    public delegate void MoveUpdateCallback(ref Vector3 desPos);
    public delegate void MoveEndCallback();

    public Vector3 m_MoveTargetPos = new Vector3();
}
