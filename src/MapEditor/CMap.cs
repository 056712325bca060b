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

        /// <summary>
        /// Reads the whole map (layers and objects) and builds its scene objects in a coroutine;
        /// OnInitCoroutineEnd marks it loaded.
        /// </summary>
        public static void Open(string fileFullName)
        {
            if (fileFullName == null)
            {
                fileFullName = GetMapSavingName();
            }

            if (MapGlobalConfig.k_saveFormat == SavingFormat.Bin)
            {
                m_intance = new CMap();
                using (FileStream fs = new FileStream(fileFullName, FileMode.Open))
                {
                    BinaryReader reader = new BinaryReader(fs);
                    m_intance.ReadBin(reader);
                }
            }
            else if (SavingFormat.Xml == MapGlobalConfig.k_saveFormat)
            {
                m_intance = (CMap)DataManager.LoadFromXml(fileFullName, typeof(CMap));
            }
            CoroutineManager.Instance.Start(m_intance.CreateReadOnlyGameObject);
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

                FileStream fs = new FileStream(fileFullName, FileMode.Open);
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
            foreach (CLayer layer in layers.Values)
            {
                layer.OnInitEnd();
            }
            yield return null;
            foreach (CGameObject obj in objects.Values)
            {
                obj.OnInitEnd();
            }
            yield return null;
            OnInitCoroutineEnd(startObject);
        }

        public void CreateExportConfig()
        {

        }

        /// <summary>
        /// Collects the scene into the map (each object's attributes read back from it) and writes
        /// mapFileName in the saving format.
        /// </summary>
        public void Save()
        {
            CollectSerializeInfoStart();
            foreach (CGameObject obj in objects.Values)
            {
                if (obj.gameObject != null)
                {
                    obj.CheckSystemAttributes();
                }
            }
            Directory.CreateDirectory(mapFileRootPath);
            if (MapGlobalConfig.k_saveFormat == SavingFormat.Bin)
            {
                using (FileStream fs = new FileStream(mapFileName, FileMode.Create))
                {
                    BinaryWriter writer = new BinaryWriter(fs);
                    WriteBin(writer);
                }
            }
            else
            {
                DataManager.SaveToXml(mapFileName, this, typeof(CMap));
            }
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
                GameObject[] cGameObjs = GameObject.FindGameObjectsWithTag(typeof(CGameObject).FullName);
                foreach (GameObject obj in cGameObjs)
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
            CLayer layer = new CLayer();
            layer.id = UdidManager.NewUdid("layer");
            layer.name = name;
            layer.mapType = this.mapType;
            layer.nRows = row;
            layer.nCols = col;
            layer.tw = w;
            layer.th = h;
            layer.allNumberfields = new SerializableDictionary<string, TemplateData>();
            layer.InitTiles();
            layer.OnInitEnd();
            layers.Add(layer.id, layer);
        }

        /// <summary>
        /// The head that ReadMapBinHead reads, then the layers and the objects.
        /// </summary>
        public void WriteBin(BinaryWriter writer)
        {
            writer.Write(m_id ?? string.Empty);
            writer.Write(name ?? string.Empty);
            writer.Write(nRows);
            writer.Write(nCols);
            writer.Write(tileWidth);
            writer.Write(tileHeight);
            writer.Write((int)mapType);
            writer.Write(layers.Count);
            foreach (CLayer layer in layers.Values)
            {
                layer.WriteBin(writer);
            }
            writer.Write(objects.Count);
            foreach (CGameObject obj in objects.Values)
            {
                obj.WriteBin(writer);
            }
        }

        public void ReadBin(BinaryReader reader)
        {
            m_id = reader.ReadString();
            UdidManager.pushUdid(m_id);
            name = reader.ReadString();
            nRows = reader.ReadInt32();
            nCols = reader.ReadInt32();
            tileWidth = reader.ReadSingle();
            tileHeight = reader.ReadSingle();
            mapType = (EMapType)reader.ReadInt32();
            layers.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                CLayer layer = new CLayer();
                layer.ReadBin(reader);
                layers.Add(layer.id, layer);
            }
            objects.Clear();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                CGameObject obj = new CGameObject();
                obj.ReadBin(reader);
                objects.Add(obj.id, obj);
            }
        }




    }
}
