/// <summary>
/// Battle layout constants the tutorial's scripted map battle uses: a troop's ship groups stand in
/// slots 0..3 (soldier type's thousands digit 1..4, less one), its main ships in the slots after
/// them.
/// </summary>
public static class FormularConstValueict
{
    //兵种位置从1开始（士兵类型的千位数字）
    public const int Battle_Init_Soldier_Pos = 1;

    //一支部队的小船站位数
    public const int BATTLE_MAX_UNION_ARRAY_SUM = 4;

    //母舰站位紧接在小船站位之后
    public const int BATTLE_MAIN_SHIP_POS_START = BATTLE_MAX_UNION_ARRAY_SUM;

    //进攻部队的小地图图标归属（GetTroopByTroopId 的 owner 默认值）
    public const int Event_group_attack = 2;
}
