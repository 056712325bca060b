/*
 * Loads the XML export config read by Data2Lua. Each const element under the define root becomes a
 * ListAttributeConfig holding its type and mode, and each attribute element inside it becomes an
 * AttributeConfig. Entries keep file order, and callers find them by type.
 */
namespace MapEditor
{
    using System.Collections.Generic;
    using System.Xml;

    public class AttributeConfig
    {
        /// <summary>
        /// Attribute type that Data2Lua's WriteValue switches on; several types may be joined with
        /// '|'.
        /// </summary>
        public string typeName;
        public string exportName;
        public string saveType;
    }

    public class ListAttributeConfig
    {
        public List<AttributeConfig> config;
        public string superType;
        public string superMode;

        public ListAttributeConfig(string superType, string superMode)
        {
            this.config = new List<AttributeConfig>();
            this.superType = superType;
            this.superMode = superMode;
        }

        public void Add(AttributeConfig ac)
        {
            this.config.Add(ac);
        }

        /// <summary>
        /// Returns the first entry whose typeName equals name, or null if none does; a later entry
        /// with the same type name is never returned.
        /// </summary>
        public AttributeConfig GetAttributeConfig(string name)
        {
            foreach (AttributeConfig config in this.config)
            {
                if (config.typeName == name)
                {
                    return config;
                }
            }
            return null;
        }
    }

    public class ExportConfig
    {
        private List<ListAttributeConfig> configs;
        private string configPath;

        public ExportConfig(string configPath)
        {
            this.configPath = configPath;
            this.LoadConfig();
        }

        /// <summary>
        /// Every const element needs type and mode attributes, and every attribute element needs
        /// typename, exportname and savetype. If one is missing, the indexer returns null and
        /// reading Value throws; a missing define root also throws.
        /// </summary>
        private void LoadConfig()
        {
            this.configs = new List<ListAttributeConfig>();
            XmlDocument configXml = new XmlDocument();
            configXml.Load(this.configPath);
            XmlNode defNode = configXml.SelectSingleNode("define");
            XmlNodeList constList = defNode.SelectNodes("const");
            foreach (XmlNode constNode in constList)
            {
                string type = constNode.Attributes["type"].Value;
                string mode = constNode.Attributes["mode"].Value;
                ListAttributeConfig lac = new ListAttributeConfig(type, mode);
                this.configs.Add(lac);
                XmlNodeList attributeNodelist = constNode.SelectNodes("attribute");
                foreach (XmlNode acNode in attributeNodelist)
                {
                    string typename = acNode.Attributes["typename"].Value;
                    string exportname = acNode.Attributes["exportname"].Value;
                    string savetype = acNode.Attributes["savetype"].Value;
                    AttributeConfig ac = new AttributeConfig();
                    ac.typeName = typename;
                    ac.exportName = exportname;
                    ac.saveType = savetype;
                    lac.Add(ac);
                }
            }
        }

        /// <summary>
        /// Yields lazily and in file order every entry of the given type, so several entries of one
        /// type are all returned and an unknown type yields nothing.
        /// </summary>
        public IEnumerable<ListAttributeConfig> GetConfigs(string type)
        {
            foreach (ListAttributeConfig l in this.configs)
            {
                if (l.superType == type)
                {
                    yield return l;
                }
            }
        }
    }
}
