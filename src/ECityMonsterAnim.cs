/// <summary>
/// Animation states of a world boss's model as its point sets them (WorldBossPoint's states);
/// Disappear has a particle of its own.
/// </summary>
public enum ECityMonsterAnim
{
    Disappear = 6,
}
