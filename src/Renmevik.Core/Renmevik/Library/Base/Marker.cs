/* ****************************************************
 * Marker.cs
 * 
 * Contains class Marker, which represents a marker and its properties including
 * its start time, name, reference ID, comment (includes 
 * Comments, Commentsdescription, Drawing), keywords, thumbnail.
 * The Marker class contains a private/internal copy of the 
 * XSD info for itself and its contained objects.
*/
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Renmevik.Library.Base
{
	/// <summary>
	/// <para>This class represents a marker.</para>
	/// </summary>
	public class Marker : ILocalVisitable, IOwnership, IParentHood
	{
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        internal const string TOP_ELEMENT_NAME = "mk";
        internal const string XSD_TYPE_NAME = "mk";

		private const string NAME_PROP_ELEMENT_NAME = "n";
		private const string REFERENCEID_PROP_ELEMENT_NAME = "ri";
		private const string POSITION_PROP_ELEMENT_NAME = "p";
		private const string THUMBNAIL_PROP_ELEMENT_NAME = "th";
		private const string KEYWORD_PROP_ELEMENT_NAME = "ks";
		private const string DRAWING_PROP_ELEMENT_NAME = "dr";
		private const string AUDIOCOMMENTS_PROP_ELEMENT_NAME = "ac";
		private const string COMMENT_PROP_ELEMENT_NAME = "co";
		private const string ANNOTATION_PROP_ELEM_NAME = "an";
		private const string AUTHOR_SIGNATURE_PROP_ELEM_NAME = "as";
		private const string PROPERTY_PAGE_PROP_ELEM_NAME = "pp";

        /// <summary>
        /// Schema fragment of the marker type, without the enclosing schema element.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
        "<xs:complexType name='mk'><xs:sequence><xs:element name='n' nillable='true' type='xs:string' />"
			+ "<xs:element name='ri' type='xs:int' /><xs:element name='p' type='xs:long' /><xs:element name='th' nillable='true' type='xs:string' />"
			+ "<xs:element minOccurs='0' name='co' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='ks' nillable='true' type='tns:kl' />"
			+ "<xs:element minOccurs='0' name='dr' nillable='true' type='tns:Drawing' /><xs:element minOccurs='0' name='ac' nillable='true' type='tns:AudioCommentList' />"
			+ "<xs:element minOccurs='0' name='an' nillable='true' type='tns:tal' /><xs:element minOccurs='0' name='as' nillable='true' type='tns:as' />"
			+"</xs:sequence></xs:complexType>";

        private const string LOCAL_SCHEMA =
        "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>"
		+"<xs:complexType name='Drawing'><xs:sequence><xs:element minOccurs='0' name='u' nillable='true' type='xs:string' /></xs:sequence></xs:complexType>"
		+"<xs:complexType name='kl'><xs:sequence><xs:element name='k' minOccurs='0' maxOccurs='unbounded' type='tns:k' nillable='true'/></xs:sequence></xs:complexType>"
        + "<xs:complexType name='mk'><xs:sequence><xs:element name='n' nillable='true' type='xs:string' />"
			+ "<xs:element name='ri' type='xs:int' /><xs:element name='p' type='xs:long' /><xs:element name='th' nillable='true' type='xs:string' />"
			+ "<xs:element minOccurs='0' name='co' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='ks' nillable='true' type='tns:kl' />"
			+ "<xs:element minOccurs='0' name='dr' nillable='true' type='tns:Drawing' /><xs:element minOccurs='0' name='ac' nillable='true' type='tns:AudioCommentList' />"
			+ "<xs:element minOccurs='0' name='an' nillable='true' type='tns:tal' /><xs:element minOccurs='0' name='as' nillable='true' type='tns:as' />"
			+ "</xs:sequence></xs:complexType>"

		+ "<xs:element name='mk' nillable='true' type='tns:mk' />"

		+ "</xs:schema>";

		/// <summary>
		/// The marker's description
		/// </summary>
		private string m_description;

		/// <summary>
		/// the marker's name
		/// </summary>
		private string m_name = string.Empty;

		/// <summary>
		/// the marker's position, in milliseconds
		/// </summary>
		private long m_position;

		/// <summary>
		/// the URL of the marker's thumbnail
		/// </summary>
		private string m_thumbnail = string.Empty;

		/// <summary>
		/// the marker's keywords
		/// </summary>
		private KeywordList m_keywordList;

		/// <summary>
		/// the marker's drawing
		/// </summary>
		private Drawing m_drawing;

		/// <summary>
		/// the marker's audio comments
		/// </summary>
		private AudioCommentList m_audioCommentList;

        /// <summary>
        /// the marker's textual comments
        /// </summary>
        private TextualAnnotationList m_textualComments;

        /// <summary>
        /// the marker's signature
        /// </summary>
        private AuthorSignature m_signature;

		/// <summary>
		/// the factory used to create new object
		/// </summary>
		private IElementFactory m_factory ;

		/// <summary>
		/// the marker's parent
		/// </summary>
		private IParentHood m_parent;

		private int m_referenceId = 0;

		/// <summary>
		/// Use this constructor when creating a new marker instead of from deserialization.
		/// eg. Marker marker = new Marker();
		/// </summary>
		public Marker()
            : this(DefaultFactory.Instance)
		{
		}

		/// <summary>
		/// Copies itself and all its sub-objects to another Marker object.
		/// </summary>
		/// <param name="target">Marker to copy to</param>
		public void DeepCopyTo(Marker target)
		{
			if (target == null)
			{
				throw new ArgumentNullException();
			}

			target.m_description = this.m_description;
			target.m_name = this.m_name;
			target.m_position = this.m_position;
			// The reference ID is copied as is, so source and copy carry the same ID until the
			// copy is detached and given a new one.
			target.m_referenceId = m_referenceId;
			target.m_thumbnail = this.m_thumbnail;
			// Each optional part is copied onto the target's own instance, creating one from the
			// target's factory when missing, so the target never shares child objects with the
			// source.
			if (this.AudioComments == null)
			{
				target.AudioComments = null;
			}
			else
			{
				if (target.AudioComments == null)
				{
					target.AudioComments = target.m_factory.CreateAudioCommentList();
				}

				this.AudioComments.DeepCopyTo(target.AudioComments);
			}
			if (this.Keywords == null)
			{
				target.Keywords = null;
			}
			else
			{
				if (target.Keywords == null)
				{
					target.Keywords = target.m_factory.CreateKeywordList();
				}

				this.Keywords.DeepCopyTo(target.Keywords);
			}

			if (this.Drawing == null)
			{
				target.Drawing = null;
			}
			else
			{
				if (target.Drawing == null)
				{
					target.Drawing = target.m_factory.CreateDrawing();
				}

				this.Drawing.DeepCopyTo(target.Drawing);
			}
            if (this.TextComments == null)
            {
                target.TextComments = null;
            }
            else
            {
                if (target.TextComments == null)
                {
                    target.TextComments = target.m_factory.CreateTextualAnnotationList();
                }

                this.TextComments.DeepCopyTo(target.TextComments);
            }

            if (this.Signature == null)
            {
                target.Signature = null;
            }
            else
            {
                if (target.Signature == null)
                {
                    target.Signature = target.m_factory.CreateAuthorSignature();
                }

                this.Signature.DeepCopyTo(target.Signature);
            }

			// Derived data is copied last, after all base fields are in place.
			DerivedDeepCopyTo(target);
		}

		/// <summary>
		/// Constructor used by element factories.
		/// </summary>
        protected internal Marker(IElementFactory factory)
		{
			// Note: Use InitializeMembers() to set default values
			if (factory == null)
			{
				throw new ArgumentNullException();
			}
			m_factory = factory;

			InitializeMembers();
		}

        /// <summary>
        /// Lets derived classes accept the visitor.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }

		/// <summary>
		/// Copies itself and all its sub-objects to another Marker object.
		/// Protected overridable version
		/// </summary>
		/// <param name="target">Marker to copy to</param>
		protected virtual void DerivedDeepCopyTo(Marker target)
		{
		}

		/// <summary>
		/// Deserializes the object in a derived class.  This method is called at the end of the ReadXml method.
		/// </summary>
		protected virtual bool DerivedReadXmlAsEmbedded(System.Xml.XmlReader xmlReader)
		{
            return false;
		}

	    /// <summary>
	    /// Serializes derived data for derived classes.  This method is called at the end of derived WriteXmlAsEmbedded.
	    /// </summary>
	    protected virtual void DerivedWriteXmlAsEmbedded(System.Xml.XmlWriter writer)
	    {
	    }

		/// <summary>
		/// Initializes members to their default values.  Used by constructors.
		/// </summary>
		private void InitializeMembers()
		{
			if(m_factory == null)
			{
				throw new ArgumentNullException();
			}
			m_keywordList = null;
			m_drawing = null;
			m_audioCommentList = null;
            m_textualComments = null;
            m_description = null;

			m_name = string.Empty;
			m_thumbnail = string.Empty;
			m_position = 0;

			m_referenceId = 0;
            m_signature = null;
		}

		/// <summary>
		/// Name of the marker
		/// </summary>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// synchronization number generated by the library, uniquely identifies this marker.  Maximum is 2147483647; Minimum is -2147483648.
		/// </summary>
		public int ReferenceId
		{
			get
			{
				return m_referenceId;
			}
			protected set
			{
				m_referenceId = value;
			}
		}

		/// <summary>
		/// Comments describing this marker
        /// Setting it to "" or null will set null to m_description.
        /// Getting m_description when it's null will return string.Empty, when it isn't, the function returns it.
		/// </summary>
		public string CommentDescription
        {
			get
			{
				if(m_description == null)
				{
					return string.Empty;
				}

				return m_description;
			}
			set
			{
				// Null and empty are both stored as null, which keeps the co element out of the
				// output.
				if (string.IsNullOrEmpty(value))
				{
					m_description = null;
				}
				else
				{
					m_description = value;
				}
			}
		}

		/// <summary>
		/// <para>Window into the element's position within the timeline</para>
		/// <para>Gets or sets the position of the marker, in milliseconds from begining of file.</para>
		/// </summary>
		public long Position
		{
			get
			{
				return m_position;
			}
			set
			{
				m_position = value;
			}
		}

		/// <summary>
		/// URL of the thumbnail
		/// </summary>
		public string Thumbnail
		{
			get
			{
				return m_thumbnail;
			}
			set
			{
				// This checks the new value, so assigning null is rejected.
				if(value == null)
				{
					throw new ArgumentNullException("Thumbnail URL cannot be null");
				}

				m_thumbnail = value;

			}
		}

		/// <summary>
		///  Keywords describing this marker.
		/// </summary>
		public KeywordList Keywords
		{
			get
			{
				return m_keywordList;
			}
			set
			{
				// make sure an attached instance is not already attached to an IParentHood
				if (value != null)
				{
					// if value.Parent == null, assigning this as KeywordList's owner
					// else owned by other, throw.
					if(value.Parent != null)
					{
						// A child may only have one owner; it must be detached from its previous
						// parent before being assigned here.
						throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}

					// The new value is attached before the old one is detached, so assigning the
					// same instance again throws because it already has a parent.
					value.SetParent(this);
				}

				// If exist, remove owner
				if (m_keywordList != null)
				{
					m_keywordList.SetParent(null);
				}

				// update instance
				m_keywordList = value;
			}
		}

		/// <summary>
		///  Drawing with this marker.
		/// </summary>
		public Drawing Drawing
		{
			get
			{
				return m_drawing;
			}
			set
			{
				// make sure an attached instance is not already attached to an IParentHood
				if (value != null)
				{
					// if value.Parent == null, assigning this as Drawing's owner
					// else owned by other, throw.
					if(value.Parent != null)
					{
						throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}

					value.SetParent(this);
				}

				// If exist, remove owner
				if (m_drawing != null)
				{
					m_drawing.SetParent(null);
				}

				// update instance
				m_drawing = value;
			}
		}

		/// <summary>
		///  Audio comment for this marker
		/// </summary>
		public AudioCommentList AudioComments
		{
			get
			{
				return m_audioCommentList;
			}
			set
			{
				// If exist, remove owner
				if (m_audioCommentList != null)
				{
					m_audioCommentList.SetParent(null);
				}
				// Here the old list is detached and cleared first, so if the new value is already
				// owned the exception leaves the marker with no audio comments.
				m_audioCommentList = null;

				// make sure an attached instance is not already attached to an IParentHood
				if (value != null)
				{
					// if value.Parent == null, assigning this as AudioCommentList's owner
					// else owned by other, throw.
					if(value.Parent != null)
					{
						throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}

					value.SetParent(this);

					// update instance
					m_audioCommentList = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets the TextualAnnotationList for this marker.
        /// </summary>
        public TextualAnnotationList TextComments
        {
            get
            {
                return m_textualComments;
            }
            set
            {
                // make sure an attached instance is not already attached to an IParentHood
                if (value != null)
                {
                    // owned by other, throw.
                    if (value.Parent != null)
                    {
                        // The owner check runs before anything changes, so a rejected value leaves
                        // the current list attached.
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }
                }

                if (m_textualComments != null)
                {
                    m_textualComments.SetParent(null);
                }
                m_textualComments = value;

                if (m_textualComments != null)
                {
                    m_textualComments.SetParent(this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the signature for this marker.
        /// </summary>
        public AuthorSignature Signature
        {
            get
            {
                return m_signature;
            }
            set
            {
                // make sure an attached instance is not already attached to an IParentHood
                if (value != null)
                {
                    // owned by other, throw.
                    if (value.Parent != null)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }
                }

                if (m_signature != null)
                {
                    m_signature.SetParent(null);
                }
                m_signature = value;

                if (m_signature != null)
                {
                    m_signature.SetParent(this);
                }
            }
        }

        #region IParentHood Members

        /// <summary>
        /// Gets the parent of this marker
        /// </summary>
        public IParentHood Parent
        {
            get
            {
                return m_parent;
            }
        }

        /// <summary>
		///  Sets a new parent for this marker
		/// </summary>
        public void SetParent(IParentHood parent)
        {
            // The parent is stored before the reference ID is decided, so a failure further down
            // still leaves the marker attached.
            m_parent = parent;

            // A reference ID is only generated when the parent chain is at least four levels deep;
            // the fourth ancestor is the one expected to hand out IDs.
            if (parent != null &&
                parent.Parent != null && parent.Parent.Parent != null && parent.Parent.Parent.Parent != null)
            {
                // An existing nonzero ID is kept, so moving a marker between lists under a
                // generator does not renumber it; only a marker at zero gets a new one.
                if(m_referenceId == 0)
                {
                    IReferenceIdGenerator owner = parent.Parent.Parent.Parent as IReferenceIdGenerator;

                    // When the fourth ancestor cannot generate IDs the marker is treated as
                    // unsaved and reset to zero.
                    if(owner == null)
                    {
                        // Clear ReferenceId for unsaved mark
                        m_referenceId = 0;
                        return;
                    }

                    m_referenceId = owner.GenerateNewId();
                }
            }
            else
            {
                // Clear ReferenceId for unsaved mark
                m_referenceId = 0;
            }
        }

        #endregion

        /// <summary>
        /// Provides the XmlQualifiedName (a tuple of string name and string namespace) of the Marker,
        /// so that it can be found/retrieved from other XSD schemas correcly.
        /// </summary>
        /// <param name="schemaSet"></param>
        /// <returns></returns>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // Builds the schema from the full local text, which also defines Drawing and kl; the
            // tal, as, AudioCommentList and k types it refers to must come from other schemas
            // added to the same set before it compiles.
            XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            // The resolver is replaced on every call, so any resolver the caller put on the set is
            // overwritten.
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            // The returned name is the complex type mk, not the element; XSD_TYPE_NAME and
            // TOP_ELEMENT_NAME happen to share the same text.
            XmlQualifiedName name = new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
            
            return name;
        }

		/// <summary>
        /// Implements IXmlSerializable.WriteXml.  This calls WriteXmlAsEmbedded to serialize the object in a common format.
		/// </summary>
		public void WriteXml(System.Xml.XmlWriter writer)
		{
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
		}
        /// <summary>
        /// Not supported; use the static GetSchema instead.
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException(
                "IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

		/// <summary>
        /// Implements IXmlSerializable.ReadXml.  This calls ReadXmlAsEmbedded to deserialize a typical element in a common way.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader xmlReader)
		{
            if (xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
                ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }
			else
			{
				throw new System.Xml.XmlException(string.Format("Expected element missing: {0} element expected",
                    TOP_ELEMENT_NAME));
			}
		}

		/// <summary>
		/// Serializes the marker to XML as the mk type, but without the enclosing element.
		/// </summary>
		/// <remarks>Must have each part in order: after Thumb comes Comment.</remarks>
        internal void WriteXmlAsEmbedded(System.Xml.XmlWriter writer)
		{
			ExtendedWriteXmlAsEmbedded(writer, false);
		}

		/// <summary>
		/// Serializes the marker to XML as the mk type, but without the enclosing element.
		/// </summary>
		/// <remarks>Must have each part in order: after Thumb comes Comment.</remarks>
        internal void ExtendedWriteXmlAsEmbedded(System.Xml.XmlWriter writer, bool fullSave)
		{
			//Write the Marker component elements.
			writer.WriteElementString(NAME_PROP_ELEMENT_NAME, this.m_name);

			// Always assign a referenceId
			writer.WriteStartElement(REFERENCEID_PROP_ELEMENT_NAME);
			writer.WriteValue(m_referenceId);
			writer.WriteEndElement();

			// Elements are written in schema order n, ri, p, th, co, ks, dr, ac, an, as; changing
			// the order makes the output fail validation against the sequence.
			writer.WriteStartElement(POSITION_PROP_ELEMENT_NAME);
			writer.WriteValue(this.m_position);
			writer.WriteEndElement();
			writer.WriteElementString(THUMBNAIL_PROP_ELEMENT_NAME, this.m_thumbnail);
			// A null description writes no co element, matching minOccurs zero; an empty
			// description never reaches here because the setter stores null.
			if(m_description != null)
            {
                writer.WriteElementString(COMMENT_PROP_ELEMENT_NAME, this.m_description);
            }

			// Keywords
			if(this.m_keywordList != null)
			{
				writer.WriteStartElement(KEYWORD_PROP_ELEMENT_NAME);
				this.m_keywordList.WriteXmlAsEmbedded(writer);
				writer.WriteEndElement();
			}

			//drawing, if present
			if (this.m_drawing != null )
			{
				writer.WriteStartElement(DRAWING_PROP_ELEMENT_NAME);
                m_drawing.ExtendedWriteXmlAsEmbedded(writer, fullSave);
				writer.WriteEndElement();
			}

			//audio comment, if present
			if (this.m_audioCommentList != null)
			{
				writer.WriteStartElement(AUDIOCOMMENTS_PROP_ELEMENT_NAME);
                m_audioCommentList.ExtendedWriteXmlAsEmbedded(writer, fullSave);
				writer.WriteEndElement();
			}

			//textual comments, if present
			if (m_textualComments != null)
			{
				writer.WriteStartElement(ANNOTATION_PROP_ELEM_NAME);
				m_textualComments.ExtendedWriteXmlAsEmbedded(writer, fullSave);
				writer.WriteEndElement();
			}

            // Author signature
            if (m_signature != null)
            {
                writer.WriteStartElement(AUTHOR_SIGNATURE_PROP_ELEM_NAME);
                m_signature.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

			//derived class's stuff
			if(fullSave)
			{
				// Derived data is appended after all schema elements and only on a full save, so a
				// plain save stays valid against the local schema.
				DerivedWriteXmlAsEmbedded(writer);
			}
		}

		/// <summary>
		/// Deserializes the marker as the mk type, without the enclosing element.
		/// </summary>
        internal void ReadXmlAsEmbedded(System.Xml.XmlReader xmlReader)
		{
			ExtendedReadXmlAsEmbedded(xmlReader, false);
		}

		/// <summary>
		/// Deserializes the marker as the mk type, without the enclosing element.
		/// </summary>
        internal void ExtendedReadXmlAsEmbedded(System.Xml.XmlReader xmlReader, bool fullRead)
		{
			// Resets every field first so values from an earlier read or a copy never survive into
			// the loaded marker; absent optional elements stay null.
			InitializeMembers();

			// Elements may appear in any order and unknown ones are skipped; the loop ends at the
			// first node that is not a start element, normally the parent's end tag.
			while (true)
			{
				// All of these orders are optional, but when they exist, they will be in the following order
				if (xmlReader.IsStartElement(NAME_PROP_ELEMENT_NAME))
				{
					//detect name
					m_name = xmlReader.ReadElementContentAsString();
				}
				else if (xmlReader.IsStartElement(REFERENCEID_PROP_ELEMENT_NAME))
				{
					xmlReader.ReadStartElement(REFERENCEID_PROP_ELEMENT_NAME);

					// ReadContentAsInt throws on text that is not an int in the range -2147483648
					// to 2147483647.
					m_referenceId = xmlReader.ReadContentAsInt();

					xmlReader.ReadEndElement();
				}
				else if (xmlReader.IsStartElement(THUMBNAIL_PROP_ELEMENT_NAME))
				{
					//detect thumb
					m_thumbnail = xmlReader.ReadElementContentAsString();
				}
				else if (xmlReader.IsStartElement(COMMENT_PROP_ELEMENT_NAME))
				{
					//Commentary allowed empty.
					m_description = xmlReader.ReadElementContentAsString();
				}
				// Position
				else if (xmlReader.IsStartElement(POSITION_PROP_ELEMENT_NAME))
				{
					//detect position
					xmlReader.ReadStartElement(POSITION_PROP_ELEMENT_NAME);
					m_position = xmlReader.ReadContentAsLong();
					xmlReader.ReadEndElement();
				}
				else if (xmlReader.IsStartElement(KEYWORD_PROP_ELEMENT_NAME))
				{
					// "<element />" and "<element></element>" should be treated in the same way,
					// but the first one is flagged by xmlReader as an IsEmptyElement and has no end element.
					bool isEmpty = xmlReader.IsEmptyElement;

					// Start of keywords field
					xmlReader.ReadStartElement(KEYWORD_PROP_ELEMENT_NAME);
					// An empty element such as <ks/> has no end tag and leaves the list null
					// rather than creating an empty list.
					if(!isEmpty)
					{
						// Start of keywords list
						m_keywordList = m_factory.CreateKeywordList();
						m_keywordList.SetParent(this);
						m_keywordList.ReadXmlAsEmbedded(xmlReader);
						xmlReader.ReadEndElement();
					}
				}
                else if (xmlReader.IsStartElement(AUTHOR_SIGNATURE_PROP_ELEM_NAME))
                {
                    // Unlike keywords, drawing and audio, the signature branch assumes a
                    // non-empty element; the writer always gives it content.
                    xmlReader.ReadStartElement();
                    m_signature = m_factory.CreateAuthorSignature();
                    m_signature.SetParent(this);
                    m_signature.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                    xmlReader.ReadEndElement();
                }
				else if (xmlReader.IsStartElement(DRAWING_PROP_ELEMENT_NAME))
				{
					//detect Drawing; if startelement and not empty, read.
                    bool isEmpty = xmlReader.IsEmptyElement;
				
					xmlReader.ReadStartElement(DRAWING_PROP_ELEMENT_NAME);
					if(!isEmpty)
					{
						//delayed initialization - only create and deserialize drawing IF there is one to be read!
						m_drawing = m_factory.CreateDrawing();
						m_drawing.SetParent(this);
                        m_drawing.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
						xmlReader.ReadEndElement();
					}
				}
				else if (xmlReader.IsStartElement(AUDIOCOMMENTS_PROP_ELEMENT_NAME))
				{
					//detect audiocomments
					//as with Drawing, only create audiocomments if there is audiocomments...
                    bool isEmpty = xmlReader.IsEmptyElement;

					// Start of AudioComments field
					xmlReader.ReadStartElement(AUDIOCOMMENTS_PROP_ELEMENT_NAME);
					if(!isEmpty)
					{	// Start of AudioCommentList
						m_audioCommentList = m_factory.CreateAudioCommentList();
						m_audioCommentList.SetParent(this);
                        m_audioCommentList.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
						xmlReader.ReadEndElement();
					}
				}
                else if (xmlReader.IsStartElement(ANNOTATION_PROP_ELEM_NAME))
                {
                    bool isEmpty = xmlReader.IsEmptyElement;
                    xmlReader.ReadStartElement();
                    m_textualComments = m_factory.CreateTextualAnnotationList();
                    m_textualComments.SetParent(this);
                    if (!isEmpty)
                    {
                        m_textualComments.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                        xmlReader.ReadEndElement();
                    }
                }
                else if (xmlReader.IsStartElement(PROPERTY_PAGE_PROP_ELEM_NAME))
                {
                    //Skip for now.
                    xmlReader.Skip();
                }
				//derived class's stuff
				else
                {
                    // Derived readers get first chance at unknown elements only on a full read;
                    // returning true re-enters the loop without skipping.
                    if (fullRead)
                    {
                        if (DerivedReadXmlAsEmbedded(xmlReader) == true)
                        {
                            continue;
                        }
                    }

					if(xmlReader.IsStartElement() == false)
					{
						break;
					}

					// Unrecognised elements, including pp, are dropped, so they do not survive a
					// read and write round trip.
					xmlReader.Skip();
				}
			}
		}

		/// <summary>
		/// Accept another visitor
		/// </summary>
		/// <param name="localToAssemblyVisitor"></param>
		public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			// The visitor sees the marker before its drawing and audio comments; keywords, text
			// comments and signature are not visited.
			localToAssemblyVisitor.VisitMarker(this);
			if(m_drawing != null)
			{
				m_drawing.Accept(localToAssemblyVisitor);
			}
			if(m_audioCommentList != null)
			{
				m_audioCommentList.Accept(localToAssemblyVisitor);
			}
			DerivedAccept(localToAssemblyVisitor);
		}
	}
}
