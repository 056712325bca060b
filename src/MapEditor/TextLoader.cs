/*
 * A static text table keyed by an outer and an inner string, with the language set to "cn" and a
 * default tag of "en"; getText returns the literal string "null" for any id.
 */
namespace MapEditor
{
	using System.Collections.Generic;
	using UnityEngine;
	
	public class TextLoader
	{
		public static Dictionary<string, Dictionary<string, string>> m_text;
		
		public static string m_language = "cn";
		
		public static string m_defaultTag = "en";
		
		public TextLoader()
		{
		}
		
		public static string getText(string id)
		{
			return "null";
		}
		
		public static void loadText()
		{
		}
		
		private static void addText(string language, string id, string text)
		{

		}
	}
}
