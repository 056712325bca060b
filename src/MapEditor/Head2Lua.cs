/*
 * Serialises editor objects into a Lua table literal through the recursive Write method. Write
 * dispatches on runtime type: numbers, booleans, strings, null and enums become Lua literals,
 * while TemplateData, dictionaries, lists and CSerialize objects become nested tables. Begin must
 * run before any Write, because it opens the writer and creates the class stack and the export
 * config controller; End closes the file. The controller, loaded from configFileName, filters
 * which classes and members are written.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
namespace MapEditor
{
    public class Head2Lua
    {
        private StreamWriter streamWriter;
        private EExportMode exportMode = EExportMode.readerable;
        private String fileName;
        private String configFileName;
        private int depth;
        private ExportConfigController ecController;
        public Head2Lua(String fileName, String configFileName)
        {
            this.fileName = fileName;
            this.configFileName = configFileName;
        }
        /// <summary>
        /// Stack of objects being written. Begin creates it, so PushClass and GetCurrentClass fail
        /// if called before Begin.
        /// </summary>
        List<Object> currentClass;
        public Object GetCurrentClass()
        {
            if(currentClass.Count > 0)
                return currentClass[currentClass.Count - 1];
            return null;
        }
        public void PushClass(Object c)
        {
            currentClass.Add(c);
        }
        public void PopClass()
        {
            if (currentClass.Count > 0)
                currentClass.RemoveAt(currentClass.Count - 1);
        }
        private void StreamWriter(String s)
        {
            if (exportMode == EExportMode.single)
            {
                s = s.Trim();
            }
            streamWriter.Write(s);
        }
        public void SetMode(EExportMode exportMode)
        {
            this.exportMode = exportMode;
        }
        public void Begin()
        {
            streamWriter = new StreamWriter(fileName);
            ecController = ExportConfigController.CreateExportConfig(configFileName);
            depth = 0;
            currentClass = new List<Object>();
        }
        public void End()
        {
            streamWriter.Close();
        }
        /// <summary>
        /// Writes tabs straight to the stream rather than through the trimming helper, so
        /// indentation is kept even in single mode.
        /// </summary>
        private void WriteSpace()
        {
            if (depth > 0)
            {
                streamWriter.Write(MapUtils.RepeatString("\t", depth));
            }
        }
        public void Write(Object obj)
        {
            // Numbers use the invariant culture, so 1.5f is written as 1.5 on any locale.
            if(obj is Int32 || obj is Single || obj is Double || obj is Int64)
            {
                StreamWriter(Convert.ToString(obj, System.Globalization.CultureInfo.InvariantCulture));
            }
            else if(obj is Boolean)
            {
                StreamWriter(!((Boolean)obj) ? "false" : "true");
            }
            else if(obj is String)
            {
                StreamWriter("\"" + obj.ToString() + "\"");
            }
            else if (obj is TemplateData)
            {
                // This branch comes before the collection branches, so a TemplateData always
                // becomes a table with TYPE and VALUE keys.
                TemplateData td = (TemplateData)obj;
                WriteSpace();
                StreamWriter("{\n");
                depth++;
                WriteSpace();
                StreamWriter("[");
                Write("TYPE");
                StreamWriter("]");
                StreamWriter(" = ");
                Write(td.typeName);
                StreamWriter(",\n");
                WriteSpace();
                StreamWriter("[");
                Write("VALUE");
                StreamWriter("]");
                StreamWriter(" = ");
                Write(td.values);
                StreamWriter(",\n");
                depth--;
                WriteSpace();
                StreamWriter("}");
            }
            else if (obj is IDictionary)
            {
                StreamWriter("{\n");
                depth++;
                foreach(Object o in ((IDictionary)obj).Keys)
                {
                    WriteSpace();
                    StreamWriter("[");
                    Write(o);
                    StreamWriter("]");
                    StreamWriter(" = ");
                    Write(((IDictionary)obj)[o]);
                    StreamWriter(",\n");
                }
                depth--;
                WriteSpace();
                StreamWriter("}");
            }
            else if( obj is IList)
            {
                // Lists become tables with explicit keys starting at 1, matching Lua arrays: a
                // two-element list gives [1] = a and [2] = b.
                StreamWriter("{\n");
                depth++;
                IList il = (IList)obj;
                for (int i = 0; i < il.Count; ++i)
                {
                    WriteSpace();
                    StreamWriter("[");
                    Write((i + 1));
                    StreamWriter("]");
                    StreamWriter(" = ");
                    Write(il[i]);
                    StreamWriter(",\n");
                }
                depth--;
                WriteSpace();
                StreamWriter("}");
            }
            else if(obj == null)
            {
                // Null is handled here, before the enum test calls GetType on obj.
                StreamWriter("nil");
            }
            else if( obj.GetType().IsEnum)
            {
                // Enums are written as integers; unboxing to int needs an enum whose underlying
                // type is int.
                Write((int)obj);
            }
            else if(obj != null)
            {
                // Any other object is pushed and read back from the top of the stack. Only classes
                // the controller exports are written, and the assertion requires their direct base
                // class to be CSerialize. Each exported member becomes a [nodeName] = value pair
                // written recursively, and the object is popped once its members are done.
                PushClass(obj);
                Object stackObject = GetCurrentClass();
                Type t = stackObject.GetType();
                String type = t.FullName;
                if(ecController == null ||ecController.IsClassExport(t))
                {
                    StreamWriter("{\n");
                    depth++;
                    MapUtils.Assert("MapEditor.CSerialize" == t.BaseType.FullName);
                    CSerialize cs = (CSerialize)stackObject;

                    foreach (NodeData nd in cs.GetXmlNodeEnumerator())
                    {
                        if (!ecController.IsMemberExport(t, nd.memberName))
                            continue;
                        WriteSpace();
                        StreamWriter("[");
                        Write(nd.nodeName);
                        StreamWriter("]");
                        StreamWriter(" = ");
                        Write(nd.val);
                        StreamWriter(",\n");
                    }
                    PopClass();
                    depth--;
                    WriteSpace();
                    StreamWriter("}");
                }
            }
        }
    }
}
