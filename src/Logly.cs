using UnityEngine;

/// <summary>
/// Log wrapper that stood for the crash-report SDK: custom lines and errors are written to the
/// engine's log with a tag.
/// </summary>
public class Logly
{
    private static Logly m_instance;

    public static Logly Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Logly();
            }
            return m_instance;
        }
    }

    public void BuglyLogCustom(string log)
    {
        Debug.Log("[Bugly] " + log);
    }

    public void BuglyLogError(string log)
    {
        Debug.LogError("[Bugly] " + log);
    }
}
