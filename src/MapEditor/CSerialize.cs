/*
 * Base of every saved map element. It holds the scene object, the id, the parent id, the template
 * name and the attribute table keyed by name, and it declares the hooks subclasses fill in to
 * build scene objects and gather data back. Setting id records it with UdidManager, and reading
 * binary does the same, so loaded ids are registered there. WriteSerializeBin and ReadSerializeBin
 * handle the shared binary head that CLayer and CGameObject put before their own fields, in one
 * matching order. After a load, RestoreTemplateInfo puts back from the template the parts the
 * binary form leaves out. The attribute methods hand each TemplateData either to AttributeManager
 * or to an attribute class found by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Reflection;
using System;
using System.IO;


namespace MapEditor
{
    public abstract class CSerialize
    {
        /// <summary>
        /// The scene object built by OnInitEnd. It is not serialized, so on a new or loaded element
        /// it stays null until OnInitEnd runs.
        /// </summary>
        [XmlIgnoreAttribute]
        public GameObject gameObject;

        /// <summary>
        /// Backing store of id, which ReadSerializeBin and CMap also write directly.
        /// </summary>
        [XmlIgnoreAttribute]
        public string m_id;


        /// <summary>
        /// Builds the scene object for this element; CMap calls it for each layer and object after
        /// a load.
        /// </summary>
        public abstract void OnInitEnd();


        /// <summary>
        /// Runs once all elements built by a coroutine exist; coroutineObject is the object the
        /// coroutine was started with, which CMap destroys here.
        /// </summary>
        public abstract void OnInitCoroutineEnd(GameObject coroutineObject);


        /// <summary>
        /// Gathers data back from the scene before saving; CMap rebuilds its layer and object
        /// tables here.
        /// </summary>
        public abstract void CollectSerializeInfoStart();

        public abstract void CollectSerializeInfoEnd();

        [XmlIgnoreAttribute]
        private bool m_isPosyFixed = true;

        [XmlIgnoreAttribute]
        public bool IsPosYFixed
        {
            get
            {
                return m_isPosyFixed;
            }
            set
            {
                m_isPosyFixed = value;
            }
        }

        /// <summary>
        /// Empty in the binary form stands for null.
        /// </summary>
        [XmlElementAttribute("parentId")]
        public string parentId
        {
            get;
            set;
        }

        /// <summary>
        /// Every set, including the one XmlSerializer makes while loading, passes the value to
        /// UdidManager.pushUdid.
        /// </summary>
        [XmlElementAttribute("id")]
        public string id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
                UdidManager.pushUdid(value);
            }
        }

        /// <summary>
        /// Template name looked up by RestoreTemplateInfo; when it is null, that lookup is skipped.
        /// </summary>
        [XmlElementAttribute("TEMPLATE")]
        public string objTemplate;

        [XmlIgnoreAttribute]
        public int m_templateIndex = 0;

        [XmlIgnoreAttribute]
        //标记所有的textfield 是否发生改变
        private bool isSomeChanged = false;

        [XmlIgnoreAttribute]
        private SerializableDictionary<string, bool> isNumberfieldsChangedEvent;

        [XmlIgnoreAttribute]
        private SerializableDictionary<string, bool> isNumberfieldsChangedValue;

        /// <summary>
        /// Attributes keyed by name. Each TemplateData carries its values and the typeName used to
        /// pick the attribute class that handles it.
        /// </summary>
        [XmlElementAttribute("TEXTFIELD")]
        public SerializableDictionary<string, TemplateData> allNumberfields;

        /// <summary>
        /// Yields one NodeData for each public field (static ones included) and then for each
        /// public property. Each node holds the member's name, its attributes (inherited ones
        /// included) and its current value. XmlIgnore members are not filtered out, so callers must
        /// check attrs.
        /// </summary>
        public System.Collections.Generic.IEnumerable<NodeData> GetXmlNodeEnumerator()
        {
            Type type = this.GetType();

            MemberInfo[] _members = type.GetFields();
            MemberInfo[] _membersProperty = type.GetProperties();

            for (int i = 0; i < _members.Length; i++)
            {
                MemberInfo _member = _members[i];
                var xmlName = _member.Name;
                var attrs = _member.GetCustomAttributes(true);
                object obj = null;
                var field = _member as FieldInfo;
                if (null != field)
                {
                    obj = field.GetValue(this);
                }
                NodeData node = new NodeData(xmlName, attrs, obj);
                yield return node;
            }

            for (int i = 0; i < _membersProperty.Length; i++)
            {
                MemberInfo _member = _membersProperty[i];
                var xmlName = _member.Name;
                var attrs = _member.GetCustomAttributes(true);
                object obj = null;
                var property = _member as PropertyInfo;
                if (null != property)
                {
                    obj = property.GetValue(this, null);
                }
                NodeData node = new NodeData(xmlName, attrs, obj);
                yield return node;
            }
        }

        /// <summary>
        /// Yields the current values of public fields, then of public properties, skipping nulls.
        /// Names are not returned, so a value cannot be matched back to its member.
        /// </summary>
        public IEnumerable GetVariableEnumerator()
        {
            Type type = this.GetType();

            var variableArray = type.GetFields();
            foreach (var i in variableArray)
            {
                if (i.GetValue(this) != null)
                {
                    yield return i.GetValue(this);
                }
            }

            var Propertys = type.GetProperties();
            foreach (var i in Propertys)
            {
                if (i.GetValue(this, null) != null)
                {
                    yield return i.GetValue(this, null);
                }
            }
        }


        /// <summary>
        /// Returns null and does nothing else; it is separate from the abstract OnInitEnd().
        /// </summary>
        public object OnInitEnd(object obj)
        {
            return null;
        }

        public object OnInitEndAll()
        {
            return null;
        }

        /// <summary>
        /// Gathers this object's data from the scene, start and end.
        /// </summary>
        public void CollectSerializeInfoAll()
        {
            CollectSerializeInfoStart();
            CollectSerializeInfoEnd();
        }

        /// <summary>
        /// Returns the first attribute, in dictionary order, whose typeName equals the argument, or
        /// the default TemplateData value when none matches.
        /// </summary>
        public TemplateData GetAttributeByType(string typeName)
        {
            foreach (var pair in allNumberfields)
            {
                if (typeName == pair.Value.typeName)
                {
                    return pair.Value;
                }
            }
            return default(TemplateData);
        }

        /// <summary>
        /// Calls the static fn(CSerialize, TemplateData) of the first attribute class that has one,
        /// with that attribute's data; null when none has it.
        /// </summary>
        public object GetResult(string fn)
        {
            foreach (var pair in allNumberfields)
            {
                // The class name is built from typeName; for example, typeName "Foo" looks for
                // MapEditor.Attributes.FooAttribute. A name without an assembly resolves only in
                // the calling assembly or mscorlib. A class that is not found gives null, and the
                // loop goes on to the next attribute.
                Type clz = Type.GetType("MapEditor.Attributes." + pair.Value.typeName + "Attribute");
                MethodInfo m = clz == null ? null : clz.GetMethod(fn, BindingFlags.Public | BindingFlags.Static);
                if (m != null)
                {
                    // Static call: a null target, with the element and the attribute's data as the
                    // two arguments.
                    return m.Invoke(null, new object[] { this, pair.Value });
                }
            }
            return null;
        }

        /// <summary>
        /// Lets every attribute read its value back from the object (position, rotation, ...).
        /// </summary>
        public void CheckSystemAttributes()
        {
            foreach (var pair in allNumberfields)
            {
                // AttributeManager dispatches by typeName. CMap.Save calls this for each object
                // that has a scene object, before writing.
                AttributeManager.Instance.CallOnSystemChanged(pair.Value.typeName, this, pair.Value);
            }
        }

        /// <summary>
        /// Applies the named attribute's value to the object, as an inspector edit does.
        /// </summary>
        public void OnAttributeValueChangedByName(string name)
        {
            // Names not in the table are ignored.
            if (allNumberfields.ContainsKey(name))
            {
                TemplateData data = allNumberfields[name];
                AttributeManager.Instance.CallOnManualChanged(data.typeName, this, data);
            }
        }

        /// <summary>
        /// The common part in binary: id, parent id, template, then each attribute with its values
        /// (each value prefixed by its kind: 0 int, 1 float, 2 string, 3 bool). debugValues and
        /// desc are not written: they come back from the template (RestoreTemplateInfo).
        /// </summary>
        protected void WriteSerializeBin(BinaryWriter writer)
        {
            // Null strings are written as empty, since BinaryWriter.Write(string) rejects null.
            writer.Write(m_id ?? string.Empty);
            writer.Write(parentId ?? string.Empty);
            writer.Write(objTemplate ?? string.Empty);
            // A null table writes count 0, which ReadSerializeBin reads back as an empty table,
            // not null.
            writer.Write(allNumberfields == null ? 0 : allNumberfields.Count);
            if (allNumberfields == null)
            {
                return;
            }
            foreach (var pair in allNumberfields)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value.name ?? string.Empty);
                writer.Write((int)pair.Value.dataType);
                writer.Write(pair.Value.typeName ?? string.Empty);
                // A null values array is written as zero values.
                object[] values = pair.Value.values ?? new object[0];
                writer.Write(values.Length);
                foreach (object v in values)
                {
                    // Int, float and bool keep their type. Anything else, for example a double
                    // 2.5, is written as its ToString text and comes back as the string "2.5".
                    if (v is int)
                    {
                        writer.Write((byte)0);
                        writer.Write((int)v);
                    }
                    else if (v is float)
                    {
                        writer.Write((byte)1);
                        writer.Write((float)v);
                    }
                    else if (v is bool)
                    {
                        writer.Write((byte)3);
                        writer.Write((bool)v);
                    }
                    else
                    {
                        writer.Write((byte)2);
                        // A null value is written as an empty string and reads back as "", not
                        // null.
                        writer.Write(v == null ? string.Empty : v.ToString());
                    }
                }
            }
        }

        protected void ReadSerializeBin(BinaryReader reader)
        {
            // Reads field for field in WriteSerializeBin's order. The id goes to UdidManager just
            // as the id setter does.
            m_id = reader.ReadString();
            UdidManager.pushUdid(m_id);
            string parent = reader.ReadString();
            // An empty parent turns back into null, undoing the write.
            parentId = parent.Length == 0 ? null : parent;
            objTemplate = reader.ReadString();
            int count = reader.ReadInt32();
            // Replaces any existing table. debugValues and desc stay unset until
            // RestoreTemplateInfo runs.
            allNumberfields = new SerializableDictionary<string, TemplateData>();
            for (int i = 0; i < count; i++)
            {
                string key = reader.ReadString();
                TemplateData data = new TemplateData();
                data.name = reader.ReadString();
                data.dataType = (ETemplateDataType)reader.ReadInt32();
                data.typeName = reader.ReadString();
                data.values = new object[reader.ReadInt32()];
                for (int k = 0; k < data.values.Length; k++)
                {
                    // Kind byte as written: 0 is int, 1 is float and 3 is bool; 2 or any other
                    // byte reads a string.
                    switch (reader.ReadByte())
                    {
                        case 0: data.values[k] = reader.ReadInt32(); break;
                        case 1: data.values[k] = reader.ReadSingle(); break;
                        case 3: data.values[k] = reader.ReadBoolean(); break;
                        default: data.values[k] = reader.ReadString(); break;
                    }
                }
                allNumberfields.Add(key, data);
            }
        }

        /// <summary>
        /// Gives loaded attributes back what is kept in the template only (debugValues, desc).
        /// </summary>
        public void RestoreTemplateInfo()
        {
            if (allNumberfields == null)
            {
                allNumberfields = new SerializableDictionary<string, TemplateData>();
            }
            // With no template name, or no template found, the values stay as loaded.
            Dictionary<string, TemplateData> tmp = objTemplate == null ? null : TemplateManager.Instance.GetTemplate(objTemplate);
            if (tmp == null)
            {
                return;
            }
            foreach (var pair in tmp)
            {
                // Only attributes present in both the object and the template are touched;
                // template entries the object lacks are not added.
                if (allNumberfields.ContainsKey(pair.Key))
                {
                    TemplateData data = allNumberfields[pair.Key];
                    // The array is cloned, so later edits to this object's debugValues array do
                    // not change the template's; the elements themselves are shared.
                    data.debugValues = pair.Value.debugValues != null ? (object[])pair.Value.debugValues.Clone() : null;
                    data.desc = pair.Value.desc;
                    // Written back so the change holds even if TemplateData is a value type.
                    allNumberfields[pair.Key] = data;
                }
            }
        }

        /// <summary>
        /// Looks up by key and returns the default TemplateData when absent; unlike
        /// GetAttributeByType, it matches the dictionary key, not typeName.
        /// </summary>
        public TemplateData GetAttributeByName(string name)
        {
            if (allNumberfields.ContainsKey(name))
            {
                return allNumberfields[name];
            }
            return default(TemplateData);
        }


    }



}
