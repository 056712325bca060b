/*
 * A single asset inside a bundle, stored with its path string.
 */
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("AssetInfo")]
public sealed class AssetInfo : DatabaseEntry
{
	public AssetInfo() {}
	
	[XmlElement]
	public string Path { get; set; }
}
