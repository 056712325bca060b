/*
 * Declares TowerMarkAttribute hooks: OnManualChanged has an empty body, and OnCustomInspectorGUI
 * returns the data it receives.
 */
namespace MapEditor.Attributes
{
	using UnityEngine;
	
	public class TowerMarkAttribute
	{
		public TowerMarkAttribute()
		{
		}
		
		public static void OnManualChanged(CSerialize csObj, TemplateData data)
		{
		}
		
		public static TemplateData OnCustomInspectorGUI(string attributeName, CSerialize csObj, TemplateData data)
		{
			return data;
		}
	}
}
