/// <summary>
/// Island types of map positions that are not islands: a city standing on open sea uses the sea
/// island type's slots (the offline tutorial puts the player's city there, slot 7).
/// </summary>
public static class TerrainType
{
    public const int Sea = 2001;
}
