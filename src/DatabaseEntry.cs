/*
 * Base class for every database entry, with an ID that is read and written as an XML attribute and
 * a link back to the owning database.
 */
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

public abstract class DatabaseEntry
{
	protected DatabaseEntry ()
	{
	}
	
	[XmlIgnore]
	public ID DatabaseID {get; set;}
	
	[XmlIgnore]
	public Database Database {get; private set;}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	[XmlAttribute("ID")]
	public string _DatabaseIDSurrogate
	{
		get
		{
			// A null ID or the no-ID value is written as the no-ID string, so the attribute always
			// has a value.
			return (ID.IsNullOrNoID(DatabaseID)
				? ID.NoID.ToString()
				: DatabaseID.ToString());
		}
		set { DatabaseID = ID.CreateID(value); }
	}
	
	public void PostLoad(Database db)
	{
		// The database is set before the hook runs, so subclass overrides of OnPostLoad can
		// already use it.
		Database = db;
		
		OnPostLoad();
	}
	
	protected virtual void OnPostLoad()
	{
	}
}
