using System.ComponentModel;
using System.Xml.Serialization;

/// <summary>
/// A reference to another database entry by its ID, as written in the XML (an element with an ID
/// attribute). The entry itself is found in a Database when asked for.
/// </summary>
public class DatabaseEntryRef<T> where T : DatabaseEntry
{
    [XmlIgnore]
    public ID EntryID { get; set; }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlAttribute("ID")]
    public string _EntryIDSurrogate
    {
        get { return ID.IsNullOrNoID(EntryID) ? ID.NoID.ToString() : EntryID.ToString(); }
        set { EntryID = ID.CreateID(value); }
    }

    /// <summary>The entry of type T with this ID in db, or null.</summary>
    public T GetEntry(Database db)
    {
        if (db == null || ID.IsNullOrNoID(EntryID))
        {
            return null;
        }
        foreach (T entry in db.GetEntries<T>())
        {
            if (EntryID.Equals(entry.DatabaseID))
            {
                return entry;
            }
        }
        return null;
    }
}
