/*
 * Shows a leisure popup at a flod of 176 or more while its assigned RelicNPCPoint is in the Sleep
 * state. It re-evaluates only when the 176 threshold changes or isNeedUpdateOnce is set.
 */
using UnityEngine;

public class LodUIMapLeisurePop : LodControlBase
{
    public const float k_UIMapHideLod = 176.0f;

    public float curFlod = 0;

    public RelicNPCPoint targetPoint;
 
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        bool isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_UIMapHideLod) || isNeedUpdateOnce;
        if (isLodChange)
        {
            if (newLod.flod >= k_UIMapHideLod && CheckPointStateShow())
            {
                m_isInLodView = true;
            }
            else
            {
                m_isInLodView = false;
            }
        }

        isNeedUpdateOnce = false;
    }

    /// <summary>
    /// Returns false when no target point is assigned, so an unassigned popup stays hidden.
    /// </summary>
    bool CheckPointStateShow()
    {
        return null != targetPoint && targetPoint.curState == ERelicNPCState.Sleep;
    }

}
