/*
 * Lays out battle slots on concentric rings around this transform, tracks which slots hold a
 * troop, and picks a free slot for an arriving troop. CalcAllBattlePos must run first: it sizes
 * each ring and fills flat position, facing and occupancy arrays ring by ring, so each ring owns
 * one contiguous index range. GetEmptyPosCircleNum finds the innermost ring with room,
 * SelectBattlePos writes that ring's best free slot into m_selectPosIndex, and SetPosHasTroop
 * keeps the free counter in step.
 */
using UnityEngine;


public class FVBatllePosAutoCalc : MonoBehaviour
{
    public int m_firstCirclePosCount;

    public int m_circleCount;

    public int m_posCount;

    public int m_posEmptyCount;

    public float[] m_radius;

    public Transform m_troopStart;

    /// <summary>
    /// Keeps its old value when no free slot is found.
    /// </summary>
    public int m_selectPosIndex;

    public float m_startAngle;

    public int[] everyCirclePosCount;

    [SerializeField]
    private Vector3[] BattlePos;

    [SerializeField]
    private float[] BattlePosRotY;

    [SerializeField]
    private bool[] IsPosHasTroop;

    [SerializeField]
    private float rdW = 0.05f;

    /// <summary>
    /// Takes the troop start from m_troopStart.
    /// </summary>
    public void SelectBattlePos()
    {
        int emptyPosCircleNum = GetEmptyPosCircleNum();
        if (emptyPosCircleNum < 0)
        {
            return;
        }
        int start = 0;
        for (int i = 0; i < emptyPosCircleNum; i++)
        {
            start += everyCirclePosCount[i];
        }
        int end = start + everyCirclePosCount[emptyPosCircleNum];
        Vector3 position = m_troopStart.position;
        float angleDiff = 0f;
        float minDiff = 360f;
        for (int j = start; j < end; j++)
        {
            if (!IsPosHasTroop[j])
            {
                Vector3 toTroop = GameUtils.GetVector3NoHeight(position) - GameUtils.GetVector3NoHeight(base.transform.position);
                angleDiff = GameUtils.CalcRotateAngleBetween(base.transform.forward, toTroop);
                // Since BattlePosRotY is posAngle - 180, this reduces to the reported angle minus
                // the slot's ring angle, wrapped once by 360. A raw angle of 100 against slot
                // angles 90 and 120 gives 10 and -20, so the 90-degree slot wins.
                angleDiff = angleDiff - 180f - BattlePosRotY[j];
                if (angleDiff > 180f)
                {
                    angleDiff -= 360f;
                }
                else if (angleDiff < -180f)
                {
                    angleDiff += 360f;
                }
                if (Mathf.Abs(angleDiff) < minDiff)
                {
                    minDiff = Mathf.Abs(angleDiff);
                    m_selectPosIndex = j;
                }
            }
        }
    }

    /// <summary>
    /// Subtracts ring sizes until the 1-based count fits a ring: with rings of 6, 6 and 12, num 6
    /// gives ring 0, 7 gives ring 1 and 13 gives ring 2. Counts beyond the last ring get the last
    /// radius.
    /// </summary>
    public float GetBattleRadiusByNum(int num)
    {
        if (m_circleCount != m_radius.Length)
        {
            Debug.LogError("Illegal Radius");
            return m_radius[m_circleCount - 1];
        }
        for (int i = 0; i < m_circleCount; i++)
        {
            if (num > everyCirclePosCount[i])
            {
                num -= everyCirclePosCount[i];
                continue;
            }
            return m_radius[i];
        }
        return m_radius[m_circleCount - 1];
    }

    public void SelectBattlePos(Vector3 troopStartPos)
    {
        int emptyPosCircleNum = GetEmptyPosCircleNum();
        if (emptyPosCircleNum < 0)
        {
            return;
        }
        int start = 0;
        for (int i = 0; i < emptyPosCircleNum; i++)
        {
            start += everyCirclePosCount[i];
        }
        int end = start + everyCirclePosCount[emptyPosCircleNum];
        float angleDiff = 0f;
        float minDiff = 360f;
        for (int j = start; j < end; j++)
        {
            if (!IsPosHasTroop[j])
            {
                Vector3 toTroop = GameUtils.GetVector3NoHeight(troopStartPos) - GameUtils.GetVector3NoHeight(base.transform.position);
                angleDiff = GameUtils.CalcRotateAngleBetween(base.transform.forward, toTroop);
                angleDiff = angleDiff - 180f - BattlePosRotY[j];
                if (angleDiff > 180f)
                {
                    angleDiff -= 360f;
                }
                else if (angleDiff < -180f)
                {
                    angleDiff += 360f;
                }
                if (Mathf.Abs(angleDiff) < minDiff)
                {
                    minDiff = Mathf.Abs(angleDiff);
                    m_selectPosIndex = j;
                }
            }
        }
    }

