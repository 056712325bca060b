/*
 * Laser variant that holds several beam objects and activates only the one at the given index,
 * clamping indexes past the end to the last beam.
 */
using UnityEngine;

public class FVMotherShipMoreLaserControl : FVMotherShipLaserControl 
{
    public GameObject[] lasers;

    public override void SetMoreLaserShow(int index)
    {
        if(lasers.Length < 0)
            return;

        if (index > lasers.Length - 1)
            index = lasers.Length - 1;

        SetShow(index);
    }

    public void SetShow(int index)
    {
        // Null entries are logged and skipped, and every other entry is switched on or off.
        for (int i = 0; i < lasers.Length; ++i)
        {
            if (lasers[i] == null)
                Debug.LogError("lasers " + i + " is null"); 
            else
                GameUtils.TrySetAcitve(lasers[i], i == index);
        }
    }

    	
}
