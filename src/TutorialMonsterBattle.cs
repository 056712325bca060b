using UnityEngine;

/// <summary>
/// Marks one of the tutorial stage's fake map battles: which battle field it drives, its index
/// among the stage's battle points (isSelf for the player's own), and the stage it belongs to.
/// </summary>
public class TutorialMonsterBattle : MonoBehaviour
{
    public FVMapBattleField m_shipCreator;
    public bool isSelf;
    public int index;
    // The FTEBattleStage that made it.
    public MonoBehaviour m_battleStage;
}
