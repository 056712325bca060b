/*
 * Refreshes an NPCDepotB point: level, rotation and battle ID are copied, the point data is
 * stored, and the text is coloured in the enemy colour. The build and HP bars are initialised, and
 * SetState runs last.
 */
using UnityEngine;

public class PointNPCDepotB
{
				public static void UpdatePoint(CPointBase baseInfo, GameObject obj)
				{
								CPointNPCDepotB point = baseInfo as CPointNPCDepotB;
								NPCDepotBPoint npcPoint = obj.GetComponent<NPCDepotBPoint>();
								if (npcPoint != null) {

												npcPoint.SetLevelNumber(point.level, "Resource_Lv_Point");
												npcPoint.SetRotateY(point.rotateY);
												npcPoint.battleID = point.battleID;
												// The enemy colour is used whatever the owner.
												Color color = ForDemoFakeBase.m_enemyColor;
												npcPoint.SetPointData(point);
												npcPoint.SetTextColor(color);
												npcPoint.InitBuildInfoBar();
												npcPoint.InitMapHPInfo();
												// Runs after the data and both bars are set.
												npcPoint.SetState();
								}
				}
}
