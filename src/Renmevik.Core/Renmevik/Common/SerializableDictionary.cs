/*
 * Each pair is written as an item element holding a key element and a value element. Their
 * contents come from an XmlSerializer built for TKey or for TValue. ReadXml walks the same shape
 * back, so both methods must keep the element names and nesting in step.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Renmevik.Common
{
	/// <summary>
	/// A dictionary the XmlSerializer can write and read: one item element a pair, holding a key and
	/// a value element.
	/// </summary>
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
	{
		private const string ITEM = "item";
		private const string KEY = "key";
		private const string VALUE = "value";

		public SerializableDictionary()
		{
		}

		public SerializableDictionary(IDictionary<TKey, TValue> dictionary)
			: base(dictionary)
		{
		}

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			// A self-closed dictionary element has no end tag. It is read past and the method
			// returns, leaving the dictionary unchanged.
			bool isEmpty = reader.IsEmptyElement;
			reader.Read();
			if (isEmpty)
				return;

			reader.MoveToContent();
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement(ITEM);

				reader.ReadStartElement(KEY);
				TKey key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();

				reader.ReadStartElement(VALUE);
				TValue value = (TValue)valueSerializer.Deserialize(reader);
				reader.ReadEndElement();

				// Add throws on a key that is read twice, so a document with duplicate keys fails
				// to load.
				Add(key, value);

				reader.ReadEndElement();
				reader.MoveToContent();
			}
			// This consumes the dictionary's own end tag and leaves the reader on the following
			// node for the caller.
			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			foreach (KeyValuePair<TKey, TValue> pair in this)
			{
				writer.WriteStartElement(ITEM);

				writer.WriteStartElement(KEY);
				keySerializer.Serialize(writer, pair.Key);
				writer.WriteEndElement();

				writer.WriteStartElement(VALUE);
				valueSerializer.Serialize(writer, pair.Value);
				writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}

		#endregion
	}
}
