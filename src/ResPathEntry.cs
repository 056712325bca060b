/*
 * Stores a list of resource name and path pairs as one database entry, with the fixed default ID
 * "ResPath".
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class ResPath
{
    public ResPath()
    {
    }
    public string resName;
    public string resPath;
}

public class ResPathEntry :DatabaseEntry
{
	public List<ResPath> ResPathList;

    public ResPathEntry()
    {
        // An ID attribute in the loaded XML replaces this default, because properties are set
        // after the constructor runs.
        DatabaseID = ID.CreateID("ResPath");
    }
}
