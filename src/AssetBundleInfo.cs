/*
 * Describes an asset bundle as a database entry that lists other bundles it requires or supports
 * by reference, and holds the assets it contains. It can look up a loaded bundle by its ID text.
 */
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("AssetBundleInfo")]
public sealed class AssetBundleInfo : DatabaseEntry
{
	public AssetBundleInfo()
	{}
	
	/// <summary>
	/// Require and Support are written as XML arrays of references to other bundle entries, not as
	/// inline copies of those bundles.
	/// </summary>
	[XmlArray("Require")]
   	[XmlArrayItem("AssetBundleInfo")]
	public DatabaseEntryRef<AssetBundleInfo>[] Require {get; set;}
   	
   	[XmlArrayItem("AssetBundleInfo")]
   	[XmlArray("Support")]
   	public DatabaseEntryRef<AssetBundleInfo>[] Support {get; set;}

	[XmlArray("Assets")]
	[XmlArrayItem("AssetInfo")]
	public AssetInfo[] Assets {get; set;}

    public static AssetBundleInfo FindAssetBundleByName(string name)
    {
        // Scans every loaded bundle entry in turn and returns the first whose ID string equals the
        // name exactly, or null when none matches.
        AssetBundleInfo[] entries = Database.Instance.GetEntries<AssetBundleInfo>();
        foreach (var entry in entries)
        {
            if (entry.DatabaseID.ToString() == name)
            {
                return entry;
            }
        }
        return null;
    }
}
