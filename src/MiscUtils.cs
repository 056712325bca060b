using UnityEngine;

public static class MiscUtils
{
    /// <summary>
    /// True for a missing component or object, including one already destroyed (Unity's null).
    /// </summary>
    public static bool IsNullComponent(Object component)
    {
        return component == null;
    }
}
