/*
 * Shows the repair titan only at camera distances strictly above k_hide_patrolShip_flod,
 * recomputing m_isInLodView when that threshold is crossed or a forced update is pending, and
 * doing nothing while outside the camera view.
 */
using UnityEngine;

public class LodRepairTitan : LodControlBase {

    public float k_hide_patrolShip_flod = 198f;

     override public void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!m_isInCameraView)
        {
            return;
        }
        bool lodChange;
        lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_hide_patrolShip_flod) || isNeedUpdateOnce;
        if (lodChange)
        {
            if (newLod.flod > k_hide_patrolShip_flod)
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

}
