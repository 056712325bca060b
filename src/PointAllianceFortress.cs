/*
 * Refreshes an alliance fortress object from a CPointAllianceFortress record. State, timers and
 * progress are set first, then the info bar is built and given a bracketed name in the owner
 * colour, burn state and union icon. The bar is then initialised and CheckUpdate called. Nothing
 * runs when txt is null.
 */
using UnityEngine;

public class PointAllianceFortress
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								CPointAllianceFortress point = info as CPointAllianceFortress;
								AllianceFortressPoint demoPoint = obj.GetComponent<AllianceFortressPoint>();

								if (demoPoint.txt != null) {
												// For example, name "North" and union "Fleet" give
												// "[North]Fleet".
												string nameStr = "[" + point.name + "]" + point.unionName;

												Color color = MiniMapMgr.GetTxtColorByOwner(point.owner, false, -1);

												demoPoint.owner = point.owner;
												int icon = int.Parse(point.unionIcon);

												demoPoint.SetState(point.state);
												demoPoint.SetEndTime(point.endTime);
												demoPoint.SetDelTime(point.delTime);
												demoPoint.SetRecoveryTime(point.nextTime);
												demoPoint.SetPercentPro(point.percentPro);
												// This base-record owner replaces the value assigned
												// above before the bar is built.
												demoPoint.owner = info.owner;

												demoPoint.InitBuildInfoBar();
												demoPoint.SetBuildName(color, nameStr);
												demoPoint.SetBuildStateColor(color);
												demoPoint.SetBuildStateName(string.Empty);
												demoPoint.SetIsBurn(point.isBurn);
												demoPoint.SetBuildUnionIcon(point.unionIcon);

												// Initialised only after every setter has run.
												demoPoint.buildInfoBar.InitBuildInfo();
												demoPoint.CheckUpdate();
								}

				}
}
