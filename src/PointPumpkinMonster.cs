/*
 * Applies pumpkin monster point data and battleID to the object's PumpkinMonsterPoint component
 * when one is present; destruction goes to the world map manager.
 */
using UnityEngine;

public class PointPumpkinMonster
{
	public static void UpdatePoint (CPointBase info, GameObject obj) 
	{
		CPointPumpkinMonster monsterInfo = info as CPointPumpkinMonster;
        PumpkinMonsterPoint point = obj.GetComponent<PumpkinMonsterPoint>();
        if (point != null)
        {
            point.SetPointData(monsterInfo);
            // battleID is read through the cast, so info must be a CPointPumpkinMonster whenever
            // the component exists.
            point.battleID = monsterInfo.battleID;
        }
	}
	
	public static void DestroyPoint(CPointBase info, GameObject obj)
    {
        CPointPumpkinMonster monsterInfo = info as CPointPumpkinMonster;
        PumpkinMonsterPoint monsterPoint = obj.GetComponent<PumpkinMonsterPoint>();
		WorldMapMgr.getInstance().DestroyPoint(obj);
        
	}
}
