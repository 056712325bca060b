/*
 * Loads the export configuration written by ExportConfigWriter into two lookups per type: a
 * dictionary keyed by XML element name for quick tests, and an ArrayList that keeps file order for
 * iteration. The constructor walks the document once. Each depth-1 element name is resolved to a
 * Type, and each depth-2 element adds a member under the most recent type.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MapEditor
{
	public class ExportConfigReader
	{
		public struct SClassMemberAttribute
		{
			public string memberName;
			public string elementName;
		}
		
		private string fileName;
		
		private XmlReader xmlReader;
		
		/// <summary>
		/// 字典方式,用于快速查询
		/// </summary>
		private Dictionary<System.Type,
		Dictionary<string, SClassMemberAttribute>> exportConfigDic;
		
		/// <summary>
		/// 数组方式，用于循环迭代
		/// </summary>
		private Dictionary<Type, ArrayList> exportConfigArray;
		
		
		
		public ExportConfigReader (string fileName)
		{
			Reset ();
			
			XmlReader xmlReader = XmlReader.Create (fileName);
			System.Type type = null;
			
			while (xmlReader.Read ()) {
				if (xmlReader.NodeType == XmlNodeType.Element) {
					string name = xmlReader.Name;
					if (xmlReader.Depth == 1) {
						// Type.GetType with a bare full name only finds types in the calling
						// assembly or mscorlib and otherwise gives null; the following Set then
						// throws on the null key.
						type = System.Type.GetType (name);
					} else if (xmlReader.Depth == 2) {
						SClassMemberAttribute member;
						member.memberName = xmlReader ["ClassMemberName"];
						member.elementName = xmlReader ["XmlElementName"];
						Set (type, member);

					}
				}
			}
		}
		
		
		private void Reset ()
		{
			exportConfigDic = new Dictionary<System.Type, 
			Dictionary<string, SClassMemberAttribute>> ();
			exportConfigArray = new Dictionary<Type, ArrayList> ();
		}
		
		private void Set (System.Type type, SClassMemberAttribute CMAttrib)
		{	
			if (!exportConfigDic.ContainsKey (type)) {
				exportConfigDic [type] = new Dictionary<string, SClassMemberAttribute> ();
			}
			
			if (!exportConfigArray.ContainsKey (type)) {
				exportConfigArray [type] = new ArrayList ();
			}
			
			// A repeated element name replaces the dictionary entry, while the ArrayList keeps
			// both entries.
			exportConfigDic [type] [CMAttrib.elementName] = CMAttrib;
			exportConfigArray [type].Add (CMAttrib);
			
		}
		
		/// <summary>
		/// Throws KeyNotFoundException for a type that is absent from the file.
		/// </summary>
		public ArrayList GetExportArray (Type type)
		{
			return exportConfigArray [type];
		}
		
		public bool IsMemberExport (Type type, string name)
		{
			if (exportConfigDic.ContainsKey (type) && 
			    (exportConfigDic [type].ContainsKey (name))) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// name is the XML element name; call IsMemberExport first, since a missing type or name
		/// throws KeyNotFoundException.
		/// </summary>
		public SClassMemberAttribute GetExportConfig(Type type, string name)
		{
			return exportConfigDic[type][name];
		}
		
	}

}
