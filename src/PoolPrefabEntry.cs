/*
 * A single database entry that holds a list of prefab pools under the fixed ID "PoolPrefab".
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class PoolPrefabEntry :DatabaseEntry
{
	public List<PrefabPool> PrefabPools;
	
	public PoolPrefabEntry()
	{
		// XmlSerializer runs this constructor before it sets properties, so an ID attribute in the
		// XML replaces this default ID.
		DatabaseID = ID.CreateID("PoolPrefab");
	}
	
	protected override void OnPostLoad()
	{
		
	}
}
