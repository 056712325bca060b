using UnityEngine;

public class CityTouchSelect : MonoBehaviour
{
	public int id;
	/// <summary>
	/// Only a tap whose ray first hits this city's own collider (or a child's) within 10000 units
	/// reports this object's position.
	/// </summary>
	void Update ()
	{
		if (SwfInput.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay(SwfInput.mousePosition);
			RaycastHit hitInfo ;  
			if(Physics.Raycast(ray,out hitInfo,  10000.0f) && hitInfo.collider.transform.IsChildOf(transform)){
				Vector3 posTmp = Camera.main.WorldToScreenPoint(transform.position);
				// Converts to a 640x1136 virtual resolution with the origin at the top, truncated
				// to whole units; e.g. x=320 on a 1280-pixel-wide camera gives 160.
				posTmp.x = (int)(posTmp.x*640f/Camera.main.pixelWidth);
				posTmp.y =(int)((Screen.height-posTmp.y)*1136f/Camera.main.pixelHeight);

				LuaMessageMgr.SendMessage("SelectCity",posTmp.x+"|"+posTmp.y);
			}
		}
	}
}
