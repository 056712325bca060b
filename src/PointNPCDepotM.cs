/*
 * Refreshes an NPCDepotM point: it stores the record, colours the text with the enemy colour
 * regardless of owner, builds the info bar and calls CheckUpdate.
 */
using UnityEngine;

public class PointNPCDepotM
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								CPointNPCDepotM point = info as CPointNPCDepotM;
								NPCDepotMPoint demoPoint = obj.GetComponent<NPCDepotMPoint>();
								if (demoPoint != null) {
												Color color = ForDemoFakeBase.m_enemyColor;
												demoPoint.SetPointData(point);
												demoPoint.SetTextColor(color);
												demoPoint.InitBuildInfoBar();
												demoPoint.CheckUpdate();
								}
				}
}
