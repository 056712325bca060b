/*
 * Builds lookup tables of named integer constants from an XML file. Entries are keyed first by
 * category ("enum", "datatypelist", "prefablist"), then by the name read from the element's text,
 * then by value name. LoadConst walks every node and, for each node that has a type attribute,
 * hands the reader to that category's loader. The loader fills its table from TypeManager,
 * TemplateManager or PrefabManager. The tables are rebuilt on each load and reached through the
 * shared Instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace MapEditor
{
    public class ConstManager
    {
        #region Instance
        private static ConstManager m_intance;

        public static ConstManager Instance
        {
            get
            {
                if (m_intance == null)
                {
                    m_intance = new ConstManager();
                }
                return m_intance;
            }
        }
        #endregion Instance

        /// <summary>
        /// Outer key is the category, middle key the name taken from the element's text, and the
        /// inner map goes from value name to its integer.
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<string, int>>> constValuesInt;

        private Dictionary<string, Dictionary<string, Dictionary<string, int>>> constValuesString;

        public Dictionary<string, Dictionary<string, Dictionary<string, int>>> valuesInt
        {
            get { return constValuesInt; }
        }

        public Dictionary<string, Dictionary<string, Dictionary<string, int>>> valuesString
        {
            get { return constValuesString; }
        }

        /// <summary>
        /// Only the integer tables are filled here; calling it again discards the tables from the
        /// earlier load.
        /// </summary>
        public void LoadConst( string xmlPath )
        {
            LoadConstInt(xmlPath);
        }

        private void LoadConstString(string xmlPath)
        {
            constValuesString = new Dictionary<string, Dictionary<string, Dictionary<string, int>>>();
            XmlReader reader = XmlReader.Create(xmlPath);
            while (reader.Read())
            {
                var attributePropertyName = reader.GetAttribute("type");
                if (attributePropertyName != null)
                {
                    switch (attributePropertyName)
                    {
                        case "prefablist":
                            {
                                LoadPrefabList(reader);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Nodes whose type attribute has any other value are ignored; ReadString in a loader
        /// leaves the reader on the element's end tag, and the next Read continues from there.
        /// </summary>
        private void LoadConstInt(string xmlPath)
        {
            constValuesInt = new Dictionary<string, Dictionary<string, Dictionary<string, int>>>();
            XmlReader reader = XmlReader.Create(xmlPath);   
            while (reader.Read())
            {
                var attributePropertyName = reader.GetAttribute("type");
                if (attributePropertyName != null)
                {
                    switch (attributePropertyName)
                    {
                        case "enum": { 
                            LoadEnum(reader);
                            break;
                        }
                        case "datatypelist":
                        {
                            LoadDataTypeList(reader);
                        }
                        break;                      
                        case "prefablist":
                        {
                            LoadPrefabList(reader);
                        }
                        break;                    
                
                    }
                }
            }
        }

        /// <summary>
        /// Reads the element's text as a type name and records each member name of that enum with
        /// its integer value, e.g. an enum with A = 0 and B = 5 gives {A: 0, B: 5}. If TypeManager
        /// returns null, the entry stays empty. A second element with the same name throws from
        /// Dictionary.Add, so names must be unique within a category.
        /// </summary>
        public void LoadEnum(XmlReader xmlReader)
        {
            if (!constValuesInt.ContainsKey("enum"))
            {
                constValuesInt.Add("enum", new Dictionary<string, Dictionary<string, int>>());
            }
            string templName = xmlReader.ReadString();

            constValuesInt["enum"].Add(templName, new Dictionary<string, int>());
            Dictionary<string, int> enumList = constValuesInt["enum"][templName];
            Type entityType = TypeManager.Instance.GetObjectType(templName);
            if (entityType != null)
            {
                string[] valueName = Enum.GetNames(entityType);
                foreach (string r in valueName)
                {
                    enumList.Add(r, (int)Enum.Parse(entityType, r));
                }
            }

        }

        /// <summary>
        /// Same pattern as LoadEnum, but the values come from the template list's
        /// valueString/valueNum pairs; a null list leaves an empty entry, and a repeated
        /// valueString throws.
        /// </summary>
        public void LoadDataTypeList(XmlReader xmlReader)
        {
            if (!constValuesInt.ContainsKey("datatypelist"))
            {
                constValuesInt.Add("datatypelist", new Dictionary<string, Dictionary<string, int>>());
            }
            string templName = xmlReader.ReadString();

            constValuesInt["datatypelist"].Add(templName, new Dictionary<string, int>());
            Dictionary<string, int> enumList = constValuesInt["datatypelist"][templName];
            List<STFList> valueName = TemplateManager.Instance.GetListAttributes(templName);
            if (valueName != null)
            {
                foreach (STFList r in valueName)
                {
                    enumList.Add(r.valueString, r.valueNum);
                }
            }
        }

        /// <summary>
        /// Values are positions in the name list PrefabManager returns: the first name maps to 0,
        /// the second to 1, and so on. A repeated name throws from Add.
        /// </summary>
        public void LoadPrefabList(XmlReader xmlReader)
        {
            if (!constValuesInt.ContainsKey("prefablist"))
            {
                constValuesInt.Add("prefablist", new Dictionary<string, Dictionary<string, int>>());
            }
            string prefabName = xmlReader.ReadString();

            constValuesInt["prefablist"].Add(prefabName, new Dictionary<string, int>());
            Dictionary<string, int> enumList = constValuesInt["prefablist"][prefabName];
            string[] valueName = PrefabManager.Instance.GetNameList(prefabName);
            if (valueName != null)
            {
                for(int i = 0 ; i < valueName.Length; i++)
                {
                    enumList.Add(valueName[i], i);
                }
            }
        }
    }
}
