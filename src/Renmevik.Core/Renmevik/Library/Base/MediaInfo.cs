using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;

namespace Renmevik.Library.Base
{
	/// <summary>
	///   Represents media used in DCPLibrary Format.
	/// </summary>
	public class MediaInfo
	{
		#region Constants
		private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
		internal const string TOP_ELEMENT_NAME = "mi";	// access level used by ReadTxmlDocument.cs
		internal const string XSD_TYPE_NAME = "mi";
		/// <summary>
		/// 'ur' and 'pr' are only ever skipped on read and never written. They remain in the schema
		/// so that older files still validate.
		/// </summary>
		private const string URL_PROP_ELEMENT_NAME = "ur"; //Deprecated but kept for backwards compatibility
		private const string THUMBNAIL_PROP_ELEMENT_NAME = "th";
		private const string PREVIEWURL_PROP_ELEMENT_NAME = "pr";  //Deprecated but kept for backwards compatibility
		private const string PREVIEWPDURL_PROP_ELEMENT_NAME = "pd";
		private const string ORIGFILE_PROP_ELEMENT_NAME = "of";
		private const string LOCAL_URL_ELEMENT_NAME = "lo";

		internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='mi'><xs:sequence><xs:element minOccurs='0' name='ur' nillable='true' type='xs:string' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='pr' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='pd' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='of' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='lo' nillable='true' type='xs:string' /></xs:sequence></xs:complexType>";
		private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='mi'><xs:sequence><xs:element minOccurs='0' name='ur' nillable='true' type='xs:string' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='pr' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='pd' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='of' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='lo' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:element name='mi' nillable='true' type='tns:mi' /></xs:schema>";

		#endregion

		#region Media URL

		/// <summary>
		/// Url of HQ preview (.pvi)
		/// </summary>
		public string PreviewPDURL
		{
			get
			{
				return this.m_previewPDUrl;
			}
			set
			{
				this.m_previewPDUrl= value;
			}
		}

		/// <summary>
		/// Gets or sets the local url. This value can be null or empty.
		/// </summary>
		public string LocalURL
		{
			get
			{
				return this.m_localUrl;
			}
			set
			{
				this.m_localUrl= value;
			}
		}

		/// <summary>
		/// Url of thumbnail (JPEG file)
		/// </summary>
		public String Thumbnail
		{
			get
			{
				return this.m_thumbnailUrl;
			}
			set
			{
				this.m_thumbnailUrl = value;
			}
		}

