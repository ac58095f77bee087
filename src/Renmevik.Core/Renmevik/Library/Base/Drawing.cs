using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;


namespace Renmevik.Library.Base
{
	/// <summary>  
	///   Displays a Drawing
	/// </summary>
	[XmlSchemaProvider("GetSchema")]
	public class Drawing : ILocalVisitable, IParentHood, IXmlSerializable
	{
		#region Implementation of IXmlSerializable
		private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
		internal const string TOP_ELEMENT_NAME = "dr";	// access level used by ReadTxmlDocument.cs
		internal const string XSD_TYPE_NAME = "Drawing";
		private const string DRAWINGDESC_PROP_TYPE_NAME = "DrawingDesc";
		private const string DRAWINGDESC_LENGTH_ATTR_NAME = "l";
		private const string DRAWINGDESC_PROP_ELEM_NAME = "d";
		private const string DRAWING_IMG_URL_ELEM_NAME = "u";
		private const string DRAWINGDOCUMENT_ELEM_NAME = "dd";
		
		internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='Drawing'><xs:sequence><xs:element minOccurs='0' name='u' nillable='true' type='xs:string' /></xs:sequence></xs:complexType>";
		private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='Drawing'><xs:sequence><xs:element minOccurs='0' name='u' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:element name='dr' nillable='true' type='tns:Drawing' /></xs:schema>";

		/// <summary>
		/// Add the schema for Drawing and all referenced complex types to XmlSchemaSet.
		/// </summary>
		/// <param name="schemaSet">schemaSet</param>
		/// <returns>Qualified name of the Drawing type representing its element</returns>
		public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
		{
			XmlSchema xsDrawing = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);

			schemaSet.XmlResolver = new XmlUrlResolver();
			schemaSet.Add(xsDrawing);

			// This returns the complex type name 'Drawing'.
			return new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
		}

		/// <summary>
		/// IXmlSerializable write xml method
		/// </summary>
		/// <param name="writer">writer</param>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(TOP_ELEMENT_NAME);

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
			// This first consumes an outer wrapper element of any name, then requires 'dr' inside
			// it. The two end tags below close both levels.
			xmlReader.ReadStartElement();
		 
