/*
 * Pushes relic center data into the world map manager's relic base record for this position. If
 * the object has a RelicCenterPoint, it then refreshes the owner, battle state, rotation, text
 * color, info bar, HP display and shield in a fixed order.
 */
using UnityEngine;


public class PointRelicCenter
{
    public static void UpdatePoint(CPointBase info, GameObject obj) 
    {
        CPointRelicCenter ralicInfo = info as CPointRelicCenter;
        // Runs even when the component is missing, so the map's relic record stays current without
        // a view.
        WorldMapMgr.getInstance().UpdateRelicBaseElement(ralicInfo.pos, ralicInfo.relicBStates);
        RelicCenterPoint point = obj.GetComponent<RelicCenterPoint>();
        if (point != null)
        {
            Color txtcolor = MiniMapMgr.GetTxtColorByOwner(ralicInfo.owner);
            point.owner = ralicInfo.owner;
            point.SetBstateInBattle(ralicInfo.relicBStates);
            point.SetMeshRotate();
            point.SetPointData(ralicInfo);
            point.SetTextColor(txtcolor);
            point.owner = info.owner;
            point.SetState();
            point.InitBuildInfoBar();
            point.SetBuildInfoBar();
            point.CheckUpdateHP();
            point.CheckUpdate();
            point.InitMapHPInfo();
            point.SetRelicShield();
        }
    }
}
