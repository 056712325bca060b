/*
 * Declares inspector hooks that return the given TemplateData unchanged, alongside private struct
 * records for mine and temple level ranges and a buff id with wmin and wmax.
 */
namespace MapEditor.Attributes
{
	using UnityEngine;

	public class GeneratorIslandUnitAttribute
	{
		/// <summary>
		/// A struct, so each assignment copies its four ints, and default(SIslandSetting) has all
		/// of them at 0.
		/// </summary>
		private struct SIslandSetting
		{
			public int mineLevelMin;
			public int mineLevelMax;
			public int templeLevelMin;
			public int templeLevelMax;
		}

        private struct SBuffSetting
        {
            public int id;
            public int wmin;
            public int wmax;
        }
		
		private const int k_startArg = 2;
		
		private const int k_BuffLength = 2;
		
		private const int k_AnnlusLength = 5;
		
		public GeneratorIslandUnitAttribute()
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
