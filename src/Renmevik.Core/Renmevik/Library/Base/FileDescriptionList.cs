using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace Renmevik.Library.Base
{
	/// <summary>
	/// This element describes the file description list.
	/// </summary>
	/// <remarks>
	/// <key status='coded' />
	/// </remarks>
	[Serializable]
	public class FileDescriptionList : ListWithOwnership<FileDescriptionItem>, ILocalVisitable
	{
		#region Construction Public/Protected
		/// <summary>
		/// Constructor.
		/// </summary>
		public FileDescriptionList()
			: this(DefaultFactory.Instance)
		{
		}
		#endregion // Construction

		#region Public methods
		/// <summary>
		/// Perform a deep copy of the current instance to the given target. This method is designed
		/// to operate on an intialised target as opposed to a NULL reference and the <c>References</c> 
		/// of the current instance will be copied to the <c>target</c>. Note that the content of the 
		/// target will be <b>destroyed</b>, so make sure that you're using this method on a 
		/// freshly-allocated instance or on an instance that does not hold any valuable data (e.g. a 
		/// variable that has been cleared).
		/// </summary>
		/// <param name="target">The target to deep copy to.</param>
		/// <exception cref="ArgumentNullException">Raised if <paramref name="target"/> is NULL.</exception>
		public void DeepCopyTo(FileDescriptionList target)
		{
			if (target == null) { throw new ArgumentNullException(); }

			// Clear target
			target.Clear();

			foreach (FileDescriptionItem source in this)
			{
				// Created through the target's factory, so derived item types survive the copy.
				FileDescriptionItem destination = target.m_factory.CreateFileDescriptionItem();
				target.Add(destination);
				source.DeepCopyTo(destination);
			}

			// Allow derived members to copy themselves
			DerivedDeepCopyTo(target);
		}

		/// <summary>
		/// Returns the qualified schema for a typed DataSet validation methods or null.
		/// </summary>
		public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
		{
			XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
			schemaSet.XmlResolver = new XmlUrlResolver();
			schemaSet.Add(schema);
			return new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
		}

		#endregion
		#region XML Serialization

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(FileDescriptionList.TOP_ELEMENT_NAME);
			this.WriteXmlAsEmbedded(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// This method is reserved and should not be used.
		/// </summary>
		/// <returns>Nothing.</returns>
		public XmlSchema GetSchema()
		{
			throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
		}

		public void ReadXml(XmlReader xmlReader)
		{
			if (!xmlReader.IsStartElement(FileDescriptionList.TOP_ELEMENT_NAME))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", FileDescriptionList.TOP_ELEMENT_NAME));
			}
			bool isEmpty = xmlReader.IsEmptyElement;
			xmlReader.ReadStartElement(FileDescriptionList.TOP_ELEMENT_NAME);
			if (isEmpty)
			{
				this.Clear();
				return;
			}
			this.ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
		}

		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			this.ExtendedWriteXmlAsEmbedded(writer, false);
		}

		internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
		{
			foreach (FileDescriptionItem source in this)
			{
				writer.WriteStartElement(ITEM_ELEMENT_NAME);
				// List owns instance so let it manipulate the start/end elements.
				source.ExtendedWriteXmlAsEmbedded(writer, fullSave);
				writer.WriteEndElement();
			}
			
			// Derived data is written after all "f" items, so a full read has to find it after
			// them too.
			if (fullSave)
			{
				// Allow derived members to write themselves
				DerivedWriteXmlAsEmbedded(writer);
			}
		}

		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			this.ExtendedReadXmlAsEmbedded(xmlReader, false);
		}

		internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
		{
			this.Clear();
			while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME))
			{
				// Each item is added only after it has been fully read, unlike the track lists,
				// which add first.
				xmlReader.ReadStartElement(ITEM_ELEMENT_NAME);
				FileDescriptionItem target = m_factory.CreateFileDescriptionItem();
				// List owns instance so let it manipulate the start/end elements.
				target.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
				xmlReader.ReadEndElement();
				this.Add(target);
			}

			// The derived hook is called once, after the item loop ends, and its result is
			// ignored.
			if (fullRead)
			{
				// Allow derived members to read Xml as embedded 
				DerivedReadXmlAsEmbedded(xmlReader);
			}
		}
		#endregion // XML Serialization 

		#region Visitor Pattern 
		public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			foreach (Object item in this)
			{
				(item as FileDescriptionItem).Accept(localToAssemblyVisitor);
			}
			// Items are visited in order, then the derived hook runs once at the end.
			DerivedAccept(localToAssemblyVisitor);
		}
		#endregion // Visitor Pattern

		#region Implementation
		#region Symbols
		internal const string TOP_ELEMENT_NAME = "fl";
        internal const string XSD_TYPE_NAME = "fl";
		private const string ITEM_ELEMENT_NAME = "f";
		#endregion // Symbols

        #region Data 
		internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='fl'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='f' nillable='true' type='tns:fi' /></xs:sequence></xs:complexType>";
		private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
		private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='fl'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='f' nillable='true' type='tns:fi' /></xs:sequence></xs:complexType><xs:element name='fl' nillable='true' type='tns:fl' /></xs:schema>";

		private const int PERSISTED_VERSION_NBR = 1;
		#endregion // Data

		#region Dependency
		private IElementFactory m_factory;
		#endregion
		#endregion
		
		#region Construction Internal
		/// <summary>
		/// Protected constructor required for the descendents.
		/// </summary>
		protected internal FileDescriptionList(IElementFactory factory)
		{
			if (factory == null) {
				throw new ArgumentNullException();
			}

			this.m_factory = factory;
		}
		#endregion // Construction 

		#region Extensibility
		protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor) { }

		// This method allows derived classes to participate in the full copy operation.  It is intended to be overridden
		protected virtual void DerivedDeepCopyTo(FileDescriptionList target) { }

		protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader) { return false; }
		protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer) { }
		#endregion
	} // FileDescriptionList
} // Renmevik.Library.Base
