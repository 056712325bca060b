/// <summary>
/// Kinds of battle handle, kept in FVHandleBase.m_type (an int).
/// </summary>
public class E_COMPONENT_TYPE
{
    public const int NONE = 0;
    public const int CITYTOWERDEFENDHANDLE = 1;
}
