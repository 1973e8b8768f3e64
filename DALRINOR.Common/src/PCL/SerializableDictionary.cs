using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// A dictionary that XmlSerializer can write and read: each pair is an &lt;item&gt; holding a
	/// &lt;key&gt; and a &lt;value&gt;, each written by the serializer of its type.
	/// </summary>
	[XmlRoot("dictionary")]
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
	{
		public SerializableDictionary() { }

		public SerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary) { }

		public XmlSchema GetSchema() => null;

		public void ReadXml(XmlReader reader)
		{
			// The serializers are built again on each read and each write.
			var keySerializer = new XmlSerializer(typeof(TKey));
			var valueSerializer = new XmlSerializer(typeof(TValue));

			// The flag has to be read before Read, because Read moves past the element. An empty
			// dictionary element has no end tag, so it must return before the ReadEndElement
			// below.
			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();
			if (wasEmpty)
				return;

			while (reader.NodeType != XmlNodeType.EndElement)
			{
				// Whitespace, comments and text between items are skipped.
				if (reader.NodeType != XmlNodeType.Element)
				{
					reader.Read();
					continue;
				}

				reader.ReadStartElement("item");
				reader.ReadStartElement("key");
				var key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();
				reader.ReadStartElement("value");
				var value = (TValue)valueSerializer.Deserialize(reader);
				reader.ReadEndElement();
				// The indexer is used so that a repeated key keeps its last value instead of
				// throwing.
				this[key] = value;
				reader.ReadEndElement();
				// Skips whitespace so that the loop test sees the next item or the closing tag.
				reader.MoveToContent();
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// No root element is written here. The caller's serializer writes the dictionary element
		/// around the items.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			var keySerializer = new XmlSerializer(typeof(TKey));
			var valueSerializer = new XmlSerializer(typeof(TValue));

			foreach (KeyValuePair<TKey, TValue> pair in this)
			{
				writer.WriteStartElement("item");
				writer.WriteStartElement("key");
				keySerializer.Serialize(writer, pair.Key);
				writer.WriteEndElement();
				writer.WriteStartElement("value");
				valueSerializer.Serialize(writer, pair.Value);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}
	}
}
