/// <summary>
/// The display states PveDisplayControl switches on, the same codes as BattleConfig.PveDisplayState (CombatComponentMap
/// sets 1 to hide a group and 2 when it is hidden).
/// </summary>
public class PveDisplayLogic
{
    public enum PveDisplayState
    {
        eShow = BattleConfig.PveDisplayState.k_Show,
        eShowToHide = BattleConfig.PveDisplayState.k_ShowToHide,
        eShowToHideFinish = BattleConfig.PveDisplayState.k_Hide,
        eHideToShow = BattleConfig.PveDisplayState.k_HideToShow,
    }
}
