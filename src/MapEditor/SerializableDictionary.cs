namespace MapEditor
{
	using System;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using UnityEngine;
	
	/// <summary>
	/// XmlSerializer uses WriteXml and ReadXml through IXmlSerializable, not the dictionary's own
	/// members.
	/// </summary>
	[Serializable]
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
	{
		public SerializableDictionary()
		{
		}
		
		public void WriteXml(XmlWriter write)
		{
		}
		
		public void ReadXml(XmlReader reader)
		{
		}
		
		/// <summary>
		/// Returning null here is the usual practice for IXmlSerializable.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}
	}
}
