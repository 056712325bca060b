/*
 * Refreshes an alliance flag object from a CPointAllianceFlag record. State and the end, delete
 * and recovery times are set first. The build info bar is then created and coloured by owner, and
 * the burn, active and union icon states are applied. The bar is initialised and CheckUpdate
 * called last. Everything is skipped when the component's txt is null.
 */
using UnityEngine;

public class PointAllianceFlag
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								CPointAllianceFlag point = info as CPointAllianceFlag;
								AllianceFlagPoint demoPoint = obj.GetComponent<AllianceFlagPoint>();

								if (demoPoint.txt != null) {
												string nameStr = point.unionName;
												// The colour is picked from the owner alone; -1
												// passes no union side.
												Color color = MiniMapMgr.GetTxtColorByOwner(point.owner, false, -1);

												demoPoint.owner = point.owner;
												int icon = int.Parse(point.unionIcon);

												demoPoint.SetState(point.state);
												demoPoint.SetEndTime(point.endTime);
												demoPoint.SetDelTime(point.delTime);
												demoPoint.SetRecoveryTime(point.nextTime);
												demoPoint.SetPercentPro(point.percentPro);

												// This second assignment from the base record is the
												// owner value that the later calls see.
												demoPoint.owner = info.owner;

												demoPoint.InitBuildInfoBar();
												demoPoint.SetColor(color);
												demoPoint.SetBuildStateColor(color);
												demoPoint.SetBuildStateName(string.Empty);
												demoPoint.SetIsBurn(point.isBurn);
												demoPoint.SetIsActive(point.isActive);
												// The circle animation follows the same isActive
												// flag as the active state.
												demoPoint.SetCircleAnim(point.isActive);
												demoPoint.SetBuildUnionIcon(point.unionIcon);

												// Runs only after InitBuildInfoBar and the setters
												// above have filled the bar's data.
												demoPoint.buildInfoBar.InitBuildInfo();
												demoPoint.CheckUpdate();
								}
				}
}
