using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using SerializableCollections;
using System.Xml.Serialization;

namespace MapEditor
{
    [XmlRootAttribute("map")]
    public class CMap : CSerialize, IBinSerial
    {
        [XmlIgnoreAttribute]
        private static CMap m_intance = null;

        [XmlElementAttribute("layers")]
        public SerializableDictionary<string, CLayer> layers = new SerializableDictionary<string, CLayer>();

        [XmlElementAttribute("objects")]
        public SerializableDictionary<string, CGameObject> objects = new SerializableDictionary<string, CGameObject>();

        #region XmlElement
        [XmlElementAttribute("name")]
        public string name
        {
            get;
            set;
        }

        [XmlElementAttribute("nRows")]
        public int nRows
        {
            get;
            set;
        }

        [XmlElementAttribute("nCols")]
        public int nCols
        {
            get;
            set;
        }

        [XmlElementAttribute("tileWidth")]
        public float tileWidth
        {
            get;
            set;
        }

        [XmlElementAttribute("tileHeight")]
        public float tileHeight
        {
            get;
            set;
        }

        [XmlElementAttribute("mapType")]
        public EMapType mapType
        {
            get;
            set;
        }
        #endregion

        [XmlIgnoreAttribute]
        public int TypeID
        {
            get
            {
                return Int32.Parse(name.Substring(3));
            }
        }

        [XmlIgnoreAttribute]
        public bool isInit
        {
            get;
            set;
        }

        public void InitTag()
        {
        }

        public static CMap Instance
        {
            get
            {
                if (m_intance == null)
                {
                    m_intance = new CMap();
                }
                return m_intance;
            }
        }

        public static string mapExportConfigRootPath
        {
            get
            {
                return MapUtils.pathJoin(Application.dataPath, "MapEditor", "MapData", "Export", "Config");
            }
        }

        public static string mapExportDataRootPath
        {
            get
            {
                return MapUtils.pathJoin(Application.dataPath, "MapEditor", "MapData", "Export");
            }
        }

        public static string mapFileRootPath
        {
            get
            {
                return MapUtils.pathJoin(Application.dataPath, "MapEditor", "MapData", "Save");
            }
        }

        public string mapFileName
        {
            get
            {
                if (MapGlobalConfig.k_saveFormat == SavingFormat.Bin)
                {
                    return MapUtils.pathJoin(mapFileRootPath, this.name + ".bin");
                }
                else
                {
                    return MapUtils.pathJoin(mapFileRootPath, this.name + ".xml");
                }
            }
        }

        private string mapExportTemplateConfigName
        {
            get
            {
                return MapUtils.pathJoin(mapExportConfigRootPath, "TemplateConfig.xml");
            }
        }

        public void Init(EMapType mapType, string name, string id, int row, int col, float w, float h)
        {
            MapUtils.Assert(!this.isInit);
            this.mapType = mapType;
            this.nRows = row;
            this.nCols = col;
            this.tileWidth = w;
            this.tileHeight = h;
            this.name = name;
            this.id = id;

            this.isInit = true;
        }

        public static void Open(string fileFullName)
        {

        }

        public static void ReadMapBinHead(string fileFullName)
        {
            if (fileFullName == null)
            {
                fileFullName = GetMapSavingName();
            }

            if (MapGlobalConfig.k_saveFormat == SavingFormat.Bin)
            {
                m_intance = new CMap();

                #region 二进制文件读取

                string mapFilePath = fileFullName;

                FileStream fs = new FileStream(mapFilePath, FileMode.Open);
                BinaryReader reader = new BinaryReader(fs);

                m_intance.m_id = reader.ReadString();
                m_intance.name = reader.ReadString();
                m_intance.nRows = reader.ReadInt32();
                m_intance.nCols = reader.ReadInt32();
                m_intance.tileWidth = reader.ReadSingle();
                m_intance.tileHeight = reader.ReadSingle();
                m_intance.mapType = (EMapType)reader.ReadInt32();

                fs.Close();

                #endregion

            }
            else if (SavingFormat.Xml == MapGlobalConfig.k_saveFormat)
            {
                m_intance = (CMap)DataManager.LoadFromXml(fileFullName, typeof(CMap));
            }
        }

        public static string GetMapSavingName()
        {
             string ret = String.Empty;
            #if UNITY_EDITOR

             string folderPath = UnityEditor.EditorUtility.SaveFilePanel("file format", CMap.mapFileRootPath, "unnamed", MapGlobalConfig.k_saveFormat.ToString());
            ret = folderPath;

            #endif

             return ret;
        }

        public IEnumerator CreateReadOnlyGameObject(GameObject startObject)
        {
            yield return null;
        }

        public void CreateExportConfig()
        {

        }

        public void Save()
        {
        }

        public override void OnInitCoroutineEnd(GameObject coroutineObject)
        {
            CMap.m_intance.isInit = true;
            MapFlagManager.Open();
            UnityEngine.Object.DestroyImmediate(coroutineObject);
            MapUtils.LogInfo("Map Load OK");
        }

        public override void CollectSerializeInfoStart()
        {
            layers.Clear();
            GameObject[] objs = GameObject.FindGameObjectsWithTag(typeof(CLayer).FullName);
            foreach (GameObject obj in objs)
            {
                var element = obj.GetComponent<ObjectInfoBase>();
                layers.Add(element.info.id, (CLayer)element.info);
            }

            objects.Clear();
            {
                GameObject[] objs1 = GameObject.FindGameObjectsWithTag(typeof(CGameObject).FullName);
                foreach (GameObject obj in objs1)
                {
                    TemplateObject element = obj.GetComponent<TemplateObject>();
                    string id = element.info.id;
                    var bean = (CGameObject)element.info;
                    objects.Add(id, bean);
                }
                foreach (GameObject i in ObjectManager.Instance.disableCObjs)
                {
                    if (null != i)
                    {
                        TemplateObject templateObj = i.GetComponent<TemplateObject>();
                        string idStr = templateObj.info.id;
                        if (templateObj.info is CGameObject)
                        {
                            objects.Add(idStr, (CGameObject)templateObj.info);
                        }
                        else if (templateObj.info is CLayer)
                        {
                            layers.Add(idStr, (CLayer)templateObj.info);
                        }
                    }

                }
            }
        }

        public override void CollectSerializeInfoEnd()
        {

        }

        public override void OnInitEnd()
        {

        }

        public void CreateLayer(string name, int row, int col, float w, float h)
        {

        }

        public void WriteBin(BinaryWriter writer)
        {
            
        }

        public void ReadBin(BinaryReader reader)
        {
            
        }




    }
}
