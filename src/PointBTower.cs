/*
 * Prepares a BTower point and links it to the object at its target position. A PointViewReporter
 * is attached or reused and given the view key and position. The end time and target position go
 * onto ForDemoFakeBTower. The target object is found through the world map's tile and position
 * dictionaries and stored as mTower.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointBTower
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								PointViewReporter viewReport = obj.GetComponent<PointViewReporter>();
								if (viewReport == null) {
												// The reporter is added on the first update and
												// reused on every later one.
												viewReport = obj.AddComponent<PointViewReporter>();
								}
								string viewKey;
								info.TryGet<string>("viewKey", out viewKey);
								viewReport.Init(viewKey, info.pos);
								ForDemoFakeBTower demoPoint = obj.GetComponent<ForDemoFakeBTower>();
								double endTime;
								info.TryGet<double>("endTime", out endTime);
								if (demoPoint != null) {
												demoPoint.bTowerEndTime = endTime;
												// TryGet writes the target position straight into
												// the component's beToPos field.
												info.TryGet<int>("beToPos", out demoPoint.beToPos);
												int beToPos = demoPoint.beToPos;
												// The outer mapInfo dictionary is keyed by view tile
												// index and each inner dictionary by position, so
												// the position is converted to its tile before the
												// lookups.
												int beToViewIndex = WorldMapConfig.PosToViewTile(beToPos);
												if (WorldMapMgr.getInstance().mapInfo.ContainsKey(beToViewIndex)) {
																Dictionary<int, CPointBase> pointInfo = WorldMapMgr.getInstance().mapInfo[beToViewIndex];
																// Linking happens only while the map is shown and
																// not loading; otherwise mTower keeps whatever it
																// held.
																if (Loading.IsMap && !Loading.IsLoading) {
																				if (pointInfo.ContainsKey(beToPos)) {
																								CPointBase toPointInfo = pointInfo[beToPos];
																								string toPointObjName = toPointInfo.gameObjectName;
																								// An empty object name, or a failed lookup, leaves
																								// mTower unchanged.
																								if (toPointObjName != string.Empty) {
																												GameObject toPointObj = WorldMapMgr.getInstance().FindPointObject(toPointObjName);
																												if (toPointObj != null) {
																																demoPoint.mTower = toPointObj;
																												}
																								}
																				}
																}
												}
								}
				}
}
