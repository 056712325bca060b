/*
 * Passes a relic NPC's position, relicBIndex and relicState to the world map manager. When a
 * RelicNPCPoint is attached, it then sets its owner, data, text color, mesh and direction, info
 * bar and state.
 */
using UnityEngine;


public class PointRelicNPC
{
    public static void UpdatePoint(CPointBase info, GameObject obj) 
    {
        CPointRelicNPC ralicInfo = info as CPointRelicNPC;
        WorldMapMgr.getInstance().UpdateRelicBaseElement(ralicInfo.pos, ralicInfo.mPos, ralicInfo.relicBIndex, ralicInfo.relicState);
        RelicNPCPoint point = obj.GetComponent<RelicNPCPoint>();
        if (point != null)
        {
            Color txtcolor = MiniMapMgr.GetTxtColorByOwner(ralicInfo.owner);
            point.owner = ralicInfo.owner;
            point.SetPointData(ralicInfo);
            point.SetTextColor(txtcolor);
            point.owner = info.owner;
            point.SetMeshAndDir();
            point.InitBuildInfoBar();
            point.CheckUpdate();
            point.InitMapHPInfo();
            // SetState comes last, after the data, mesh and info bar are already in place.
            point.SetState();
        }
    }
}
