/*
 * Holds a map's name, id, grid size and tile size as XML attributes, and writes itself to a fixed
 * ctest.xml file under the project's data folder through DataManager. A lazily created shared
 * instance is available, but Save writes whichever instance it is called on.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor
{
    public class CTest
    {
        public CTest()
        {
        }

        #region Instance
        private static CTest m_instance;
        public static CTest Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new CTest();
                }
                return m_instance;
            }
        }

        #endregion

        [XmlAttribute("name")]
        public string name { get; set; }
        [XmlAttribute("id")]
        public string id { get; set; }

        [XmlAttribute("nRows")]
        public int nRows{ get; set;}

        [XmlAttribute("nCols")]
        public int nCols { get; set; }

        [XmlAttribute("tileWidth")]
        public float tileWidth{get;set;}

        [XmlAttribute("tileHeight")]
        public float tileHeight { get; set; }

        /// <summary>
        /// Built on every read from Application.dataPath, so the path follows the project's current
        /// location.
        /// </summary>
        string mapFileName
        {
            get
            {
                return MapUtils.pathJoin(Application.dataPath, "MapEditor", "MapData", "ctest.xml");
            }
        }

        public void Save()
        {
            DataManager.SaveToXml(this.mapFileName, this, typeof(CTest));
            return;
        }
    }
}
