/*
 * Records, per type, which members carry an XmlElementAttribute and under what element name, and
 * saves or loads that record as XML. SaveTemplate builds a lookup dictionary from reflection,
 * copies it into the serializable list form and writes the file. CreateExportConfig reads the file
 * and rebuilds the dictionary from the list. IsMemberExport, IsClassExport and GetExportConfig
 * read the dictionary while GetExportArray reads the list, so an instance is usable only after one
 * of these two paths has run.
 */
namespace MapEditor
{
    using System;
    using System.Reflection;
    using System.Xml.Serialization;

    [XmlRootAttribute("ExportConfigController")]    
    public class ExportConfigController
    {
        /// <summary>
        /// One exported member: the reflected member name and its XML element name. Run through
        /// WriteDic, this struct itself yields key
        /// MapEditor.ExportConfigController+SClassMemberAttribute with memberName mapped to
        /// "memberName" and elementName to "elementName".
        /// </summary>
        public struct SClassMemberAttribute {
                       
            [XmlElementAttribute("memberName")]
            public string memberName;

            [XmlElementAttribute("elementName")]
            public string elementName;
        }

        /// <summary>
        /// Persisted form: type full name to its list of member entries.
        /// </summary>
        [XmlElementAttribute("memberName")]
        public SerializableDictionary<string, System.Collections.Generic.List<SClassMemberAttribute>> classMemAttributeList;

        /// <summary>
        /// Lookup form of the same data, type full name to member name to entry; never written to
        /// the file.
        /// </summary>
        [XmlIgnoreAttribute]
        private SerializableDictionary<string, SerializableDictionary<string, SClassMemberAttribute>> classMemAttributeDic;


        [XmlIgnoreAttribute]
        private string fileName;
        
        public ExportConfigController()
        {
        }

        public void SaveTemplate(Type[] types, string fileName)
        {
            this.fileName = fileName;
            // Reset runs first, so each save replaces any earlier contents instead of merging.
            Reset();

            foreach (Type t in types)
            {
                WriteDic(t);
            }

            // Rebuilds the list from the dictionary just before saving, so the file matches the
            // dictionary.
            OnStartSerialize();
            DataManager.SaveToXml(fileName, this, typeof(ExportConfigController));
        }

        static public ExportConfigController CreateExportConfig(string fileName)
        {
            // Loading fills only the list; the dictionary must be rebuilt before any lookup by
            // member name.
            ExportConfigController c = (ExportConfigController)DataManager.LoadFromXml(fileName, typeof(ExportConfigController));
            c.OnEndDeSerialize();
            c.fileName = fileName;
            return c;
        }

        private void Reset()
        {            
            classMemAttributeDic 	= new SerializableDictionary<string, SerializableDictionary<string, SClassMemberAttribute>>();
            classMemAttributeList 	= new SerializableDictionary<string, System.Collections.Generic.List<SClassMemberAttribute>>();
        }

        private void WriteDic(Type type)
        {
            // GetMembers returns public members of every kind, so properties and methods are
            // scanned along with fields.
            MemberInfo[] infos = type.GetMembers();
            foreach (var info in infos)
            {
                string infoName = info.Name;
                XmlElementAttribute[] elementFields = (XmlElementAttribute[])info.GetCustomAttributes(typeof(XmlElementAttribute), true);
                foreach (var data in elementFields)
                {                
                    XmlElementAttribute attr = (XmlElementAttribute)data;
                    // Both fields are assigned before Set, as C# requires for an unassigned struct
                    // local passed by value.
                    SClassMemberAttribute ca;
                    ca.memberName = infoName;
                    ca.elementName = attr.ElementName;
                    
                    Set(type,ca);
                    // Only the first XmlElementAttribute of a member is recorded, so a member with
                    // several keeps one element name.
                    break;
                }
            }
        }
      
