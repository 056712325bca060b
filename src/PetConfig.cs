/// <summary>
/// Pet constants; because they are const, their values compile into each caller, so callers must be
/// rebuilt after a change.
/// </summary>
public static class PetConfig
{
    public const int maxTargetCount = 10;
    public const int petSoundChannel = 31;
    public const string k_ChAnimPrefix = "character";
    public const float k_eatReadyAnimL = 0.2f;
    public const float k_groundHeight = 0.19f;
    public const float k_flyLandDis = 0.05f;
}
