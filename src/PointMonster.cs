/*
 * Refreshes a monster point from a CPointMonster record. Level and side are set and the LodMonster
 * is enabled. The boat mesh's MonsterDisplay is rebuilt from displayArray, and the mesh LOD is
 * marked for a single update. The scout marker is set last. Nothing runs when the object lacks
 * MonsterPoint.
 */
using UnityEngine;

public class PointMonster
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								CPointMonster point = info as CPointMonster;
								MonsterPoint demoPoint = obj.GetComponent<MonsterPoint>();
								if (demoPoint != null) {
												demoPoint.level = point.level;
												demoPoint.strategySide = point.strategySide;
												demoPoint.SetLevelNumber(demoPoint.level, "Resource_Lv_Point");
												LodMonster lm = obj.GetComponent<LodMonster>();
												// LodMonster must be on the object, since it is
												// enabled without a null check.
												lm.enabled = true;
												if (demoPoint.mesh) {
																MonsterCreateBoats mesh = demoPoint.mesh.GetComponent<MonsterCreateBoats>();
																mesh.CheckTutorialPos();

																// displayArray needs at least five entries; the
																// fifth, the y defence value, goes only into the
																// MonsterDisplay constructor.
																int stronghold_id = point.displayArray[0];
																int group_id = point.displayArray[1];
																int boss_level = point.displayArray[2];
																int boss_defencex = point.displayArray[3];
																int boss_defencey = point.displayArray[4];

																mesh.monsterDisplay = new MonsterDisplay(stronghold_id, group_id, boss_level, boss_defencex, boss_defencey);
																mesh.SetMonsterDisplay(stronghold_id, group_id, boss_level, boss_defencex, false);
												} else {
																Debug.LogError("mistake refresh monster");
												}
												LodMonster lcb_mesh = demoPoint.mesh.GetComponent<LodMonster>();
												if (lcb_mesh) {
																// Set after the display rebuild above.
																lcb_mesh.isNeedUpdateOnce = true;
												}
												{//侦查标识
																int scoutState = point.scoutState;
																// Any positive scoutState shows the marker; zero or
																// less hides it.
																demoPoint.SetScoutState(scoutState > 0);
												}
								}
				}
}
