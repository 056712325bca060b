/*
 * Applies pumpkin clown point data and battleID to the object's PumpkinClownPoint component when
 * one is present, and hands the object to the world map manager on destroy.
 */
using UnityEngine;

public class PointPumpkinClown
{
	public static void UpdatePoint (CPointBase info, GameObject obj)
	{
		CPointPumpkinClown clownInfo = info as CPointPumpkinClown;
        PumpkinClownPoint point = obj.GetComponent<PumpkinClownPoint>();
        if (point != null)
        {
            point.SetPointData(clownInfo);
            point.battleID = clownInfo.battleID;
        }
	}
	
	public static void DestroyPoint(CPointBase info, GameObject obj)
	{
		WorldMapMgr.getInstance().DestroyPoint(obj);
	}
}
