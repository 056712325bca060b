using UnityEngine;

/// <summary>
/// The stage a world boss is shown on; it holds the stage's control, which WorldMapMgr sets up
/// when the stage is first made.
/// </summary>
public class WorldBossShowStage : MonoBehaviour
{
    public WorldBossStageControl control;
}
