/// <summary>
/// Each of the four classes refreshes the world-map component on a GameObject from a point record.
/// UpdatePoint casts the CPointBase to its own subtype, looks up the matching component, and does
/// nothing if the object lacks it. Air-drop and war points hand the record to SetData and take
/// owner from it. Depot and dock points set owner, state, end time and delete time, then build the
/// info bar from the owner-based text colour, the union name and the icon.
/// </summary>
public class PointAllianceCSAirDrop
{
	public static void UpdatePoint(CPointBase info, UnityEngine.GameObject obj)
	{
		CPointAllianceCSAirDrop cpLMO = info as CPointAllianceCSAirDrop;
		AllianceCSAirDropPoint wAC = obj.GetComponent<AllianceCSAirDropPoint>();
		if (wAC != null)
		{
			wAC.SetData(cpLMO);
			wAC.owner = info.owner;
			// The air-drop point always gets state -1 instead of a value from the record.
			wAC.SetState (-1);
			wAC.InitBuildInfoBar ();
			wAC.SetType ();
		}
	}
}
public class PointAllianceCSWar
{
	public static void UpdatePoint(CPointBase info, UnityEngine.GameObject obj)
	{
		CPointAllianceCSWar cpLMO = info as CPointAllianceCSWar;
		AllianceCSWarPoint wAC = obj.GetComponent<AllianceCSWarPoint>();
		if (wAC != null)
		{
			wAC.owner = cpLMO.owner;
			int iIcon = int.Parse(cpLMO.unionIcon);
			wAC.SetData(cpLMO);
			wAC.owner = info.owner;
			wAC.InitBuildInfoBar();
			wAC.CheckUpdate();
			wAC.SetState();
		}
	}
}
public class PointAllianceDepot
{
	public static void UpdatePoint(CPointBase info, UnityEngine.GameObject obj)
	{
		CPointAllianceDepot cpLMO = info as CPointAllianceDepot;
		AllianceDepotPoint wAC = obj.GetComponent<AllianceDepotPoint>();
		if (wAC != null)
		{
            string unionFlag = cpLMO.unionName; //联盟名
            string txt = cpLMO.unionName;
			UnityEngine.Color color = MiniMapMgr.GetTxtColorByOwner(cpLMO.owner,false);
			wAC.owner = cpLMO.owner;
			wAC.SetState(cpLMO.state);
			wAC.SetEndTime(cpLMO.endTime);
			wAC.SetDelTime(cpLMO.delTime);
            wAC.SetBuildInfoBar(color, txt, cpLMO.unionIcon);
			wAC.CheckUpdate();
		}
	}
}


public class PointAllianceDock
{
	public static void UpdatePoint(CPointBase info, UnityEngine.GameObject obj)
	{
		CPointAllianceDock cpLMO = info as CPointAllianceDock;
		AllianceDockPoint wAC = obj.GetComponent<AllianceDockPoint>();
		if (wAC != null)
		{
            string unionFlag = cpLMO.unionName; //联盟名
            string txt = cpLMO.unionName;
			UnityEngine.Color color = MiniMapMgr.GetTxtColorByOwner(cpLMO.owner,false);
			wAC.owner = cpLMO.owner;
			wAC.SetState(cpLMO.state);
			wAC.SetEndTime(cpLMO.endTime);
			wAC.SetDelTime(cpLMO.delTime);
			// The dock differs from the depot only by also passing the record to SetData.
			wAC.SetData(cpLMO);
            wAC.SetBuildInfoBar(color, txt, cpLMO.unionIcon);
			wAC.CheckUpdate();
		}
	}
}
