/*
 * Applies an elite boss point record to its map object. The record is copied onto the
 * AllianceEliteBossPoint component, and the LOD controller is switched back on. The boat mesh's
 * MonsterDisplay is rebuilt from displayArray, and the mesh LOD is marked for a single update.
 * Scout marker, owner flag, point data and HP display are set last. Nothing runs when the object
 * has no AllianceEliteBossPoint.
 */
using UnityEngine;

public class PointAllianceEliteBoss
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								// The as-cast gives null when info is some other point type, so
								// info must really be a CPointAllianceEliteBoss.
								CPointAllianceEliteBoss point = info as CPointAllianceEliteBoss;
								AllianceEliteBossPoint demoPoint = obj.GetComponent<AllianceEliteBossPoint>();
								if (demoPoint != null) {
												demoPoint.level = point.level;
												demoPoint.strategySide = point.strategySide;
												demoPoint.SetLevelNumber(demoPoint.level, "Resource_Lv_Point");
												LodControlBase lcb = obj.GetComponent<LodControlBase>();
												lcb.enabled = true;

												if (demoPoint.mesh) {
																MonsterCreateBoats mesh = demoPoint.mesh.GetComponent<MonsterCreateBoats>();
																mesh.CheckTutorialPos();

																// displayArray needs at least five entries, read in
																// order as stronghold, group, boss level and the two
																// defence values. The fifth value goes only into the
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
												LodControlBase lcb_mesh = demoPoint.mesh.GetComponent<LodControlBase>();
												if (lcb_mesh) {
																// Set only after the display has been rebuilt above.
																lcb_mesh.isNeedUpdateOnce = true;
												}
												{//侦查标识
																int scoutState = point.scoutState;
																// Any positive scoutState shows the marker; zero or
																// a negative value hides it.
																demoPoint.SetScoutState(scoutState > 0);
												}
												demoPoint.ShowMapFlagByOnwer(point.playerIcon);
												demoPoint.SetMapFlagPosOffset();
												demoPoint.SetPointData(point);
												demoPoint.InitMapHPInfo();
								}
				}
}
