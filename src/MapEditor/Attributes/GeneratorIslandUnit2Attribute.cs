/*
 * Declares inspector hooks that return the given TemplateData unchanged. Private setting records
 * hold mine and temple level ranges and a buff id with wmin and wmax.
 */
namespace MapEditor.Attributes
{
	using UnityEngine;
	
	public class GeneratorIslandUnit2Attribute
	{
		/// <summary>
		/// A class with zero-initialised fields, so assigning an instance shares it rather than
		/// copying it, unlike the struct form in GeneratorIslandUnitAttribute.
		/// </summary>
		private class SIslandSetting
		{
			public int mineLevelMin = 0;
			
			public int mineLevelMax = 0;
			
			public int templeLevelMin = 0;
			
			public int templeLevelMax = 0;
		}
		
		private class SBuffSetting
		{
			public int id = 0;
			
			public int wmin = 0;
			
			public int wmax = 0;
		}
		
		private const int k_startArg = 2;
		
		private const int k_annlusDataLength = 8;
		
		private const int k_buffDataLength = 2;
		
		public GeneratorIslandUnit2Attribute()
		{
		}
		
		public static void OnManualChanged(CSerialize csObj, TemplateData d)
		{
		}
		
		public static TemplateData OnCustomInspectorGUI(string attributeName, CSerialize csObj, TemplateData data)
		{
		    return data;
		}
		
		private static void OnGenerate(string attributeName, CSerialize csObj, TemplateData data)
		{
		}
	}
}
