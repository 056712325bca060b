/*
 * Thin wrappers over Unity's console logging; Assert only logs an error on a false condition and
 * lets execution continue.
 */
using UnityEngine;

public static class DebugUtils
{
    public static void LogInfo(string info)
    {
        Debug.Log(info);
    }

    public static void LogError(string error)
    {
        Debug.LogError(error);
    }

    public static void Assert(bool condition, string message)
    {
        if (!condition)
        {
            Debug.LogError("Assert failed: " + message);
        }
    }
}
