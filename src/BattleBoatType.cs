/// <summary>
/// Overview states of a map troop for MapCityZoomOverView.SetOverViewState (0 zooms in to the
/// ships, 1 zooms out to the small battle flag).
/// </summary>
public static class BattleBoatType
{
    public const int BATTLE_FLAG_SMALL = 1;
}
