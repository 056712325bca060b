/*
 * Holds editor hooks that leave their inputs as they are: OnCustomInspectorGUI hands back the same
 * TemplateData, and GenIslandPos gives Vector3.zero for any input. m_csObj and m_date are static
 * and shared by all callers.
 */
namespace MapEditor.Attributes
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	
	public class GeneratorIslandAroundTowerAttribute
	{
		private const int k_template = 0;
		
		private const int k_layerCount = 1;
		
		private const int k_SynParamStart = 2;
		
		private static CSerialize m_csObj;
		
		private static TemplateData m_date;
		
		public GeneratorIslandAroundTowerAttribute()
		{
		}
		
		public static TemplateData OnCustomInspectorGUI(string attributeName, CSerialize csObj, TemplateData data)
		{
			return data;
		}
		
		private static void OnGenerate(string attributeName, CSerialize csObj, TemplateData data)
		{
		}
		
		public static IEnumerator GenerateCoroutine(GameObject gameObject)
		{
            // There is one yield, so a coroutine run on this enumerator ends on the frame after it
            // starts.
            yield return null;
		}
		
		private static Vector3 GenIslandPos(float baseAngle, int index, int allCnt, Vector3 posOff)
		{
			Vector3 result = Vector3.zero;
		    return result;
		}
	}
}
