/*
 * Loads the prefab catalogue (groups of named asset paths) from an XML file on first access and
 * hands out assets by name, by group and name, or by group and index. OnInitEnd builds per-group
 * name lists in the same order as resPath, so a name's position in GetNameList is the index
 * GetPefab(group, index) takes. Each loaded asset is cached on its PrefabInfo. A load that returns
 * null leaves the cache empty and is tried again on the next call.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using MapEditor;
using UnityEngine;

namespace MapEditor
{
    [XmlRoot("prefab")]
    public class PrefabInfo
    {
        [XmlElement("name")]
        public string name;
        
        [XmlElement("path")]
        public string path;

        /// <summary>
        /// The loaded asset, filled on the first request and not written to XML.
        /// </summary>
        [XmlIgnore]
        public Object obj;
    }

    [XmlRoot("prfabs")]
    public class PrefabManager
    {
        private static PrefabManager m_intance = null;
        [XmlIgnore]
        public SerializableDictionary<string, List<string>> prefabNameList = new SerializableDictionary<string, List<string>>();

        [XmlElement("resPath")]
        public SerializableDictionary<string, List<PrefabInfo>> resPath { get; set; }

        public static PrefabManager Instance
        {
            get
            {
                if (m_intance == null)
                {
                   m_intance = (PrefabManager)DataManager.LoadFromXml(configPath, typeof(PrefabManager));
                   m_intance.OnInitEnd();
                }
                return m_intance;
            }
        }

        private static string configPath
        {
            get
            {
                return MapUtils.pathJoin(
                    new string[] {  MapGlobalConfig.mapEditorPath, "EditorData", "prefabList.xml" });
            }
        }

        private static string prefabPath
        {
            get
            {
                return MapUtils.pathJoin(
                    new string[] { MapGlobalConfig.mapEditorPath, "EditorData","Prefab"});
            }
        }

        /// <summary>
        /// Names are added in list order, so entry i of a group's name list and resPath[group][i]
        /// describe the same prefab.
        /// </summary>
        private void OnInitEnd()
        {
            prefabNameList.Clear();
            foreach(string key in resPath.Keys)
            {
                prefabNameList.Add(key, new List<string>());
                foreach (var pinfo in resPath[key])
                {
                    prefabNameList[key].Add(pinfo.name);
                }
            }
        }

        /// <summary>
        /// Searches the groups in key enumeration order and returns the first match, so a name
        /// present in two groups resolves to only one of them.
        /// </summary>
        private PrefabInfo Find(string name)
        {
            PrefabInfo p = null;
            foreach (string key in resPath.Keys)
            {
                p = resPath[key].Find((PrefabInfo pinfo) =>
                {
                    return pinfo.name == name;
                });
                if (p != null)
                {
                    break;
                }
            }
            return p;
        }

        private PrefabInfo Find(string groupName, string name)
        {
            PrefabInfo p = null;
            p = resPath[groupName].Find((PrefabInfo pinfo) =>
            {
                return pinfo.name == name;
            });
            return p;
        }

        /// <summary>
        /// An unknown group gives an empty array, not null.
        /// </summary>
        public string[] GetNameList(string name)
        {
            if (prefabNameList.ContainsKey(name))
            {
                return prefabNameList[name].ToArray();
            }
            return new string[0];
        }

        public Object GetPefab(string name)
        {
            PrefabInfo p = Find(name);
            MapUtils.Assert(p != null);
            if (p.obj == null)
            {
                string path = p.path;
                p.obj = Resources.LoadAssetAtPath<Object>(path);
            }
            return p.obj;
        }

        public Object GetPefab(string groupName, string name)
        {
            PrefabInfo p = Find(groupName, name);
            MapUtils.Assert(p != null);
            if (p.obj == null)
            {
                string path = p.path;
                p.obj = Resources.LoadAssetAtPath<Object>(path);
            }
            return p.obj;
        }

        public Object GetPefab(string groupName, int index)
        {
            // The index must lie within the group's list, since List's indexer throws
            // ArgumentOutOfRangeException otherwise. Unlike the other overloads, this one logs a
            // failed load.
            PrefabInfo p = resPath[groupName][index];
            MapUtils.Assert(p != null);
            if (p.obj == null)
            {
                string path = p.path;
                p.obj = Resources.LoadAssetAtPath<Object>(path);
            }
            if (p.obj == null)
            {
                MapUtils.LogError("Load " + p.path + " failed.");
            }
            return p.obj;
        }

        public PrefabInfo GetPrefabInfo(string groupName, int index)
        {
            return resPath[groupName][index];
        }
    }
}
