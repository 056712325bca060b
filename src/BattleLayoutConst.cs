/// <summary>
/// The battle-layout numbers the tutorial map battle (TutorialMapBattleNew) builds its fleets with, as the battle fields
/// count them.
/// </summary>
public static class BattleLayoutConst
{
    /// <summary>
    /// Slot numbers from here on hold main ships (FVBattleField.GetMainShipPosIndexByPosAndIndex: slot 4 is the first).
    /// </summary>
    public const int BATTLE_MAIN_SHIP_POS_START = 4;

    /// <summary>
    /// Boat group slots 0..3 (FVBattleField: the soldier type's thousands digit less one must index AttackPos/DefendPos).
    /// </summary>
    public const int BATTLE_MAX_UNION_ARRAY_SUM = 4;

    /// <summary>
    /// The soldier type's thousands digit counts slots from 1.
    /// </summary>
    public const int Battle_Init_Soldier_Pos = 1;

    /// <summary>
    /// The owner code a looked-up attack group is filed under (FVMapBattleField.GetTroopByTroopId's own default).
    /// </summary>
    public const int Event_group_attack = 2;
}
