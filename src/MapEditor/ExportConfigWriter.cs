/*
 * Writes the XML file that ExportConfigReader reads: a config root holding one element per type,
 * named by its full type name, with a member element for each public member marked XmlElement.
 * CreateTemplate emits CMap and then CLayer. BeginWrite must run first and EndWrite last, because
 * EndWrite closes the root and the writer.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace MapEditor
{
	/// <summary>
	/// Xml export config writer.
	/// 导出Xml的配置
	/// 
	/// </summary>
	public class ExportConfigWriter
	{
		private string fileName;
		
		private XmlWriter xmlWriter;
		
		public ExportConfigWriter (string fileName)
		{
			this.fileName = fileName;
		}
		
		public void CreateTemplate ()
		{
			BeginWrite ();
			Write (typeof(CMap));
			Write (typeof(CLayer));
			EndWrite ();
		}
		
		private void BeginWrite ()
		{
			XmlWriterSettings setting = new XmlWriterSettings ();
			setting.Indent = true;
			setting.NewLineOnAttributes = true;
			
			xmlWriter = XmlWriter.Create (fileName, setting);
			
			xmlWriter.WriteStartDocument ();
			xmlWriter.WriteStartElement ("config");
		}
		
		private void Write (Type type)
		{
			xmlWriter.WriteStartElement (type.FullName);
			
			MemberInfo[] ms = type.GetMembers ();
			
			foreach (MemberInfo m in ms) {
				string name = m.Name;
				
				// Inherited XmlElement attributes count too, and the break keeps only the first
				// per member. Example: [XmlElement("x")] on a property x writes
				// ClassMemberName="x" and XmlElementName="x".
				Attribute []attrs = (Attribute[])m.GetCustomAttributes (
			                                typeof(System.Xml.Serialization.XmlElementAttribute), true);
				foreach (Attribute a in attrs) 
				{
					xmlWriter.WriteStartElement ("member");
					
					XmlElementAttribute xmlArrtibute = (XmlElementAttribute)a;
					
					xmlWriter.WriteAttributeString (
															"ClassMemberName", name);
					xmlWriter.WriteAttributeString (
															"XmlElementName", xmlArrtibute.ElementName);
					xmlWriter.WriteEndElement ();
					break;
				}


			}
			
			xmlWriter.WriteEndElement ();
		}
		
		private void EndWrite ()
		{
			xmlWriter.WriteEndElement ();
			xmlWriter.WriteEndDocument ();
			
			xmlWriter.Flush ();
			xmlWriter.Close ();
		}
	}
}
