/*
 * A Dictionary that XmlSerializer can write and read through IXmlSerializable. WriteXml emits one
 * item element per pair, with key and value each serialized by an XmlSerializer for its type.
 * ReadXml parses the same layout back into this dictionary.
 */
namespace MapEditor
{
	using System;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using UnityEngine;
	
	[Serializable]
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
	{
		public SerializableDictionary()
		{
		}
		
		/// <summary>
		/// Each pair is written as &lt;item&gt;&lt;key&gt;..&lt;/key&gt;&lt;value&gt;..&lt;/value&gt;&lt;/item&gt;.
		/// </summary>
		public void WriteXml(XmlWriter write)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
			foreach (KeyValuePair<TKey, TValue> pair in this)
			{
				write.WriteStartElement("item");
				write.WriteStartElement("key");
				keySerializer.Serialize(write, pair.Key);
				write.WriteEndElement();
				write.WriteStartElement("value");
				valueSerializer.Serialize(write, pair.Value);
				write.WriteEndElement();
				write.WriteEndElement();
			}
		}
		
		public void ReadXml(XmlReader reader)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
			// IsEmptyElement must be read before Read moves past the start tag; an empty wrapper
			// has no end tag, so returning here skips the final ReadEndElement.
			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();
			if (wasEmpty)
			{
				return;
			}
			reader.MoveToContent();
			// Each pass consumes one whole item, then MoveToContent skips whitespace, so the loop
			// stops at the wrapper's end tag.
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement("item");
				reader.ReadStartElement("key");
				TKey key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();
				reader.ReadStartElement("value");
				TValue value = (TValue)valueSerializer.Deserialize(reader);
				reader.ReadEndElement();
				// Add throws ArgumentException on a key already present, including keys the
				// dictionary held before reading, since nothing is cleared first.
				this.Add(key, value);
				reader.ReadEndElement();
				reader.MoveToContent();
			}
			// Consumes the wrapper's end tag, so the reader is left past this element.
			reader.ReadEndElement();
		}
		
		public XmlSchema GetSchema()
		{
			return null;
		}
	}
}
