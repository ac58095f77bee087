using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace Renmevik.Library.Base
{
	/// <summary>
	/// This element describes an individual file description item.
	/// </summary>
	/// <remarks>
	/// <key status='coded' />
	/// </remarks>
	[Serializable]
	public class FileDescriptionItem : ILocalVisitable, IOwnership, IParentHood
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public FileDescriptionItem()
			: this(DefaultFactory.Instance)
		{
		}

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
		public void DeepCopyTo(FileDescriptionItem target)
		{
			if (target == null) { throw new ArgumentNullException(); }
			// Both values are strings, so copying the references gives a full copy.
			target.m_originalName = this.m_originalName;
			target.m_urlName = this.m_urlName;

			// Allow derived members to copy themselves
			DerivedDeepCopyTo(target);
		}

		/// <summary>
		/// Download URL. The URL from which the file was downloaded.
		/// </summary>
		public string DownloadURL
		{
			get
			{
				return m_urlName;
			}
			set
			{
				// Null is rejected, which keeps WriteElementString from writing an empty value for
				// these fields.
				if(value == null)
				{
					throw new System.ArgumentNullException("DownloadURL cannot be null");
				}
				m_urlName = value;
			}

		}
	
		/// <summary>
		/// DSFX original filename.
		/// </summary>
		public string OriginalName
		{
			get
			{
				return m_originalName;
			}
			set
			{
				if(value == null)
				{
					throw new System.ArgumentNullException("Original Name cannot be null");
				}
				m_originalName = value;
			}
		}

		/// <summary>
		/// Returns the qualified schema for a typed DataSet validation methods or null.
		/// </summary>
		public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
		{
			// Adds this type's schema to the caller's set and returns the name of the "fi" type in
			// that namespace.
			XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
			schemaSet.XmlResolver = new XmlUrlResolver();
			schemaSet.Add(schema);
			return new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
		}

		#region XML Serialization

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(FileDescriptionItem.TOP_ELEMENT_NAME);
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
			if (!xmlReader.IsStartElement(FileDescriptionItem.TOP_ELEMENT_NAME))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", FileDescriptionItem.TOP_ELEMENT_NAME));
			}
			xmlReader.ReadStartElement(FileDescriptionItem.TOP_ELEMENT_NAME);
			this.ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
		}

		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			this.ExtendedWriteXmlAsEmbedded(writer, false);
		}

		internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
		{
			// Both elements are always written, in schema order: du, then on.
			writer.WriteElementString(DOWNLOADURL_PROP_ELEMENT_NAME, m_urlName);
			writer.WriteElementString(ORIGINALNAME_PROP_ELEMENT_NAME, m_originalName);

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
			// Resets both fields to empty, so a field missing from the XML reads back as empty,
			// not as its old value.
			this.InitializeMembers();
			while (true)
			{
				if (xmlReader.IsStartElement(DOWNLOADURL_PROP_ELEMENT_NAME))
				{
					m_urlName = xmlReader.ReadElementContentAsString();
					continue;
				}
				if (xmlReader.IsStartElement(ORIGINALNAME_PROP_ELEMENT_NAME))
				{
					m_originalName = xmlReader.ReadElementContentAsString();
					continue;
				}

				bool validElementType = false;
				if (fullRead)
				{
					validElementType = DerivedReadXmlAsEmbedded(xmlReader);
				}
				if (!validElementType)
				{
					// The loop ends at the first node that is not a start element, which leaves
					// the end tag for the caller to read.
					if (!xmlReader.IsStartElement()) { break; }
					xmlReader.Skip();
				}
			}
		}
		#endregion // XML Serialization 

		#region Visitor Pattern 
		public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			localToAssemblyVisitor.VisitFileDescriptionItem(this);
			DerivedAccept(localToAssemblyVisitor);
		}
		#endregion // Visitor Pattern 

		#region IParentHood
		/// <summary>
        /// Set the parent of the instance.
        /// </summary>
        /// <param name="parent">The parent of the instance.</param>
        public void SetParent(IParentHood parent)
        {
            m_parent = parent;
        }
        /// <summary>
        /// Gets the parent of the <see cref="FileDescriptionItem"/> (this object).
        /// </summary>
        public IParentHood Parent
        {
            get { return m_parent; }
        }
		#endregion // IParentHood 
		
		#region Implementation 
		#region Symbols
		internal const string TOP_ELEMENT_NAME = "fi";
        internal const string XSD_TYPE_NAME = "fi";
		private const string DOWNLOADURL_PROP_ELEMENT_NAME = "du";
		private const string ORIGINALNAME_PROP_ELEMENT_NAME = "on";
		#endregion // Symbols

        #region Data 
		internal const string LOCAL_SCHEMA_CORE = 
			"<xs:complexType name='fi'>" +
				"<xs:sequence>" +
					"<xs:element name='du' nillable='true' type='xs:string' />" + 
					"<xs:element name='on' nillable='true' type='xs:string' />" +
				"</xs:sequence>" +
			"</xs:complexType>";
        
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
		
		private const string LOCAL_SCHEMA =
			"<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
				"<xs:complexType name='fi'>" +
					"<xs:sequence>" +
						"<xs:element name='du' nillable='true' type='xs:string' />" +
						"<xs:element name='on' nillable='true' type='xs:string' />" +
					"</xs:sequence>" +
				"</xs:complexType>" +
				"<xs:element name='fi' nillable='true' type='tns:fi' />" +
			"</xs:schema>";

        private string m_urlName = null;
		private string m_originalName = null;
		private IParentHood m_parent = null;
		#endregion // Data 

        #region Lifetime 
		/// <summary>
		/// Protected constructor required for the descendents.
		/// </summary>
		protected internal FileDescriptionItem(IElementFactory factory)
		{
			if (factory == null) {
				throw new ArgumentNullException();
			}

			// The factory is only checked for null and not kept, because this type creates no
			// children.
			InitializeMembers();
		}
		#endregion // Lifetime
		#region Extensibility 

		// This method allows derived classes to participate in the visit.  It is intended to be overridden
		protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor) { }

		/// <summary>
		/// Derived members must implement this method to copy their members to the target.
		/// </summary>
		/// <param name="target"></param>
		protected virtual void DerivedDeepCopyTo(FileDescriptionItem target) { }

		protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader) { return false; }
		protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer) { }
		#endregion // Extensibility

		#region Private Methods 
		/// <summary>
		/// Initializes the members of this instance if a special constructor is required to initialize them.
		/// </summary>
		private void InitializeMembers()
		{			
			// Empty, not null, so a freshly built item writes empty elements instead of failing.
			m_urlName = String.Empty;
			m_originalName = String.Empty;
		}
		#endregion // Private Methods 
		#endregion // Implementation 
	} // FileDescriptionItem
} // Renmevik.Library.Base
