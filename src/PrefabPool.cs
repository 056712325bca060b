using System.Xml.Serialization;

/// <summary>
/// One pool of the older XML pool config: the prefab and how many instances to make ahead.
/// </summary>
public class PrefabPool
{
    public PrefabPool()
    {
    }

    [XmlAttribute("name")]
    public string name;

    [XmlAttribute("preAlloc")]
    public int preAlloc;

    [XmlAttribute("allocBlock")]
    public int allocBlock = 1;
}
