/*
 * Parses one bundle description at a time from a forward-only XmlReader, collecting its ID, its
 * Support and Require text entries and an ID-to-path asset table. The status value tracks which
 * section the reader is in, so each text node goes to the right collection. Repeated calls on the
 * same reader walk through consecutive bundles.
 */
using System.Collections.Generic;
using System.Xml;

public class BundleInfo
{
    public string name;
    public List<string> support;
    public List<string> require;
    public Dictionary<string, string> assets;

    enum EBundleData
    {
        Out, In, Support, Require, Assets
    }

    public BundleInfo()
    {
    }

    /// <summary>
    /// Every field is reset first, so a reused instance carries no entries from an earlier call.
    /// </summary>
    public bool ReadXml(XmlReader reader)
    {
        this.name = null;
        string assetName = null;
        string assetValue = null;
        this.support = new List<string>();
        this.require = new List<string>();
        this.assets = new Dictionary<string, string>();
        EBundleData status = EBundleData.Out;

        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                string elementName = reader.Name;

                if (elementName == "Support")
                {
                    status = EBundleData.Support;
                }
                else if (elementName == "Require")
                {
                    status = EBundleData.Require;
                }
                else if (elementName == "Assets")
                {
                    status = EBundleData.Assets;
                }
                else if (elementName == "AssetBundleInfo")
                {
                    // An AssetBundleInfo element without attributes leaves name and status
                    // unchanged.
                    if (reader.AttributeCount > 0)
                    {
                        this.name = reader.GetAttribute("ID");
                        status = EBundleData.In;
                    }
                }
                else if (elementName == "AssetInfo")
                {
                    // The ID waits here until the next text node, which becomes its path.
                    assetName = reader.GetAttribute("ID");
                }
            }
            else if (reader.NodeType == XmlNodeType.EndElement)
            {
                string elementName = reader.Name;

                if (elementName == "Support")
                {
                    status = EBundleData.Out;
                }
                else if (elementName == "Require")
                {
                    status = EBundleData.Out;
                }
                else if (elementName == "Assets")
                {
                    status = EBundleData.Out;
                }
                else if (elementName == "AssetBundleInfo")
                {
                    // Reading stops only when status is Out, which closing a Support, Require or
                    // Assets element sets; otherwise it continues into the following element.
                    if (status == EBundleData.Out)
                    {
                        break;
                    }
                }
            }
            else if (reader.NodeType == XmlNodeType.Text)
            {
                string text = reader.ReadString();

                if (status == EBundleData.Support)
                {
                    this.support.Add(text);
                }
                else if (status == EBundleData.Require)
                {
                    this.require.Add(text);
                }
                else
                {
                    // Any status other than Support or Require lands here; Dictionary.Add throws
                    // ArgumentException for a repeated asset ID within one bundle.
                    if (assetName != null)
                    {
                        this.assets.Add(assetName, text);
                        assetName = null;
                    }
                }
            }
        }

        // With no AssetBundleInfo left in the input, name stays null and false tells the caller to
        // stop.
        return (this.name != null);
    }
}