		/// <summary>
		/// The original filename of the media. May be null in an empty media or in a media 
		/// that was not imported by ProStart.
		/// </summary>
		public string OriginalFilename
		{
			get
			{
				return m_originalFileName;
			}
			set
			{
				m_originalFileName = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates a deep copy of this object.
		/// </summary>
		/// <param name="target">The target object that will be filled with the copy of this object.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="target"/> is 
		///   <see langword="null"/>.</exception>
		/// <remarks>
		///   If target is a parent of children, the children's parent are set accordingly.</remarks>
		public void DeepCopyTo(MediaInfo target)
		{
			if (target == null) {
				throw new ArgumentNullException();
			}

			target.m_localUrl = this.m_localUrl;
			target.m_originalFileName= this.m_originalFileName;
			target.m_previewPDUrl = this.m_previewPDUrl;
			target.m_thumbnailUrl = this.m_thumbnailUrl;
		}

		#region Implementation of IXmlSerializable
		/// <summary>
		/// Add the schema for MediaInfo and all referenced complex types to XmlSchemaSet.
		/// </summary>
		/// <param name="schemaSet">schemaSet</param>
		/// <returns>Qualified name of the MediaInfo type representing its element</returns>
		public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
		{
			XmlSchema xsMediaInfo = XmlSchema.Read(new System.IO.StringReader(LOCAL_SCHEMA), null);

			schemaSet.XmlResolver = new XmlUrlResolver();
			schemaSet.Add(xsMediaInfo);

			return new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
		}

		/// <summary>
		/// IXmlSerializable write xml method
		/// </summary>
		/// <param name="writer">writer</param>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XSD_TYPE_NAME);

			this.WriteXmlAsEmbedded(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Method from IXmlSerializable interface - intentionally not implemented here (see GetSchema instead)
		/// </summary>
		public XmlSchema GetSchema()
		{
			throw new System.NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
		}

		/// <summary>
		/// IXmlSerializable read xml method
		/// </summary>
		/// <param name="xmlReader">xml reader</param>
		public void ReadXml(XmlReader xmlReader)
		{
			if (!xmlReader.IsStartElement(XSD_TYPE_NAME))	{
				throw new XmlException(
					String.Format("Expected element missing: {0} element expected", XSD_TYPE_NAME));
			}
			xmlReader.ReadStartElement(XSD_TYPE_NAME);

			this.ReadXmlAsEmbedded(xmlReader);

			xmlReader.ReadEndElement();
		}

		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			// The thumbnail is always written, even when empty. The other strings are written only
			// when they are non-empty, so null and empty both read back as null.
			writer.WriteElementString(THUMBNAIL_PROP_ELEMENT_NAME, this.m_thumbnailUrl);

			if (!string.IsNullOrEmpty(this.m_previewPDUrl) )
			{
				writer.WriteElementString(PREVIEWPDURL_PROP_ELEMENT_NAME, this.m_previewPDUrl);
			}


			if (!string.IsNullOrEmpty(this.m_originalFileName) )
			{
				writer.WriteElementString(ORIGFILE_PROP_ELEMENT_NAME, this.m_originalFileName);
			}


			if (!string.IsNullOrEmpty(this.m_localUrl) )
			{
				writer.WriteElementString(LOCAL_URL_ELEMENT_NAME, this.m_localUrl);
			}
		}

		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			// The reset makes the thumbnail empty and the other strings null, which are the same
			// values a round trip of blank fields produces.
			this.InitializeMembers();

			// The loop stops at the first unknown element and leaves it for the caller. Known
			// elements may come in any order, and a repeated element overwrites the earlier value.
			while (true){
				if (xmlReader.IsStartElement(THUMBNAIL_PROP_ELEMENT_NAME))	{
					this.m_thumbnailUrl = xmlReader.ReadElementContentAsString();
				} else if (xmlReader.IsStartElement(PREVIEWPDURL_PROP_ELEMENT_NAME)) {
					this.m_previewPDUrl = xmlReader.ReadElementContentAsString();
				} else if (xmlReader.IsStartElement(ORIGFILE_PROP_ELEMENT_NAME)) {
					this.m_originalFileName = xmlReader.ReadElementContentAsString();
				} else if (xmlReader.IsStartElement(LOCAL_URL_ELEMENT_NAME)) {
					this.m_localUrl = xmlReader.ReadElementContentAsString();    
					// Even though the reader understands it, for backwards compatibility we ignore the next 2 values since they were saved in older files
				} else if (xmlReader.IsStartElement(URL_PROP_ELEMENT_NAME)) {	
					// The legacy 'ur' and 'pr' values are consumed but discarded, so they are lost
					// on re-save.
					xmlReader.Skip();	
				} else if (xmlReader.IsStartElement(PREVIEWURL_PROP_ELEMENT_NAME)) {	
					xmlReader.Skip();			
				} else {
					// No more elements.
					break;
				}
			}
		}
		#endregion

		
		/// <summary>
		/// sets all members to their default values
		/// </summary>
		protected void InitializeMembers()
		{
			// These reset defaults differ from the field initialisers, which are all empty
			// strings. A media never read or reset starts with empty strings rather than nulls.
			this.m_thumbnailUrl = string.Empty;
			this.m_previewPDUrl = null;
			this.m_originalFileName = null;
			this.m_localUrl = null;
		}
		
		#region Data Members

		private string m_thumbnailUrl = System.String.Empty;  
		
		private string m_previewPDUrl = System.String.Empty; 

		private System.String m_originalFileName = System.String.Empty;

		private System.String m_localUrl = System.String.Empty;

		#endregion
	}
}
