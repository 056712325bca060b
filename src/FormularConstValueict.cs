/// <summary>
/// Battle layout constants the tutorial map battle uses: a ship's slot is the thousands digit of
/// its soldier type minus Battle_Init_Soldier_Pos (as FVMapBattleField computes it), a troop has
/// BATTLE_MAX_UNION_ARRAY_SUM ship-group slots (FVTroopGroupHandle's four), and main ships take
/// the slots after BATTLE_MAIN_SHIP_POS_START. Event_group_attack is the owner code passed where
/// the troop is only looked up, never created.
/// </summary>
public static class FormularConstValueict
{
    public const int Battle_Init_Soldier_Pos = 1;
    public const int BATTLE_MAX_UNION_ARRAY_SUM = 4;
    public const int BATTLE_MAIN_SHIP_POS_START = 3;
    public const int Event_group_attack = 0;
}
