/*
 * A list of TextualAnnotation items that creates each new item through the factory it holds, both
 * when deep copying and when reading the compact XML form. In that form each annotation sits in
 * its own 'a' element, and the item's own methods write and read its content.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

namespace Renmevik.Library.Base
{
	[DataContract]
	public class TextualAnnotationList : ListWithOwnership<TextualAnnotation>
	{
		private IElementFactory m_factory;

		public TextualAnnotationList() : this(DefaultFactory.Instance)
		{
		}

		public void DeepCopyTo(TextualAnnotationList target)
		{
			if (target == null)
			{
				throw new ArgumentNullException();
			}
			target.Clear();
			foreach (TextualAnnotation current in this)
			{
				// Items come from the target's factory, so the copies take the target list's
				// element type; the target is cleared first, so its earlier items are dropped.
				TextualAnnotation textualAnnotation = target.m_factory.CreateTextualAnnotation();
				target.Add(textualAnnotation);
				current.DeepCopyTo(textualAnnotation);
			}
			this.DerivedDeepCopyTo(target);
		}

		[OnDeserializing]
		public void Deserializing(StreamingContext sc)
		{
			// DataContract deserialization skips constructors, so the factory is restored here.
			this.m_factory = DefaultFactory.Instance;
		}

		private const string ITEM_ELEMENT_NAME = "a";

		/// <summary>
		/// Writes each annotation as an 'a' element.
		/// </summary>
		internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
		{
			foreach (TextualAnnotation textualAnnotation in this)
			{
				writer.WriteStartElement(ITEM_ELEMENT_NAME);
				textualAnnotation.ExtendedWriteXmlAsEmbedded(writer, fullSave);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Replaces the content with the 'a' elements found, stopping at the first other node.
		/// </summary>
		internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
		{
			this.Clear();
			while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
			{
				// ReadStartElement consumes the 'a' start tag and ReadEndElement expects the
				// matching end tag, so the item's reader must stop right before that end tag.
				xmlReader.ReadStartElement(ITEM_ELEMENT_NAME);
				TextualAnnotation textualAnnotation = this.m_factory.CreateTextualAnnotation();
				textualAnnotation.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
				xmlReader.ReadEndElement();
				this.Add(textualAnnotation);
			}
		}

		protected internal TextualAnnotationList(IElementFactory factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException();
			}
			this.m_factory = factory;
		}

		protected virtual void DerivedDeepCopyTo(TextualAnnotationList target)
		{
		}
	}
}
