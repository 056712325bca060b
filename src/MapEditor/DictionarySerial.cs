/*
 * Declares DictionarySerial with only an empty constructor and no members.
 */
namespace MapEditor
{
	using System.Xml.Serialization;
	using UnityEngine;
	
	public class DictionarySerial
	{
		public DictionarySerial()
		{
		}
	}
}
