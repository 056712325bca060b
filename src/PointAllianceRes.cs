/*
 * Refreshes an alliance resource point from a CPointAllianceRes record. Resource type, state,
 * timers, mine level and gather icon are set, then the info bar is built with the union name in
 * the owner colour. The bar is then initialised and CheckUpdate called. Nothing runs when the
 * component's txt is null.
 */
using UnityEngine;

public class PointAllianceRes
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								CPointAllianceRes point = info as CPointAllianceRes;
								AllianceResPoint demoPoint = obj.GetComponent<AllianceResPoint>();

								if (demoPoint.txt != null) {
												string nameStr = point.unionName;
												Color color = MiniMapMgr.GetTxtColorByOwner(point.owner, false, -1);

												demoPoint.owner = point.owner;
												string flag = point.unionFlag;
												demoPoint.SetResType(point.resType);
												demoPoint.SetState(point.state);
												demoPoint.SetEndTime(point.endTime);
												demoPoint.SetDelTime(point.delTime);
												demoPoint.SetRefreshTime(point.refreshTime);
												// The level label uses the "Resource_LV" key, unlike
												// the "Resource_Lv_Point" key in the monster and
												// boss points.
												demoPoint.SetSuperMineLevel(point.level, "Resource_LV");
												// The gather icon depends on gather count, owner and
												// refresh time together.
												demoPoint.SetGatherIcon(point.gatherCnt, point.owner, point.refreshTime);

												demoPoint.InitBuildInfoBar();
												demoPoint.SetBuildName(color, nameStr);
												demoPoint.SetBuildStateColor(color);
												demoPoint.SetBuildStateName(string.Empty);
												demoPoint.SetBuildUnionIcon(point.unionIcon);

												// Runs after InitBuildInfoBar and the name, colour
												// and icon setters.
												demoPoint.buildInfoBar.InitBuildInfo();
												demoPoint.CheckUpdate();
								}
				}
}
