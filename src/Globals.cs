/// <summary>
/// Separators shared with Lua's messages.
/// </summary>
public static class Globals
{
    /// <summary>
    /// Between the fields inside one pop argument (UIMap's pop data; UICityPetInfoPop splits its pop argument
    /// by the same '\x02'), since '\x01' already separates a message's arguments.
    /// </summary>
    public const char multiArgsSplit = '\x02';
}
