/*
 * A Dictionary that IXmlSerializable can write to and read from XML, with each entry as an item
 * element holding a key element and a value element. Keys and values are serialized with
 * XmlSerializer for their own types.
 */
namespace videoGenerator.utility
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using Stubs;

	[Serializable]
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SerializableDictionary()
		{
			Bootstrapper.WarmUp();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteXml(XmlWriter write)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
			foreach (KeyValuePair<TKey, TValue> pair in this)
			{
				// Each pair becomes an outer element with two children, each wrapping the
				// serialized key or value.
				write.WriteStartElement(m.ResourceStrings.atf(5784));
				write.WriteStartElement(m.ResourceStrings.atf(5794));
				keySerializer.Serialize(write, pair.Key);
				write.WriteEndElement();
				write.WriteStartElement(m.ResourceStrings.atf(5804));
				valueSerializer.Serialize(write, pair.Value);
				write.WriteEndElement();
				write.WriteEndElement();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReadXml(XmlReader reader)
		{
			// Read before Read() is called, because Read() moves past the wrapper's start tag,
			// after which it can no longer be checked.
			bool isEmpty = reader.IsEmptyElement;
			reader.Read();
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
			if (isEmpty)
			{
				return;
			}
			// Reads entries until the wrapper's end tag; MoveToContent skips whitespace between
			// items so the NodeType check sees the next element or the end tag.
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement(m.ResourceStrings.atf(5784));
				reader.ReadStartElement(m.ResourceStrings.atf(5794));
				TKey key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();
				reader.ReadStartElement(m.ResourceStrings.atf(5804));
				TValue value = (TValue)valueSerializer.Deserialize(reader);
				reader.ReadEndElement();
				reader.ReadEndElement();
				// Dictionary.Add throws if the XML holds the same key twice.
				Add(key, value);
				reader.MoveToContent();
			}
			// Consumes the wrapper's end tag so the caller's reader is positioned after this
			// element.
			reader.ReadEndElement();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlSchema GetSchema()
		{
			return null;
		}
	}
}
