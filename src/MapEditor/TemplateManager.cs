using System.Collections.Generic;
using System.Xml.Serialization;
using MapEditor;
using UnityEngine;

namespace MapEditor
{
    /// <summary>
    /// Value type: plain assignment shares the values arrays. Use the copy constructor to get
    /// independent arrays.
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
            // Clone copies only the array. The element objects stay shared with the source.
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
        /// <summary>
        /// Built from m_templates on first read and cached. Templates added later do not show up
        /// here.
        /// </summary>
        public string[] TemplateList
        {
            get
            {
                if (m_templateList == null)
                {
                    m_templateList = MapUtils.GetDictionary2Options(m_templates, true);
                }
                return m_templateList;
            }
        }
        #endregion


        /// <summary>
        /// Private constructor, so only Instance creates the object. The template file path is
        /// fixed under Application.dataPath.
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
        /// <summary>
        /// Reads the template file once, when the instance is first created.
        /// </summary>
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

        private void ReadTemplate()
        {

        }

        #region Member Functions
        /// <summary>
        /// On a miss this returns false and leaves desc as the caller set it.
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
            foreach (var pair in tmp)
            {
                if (pair.Value.typeName == keyword)
                {
                    return pair.Key;
                }
            }
            return null;
        }

        public List<STFList> GetListAttributes(string name)
        {
            List<STFList> list;
            m_listAttributes.TryGetValue(name, out list);
            return list;
        }

        #endregion
    }
}