			// first content should be the derived type 
			if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
			{
				throw new XmlException(
					String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
			}
			bool isEmptyTop = xmlReader.IsEmptyElement;
			xmlReader.ReadStartElement(TOP_ELEMENT_NAME);

			ReadXmlAsEmbedded(xmlReader);

			if (!isEmptyTop)
			{
				xmlReader.ReadEndElement();
			}

			xmlReader.ReadEndElement();
		}

		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			ExtendedWriteXmlAsEmbedded(writer, false);
		}

		internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
		{
			if (m_imageUri != null)
			{
				// The URI is written with ToString, and on read a string that cannot be parsed
				// leaves ImageUri null without an error.
				writer.WriteElementString(DRAWING_IMG_URL_ELEM_NAME, m_imageUri.ToString());
			}

			if (m_drawingDocument != null)
			{
				writer.WriteStartElement(DRAWINGDOCUMENT_ELEM_NAME);
				m_drawingDocument.WriteXml(writer);
				// A full end element is used so that the wrapper is always written as an open and
				// a close tag, even when the drawing document writes nothing.
				writer.WriteFullEndElement();
			}

			if (fullSave)
			{
				DerivedWriteXmlAsEmbedded(writer);
			}
		}

		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			ExtendedReadXmlAsEmbedded(xmlReader, false);
		}

		internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
		{
			this.InitializeMembers();

			while (true)
			{
				if (xmlReader.IsStartElement(DRAWING_IMG_URL_ELEM_NAME))
				{
					Uri.TryCreate(xmlReader.ReadElementContentAsString(), UriKind.RelativeOrAbsolute, out m_imageUri);
				}
				else if (xmlReader.IsStartElement(DRAWINGDESC_PROP_ELEM_NAME))
				{
					bool isEmpty = xmlReader.IsEmptyElement;

					// The 'l' attribute gives the decoded byte length. A missing or non-numeric
					// value leaves it at 0, and the content is then left unread before
					// ReadEndElement.
					int descriptionLength = 0;

					if (!isEmpty)
					{
						int.TryParse(xmlReader.GetAttribute(DRAWINGDESC_LENGTH_ATTR_NAME), out descriptionLength);
					}

					// Note : d
					xmlReader.ReadStartElement(DRAWINGDESC_PROP_ELEM_NAME);

					if (!isEmpty)
					{
						if (descriptionLength > 0)
						{

							// Decoding base64 in chunks
							byte[] buffer = new byte[System.Math.Min(descriptionLength, 4096)];
							
							int bytesRead = 0;
							int totalBytesRead = 0;

							// Each read is capped at the bytes still expected, and the loop stops
							// early when the content ends before the declared length.
							while (totalBytesRead < descriptionLength)
							{
								bytesRead = xmlReader.ReadContentAsBase64(buffer, 0, System.Math.Min(buffer.Length, descriptionLength - totalBytesRead));
								if (bytesRead == 0)
								{
									break;
								}
								totalBytesRead += bytesRead;
							}
						}
						xmlReader.ReadEndElement();
					}
				}
				else if (xmlReader.IsStartElement(DRAWINGDOCUMENT_ELEM_NAME))
				{
					if (this.DrawingDocument == null)
					{
						// The factory may return null when drawing documents are not supported.
						// The element is then skipped, and the next iteration meets the same check
						// again.
						this.DrawingDocument = m_factory.CreateDrawingDocument();
						if (this.DrawingDocument == null)
						{
							xmlReader.Skip();
							continue;
						}
					}

					// This steps into 'dd' so that the document reads its own root element. The
					// matching ReadEndElement closes 'dd'.
					xmlReader.ReadStartElement();
					this.DrawingDocument.ReadXml(xmlReader);
					xmlReader.ReadEndElement();
				} 
				else
				{
					if (fullRead)
					{
						if (!DerivedReadXmlAsEmbedded(xmlReader))
						{
							if (xmlReader.IsStartElement())
							{
								xmlReader.Skip();
							} else
							{
								break;
							}
						}
					} else
					{
						if (xmlReader.IsStartElement())
						{
							xmlReader.Skip();
						}
						else
						{
							break;
						}
					}
				}
			}
		}
		#endregion

		#region Standard Lifetime
		/// <summary>
		///   Builds an object with a <see cref="DefaultFactory"/> instance.
		/// </summary>
		public Drawing()
			: this(DefaultFactory.Instance)
		{
		}
		#endregion

		#region Parameterized Lifetime
		/// <summary>
		///   Builds an object with a specified factory.
		/// </summary>
		/// <param name="factory">the factory used to build this object.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="factory"/> is 
		///   <see langword="null"/>.</exception>
		protected internal Drawing(IElementFactory factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException();
			}

			m_factory = factory;
			InitializeMembers();
		}
		#endregion

		#region Public routines
		/// <summary>
		///   Performs a deep copy to a default constructed object.
		/// </summary>
		/// <param name="target"></param>
		/// <exception cref="ArgumentNullException">If <paramref name="target"/> is 
		///   <see langword="null"/>.</exception>
		public void DeepCopyTo(Drawing target)
		{
			if (target == null)
			{
				throw new ArgumentNullException();
			}

			target.m_imageUri = m_imageUri;

			if (this.DrawingDocument == null)
			{
				target.DrawingDocument = null;
			} else
			{
				if (target.DrawingDocument == null)
				{
					// If the target's factory yields no drawing document, the source document is
					// silently not copied.
					target.DrawingDocument = target.m_factory.CreateDrawingDocument();
				}
				if (target.DrawingDocument != null)
				{
					this.DrawingDocument.DeepCopyTo(target.DrawingDocument);
				}
			}
			
			DerivedDeepCopyTo(target);
		}

		#endregion

		#region Drawing object model
		/// <summary>
		/// URI to a preview image.  Usually this will point to a thumbnail of a particular frame of video, but it doesn't need to.
		/// </summary>
		public System.Uri ImageUri
		{
			get
			{
				return m_imageUri;
			}
			set
			{
				m_imageUri = value;
			}
		}

		/// <summary>
		/// Drawing Document to render.  A Drawing Document is an interactive drawing canvas, like Solo.
		/// </summary>
		public IDrawingDocument DrawingDocument
		{
			get
			{
				return m_drawingDocument;
			}
			set
			{
				if (m_drawingDocument != null)
				{
					// The old document is detached before the new one is attached. Assigning the
					// same instance detaches it and then re-attaches it.
					m_drawingDocument.SetParent(null, null);
				}
				m_drawingDocument = value;
				if (m_drawingDocument != null)
				{
					m_drawingDocument.SetParent(this, null);
				}
			}
		}
		#endregion

		#region Internal routines
		internal void SetParent(IParentHood parent)
		{
			m_parent = parent;
		}
		#endregion

		#region Implementation of IParentHood
		/// <summary>
		/// Returns a reference to the parent or a null reference.
		/// </summary>
		public Renmevik.Library.IParentHood Parent
		{
			get
			{
				return m_parent;
			}
		}
		#endregion

		#region Implementation of ILocalVisitable

		/// <summary>
		/// Provides the internal interface for the <b>Visitor Pattern</b>.
		/// This really is called the <b>Accept</b> method.
		/// </summary>
		/// <param name="localToAssemblyVisitor"></param>
		public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			localToAssemblyVisitor.VisitDrawing(this);
			DerivedAccept(localToAssemblyVisitor);
		}
		#endregion

		#region Extending Copy Support
		/// <summary>
		/// Derived classes can override DerivedDeepCopyTo to perform the derived part of the deep copy
		/// </summary>
		/// <param name="target"></param>
		protected virtual void DerivedDeepCopyTo(Drawing target) 
		{
		}
		#endregion

		#region Extending Serialization Support
		/// <summary>
		/// Derived classes can override DerivedWriteXmlAsEmbedded to perform the derived part of serialization
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
		{
		}

		/// <summary>
		/// Derived classes can override DerivedReadXmlAsEmbedded to perform the derived part of serialization
		/// Return true if an element was read by the derived classes
		/// </summary>
		/// <param name="xmlReader"></param>
		/// <returns>Return true if derived reader has read an element handled by it</returns>
		protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
		{
			return false;
		}
		#endregion

		#region Extending Vistor Support
		/// <summary>
		/// Derived classes can override DerivedAccept to extend the visitor
		/// </summary>
		/// <param name="localToAssemblyVisitor"></param>
		protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
		{
		}
		#endregion
		#region Initialization
		private void InitializeMembers()
		{
			m_imageUri = null;
			// This goes through the setter so that any current drawing document is detached and
			// not left pointing to this drawing.
			this.DrawingDocument = null;
		}
		#endregion

		#region Data Members
		private Uri m_imageUri;
		private IDrawingDocument m_drawingDocument;

		private IElementFactory m_factory;

		private IParentHood m_parent = null;
		#endregion
	}
}
