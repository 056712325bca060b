/*
 * Refreshes an alliance turret object from a CPointAllianceTurret record. State and the end and
 * delete times are set, then the info bar is built with the union name in the owner colour and the
 * union icon. The bar is then initialised and CheckUpdate called. Nothing runs when txt is null.
 */
using UnityEngine;

public class PointAllianceTurret
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								CPointAllianceTurret point = info as CPointAllianceTurret;
								AllianceTurretPoint demoPoint = obj.GetComponent<AllianceTurretPoint>();

								if (demoPoint.txt != null) {
												string nameStr = point.unionName;
												string name = point.unionName;
												Color color = MiniMapMgr.GetTxtColorByOwner(point.owner, false, -1);

												demoPoint.owner = point.owner;
												string flag = point.unionFlag;

												// Only state and two timers apply here; the turret
												// gets no recovery time or progress.
												demoPoint.SetState(point.state);
												demoPoint.SetEndTime(point.endTime);
												demoPoint.SetDelTime(point.delTime);

												demoPoint.InitBuildInfoBar();
												demoPoint.SetBuildName(color, nameStr);
												demoPoint.SetBuildStateColor(color);
												demoPoint.SetBuildStateName(string.Empty);
												demoPoint.SetBuildUnionIcon(point.unionIcon);

												// Called once the bar has been built and filled.
												demoPoint.buildInfoBar.InitBuildInfo();

												demoPoint.CheckUpdate();
								}

				}
}
