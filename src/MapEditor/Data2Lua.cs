/*
 * Writes the editor's map data to a Lua file as two tables: first the tile flags read from
 * MapFlagManager, then the placed objects from CMap grouped by template. An XML export config
 * decides which entries, key names and layouts are written. Export runs Begin, WritePhysics,
 * WriteGameObject and End in that fixed order, because Begin opens the writer and loads the config
 * that both write steps read, and End closes the file. Every fragment passes through one write
 * helper that can trim whitespace, and a depth counter drives tab indentation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace MapEditor
{
    public class Data2Lua
    {
        /// <summary>
        /// Created in Begin and closed in End, so it is usable only while Export runs.
        /// </summary>
        private StreamWriter streamWriter;
        private EExportMode exportMode = EExportMode.readerable;
        private String fileName;
        private String configFileName;
        private ExportConfig exportConfig;
        /// <summary>
        /// Current nesting level: WriteSpace writes this many tabs, and each step that opens a
        /// table raises it and lowers it again on close.
        /// </summary>
        private int depth;
        public Data2Lua(String fileName, String configFileName)
        {
            this.fileName = fileName;
            this.configFileName = configFileName;
        }
        /// <summary>
        /// Builds the export folder under Application.dataPath from path parts; Export itself
        /// writes to the fileName given to the constructor.
        /// </summary>
        public static string savePath
        {
            get
            {
                return MapUtils.pathJoin(Application.dataPath, "MapEditor", "MapData", "Export");
            }
        }
        public void Export()
        {
            Begin();
            WritePhysics();
            WriteGameObject();
            End();
        }
        /// <summary>
        /// In single mode each fragment is trimmed, so "},\n" becomes "}," and a tab-only indent
        /// becomes empty, putting the whole output on one line; readable mode writes fragments
        /// unchanged.
        /// </summary>
        private void StreamWriter(String s)
        {
            if (exportMode == EExportMode.single)
            {
                s = s.Trim();
            }
            streamWriter.Write(s);
        }
        private void Begin()
        {
            // The XML config is loaded from a fixed location under Application.dataPath each time
            // Export runs.
            exportConfig = new ExportConfig(MapUtils.pathJoin(Application.dataPath, "MapEditor", "MapData", "Export", "Config", "MapDataClient.xml"));
            streamWriter = new StreamWriter(fileName);
            // Resets indentation, so a second Export on the same instance starts at column zero
            // again.
            depth = 0;
        }
        private void End()
        {
            streamWriter.Close();
        }
        public void SetMode(EExportMode exportMode)
        {
            this.exportMode = exportMode;
        }
        private void WriteSpace()
        {
            if (depth > 0)
            {
                StreamWriter(MapUtils.RepeatString("\t", depth));
            }
        }
        /// <summary>
        /// Writes the flag table from the first config entry of type "physics" only: its superMode
        /// picks the layout, and its "flag" and "tilepos" attributes supply key names. Such an
        /// entry must exist, because lac is dereferenced directly.
        /// </summary>
        void WritePhysics()
        {
            // Open runs before tw and th are read; those two values bound both loops below.
            MapFlagManager.Open();
            int tw = MapFlagManager.Instance.tw;
            int th = MapFlagManager.Instance.th;
            ListAttributeConfig lac = null;
            foreach (ListAttributeConfig l in exportConfig.GetConfigs("physics"))
            {
                lac = l;
                break;
            }
            string supemode = lac.superMode;
            AttributeConfig ac1 = lac.GetAttributeConfig("flag");
            AttributeConfig ac2 = lac.GetAttributeConfig("tilepos");
            {
                StreamWriter("{\n");
                depth++;
                // Hash mode writes one small table per flagged tile, keyed by the configured
                // export names; a key whose attribute is absent from the config is left out of
                // every entry.
                if (supemode == "hash")
                {
                    IEnumerable<STilePos> iep = TilePostion.GetTilePos(1, 1, tw, th);
                    foreach (STilePos tp in iep)
                    {
                        int flag = MapFlagManager.Instance.GetFlags(tp.x, tp.y);
                        // Only tiles whose flag equals 1 are written, so each written entry
                        // carries flag 1.
                        if (flag == 1)
                        {
                            int exportflag = flag == 0 ? 0 : 1;
                            // The tile position is written as the single integer returned by
                            // ToInt.
                            int exporttilepos = tp.ToInt();
                            WriteSpace();
                            StreamWriter("{");
                            if (ac1 != null)
                                StreamWriter("[\"" + ac1.exportName + "\"]=" + exportflag + ",");
                            if (ac2 != null)
                                StreamWriter("[\"" + ac2.exportName + "\"]=" + exporttilepos + ",");
                            StreamWriter("},\n");
                        }
                    }
                }
                else if (supemode == "flag")
                {
                    // Flag mode writes one row table for each j from 1 to th, holding only the
                    // cells where i + j is even. With tw = 4, row 1 writes columns 1 and 3 and row
                    // 2 writes columns 2 and 4, a checkerboard of about half the cells.
                    for (int j = 1; j < 1 + th; ++j)
                    {
                        WriteSpace();
                        StreamWriter("{");
                        for (int i = 1; i < 1 + tw; ++i)
                        {
                            if ((i + j) % 2 == 0)
                            {
                                int flag = MapFlagManager.Instance.GetFlags(i, j);
                                StreamWriter(string.Empty + flag + ",");
                            }
                        }
                        StreamWriter("},\n");
                    }
                }
                // Depth is back to its starting level before the closing brace, so the brace gets
                // no indent.
                depth--;
                StreamWriter("},\n");
            }
        }
        /// <summary>
        /// Writes the object table: for each "gameobject" config entry, a sub-table keyed by its
        /// superMode that lists every object in CMap.Instance.objects whose objTemplate equals that
        /// superMode. Each object becomes a table of the entry's attributes in config order.
        /// Objects matching no entry are not written.
        /// </summary>
        void WriteGameObject()
        {
            int tw = MapFlagManager.Instance.tw;
            int th = MapFlagManager.Instance.th;
            StreamWriter("{\n");
            depth++;
            foreach (ListAttributeConfig l in exportConfig.GetConfigs("gameobject"))
            {
                String superMode = l.superMode;
                SerializableDictionary<String, CGameObject> objs = CMap.Instance.objects;
                WriteSpace();
                StreamWriter("[");
                StreamWriter("\"" + superMode + "\"");
                StreamWriter("]");
                StreamWriter(" = ");
                StreamWriter("{\n");
                depth++;
                foreach (KeyValuePair<String, CGameObject> kv in objs)
                {
                    if (kv.Value.objTemplate != superMode)
                        continue;
                    WriteSpace();
                    StreamWriter("{");
                    foreach (AttributeConfig ac in l.config)
                    {
                        WriteValue(kv.Value, ac);
                    }
                    StreamWriter("},\n");
                }
                depth--;
                WriteSpace();
                StreamWriter("},\n");
            }
            depth--;
            // This last table gets no trailing comma or newline.
            StreamWriter("}");
        }

        /// <summary>
        /// Writes one attribute of an object as a key = value pair followed by a comma. typeName
        /// may join several attribute types with '|'; each part is looked up on the object in
        /// order, and its values are read as an object array whose leading elements are parsed.
        /// </summary>
        void WriteValue(CGameObject cgo, AttributeConfig ac)
        {
            String[] typeList = ac.typeName.Split('|');
            object[] values = new object[typeList.Length];
            for (int i = 0; i < typeList.Length; ++i)
            {
                TemplateData td = cgo.GetAttributeByType(typeList[i]);
                values[i] = td.values;
            }
            // Rota writes three keys of its own, so the shared key prefix and the trailing comma
            // are skipped for it.
            if (ac.typeName != "Rota")
            {
                StreamWriter("[");
                StreamWriter("\"" + ac.exportName + "\"");
                StreamWriter("]");
                StreamWriter(" = ");
            }
            switch (ac.typeName)
            {
                case "Prefab":
                    int prefabID = int.Parse(((object[])values[0])[0].ToString());
                    StreamWriter(prefabID.ToString());
                    break;
                // Two world coordinates are converted to a tile position and written as one
                // integer rather than as two floats.
                case "PosX|PosZ":
                    float posX = float.Parse(((object[])values[0])[0].ToString());
                    float posZ = float.Parse(((object[])values[1])[0].ToString());
                    Vector2 v2 = TilePostion.WPostoTPos(new Vector2(posX, posZ));
                    STilePos tPos = new STilePos(v2);
                    StreamWriter(string.Empty + tPos.ToInt());
                    break;
                case "PosX":
                case "PosY":
                case "PosZ":
                case "Scale":
                    // Rounded to two decimals and formatted with the invariant culture, so 3.14159
                    // is written as 3.14 with a dot separator on any locale.
                    float f = (float)Math.Round(float.Parse(((object[])values[0])[0].ToString()), 2);
                    StreamWriter(f.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "Rota":
                    // Angles are rounded to whole numbers with Math.Round's default banker's
                    // rounding (89.5 gives 90, and so does 90.5), then written under exportName
                    // plus x, y and z, each followed by a comma.
                    float rotaX = (float)Math.Round(float.Parse(((object[])values[0])[0].ToString()));
                    float rotaY = (float)Math.Round(float.Parse(((object[])values[0])[1].ToString()));
                    float rotaZ = (float)Math.Round(float.Parse(((object[])values[0])[2].ToString()));
                    StreamWriter("[");
                    StreamWriter("\"" + ac.exportName + "x" + "\"");
                    StreamWriter("]");
                    StreamWriter(" = ");
                    StreamWriter(string.Empty + rotaX);
                    StreamWriter(",");
                    StreamWriter("[");
                    StreamWriter("\"" + ac.exportName + "y" + "\"");
                    StreamWriter("]");
                    StreamWriter(" = ");
                    StreamWriter(string.Empty + rotaY);
                    StreamWriter(",");
                    StreamWriter("[");
                    StreamWriter("\"" + ac.exportName + "z" + "\"");
                    StreamWriter("]");
                    StreamWriter(" = ");
                    StreamWriter(string.Empty + rotaZ);
                    StreamWriter(",");
                    break;
                default:
                    // Unknown types log an error and write no value.
                    Debug.LogError("Value is ignored");
                    break;
            }
            if (ac.typeName != "Rota")
            {
                StreamWriter(",");
            }
        }
    }
}
