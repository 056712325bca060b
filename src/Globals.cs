/// <summary>
/// Separators of the strings Lua hands over: fields by '\x01', several arguments by '\x02'.
/// </summary>
public static class Globals
{
    public const char multiArgsSplit = '\x02';
}
