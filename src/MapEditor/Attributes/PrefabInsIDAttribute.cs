/*
 * Keeps a static table from a string key to lists of prefab instance ids, created on first use.
 * GetPrefabInsID reads an object's id from values[0]. OnObjectDestroy takes that id out of the
 * list filed under the object's debugValues[0].
 */
namespace MapEditor.Attributes
{
	using System.Collections.Generic;
	
	public class PrefabInsIDAttribute
	{
		private static Dictionary<string, List<int>> m_prefabInsIDs = null;
		
		private static Dictionary<string, List<int>> prefabInsIDs
		{
			get
			{
				// Creating the table on first access means the property never returns null.
				if (PrefabInsIDAttribute.m_prefabInsIDs == null)
				{
					PrefabInsIDAttribute.m_prefabInsIDs = new Dictionary<string, List<int>>();
				}
				return PrefabInsIDAttribute.m_prefabInsIDs;
			}
		}
		
		public PrefabInsIDAttribute()
		{
		}

		/// <summary>
		/// The object's prefab instance id, values[0].
		/// </summary>
		public static int GetPrefabInsID(CSerialize csObj, TemplateData data)
		{
			return int.Parse(data.values[0].ToString());
		}
		
		public static void OnObjectDestroy(CSerialize csObj, TemplateData data)
		{
			string pattribute = data.debugValues[0].ToString();
			if (PrefabInsIDAttribute.prefabInsIDs.ContainsKey(pattribute))
			{
				List<int> list = PrefabInsIDAttribute.prefabInsIDs[pattribute];
				int item = int.Parse(data.values[0].ToString());
				// List.Remove drops only the first matching id and does nothing if the id is
				// absent; a values[0] that is not an integer string makes int.Parse throw before
				// this.
				list.Remove(item);
			}
		}
	}
}
