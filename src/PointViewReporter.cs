/*
 * Reports this object's camera viewport position to a Lua handler, keyed by the key and pos given
 * in Init, in each frame where the main camera has moved since the last report.
 */
using UnityEngine;

public class PointViewReporter : MonoBehaviour {
	
	private int pos;
	private string key;
	private Vector3 recordPos;
	
	public void Init(string key, int pos)
	{
		this.key = key;
		this.pos = pos;
	}
	
	private void Update()
	{
		// recordPos starts as Vector3.zero, so a camera resting at the origin is not reported
		// until it moves.
		if(Camera.main != null && recordPos != Camera.main.transform.position)
		{
			Vector3 v = Camera.main.WorldToViewportPoint(transform.position);
            LuaSetPosView fun = LuaMessageWrapper.Instance.GetLuaFunction<LuaSetPosView>(LuaMessageID.SetPosView);
            if (fun != null)
                fun(key, pos, v.x, v.y, null);
			
			recordPos = Camera.main.transform.position;
		}
	}
}
