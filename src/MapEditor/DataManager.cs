/*
 * Static helpers that write an object to an XML file and read one back with XmlSerializer.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace MapEditor
{
    public class DataManager
    {
        public static void SaveToXml(string filePath, object sourceObj, Type type)
        {
            // A null type falls back to the object's runtime type, and StreamWriter replaces any
            // existing file.
            type = (type == null ? sourceObj.GetType() : type);
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                XmlSerializer xs = new XmlSerializer(type);
                xs.Serialize(writer, sourceObj);
            }
        }
        public static object LoadFromXml(string filePath, Type type)
        {
            object obj = null;
            // A missing file gives null rather than an exception.
            if (File.Exists(filePath))
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    XmlSerializer xs = new XmlSerializer(type);
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // With no resolver set, external resources the document refers to are not
                    // fetched while it is read.
                    settings.XmlResolver = null;
                    using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                    {
                        obj = xs.Deserialize(xmlReader);
                    }
                }
            }
            return obj;
        }
    }
}
