/// <summary>
/// Whether the camera follows a scouted target on the map.
/// </summary>
public enum EMenuScoutStates
{
    NONE = 0,
    FOLLOW = 1,
}
