/*
 * Reads the template definition file once, on first access to the singleton, into named templates
 * (attribute name to TemplateData), template descriptions, list attributes, and text, enum and
 * category fields. Objects are created from copies of a template's TemplateData entries, and the
 * copy constructor keeps those copies apart from the stored defaults. Lookups by template name
 * return null or false for unknown names instead of throwing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MapEditor;
using UnityEngine;

namespace MapEditor
{
    /// <summary>
    /// A struct: reading it from a dictionary yields a copy, but values and debugValues are shared
    /// arrays unless copied with the constructor below.
    /// </summary>
    [XmlRoot("TemplateData")]
    public struct TemplateData
    {
        [XmlElement("name")]
        public string name;                 // template name

        [XmlElement("dataType")]
        public ETemplateDataType dataType;

        [XmlElement("typeName")]
        public string typeName;

        [XmlElement("values")]
        public object[] values;

        [XmlIgnore]
        public object[] debugValues;

        [XmlIgnore]
        public string desc;


        public TemplateData(TemplateData d)
        {
            name = d.name;
            dataType = d.dataType;
            typeName = d.typeName;
            desc = d.desc;
            // Array.Clone is shallow: the arrays are new but their boxed elements are shared,
            // which holds no risk for ints, floats and strings.
            values = d.values != null ? (object[])d.values.Clone() : null;
            debugValues = d.debugValues != null ? (object[])d.debugValues.Clone() : null;
        }

    }

    public class TemplateManager
    {
        private static TemplateManager m_instance = null;
        private string m_templateFile;
        private Dictionary<string, List<STFList>> m_listAttributes;
        public Dictionary<string, STextField> m_textAttributes;
        public Dictionary<string, STextField> m_enumAttributes;
        public Dictionary<string, STextField> m_categoryAttributes;
        public Dictionary<string, Dictionary<string, TemplateData>> m_templates;
        private Dictionary<string, string> m_templateDesc;
        private string[] m_templateList;

        public SerializableDictionary<string, bool> loadTemplate = new SerializableDictionary<string, bool>();
        #region Prop
        public bool isReadOnly { get; set; }
        public string[] TemplateList
        {
            get
            {
                // Built once from m_templates; Instance reads the whole file before returning, so
                // the cached list covers every template.
                if (m_templateList == null)
                {
                    m_templateList = MapUtils.GetDictionary2Options(m_templates, true);
                }
                return m_templateList;
            }
        }
        #endregion


        /// <summary>
        /// Private, so the instance comes only from Instance, which reads the file right after
        /// construction.
        /// </summary>
        private TemplateManager()
        {
            m_listAttributes = new Dictionary<string, List<STFList>>();
            m_textAttributes = new Dictionary<string, STextField>();
            m_enumAttributes = new Dictionary<string, STextField>();
            m_categoryAttributes = new Dictionary<string, STextField>();
            m_templates = new Dictionary<string, Dictionary<string, TemplateData>>();
            m_templateDesc = new Dictionary<string, string>();
            m_templateFile = MapUtils.pathJoin(new string[] { Application.dataPath,
                                                              "MapEditor",
                                                              "MapData",
                                                              "Export",
                                                              "Config",
                                                              "Template.txt" });
        }

        #region instance
        public static TemplateManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new TemplateManager();
                    m_instance.ReadTemplate();
                }
                return m_instance;
            }
        }
        #endregion

        /// <summary>
        /// Template.txt, tab-separated, '#' starts a comment line:
        ///   template  name  desc                          starts a template
        ///   attrName  typeName  dataType  values  debugValues   one attribute of it; values and
        ///             debugValues are ';'-separated (values: an int, a float with '.', else a string;
        ///             debugValues stay strings), dataType an ETemplateDataType name
        ///   list      name  valueNum  valueString          one entry of a list attribute
        ///   text|enum|category  name  type  length       a text field, enum or category
        /// A missing file leaves no templates.
        /// </summary>
        private void ReadTemplate()
        {
            if (!System.IO.File.Exists(m_templateFile))
            {
                MapUtils.LogError("Template file " + m_templateFile + " not found.");
                return;
            }
            Dictionary<string, TemplateData> current = null;
            foreach (string raw in System.IO.File.ReadAllLines(m_templateFile))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split('\t');
                switch (f[0])
                {
                    case "template":
                        current = new Dictionary<string, TemplateData>();
                        // A repeated template name replaces the earlier one, and the attribute
                        // lines after it go to the new dictionary.
                        m_templates[f[1]] = current;
                        m_templateDesc[f[1]] = f.Length > 2 ? f[2] : string.Empty;
                        break;
                    case "list":
                        if (!m_listAttributes.ContainsKey(f[1]))
                        {
                            m_listAttributes.Add(f[1], new List<STFList>());
                        }
                        STFList item;
                        // valueNum must be an integer; otherwise int.Parse throws and the read
                        // stops.
                        item.valueNum = int.Parse(f[2]);
                        item.valueString = f[3];
                        m_listAttributes[f[1]].Add(item);
                        break;
                    case "text":
                    case "enum":
                    case "category":
                        STextField field;
                        field.name = f[1];
                        field.type = f[2];
                        field.length = int.Parse(f[3]);
                        (f[0] == "text" ? m_textAttributes : f[0] == "enum" ? m_enumAttributes : m_categoryAttributes)[f[1]] = field;
                        break;
                    default:
                        TemplateData data = new TemplateData();
                        data.name = f[0];
                        data.typeName = f[1];
                        // dataType must name an ETemplateDataType member exactly, or Enum.Parse
                        // throws.
                        data.dataType = (ETemplateDataType)System.Enum.Parse(typeof(ETemplateDataType), f[2]);
                        // A missing values or debugValues column gives an empty array, not null.
                        data.values = ParseValues(f.Length > 3 ? f[3] : string.Empty);
                        // A string[] is stored in the object[] field through array covariance, so
                        // its elements stay strings.
                        data.debugValues = f.Length > 4 && f[4].Length > 0 ? f[4].Split(';') : new object[0];
                        // Attribute lines must follow a template line, since current is null until
                        // one appears. A repeated attribute name within one template makes
                        // Dictionary.Add throw.
                        current.Add(data.name, data);
                        break;
                }
            }
        }

        /// <summary>
        /// An int is tried first, then a float only if the text has a '.', else the raw string is
        /// kept: "3;2.5;1e5;abc" gives 3, 2.5f, "1e5" and "abc". InvariantCulture keeps '.' as the
        /// decimal point on any locale.
        /// </summary>
        private static object[] ParseValues(string text)
        {
            if (text.Length == 0)
            {
                return new object[0];
            }
            string[] parts = text.Split(';');
            object[] values = new object[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                int n;
                float v;
                if (int.TryParse(parts[i], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out n))
                {
                    values[i] = n;
                }
                else if (parts[i].Contains(".") && float.TryParse(parts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
                {
                    values[i] = v;
                }
                else
                {
                    values[i] = parts[i];
                }
            }
            return values;
        }

        #region Member Functions
        /// <summary>
        /// desc is written only when the template exists.
        /// </summary>
        public bool GetTemplateDesc(string tmpName, ref string desc)
        {
            if (m_templateDesc.ContainsKey(tmpName))
            {
                desc = m_templateDesc[tmpName];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for an unknown name.
        /// </summary>
        public Dictionary<string, TemplateData> GetTemplate(string tmpName)
        {
            Dictionary<string, TemplateData> tmp;
            m_templates.TryGetValue(tmpName, out tmp);
            return tmp;
        }

        /// <summary>
        /// The name of the template's first attribute of the given type (TemplateKeyWord), or null.
        /// </summary>
        public string GetTemplateData(Dictionary<string, TemplateData> tmp, string keyword)
        {
            // Returns the first key, in the dictionary's enumeration order, whose typeName
            // matches.
            foreach (var pair in tmp)
            {
                if (pair.Value.typeName == keyword)
                {
                    return pair.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Null when no list line used that name.
        /// </summary>
        public List<STFList> GetListAttributes(string name)
        {
            List<STFList> list;
            m_listAttributes.TryGetValue(name, out list);
            return list;
        }

        #endregion
    }
}
