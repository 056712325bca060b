/// <summary>
/// Where a territory outline is shown: 0 the world map; the minimap layers follow.
/// </summary>
public enum TerritoryShowType
{
    MapAllianceTerritory = 0,
}
