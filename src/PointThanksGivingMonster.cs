/*
 * Applies Thanksgiving monster point data and battleID to the object's ThanksGivingMonsterPoint
 * component when one is present, and hands the object to the world map manager on destroy.
 */
using UnityEngine;

public class PointThanksGivingMonster
{
    public static void UpdatePoint(CPointBase info, GameObject obj) 
    {
        CPointThanksGivingMonster tginfo = info as CPointThanksGivingMonster;
        ThanksGivingMonsterPoint point = obj.GetComponent<ThanksGivingMonsterPoint>();
        if (point != null) 
        {
            point.SetPointData(tginfo);
            point.battleID = tginfo.battleID;
        }
	}
	
	public static void DestroyPoint(CPointBase info, GameObject obj) 
    {
        CPointThanksGivingMonster tginfo = info as CPointThanksGivingMonster;
        ThanksGivingMonsterPoint point = obj.GetComponent<ThanksGivingMonsterPoint>();
        WorldMapMgr.getInstance().DestroyPoint(obj);
	}
}
