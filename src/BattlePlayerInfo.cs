using UnityEngine;

/// <summary>
/// The player plate shown over a battle troop: its hp bar, and what the shared template held when
/// the plate was baked (BattlePlayerInfoMgr.SetBattlePlayerInfoTexture).
/// </summary>
public class BattlePlayerInfo : MonoBehaviour
{
    public GameObject playerHPBar;
    public string m_customAvater = string.Empty;

    public int m_headIconId;
    public string m_name = string.Empty;
    public string m_unionName = string.Empty;
    public bool m_showUnion;
}
