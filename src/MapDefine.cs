/// <summary>
/// Map battle definitions. BattleDir is the side the attackers come from, as an int
/// (BattleObjCreatorMap.m_MapBattleDir).
/// </summary>
public class MapDefine
{
    public enum BattleDir
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,
    }
}
