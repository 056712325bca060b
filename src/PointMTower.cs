/*
 * Refreshes an MTower point, from either a raw dictionary or a typed CPointMTower. Both overloads
 * reset the text and icon faces and set the name with towerName in the union slot. They then set
 * the parsed union icon, the check point and the centre flag, and the occupation, end and recovery
 * times. The dictionary overload colours the text by matching the owner against the Friendly
 * constant. The typed one asks MiniMapMgr for the colour and also sets attack count and world boss
 * collider visibility. Both do nothing when txt is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointMTower
{
				public static void UpdatePoint(Dictionary<string, object> info, GameObject obj)
				{
								ForDemoFakeMTower demoPoint = obj.GetComponent<ForDemoFakeMTower>();

								if (demoPoint.txt != null) {
												demoPoint.txtFace.Init();
												demoPoint.iconFace.Init();

												// Values are cast directly. A missing key throws
												// KeyNotFoundException, and a wrongly boxed value
												// throws InvalidCastException; checkPoint must be a
												// boxed int and the three times boxed doubles.
												string name = (string)info["name"];
												string towerName = (string)info["towerName"];

												#region Set Name UI
												TxtBtn txtBtn = demoPoint.txt.GetComponent<TxtBtn>();

												txtBtn.m_name = name;
												txtBtn.m_unionName = towerName;
												// The tower name fills the union-name slot of the
												// label.
												txtBtn.SetText(txtBtn.m_unionName, txtBtn.m_name, false);

												// Enemy colour is the default; only an owner exactly
												// equal to the Friendly constant gets the friend
												// colour.
												Color color = demoPoint.enemyColor;
												if (demoPoint.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly")) {
																color = demoPoint.friendColor;
												}
                                        
												txtBtn.SetColor(color);

												demoPoint.ShowText();
												#endregion

												#region Set Icon
												string unionFlag = (string)info["unionFlag"];
												// unionIcon arrives as a string; non-numeric text
												// makes int.Parse throw before SetIcon.
												int unionIcon = int.Parse((string)info["unionIcon"]);

												demoPoint.SetIcon(unionIcon);
												#endregion

												demoPoint.checkPoint = (int)info["checkPoint"];
												// checkPoint is assigned before SetInfoBar, and the
												// centre flag before SetIconTextPos.
												demoPoint.SetInfoBar();

												// Only a check point of exactly 4 sets the centre
												// flag.
												demoPoint.isCenterMTower = (int)info["checkPoint"] == 4;
												demoPoint.SetIconTextPos();

												demoPoint.SetOccTime((double)info["occTime"]);
												demoPoint.SetEndTime((double)info["endTime"]);
												demoPoint.SetRecoveryTime((double)info["recoveryTime"]);
								}
				}
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								CPointMTower point = info as CPointMTower;
								ForDemoFakeMTower demoPoint = obj.GetComponent<ForDemoFakeMTower>();

								if (demoPoint.txt != null) {
												demoPoint.txtFace.Init();
												demoPoint.iconFace.Init();

												string name = point.name;
												string towerName = point.towerName;

												#region Set Name UI
												TxtBtn txtBtn = demoPoint.txt.GetComponent<TxtBtn>();

												txtBtn.m_name = name;
												txtBtn.m_unionName = towerName;
												txtBtn.SetText(txtBtn.m_unionName, txtBtn.m_name, false);

												// The colour is picked from the owner alone, with no
												// union side.
												Color color = MiniMapMgr.GetTxtColorByOwner(demoPoint.owner, false, -1);

												txtBtn.SetColor(color);

												demoPoint.ShowText();
												#endregion

												#region Set Icon
												string unionFlag = point.unionFlag;
												// int.Parse throws on non-numeric icon text,
												// stopping the update before the icon and timers.
												int unionIcon = int.Parse(point.unionIcon);

												demoPoint.SetIcon(unionIcon);
												#endregion

												demoPoint.checkPoint = point.checkPoint;
												demoPoint.SetInfoBar();

												demoPoint.isCenterMTower = point.checkPoint == 4;
												demoPoint.SetIconTextPos();

												demoPoint.SetOccTime(point.occTime);
												demoPoint.SetEndTime(point.endTime);
												demoPoint.SetRecoveryTime(point.recoveryTime);

                        demoPoint.SetBattleAtkCnt(point.battleAtkCnt);

                        // extraArgs must hold at least one element; the first is cast to int.
                        var worldBossColliderType = (int)point.extraArgs[0];
                        demoPoint.SetWorldBossColliderVisible(worldBossColliderType);                    
								}
				}
}