    /// <summary>
    /// Ring 0 holds m_firstCirclePosCount slots and each later ring holds the sum of all rings
    /// inside it, so 6 gives rings of 6, 6 and 12, and m_posCount totals 24 for three rings.
    /// </summary>
    public void CalcAllBattlePos()
    {
        if (m_circleCount != m_radius.Length)
        {
            Debug.LogError("Illegal Radius");
        }
        else
        {
            everyCirclePosCount = new int[m_circleCount];
            everyCirclePosCount[0] = m_firstCirclePosCount;
            m_posCount = m_firstCirclePosCount;
            for (int i = 1; i < everyCirclePosCount.Length; i++)
            {
                for (int j = 0; j < i; j++)
                {
                    everyCirclePosCount[i] += everyCirclePosCount[j];
                    m_posCount += everyCirclePosCount[j];
                }
            }
            BattlePos = new Vector3[m_posCount];
            BattlePosRotY = new float[m_posCount];
            IsPosHasTroop = new bool[m_posCount];
            m_posEmptyCount = m_posCount;
            float circleStartAngle = m_startAngle;
            float stepAngle = 0f;
            Vector3 forward = new Vector3(0f, 0f, 1f);
            Quaternion rotation = Quaternion.identity;
            int posIndex = 0;
            float posAngle = 0f;
            for (int k = 0; k < m_circleCount; k++)
            {
                stepAngle = 360f / (float)everyCirclePosCount[k];
                if (k != 0)
                {
                    // Rings after the first are shifted by half their own step: with 6 slots from
                    // angle 0, ring 0 uses 0, 60 ... 300 and ring 1 uses 30, 90 ... 330.
                    circleStartAngle = m_startAngle + stepAngle / 2f;
                }
                for (int l = 0; l < everyCirclePosCount[k]; l++)
                {
                    posAngle = circleStartAngle + (float)l * stepAngle;
                    rotation = Quaternion.Euler(new Vector3(0f, posAngle, 0f));
                    BattlePos[posIndex] = base.transform.position + rotation * forward * m_radius[k];
                    // Facing posAngle - 180 points the slot back toward the centre.
                    BattlePosRotY[posIndex] = posAngle - 180f;
                    posIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Slots are stored ring by ring, so the ring holding the lowest free index is the innermost
    /// one with room. With rings of 6, 6 and 12 and slot 8 as the first free one, the running total
    /// first exceeds 8 at ring 1.
    /// </summary>
    public int GetEmptyPosCircleNum()
    {
        if (m_posEmptyCount == 0)
        {
            Debug.LogError("No Empty Pos");
            return -1;
        }
        int index = 0;
        while (index < m_posCount && IsPosHasTroop[index])
        {
            index++;
        }
        if (index == m_posCount)
        {
            Debug.LogError("No Empty Pos And EmptyCount Not Correct");
            return -1;
        }
        int firstEmpty = index;
        int total = 0;
        for (index = 0; index < everyCirclePosCount.Length; index++)
        {
            total += everyCirclePosCount[index];
            if (total > firstEmpty)
            {
                break;
            }
        }
        return index;
    }

    public Vector3 GetBattlePosByIndex(int index)
    {
        return BattlePos[index];
    }

    public float GetBattleRotateByIndex(int index)
    {
        return BattlePosRotY[index];
    }

    public int GetBattlePosLength()
    {
        return BattlePosRotY.Length;
    }

    /// <summary>
    /// Adjusts the counter on every call without checking the old flag, so only a real change
    /// should be passed; repeating a value throws off the count that GetEmptyPosCircleNum checks
    /// first.
    /// </summary>
    public void SetPosHasTroop(int Index, bool hasTroop)
    {
        IsPosHasTroop[Index] = hasTroop;
        if (hasTroop)
        {
            m_posEmptyCount--;
        }
        else
        {
            m_posEmptyCount++;
        }
    }
}
