/*
 * Shows or hides the object: the first value, parsed as an integer, hides it when 0 and shows it
 * otherwise.
 */
using UnityEngine;

namespace MapEditor.Attributes
{
	public class ActiveAttribute
	{
		public ActiveAttribute()
		{
			
		}

		public static void OnManualChanged(CSerialize csObj, TemplateData d)
		{
			int i = int.Parse(d.values[0].ToString());
			if (i == 0)
			{
				csObj.gameObject.SetActive(false);
			}
			else
			{
				csObj.gameObject.SetActive(true);
			}
		}
	}
}