        private void OnStartSerialize()
        {
            // Starts from an empty list because Set has already added every entry to the list;
            // without this each entry would be saved twice.
            classMemAttributeList = new SerializableDictionary<string, System.Collections.Generic.List<SClassMemberAttribute>>();

            foreach (string s in classMemAttributeDic.Keys)
            {
                int count = classMemAttributeDic[s].Count;                
                SerializableDictionary<string, SClassMemberAttribute> p = classMemAttributeDic[s];
                classMemAttributeList.Add(s, new System.Collections.Generic.List<SClassMemberAttribute>());

                foreach (string s1 in p.Keys)
                {
                    classMemAttributeList[s].Add(p[s1]);
                }
            }
        }
      
       
        
        private void OnEndDeSerialize()
        {  
            // Built fresh from the loaded list, since the XML does not carry it.
            classMemAttributeDic = new SerializableDictionary<string, SerializableDictionary<string, SClassMemberAttribute>>();
            foreach (string s in classMemAttributeList.Keys)
            {
                int count = classMemAttributeList[s].Count;
                System.Collections.Generic.List<SClassMemberAttribute> p = classMemAttributeList[s];
                classMemAttributeDic.Add(s, new SerializableDictionary<string, SClassMemberAttribute>());

                foreach (SClassMemberAttribute cas in p)
                {
                    // Keyed by member name, the name IsMemberExport and GetExportConfig expect.
                    classMemAttributeDic[s].Add(cas.memberName, cas);
                }
            }
        }

        // 设置数据
        private void Set(Type type,SClassMemberAttribute ca)
        {
            // Creates the type's slot on first use, in both forms.
            if(!classMemAttributeDic.ContainsKey(type.FullName))
            {
                classMemAttributeDic[type.FullName] = new SerializableDictionary<string, SClassMemberAttribute>();
            }
            
            if (!classMemAttributeList.ContainsKey(type.FullName))
            {
                classMemAttributeList[type.FullName] = new System.Collections.Generic.List<SClassMemberAttribute>();
            }
           
            // Keeps dictionary and list in step while collecting.
            classMemAttributeDic[type.FullName].Add(ca.memberName, ca);
            classMemAttributeList[type.FullName].Add(ca);
        }

        // 获取数组
        public  System.Collections.Generic.List<SClassMemberAttribute> GetExportArray(Type type)
        {
            return GetExportArray(type.FullName);
        }

        public  System.Collections.Generic.List<SClassMemberAttribute> GetExportArray(string fullName)
        {
            // No existence check here; IsClassExport tells whether fullName was recorded.
            return classMemAttributeList[fullName];
        }

        #region  判断是否
        // is it appear in member
        public bool IsMemberExport(Type type, string name)
        {
            return IsMemberExport(type.FullName, name);
        }

        /// <summary>
        /// True only when the type was recorded and that member had an XmlElementAttribute; name is
        /// the member name, not the element name.
        /// </summary>
        public bool IsMemberExport(string fullName, string name)
        {
            if (classMemAttributeDic.ContainsKey(fullName))
            {
                if (classMemAttributeDic[fullName].ContainsKey(name))
                {
                    return true;
                }
            }
            return false;
        }

        // is it appear in export list
        public bool IsClassExport(Type type)
        {
            return IsClassExport(type.FullName);
        }

        /// <summary>
        /// While saving, a type key is added only in Set, so a type appears only if at least one
        /// public member carried an XmlElementAttribute.
        /// </summary>
        public bool IsClassExport(string fullName)
        {
            if (classMemAttributeDic.ContainsKey(fullName))
            {
                return true;
            }
            return false;
        }

        public SClassMemberAttribute GetExportConfig(Type type, string name)
        {
            return GetExportConfig(type.FullName, name);
        }

        public SClassMemberAttribute GetExportConfig(string fullName, string name)
        {
            // Indexes both levels directly; check IsMemberExport first when the name may be
            // absent.
            return classMemAttributeDic[fullName][name];
        }
        #endregion
    }
    
}
