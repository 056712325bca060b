/*
 * Builds XML deserializers for database entry types, choosing the type by name. At class
 * initialisation it uses reflection to find every concrete DatabaseEntry subclass in the running
 * assembly. It maps each type's full name to a delegate that deserializes that type from an
 * XmlReader. Create looks up the delegate for the given type name and runs it.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using UnityEngine;

public class DatabaseEntryFactory
{
	
	public DatabaseEntryFactory() { }
	
	private static Dictionary<string, 
		DatabaseEntryFactoryDelegate> typeMap = CreateTypeMap();

	public static Dictionary<string,
		DatabaseEntryFactoryDelegate> CreateTypeMap()
	{
		Dictionary<string, DatabaseEntryFactoryDelegate> dict =
			new Dictionary<string, DatabaseEntryFactoryDelegate>();
		
		System.Type databaseEntryType = typeof(DatabaseEntry);
		
		Assembly assembly = Assembly.GetExecutingAssembly();
		foreach(System.Type type in assembly.GetTypes())
		{
			// Interfaces, structs, abstract classes and types not derived from DatabaseEntry are
			// skipped, because they cannot be deserialized as entries.
			if (!type.IsClass ||
			    type.IsAbstract ||
			    !type.IsSubclassOf(databaseEntryType))
			{
				continue;   
			}
			
			// Copying the loop variable gives each delegate its own type to capture, not a
			// variable shared by every iteration.
			System.Type tempType = type;
			dict.Add(type.ToString(),
				delegate(XmlReader reader) {
					// A new XmlSerializer is built on every call, not cached.
					XmlSerializer xs = new XmlSerializer(tempType);
					// The as cast yields null if the XML does not deserialize to a DatabaseEntry.
					return xs.Deserialize(reader) as DatabaseEntry;
				});
			
		}
		return dict;
	}
	
	public static DatabaseEntry Create(string entryTypeName, XmlReader reader)
	{
		// A null type name or a name with no matching type gives null; the unknown-name case also
		// logs an error.
		if (entryTypeName == null) return null;
	
		DatabaseEntryFactoryDelegate factory;
		if (typeMap.TryGetValue(entryTypeName, out factory))
		{
			return factory(reader);
		}
		else
		{
			Debug.LogError("Unknown Database Entry type: " + entryTypeName);
			return null;
		}
	}
	
}
