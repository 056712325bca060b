/*
 * Acts on the headquarters that owns an animated city model, found three parents up from this
 * object. If that headquarters' playerID matches the current role, it is refreshed from role data
 * and its buildings are repositioned. Otherwise the map point is removed through WorldMapMgr.
 * DelayRemove does the same after one second, and DestroySelf holds any "_up" clip at its first
 * frame.
 */
using System.Collections;
using UnityEngine;

public class CityMoveAnimController : MonoBehaviour {
	
	public CityMoveAnimController()
	{
		
	}
	
	public void RemoveCity()
	{
		Remove();
	}
	
	/// <summary>
	/// This must be run with StartCoroutine. The parent chain is read only after the wait, so
	/// reparenting within that second changes which object is affected.
	/// </summary>
	public IEnumerator DelayRemove()
	{
		yield return new WaitForSeconds(1.0f);
		GameObject go = gameObject.transform.parent.parent.parent.gameObject;
		ForDemoFakeHeadQuaters hq = go.GetComponent<ForDemoFakeHeadQuaters>();
		if(hq.playerID == RoleMgr.CurrentRole.playerID)
		{
			hq.FixDataByCurRoleInfo();
			CityBuildingMgr.getInstance().FixCityBuildingsPos(hq);
		}
		else
		{
			WorldMapMgr.getInstance().DestroyPoint(gameObject.transform.parent.parent.parent.gameObject, false);
		}
	}
	
	public void Remove()
	{
		// There must be at least three ancestors, and the third must carry ForDemoFakeHeadQuaters;
		// otherwise this throws.
		GameObject go = gameObject.transform.parent.parent.parent.gameObject;
		ForDemoFakeHeadQuaters hq = go.GetComponent<ForDemoFakeHeadQuaters>();
		if(hq.playerID == RoleMgr.CurrentRole.playerID)
		{
			hq.FixDataByCurRoleInfo();
			CityBuildingMgr.getInstance().FixCityBuildingsPos(hq);
		}
		else
		{
			WorldMapMgr.getInstance().DestroyPoint(gameObject.transform.parent.parent.parent.gameObject, false);
		}
	}
	
	public void DestroySelf()
	{
		if(animation)
		{
			foreach(AnimationState state in animation)
			{
				if(state.name.Contains("_up"))
				{
					// Playing the clip, then setting time 0 and speed 0, freezes it on its first
					// frame.
					animation.Play(state.name);
					animation[state.name].time = 0;
					animation[state.name].speed = 0;
				}
			}
		}
	}
}
