/*
 * Writes the constant values loaded by ConstManager into a file as a Lua table literal. Export
 * opens a writer on fileName, loads the config, recursively writes valuesInt, then closes the
 * writer. The depth field sets tab indentation for nested tables. SetMode only affects later
 * writes, so it has to be called before Export.
 */
namespace MapEditor
{
    public class Const2Lua
    {
        System.IO.StreamWriter streamWriter;
        string fileName;
        string configFileName;
        int depth;

        EExportMode exportMode = EExportMode.readerable;

        public Const2Lua(string fileName, string configFileName)
        {
            this.fileName = fileName;
            this.configFileName = configFileName;
        }

        public static string savePath
        {
            get
            {
                return MapUtils.pathJoin(UnityEngine.Application.dataPath, "MapEditor", "MapData", "Export", "MapEditorConst.lua");
            }
        }

        public void Export()
        {
            this.Begin();
            ConstManager.Instance.LoadConst(configFileName);

            this.Write(ConstManager.Instance.valuesInt);
            this.End();
        }

        /// <summary>
        /// In compact mode, Trim also strips tabs and newlines, so "{\n" becomes "{" and " = "
        /// becomes "=", which puts the whole table on one line.
        /// </summary>
        void StreamWriter(string s)
        {
            if (this.exportMode == EExportMode.compact)
                s = s.Trim();
            this.streamWriter.Write(s);
        }

        void Begin()
        {
            // Depth is reset here, so a repeated Export starts at column zero.
            this.streamWriter = new System.IO.StreamWriter(fileName);
            this.depth = 0;
        }

        void End()
        {
            // Close flushes buffered text, so the file can be incomplete until End runs.
            streamWriter.Close();
        }
        public void SetMode(EExportMode exportMode)
        {
            this.exportMode = exportMode;
        }

        void WriteSpace()
        {
            if (this.depth > 0)
            {
                StreamWriter(MapUtils.RepeatString("\t", this.depth));
            }
        }

        void Write(object obj)
        {
            if (obj is int || obj is float || obj is double || obj is long)
            {
                StreamWriter(obj.ToString());
            }
            else if (obj is bool)
            {
                StreamWriter((bool)obj ? "true" : "false");
            }
            else if (obj is string)
            {
                StreamWriter("\"" + obj.ToString() + "\"");
            }
            else if (obj is System.Collections.IDictionary)
            {
                StreamWriter("{\n");
                depth++;
                // Each key goes inside brackets, so string keys and number keys both form Lua
                // keys, such as ["a"] = 1,. A trailing comma after the last entry is legal Lua.
                foreach (var key in ((System.Collections.IDictionary)obj).Keys)
                {
                    WriteSpace();
                    StreamWriter("[");
                    Write(key);
                    StreamWriter("]");
                    StreamWriter(" = ");
                    Write(((System.Collections.IDictionary)obj)[key]);
                    StreamWriter(",\n");
                }
                // Depth is lowered before the closing brace so that it lines up with the parent's
                // entries.
                depth--;
                WriteSpace();
                StreamWriter("}");
            }
            else
            {
                // Any other type, including null, reaches this assert.
                MapUtils.Assert(false);
            }
        }
    }
}
