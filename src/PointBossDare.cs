/*
 * Handles BossDare points. UpdatePoint copies the record onto BossDarePoint, resets its state to
 * -1 and stores the battle ID. DestroyPoint decides by boss type whether the object is removed now
 * or kept visible for a disappear or death state. SetPointMeshShow re-enables the mesh for the
 * kept cases.
 */
using UnityEngine;
public class PointBossDare
{
				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								CPointBossDare point = info as CPointBossDare;
								BossDarePoint demoPoint = obj.GetComponent<BossDarePoint>();
								if (demoPoint != null) {
												demoPoint.SetPointData(point);
												// The state is reset with -1 on every update.
												demoPoint.SetState(-1);
												demoPoint.battleID = point.battleID;
								}
				}


				public static void DestroyPoint(CPointBase info, GameObject obj)
				{
								CPointBossDare point = info as CPointBossDare;
								BossDarePoint demoPoint = obj.GetComponent<BossDarePoint>();

								// Type 1 is removed at once and type 3 always stays to play its
								// disappear state. Type 2 is removed only when it is not
								// energizing; otherwise it stays and shows its dead state. Any
								// other type leaves the object as it is.
								int bossType = demoPoint.GetBossType();

								if (bossType == 1)
								{
												WorldMapMgr.getInstance().DestroyPoint(obj, false);
								}
								else if (bossType == 3)
								{
												SetPointMeshShow(demoPoint);
												demoPoint.SetDisappearState();
								}
								else if (bossType == 2)
								{
												if(!demoPoint.IsEnergizing())
												{
																WorldMapMgr.getInstance().DestroyPoint(obj, false);
												}
												else 
												{
																SetPointMeshShow(demoPoint);
																demoPoint.SetDeadState();
												}
								}

				}

				/// <summary>
				/// Activates the mesh only when it is inactive; point.mesh must be set.
				/// </summary>
				public static void SetPointMeshShow(ForDemoFakeBase point)
				{
								GameObject mesh = point.mesh;
								if(!mesh.activeSelf)
												mesh.SetActive(true);
				}
}
