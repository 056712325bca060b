/// <summary>
/// Object types of the older battle system. HEADQUATER is the city point type (0, the type
/// FVMapBattleField treats as a city); SHIP_SAM and SHIP_AIR are boat types stored as int.
/// </summary>
public enum BattleObjType
{
    HEADQUATER = 0,
    SHIP_SAM = 5,
    SHIP_AIR = 6,
}
