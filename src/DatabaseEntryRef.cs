using System.Xml.Serialization;

/// <summary>
/// A reference to another database entry by its ID, as written in the XML ("ID" attribute).
/// </summary>
public class DatabaseEntryRef<T> where T : DatabaseEntry
{
    public DatabaseEntryRef()
    {
    }

    [XmlAttribute("ID")]
    public string RefID { get; set; }
}
