/*
 * Keeps a textured plane under the object: OnManualChanged reuses or creates the display child,
 * sets its main texture to the background image chosen by the first value, then notifies the
 * object.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	public class BackgroundAttribute
	{
		public BackgroundAttribute()
		{
			
		}
        
		public static void OnManualChanged(CSerialize csObj, TemplateData d)
		{
			GameObject parent = csObj.gameObject;
			GameObject displayPlane = null;

			// Ends holding the last child; a new plane is created only when there are no children
			// at all.
			foreach (Transform child in parent.transform)
			{
				displayPlane = child.gameObject;
			}
			
			if (displayPlane == null)
			{
				GameObject prefab = PrefabManager.Instance.GetPefab("Background", "background") as GameObject;
				displayPlane = ObjectManager.Instance.Instantiate(csObj.gameObject, prefab);
				displayPlane.transform.localPosition = Vector3.zero;
			}

			MeshRenderer mr = displayPlane.GetComponent<MeshRenderer>();
			
			Texture image = PrefabManager.Instance.GetPefab("BackgroundImg", (int)d.values[0]) as Texture;
			mr.material.SetTexture("_MainTex", image);

			csObj.OnAttributeValueChangedByName(d.name);
		}
	}
}
