using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared yield instructions, so coroutines do not allocate one per wait.
/// </summary>
public static class YieldHelper
{
    public static readonly WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    private static Dictionary<float, WaitForSeconds> m_waitForSeconds = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds GetWaitForSeconds(float seconds)
    {
        WaitForSeconds wait;
        if (!m_waitForSeconds.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            m_waitForSeconds.Add(seconds, wait);
        }
        return wait;
    }
}
