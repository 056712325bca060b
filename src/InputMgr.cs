using UnityEngine;

/// <summary>
/// Where the last touch (or mouse press) was released, in screen coordinates, read from SwfInput;
/// a release reported from outside (SetReleasePos) counts the same.
/// </summary>
public class InputMgr
{
    private static InputMgr _instance;

    private Vector2 m_releasePos = Vector2.zero;

    public static InputMgr getInstance()
    {
        if (_instance == null)
        {
            _instance = new InputMgr();
        }
        return _instance;
    }

    public void SetReleasePos(Vector2 pos)
    {
        m_releasePos = pos;
    }

    public Vector2 GetReleasePos()
    {
        if (SwfInput.touchCount > 0 && SwfInput.touches[0].phase == TouchPhase.Ended)
        {
            m_releasePos = SwfInput.touches[0].position;
        }
        else if (SwfInput.GetMouseButtonUp(0))
        {
            m_releasePos = SwfInput.mousePosition;
        }
        return m_releasePos;
    }
}
