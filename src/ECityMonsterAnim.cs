/// <summary>
/// Animation states of a city monster (world boss) model, as set on its animator's "state":
/// Disappear is WorldBossPoint.disapperState.
/// </summary>
public enum ECityMonsterAnim
{
    Disappear = 6,
}
