/*
 * A troop minimap icon that holds a line type, a static flag and a point type, all set together by
 * SetTroopLineType. SetIcon turns the line type into a base sprite index through a fixed table.
 */
using UnityEngine;

public class MiniMapIconTroop : MiniMapBaseIcon
{
    int m_lineType;
    int m_pointType;
    bool m_isStatic;
    public int pointType { get { return m_pointType; } }
    public bool isStatic { get { return m_isStatic; } }

    public Transform transformParent;


    public void SetTroopLineType(int LineType, bool _isStatic = false, int _pointType = 0)
    {
        m_isStatic = _isStatic;
        m_lineType = LineType;
        m_pointType = _pointType;
    }

    public int GetTroopLineType()
    { return m_lineType; }

    public int GetIconIndexByType()
    {
        // Line type 0 gives 2, 1 gives 3, 2 gives 1, 5 gives 6 and 6 gives 5. Types 3, 4 and any
        // other value fall back to 3.
        int index = 3;
        if (m_lineType == 0)
        { index = 2; }
        else if (m_lineType == 1)
        { index = 3; }
        else if (m_lineType == 2)
        { index = 1; }
        else if (m_lineType == 5)
        {index = 6; }
        else if (m_lineType == 6)
        { index = 5; }
        return index;
    }

    public override void SetIcon()
    {
        int index = GetIconIndexByType();
        SetBaseIcon(index);
    }

    public override void SetCheckPoint(int _owner)
    {
        base.SetCheckPoint(owner);
    }

    public override void SetText(string txt)
    {
    }

    public override void SetScale(float s)
    {
        base.SetScale(s);
    }
    public override void SetAlpha(float a)
    {

    }
}
