/*
 * Describes equipment attachment data per part: parts valued 3 or less have two pieces and higher
 * parts have one. MSEquipMgr supplies the piece counts and each part's flat start index.
 * MSEquipPartNodes keeps one Transform per piece across all parts, and MSEquipPartPosSet keeps one
 * position list per part for six parts. The Resize methods bring stored arrays back to the current
 * counts while keeping existing entries.
 */
using UnityEngine;

//--------------MSEquipPartNodes-------------
[System.Serializable]
public class MSEquipPartNodes
{
    public Transform[] Value;

    public MSEquipPartNodes()
    {
        int len = Singleton<MSEquipMgr>.Instance.GetPartPieceCount();
        Value = new Transform[len];
    }

    /// <summary>
    /// Keeps the first min(old, new) transforms; added slots are null and a shorter count drops the
    /// tail.
    /// </summary>
    public void Resize()
    {
        int newLen = Singleton<MSEquipMgr>.Instance.GetPartPieceCount();
        if (newLen != Value.Length)
        {
            var newValue = new Transform[newLen];
            var minLen = Mathf.Min(newLen, Value.Length);
            System.Array.Copy(Value, newValue, minLen);
            Value = newValue;
        }
    }
}

//-------------MSEquipPartPos-------------
[System.Serializable]
public class MSEquipPartPos
{
    public Vector3[] Value;
    public MSEquipPart part;

    public MSEquipPartPos(MSEquipPart part)
    {
        this.part = part;
        int count = Singleton<MSEquipMgr>.Instance.GetPartPieceCount(part);
        Value = new Vector3[count];
    }

    public void Set(int index, Vector3 pos)
    {
        // An out-of-range index is logged and ignored rather than thrown.
        if (0 > index || index >= Value.Length)
        {
            Debug.LogError("Index out of range, set pos index = " + index);
            return;
        }
        Value[index] = pos;
    }
}

//----------MSEquipPartPosSet-------------
[System.Serializable]
public class MSEquipPartPosSet
{
    public MSEquipPartPos[] Value;

    public MSEquipPartPosSet()
    {
        int len = 6;
        Value = new MSEquipPartPos[len];
        for (var i = 0; i < len; ++i)
        {
            var part = (MSEquipPart)(i + 1);
            Value[i] = new MSEquipPartPos(part);
        }
    }

    /// <summary>
    /// The part count is fixed at 6. Returns true only when the array was rebuilt, keeping existing
    /// entries and creating positions for missing parts i + 1.
    /// </summary>
    public bool Resize()
    {
        int newLen = 6;
        if (newLen != Value.Length)
        {
            var newValue = new MSEquipPartPos[newLen];
            for (var i = 0; i < newLen; ++i)
            {
                if (i < Value.Length)
                {
                    newValue[i] = Value[i];
                }
                else
                {
                    var part = (MSEquipPart)(i + 1);
                    newValue[i] = new MSEquipPartPos(part);
                }
            }
            Value = newValue;
            return true;
        }
        return false;
    }

    public MSEquipPartPos Get(MSEquipPart part)
    {
        int c = (int)part;
        // An out-of-range part is logged and clamped, so part 9 returns the entry for part 6 and
        // part 0 returns part 1.
        int p = Mathf.Clamp(c, 1, 6);
        if (p != c)
        {
            Debug.LogError("Index out of range! MSEquipPartPos.Get(index) @index = " + c);
            c = p;
        }
        return Value[c - 1];
    }

    public void Set(MSEquipPart part, int index, Vector3 pos)
    {
        var p = Get(part);
        p.Set(index, pos);
    }
}

public class MSEquipMgr : Singleton<MSEquipMgr>
{
    public int GetPartPieceCount(MSEquipPart part)
    {
        if ((int)part <= 3)
            return 2;
        else
            return 1;
    }

    public int GetPartPieceCount()
    {
        int count = 0;
        // Sums the counts of each part from Front through value 6.
        for (var i = MSEquipPart.Front; (int)i < 7; ++i)
        {
            count += GetPartPieceCount(i);
        }
        return count;
    }

    /// <summary>
    /// Returns the flat index of a part's first piece, which is the sum of counts of earlier parts;
    /// a part after three two-piece parts starts at 6. A part the loop never reaches logs an error
    /// and yields 0.
    /// </summary>
    public int GetIndexOfAttachNode(MSEquipPart part)
    {
        int index = 0;
        for (var i = MSEquipPart.Front; (int)i < 7; ++i)
        {
            if (i == part)
                return index;
            index += GetPartPieceCount(i);
        }
        Debug.LogError("GetIndexOfAttachNode Exception!");
        return 0;
    }
}
