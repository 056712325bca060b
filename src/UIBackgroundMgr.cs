using UnityEngine;

/// <summary>
/// Keeps the camera group of the current view (city or map), so it can be switched back on when
/// no camera is active (for example before a world-to-screen conversion).
/// </summary>
public class UIBackgroundMgr
{
    private static UIBackgroundMgr _instance;

    /// <summary>
    /// The current view's camera group, set by the view that owns it.
    /// </summary>
    public GameObject m_curCameraGroup;

    public static UIBackgroundMgr getInstance()
    {
        if (_instance == null)
        {
            _instance = new UIBackgroundMgr();
        }
        return _instance;
    }

    public void SetCurCameraGroupActive(bool isActive)
    {
        if (m_curCameraGroup != null)
        {
            m_curCameraGroup.SetActive(isActive);
        }
    }
}
