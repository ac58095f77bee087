using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic; // RequiresDCP

#region Using Directives

#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// the base object for a segment in PFL
    ///
    /// </summary>
    public class Segment : ILocalVisitable, IOwnership, IParentHood
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Segment()
            : this(DefaultFactory.Instance)
        {
        }

        #endregion //Constructors

        #region Operations

        /// <summary>
        /// Implements the deep clone operator
        /// </summary>
        /// <param name="target">an instance where to copy to</param>
        public void DeepCopyTo(Segment target)
        {
            // Scalars are copied by value and owned sub-objects are rebuilt below; the reference
            // id and parent are never copied.
            if (target == null)
            {
                throw new ArgumentNullException();
            }

            // Copy the contents of the parent class
            target.m_commentDescription = m_commentDescription;

            // Copy the value in our own members. Remember the current
            // class does not belong to a container...
            target.m_cueIn = m_cueIn;
            target.m_cueOut = m_cueOut;
            target.m_name = m_name;
            target.m_sceneIndex = m_sceneIndex;
            target.m_thumbnail = m_thumbnail;
            target.m_color = m_color;

            // Deep Copy the keyword list
            if (Keywords == null)
            {
                // A null source part clears the target's part, and the setter releases the part
                // the target held before.
                target.Keywords = null;
            }
            else
            {
                // An existing target part is reused and overwritten in place; a new one comes from
                // the target's factory.
                if (target.Keywords == null)
                {
                    target.Keywords = target.m_factory.CreateKeywordList();
                }
                Keywords.DeepCopyTo(target.Keywords);
            }

            // Copy the drawings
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

            // Copy the comments
            if (AudioComments == null)
            {
                target.AudioComments = null;
            }
            else
            {
                if (target.AudioComments == null)
                {
                    target.AudioComments = target.m_factory.CreateAudioCommentList();
                }
                AudioComments.DeepCopyTo(target.AudioComments);
            }

            // Copy the textual comments
            if (TextComments == null)
            {
                target.TextComments = null;
            }
            else
            {
                if (target.TextComments == null)
                {
                    target.TextComments = target.m_factory.CreateTextualAnnotationList();
                }
                TextComments.DeepCopyTo(target.TextComments);
            }

            // Copy the signature
            if (Signature == null)
            {
                target.Signature = null;
            }
            else
            {
                if (target.Signature == null)
                {
                    target.Signature = target.m_factory.CreateAuthorSignature();
                }
                Signature.DeepCopyTo(target.Signature);
            }

            // Deep Copy the SecundaryTrackProperties
            if (SecundaryTracksProperties == null)
            {
                target.SecundaryTracksProperties = null;
            }
            else
            {
                if (target.SecundaryTracksProperties == null)
                {
                    target.SecundaryTracksProperties = target.m_factory.CreateDeviceTrackProperties();
                }
                SecundaryTracksProperties.DeepCopyTo(target.SecundaryTracksProperties);
            }

            // Derived segments copy their extra state after all base members are set.
            DerivedDeepCopyTo(target);
        }

        #endregion //Operations

        #region Public Properties

        /// <summary>
        /// returns or sets the name property
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// returns or sets the ReferenceId property
        /// </summary>
        public int ReferenceId
        {
            get { return m_referenceId; }
            protected set { m_referenceId = value; }
        }

        /// <summary>
        /// returns or sets a comment, expressed in text format
        /// </summary>
        public string CommentDescription
        {
            get { return m_commentDescription; }
            set
            {
                // Null is refused so the comment is never null; an empty string means no comment.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                m_commentDescription = value;
            }
        }

        /// <summary>
        /// Gets and Sets a base-64 encoded png for thumbnail
        /// </summary>
        /// <seealso cref="Scene.Thumbnail">Scene.Thumbnail</seealso>
        public string Thumbnail
        {
            get { return m_thumbnail; }
            set { m_thumbnail = value; }
        }

        /// <summary>
        /// returns or sets the cueIn property
        /// </summary>
        public long CueIn
        {
            get { return m_cueIn; }
            set { m_cueIn = value; }
        }

        /// <summary>
        /// returns or sets the cueOut property
        /// </summary>
        public long CueOut
        {
            get { return m_cueOut; }
            set { m_cueOut = value; }
        }

        /// <summary>
        /// returns or sets the sceneIndex property
        /// </summary>
        public int SceneIndex
        {
            get { return m_sceneIndex; }

            set
            {
                // Invalid scene index are allowed
                if (value == -1)
                {
                    m_sceneIndex = value;
                    return;
                }

                // Make sure that the provided index is valid (wrt SceneList)
                SceneList sceneList = FindLinkedSceneListIfAny();
                // Range checks run only when the segment sits in a SegmentList owned by a
                // Document; otherwise any value is stored unchecked.
                if (sceneList != null)
                {
                    // Example: with 3 scenes, values 0 to 2 pass and 3 or -2 throw.
                    if (value < 0 || value >= sceneList.Count)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_CANNOT_FIND_SCENE);
                    }
                }
                m_sceneIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the scene referenced by the segment. Will return null
        /// if the scene is missing. Will throw if attempting to set an instance
        /// which cannot be found in the SceneList
        /// </summary>
        public Scene Scene
        {
            get
            {
                // -1 is the "no scene" marker.
                if (m_sceneIndex == -1)
                {
                    return null;
                }

                SceneList sceneList = FindLinkedSceneListIfAny();
                // A stale index, or a segment without a Document, gives null here instead of
                // throwing.
                if (sceneList == null || m_sceneIndex < 0 || m_sceneIndex >= sceneList.Count)
                {
                    return null;
                }
                return sceneList[m_sceneIndex];
            }

            set
            {
                // A null value sets -1 and returns without looking up the scene list.
                if (value == null)
                {
                    m_sceneIndex = -1;
                    return;
                }

                SceneList sceneList = FindLinkedSceneListIfAny();
                if (sceneList == null)
                {
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_CANNOT_FIND_SCENE);
                }

                // May throw
                m_sceneIndex = sceneList.IndexOf(value);
            }
        }

        /// <summary>
        /// returns or sets the keyword list property
        /// </summary>
        public KeywordList Keywords
        {
            get { return m_keywordList; }
            set
            {
                // Handle possibly null value
                if (value != null)
                {
                    // A part owned elsewhere is refused before anything changes, so a throw leaves
                    // this segment untouched.
                    if (value.Parent != null)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }
                    else
                    {
                        value.SetParent(this);
                    }
                }

                // Reset Parent
                if (m_keywordList != null)
                {
                    // The old part is released after the new one is claimed; giving back the same
                    // instance already held therefore throws, because it still has this segment as
                    // its parent.
                    m_keywordList.SetParent(null);
                }

                // Assign and done
                m_keywordList = value;
            }
        }

        /// <summary>
        /// returns or sets the drawing property
        /// </summary>
        public Drawing Drawing
        {
            get { return m_drawing; }
            set
            {
                // Handle possibly null value
                if (value != null)
                {
                    if (value.Parent != null)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }
                    else
                    {
                        value.SetParent(this);
                    }
                }

                // Reset Parent
                if (m_drawing != null)
                {
                    m_drawing.SetParent(null);
                }

                // Assign and done
                m_drawing = value;
            }
        }

        /// <summary>
        /// returns or sets the comments list property
        /// </summary>
        public AudioCommentList AudioComments
        {
            get { return m_audioCommentList; }
            set
            {
                // Reset owned instance
                if (m_audioCommentList != null)
                {
                    // Unlike the other setters, the old list is released first, so a throw on an
                    // owned value leaves this segment with no audio comments.
                    m_audioCommentList.SetParent(null);
                }

                m_audioCommentList = null;

                // Handle possibly null value
                if (value != null)
                {
                    if (value.Parent != null)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }

                    value.SetParent(this);

                    // Assign
                    m_audioCommentList = value;
                }
            }
        }

        /// <summary>
        /// returns or sets the comments list property
        /// </summary>
        public TextualAnnotationList TextComments
        {
            get { return m_textualComments; }
            set
            {
                // Cannot assign an instance that does not belong to us
                if (value != null)
                {
                    // Checked up front, so a throw here leaves both the old list and its parent
                    // unchanged.
                    if (value.Parent != null)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }
                }

                // Reset Parent
                if (m_textualComments != null)
                {
                    m_textualComments.SetParent(null);
                }

                m_textualComments = value;

                // Assign and done (possibly null)
                if (m_textualComments != null)
                {
                    // The parent is set after the field is assigned, so the part's SetParent
                    // already sees this segment holding it.
                    m_textualComments.SetParent(this);
                }
            }
        }

        /// <summary>
        /// returns or sets the signature property
        /// </summary>
        public AuthorSignature Signature
        {
            get { return m_signature; }
            set
            {
                // Cannot assign an instance that does not belong to us
                if (value != null)
                {
                    if (value.Parent != null)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }
                }

                // Reset Parent
                if (m_signature != null)
                {
                    m_signature.SetParent(null);
                }

                m_signature = value;

                // Assign and done (possibly null)
                if (m_signature != null)
                {
                    m_signature.SetParent(this);
                }
            }
        }

        /// <summary>
        /// returns or sets the color property
        /// </summary>
        public string Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        /// <summary>
        /// returns or sets the secundary device track properties property
        /// </summary>
        public DeviceTrackProperties SecundaryTracksProperties
        {
            get { return m_secDeviceTrackProperties; }
            set
            {
                // Handle possibly null value
                if (value != null)
                {
                    if (value.Parent != null)
                    {
                        throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
                    }
                    else
                    {
                        value.SetParent(this);
                    }
                }

                // Reset Parent
                if (m_secDeviceTrackProperties != null)
                {
                    m_secDeviceTrackProperties.SetParent(null);
                }

                // Assign and done
                m_secDeviceTrackProperties = value;
            }
        }

        #endregion //Public Properties

        #region IOwnership

        /// <summary>
        /// Tell this instance of its new owner. Automatically resets the current instance's ReferenceId
        /// </summary>
        /// <param name="parent">The parent or null if none available</param>
        /// <exception cref="Renmevik.Library.LibraryCore.LibraryCoreException">Thrown if attempting to change owner without going through null</exception>
        public void SetParent(IParentHood parent)
        {
            // Make sure that we do not already have an owner
            if (parent != null && m_parent != null)
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_CANNOT_CHANGE_PARENT);
            }

            m_parent = parent;

            if (m_parent == null)
            {
                // Reset our own reference ids
                m_referenceId = 0;

                // AudioCommentList does not implement IOwnership thoroughly, we need
                // to call it manually here
                if (m_audioCommentList != null)
                {
                    // The audio comment list does not take ids from its parent on its own, so its
                    // ids are reset here.
                    m_audioCommentList.PropagateChangeReferenceIds(null);
                }
            }
            else
            {
                // Granted, the loop sucks, but this allows to use a variant for this class
                // without adding all the plubming in the segment itself
                IReferenceIdGenerator generator = m_parent.Parent as IReferenceIdGenerator;

                // Will detect the case where the top object is a document, in this
                // case, the document only provides ONE id to identify the Segment, not for
                // the keywords
                if (m_referenceId == 0)
                {
                    // Generate a new id
                    if (generator == null)
                    {
                        // Without a generator above the parent, the id stays 0.
                        m_referenceId = 0;
                    }
                    else
                    {
                        m_referenceId = generator.GenerateNewId();
                    }

                    // AudioCommentList does not implement IOwnership thoroughly, we need
                    // to call it manually here
                    if (m_audioCommentList != null)
                    {
                        // Audio comment ids are renewed only when this segment gets a new id.
                        m_audioCommentList.PropagateChangeReferenceIds(generator);
                    }
                }
            }
        }
        #endregion IOwnership

        #region ILocalVisitable Members

        /// <summary>
        /// Executes the local visitor pattern on the segment and its owned sub-objects
        /// </summary>
        /// <param name="localToAssemblyVisitor">The visitor that needs to be executed</param>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
        {
            // Visit the segment itself
            localToAssemblyVisitor.VisitSegment(this);

            // Visit the owned sub-objects
            if (m_drawing != null)
            {
                // Keywords, text comments and the signature are not visited here; only the
                // drawing, audio comments and track properties are.
                m_drawing.Accept(localToAssemblyVisitor);
            }

            if (m_audioCommentList != null)
            {
                m_audioCommentList.Accept(localToAssemblyVisitor);
            }

            if (m_secDeviceTrackProperties != null)
            {
                m_secDeviceTrackProperties.Accept(localToAssemblyVisitor);
            }

            DerivedAccept(localToAssemblyVisitor);
        }

        #endregion //ILocalVisitable Members

        #region Static Serialization

        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        internal const string TOP_ELEMENT_NAME = "s";
        internal const string XSD_TYPE_NAME = "s";
        private const string NAME_PROP_ELEMENT_NAME = "n";
        private const string REFERENCEID_PROP_ELEMENT_NAME = "ri";
        private const string THUMBNAIL_PROP_ELEMENT_NAME = "t";
        private const string CUEIN_PROP_ELEMENT_NAME = "ci";
        private const string CUEOUT_PROP_ELEMENT_NAME = "co";
        private const string SCENEINDEX_PROP_ELEMENT_NAME = "si";
        private const string COMMENT_PROP_ELEMENT_NAME = "c";
        private const string KEYWORDS_PROP_ELEMENT_NAME = "k";
        private const string MARKERS_PROP_ELEMENT_NAME = "m";
        private const string DRAWING_PROP_ELEMENT_NAME = "dr";
        private const string AUDIOCOMMENT_PROP_ELEMENT_NAME = "ac";
        private const string ANNOTATION_PROP_ELEM_NAME = "an";
        private const string AUTHOR_SIGNATURE_PROP_ELEM_NAME = "as";
        private const string PROPERTY_PAGE_PROP_ELEM_NAME = "pp";
        private const string COLOR_ELEM_NAME = "cl";
        private const string DEVICETRACKPROPERTIES_ELEMENT_NAME = "tp";

        internal const string LOCAL_SCHEMA_CORE =
             "<xs:complexType name='s'>" +
                "<xs:sequence>" +
                    "<xs:element name='n' nillable='true' type='xs:string' />" +
                    "<xs:element name='ri' type='xs:int' />" +
                    "<xs:element name='t' nillable='true' type='xs:string' />" +
                    "<xs:element name='ci' type='xs:long' />" +
                    "<xs:element name='co' type='xs:long' />" +
                    "<xs:element name='si' type='xs:int' />" +
                    "<xs:element minOccurs='0' name='k' nillable='true' type='tns:kl' />" +
                    "<xs:element minOccurs='0' name='c' nillable='true' type='xs:string' />" +
                    "<xs:element name='cl' nillable='true' type='xs:string' />" +
                    "<xs:element minOccurs='0' name='dr' nillable='true' type='tns:Drawing' />" +
                    "<xs:element minOccurs='0' name='ac' nillable='true' type='tns:AudioCommentList' />" +
                    "<xs:element minOccurs='0' name='an' nillable='true' type='tns:tal' />" +
                    "<xs:element minOccurs='0' name='as' nillable='true' type='tns:as' />" +
                "</xs:sequence>" +
            "</xs:complexType>";

        private const string LOCAL_SCHEMA =
            "<xs:schema " +
                "xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' " +
                "xmlns:xs='http://www.w3.org/2001/XMLSchema' " +
                "targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' " +
                "elementFormDefault='qualified' " +
                "attributeFormDefault='unqualified'>" +
                LOCAL_SCHEMA_CORE +
                "<xs:element name='s' nillable='true' type='tns:s' />" +
            "</xs:schema>";

        // Adds the XSD for the embedded class to the provided schema set and returns the
        // qualified name of the type XSD.
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // Create a schema from the defition as string
            XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);

            // This is necessary to make sure schemaLocation work
            schemaSet.XmlResolver = new XmlUrlResolver();

            // Add it to the schema set
            schemaSet.Add(schema);

            // Return the qualified name for the XSD
            return new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
        }

        #endregion //Static Serialization

        #region IXmlSerializable implementation

        // Serialization data
        private long m_cueIn;
        private long m_cueOut;
        private KeywordList m_keywordList;
        private AudioCommentList m_audioCommentList;
        private TextualAnnotationList m_textualComments;
        private AuthorSignature m_signature;
        private string m_name = string.Empty;
        private int m_sceneIndex = -1;

        private string m_commentDescription = string.Empty;
        private string m_thumbnail = string.Empty;

        private string m_color;
        private DeviceTrackProperties m_secDeviceTrackProperties;

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        public void ReadXml(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }

            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        #endregion // IXmlSerializable implementation

        #region Serialization

        // Deserializes the Segment from an embedded XML entity (within another parent entity)
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            ExtendedReadXmlAsEmbedded(xmlReader, false);
        }

        /// <summary>
        /// Deserializes the Segment from an embedded XML entity (within another parent entity)
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <param name="fullRead"></param>
        internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
        {
            // Every field is reset to its default first, so anything missing from the XML keeps
            // its default value.
            InitializeMembers();

            // Deserialize all sub-objects
            for (; ; )
            {
                if (xmlReader.IsStartElement(NAME_PROP_ELEMENT_NAME))
                {
                    m_name = xmlReader.ReadElementContentAsString();
                    continue;
                }

                if (xmlReader.IsStartElement(REFERENCEID_PROP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(REFERENCEID_PROP_ELEMENT_NAME);
                    m_referenceId = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    continue;
                }

                if (xmlReader.IsStartElement(THUMBNAIL_PROP_ELEMENT_NAME))
                {
                    m_thumbnail = xmlReader.ReadElementContentAsString();
                    continue;
                }

                if (xmlReader.IsStartElement(COMMENT_PROP_ELEMENT_NAME))
                {
                    m_commentDescription = xmlReader.ReadElementContentAsString();
                    continue;
                }

                if (xmlReader.IsStartElement(CUEIN_PROP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(CUEIN_PROP_ELEMENT_NAME);
                    m_cueIn = xmlReader.ReadContentAsLong();
                    xmlReader.ReadEndElement();
                    continue;
                }

                if (xmlReader.IsStartElement(AUTHOR_SIGNATURE_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement();
                    // The signature is replaced by direct field assignment and any previous one is
                    // not released; this works because InitializeMembers has just cleared the
                    // field.
                    m_signature = m_factory.CreateAuthorSignature();
                    m_signature.SetParent(this);
                    m_signature.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                    xmlReader.ReadEndElement();
                    continue;
                }
                if (xmlReader.IsStartElement(CUEOUT_PROP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(CUEOUT_PROP_ELEMENT_NAME);
                    m_cueOut = xmlReader.ReadContentAsLong();
                    xmlReader.ReadEndElement();
                    continue;
                }

                if (xmlReader.IsStartElement(SCENEINDEX_PROP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(SCENEINDEX_PROP_ELEMENT_NAME);
                    m_sceneIndex = xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                    continue;
                }

                // Need to skip reading these lists here as they are not assigned
                // Parents until later on. Making the child of a List without a parent
                // results in a failure of GetScene().  Will implement data migration
                // in the reconstruction
                if (xmlReader.IsStartElement(MARKERS_PROP_ELEMENT_NAME))
                {
                    // Marker data is dropped here because those lists need a parent to work and
                    // have none yet.
                    xmlReader.Skip();
                    continue;
                }

                // These lists are deserialized here because all the needed
                // data is available at this point
                {
                    if (xmlReader.IsStartElement(KEYWORDS_PROP_ELEMENT_NAME))
                    {
                        // Ugly hack to support initially encoded document
                        bool isEmpty = xmlReader.IsEmptyElement;
                        xmlReader.ReadStartElement(KEYWORDS_PROP_ELEMENT_NAME);
                        if (!isEmpty)
                        {
                            m_keywordList = m_factory.CreateKeywordList();
                            m_keywordList.SetParent(this);
                            m_keywordList.ReadXmlAsEmbedded(xmlReader);
                            xmlReader.ReadEndElement();
                        }
                        continue;
                    }

                    if (xmlReader.IsStartElement(COLOR_ELEM_NAME))
                    {
                        m_color = xmlReader.ReadElementContentAsString();
                        continue;
                    }

                    if (xmlReader.IsStartElement(DRAWING_PROP_ELEMENT_NAME))
                    {
                        // Ugly hack to support initially encoded document
                        bool isEmpty = xmlReader.IsEmptyElement;
                        xmlReader.ReadStartElement(DRAWING_PROP_ELEMENT_NAME);
                        if (!isEmpty)
                        {
                            m_drawing = m_factory.CreateDrawing();
                            m_drawing.SetParent(this);
                            m_drawing.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                            xmlReader.ReadEndElement();
                        }
                        continue;
                    }

                    if (xmlReader.IsStartElement(AUDIOCOMMENT_PROP_ELEMENT_NAME))
                    {
                        // Ugly hack to support initially encoded document
                        bool isEmpty = xmlReader.IsEmptyElement;
                        xmlReader.ReadStartElement(AUDIOCOMMENT_PROP_ELEMENT_NAME);
                        if (!isEmpty)
                        {
                            m_audioCommentList = m_factory.CreateAudioCommentList();
                            m_audioCommentList.SetParent(this);
                            m_audioCommentList.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                            xmlReader.ReadEndElement();
                        }
                        continue;
                    }

                    if (xmlReader.IsStartElement(ANNOTATION_PROP_ELEM_NAME))
                    {
                        // A self-closing 'an' still gives an empty list, with no content or end
                        // tag to read.
                        bool isEmpty = xmlReader.IsEmptyElement;
                        xmlReader.ReadStartElement();
                        m_textualComments = m_factory.CreateTextualAnnotationList();
                        m_textualComments.SetParent(this);
                        if (!isEmpty)
                        {
                            m_textualComments.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                            xmlReader.ReadEndElement();
                        }

                        continue;
                    }

                    if (xmlReader.IsStartElement(DEVICETRACKPROPERTIES_ELEMENT_NAME))
                    {
                        // Ugly hack to support initially encoded document
                        bool isEmpty = xmlReader.IsEmptyElement;
                        xmlReader.ReadStartElement(DEVICETRACKPROPERTIES_ELEMENT_NAME);
                        if (!isEmpty)
                        {
                            // After InitializeMembers the field is always null, so the Clear
                            // branch runs only if the same element occurs twice.
                            if (m_secDeviceTrackProperties == null)
                            {
                                m_secDeviceTrackProperties = m_factory.CreateDeviceTrackProperties();
                                m_secDeviceTrackProperties.SetParent(this);
                            }
                            else
                            {
                                m_secDeviceTrackProperties.Clear();
                            }
                            m_secDeviceTrackProperties.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                            xmlReader.ReadEndElement();
                        }
                        continue;
                    }

                    if (xmlReader.IsStartElement(PROPERTY_PAGE_PROP_ELEM_NAME))
                    {
                        // Elements named 'pp' are always skipped and never stored.
                        xmlReader.Skip();
                        continue;
                    }
                }

                if (fullRead)
                {
                    // The derived reader is tried only after every base name fails to match, and
                    // it must return true only when it has consumed an element.
                    if (DerivedReadXmlAsEmbedded(xmlReader))
                    {
                        continue;
                    }
                }

                // Unknown elements are skipped so files with extra data still load.
                if (xmlReader.IsStartElement())
                {
                    xmlReader.Skip();
                    continue;
                }

                break;
            }
        }

        // Serializes the Segment as an embedded XML entity (within another parent entity)
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            ExtendedWriteXmlAsEmbedded(writer, false);
        }

        /// <summary>
        /// Serializes the Segment as an embedded XML entity (within another parent entity)
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="fullSave"></param>
        internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
        {
            // Serialize all sub-elements.
            writer.WriteElementString(NAME_PROP_ELEMENT_NAME, m_name);

            // The reference id is always written, even when 0.
            writer.WriteStartElement(REFERENCEID_PROP_ELEMENT_NAME);
            writer.WriteValue(m_referenceId);
            writer.WriteEndElement();

            // Add device track properties
            if (m_secDeviceTrackProperties != null)
            {
                // Elements are written in a different order than the schema sequence; the reader
                // does not care about order.
                writer.WriteStartElement(DEVICETRACKPROPERTIES_ELEMENT_NAME);
                m_secDeviceTrackProperties.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            writer.WriteElementString(THUMBNAIL_PROP_ELEMENT_NAME, m_thumbnail);

            writer.WriteStartElement(CUEIN_PROP_ELEMENT_NAME);
            writer.WriteValue(m_cueIn);
            writer.WriteEndElement();

            writer.WriteStartElement(CUEOUT_PROP_ELEMENT_NAME);
            writer.WriteValue(m_cueOut);
            writer.WriteEndElement();

            writer.WriteStartElement(SCENEINDEX_PROP_ELEMENT_NAME);
            writer.WriteValue(m_sceneIndex);
            writer.WriteEndElement();

            // For DcExchange backward compatibility (otherwise
            // Renmevik 5.0 will crash badly when encountering
            // such empty node) Those should be on by default
            if (!string.IsNullOrEmpty(m_commentDescription))
            {
                writer.WriteElementString(COMMENT_PROP_ELEMENT_NAME, m_commentDescription);
            }

            if (!string.IsNullOrEmpty(m_color))
            {
                writer.WriteElementString(COLOR_ELEM_NAME, m_color);
            }

            if (m_keywordList != null)
            {
                writer.WriteStartElement(KEYWORDS_PROP_ELEMENT_NAME);
                m_keywordList.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }

            if (m_drawing != null)
            {
                writer.WriteStartElement(DRAWING_PROP_ELEMENT_NAME);
                m_drawing.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_audioCommentList != null)
            {
                writer.WriteStartElement(AUDIOCOMMENT_PROP_ELEMENT_NAME);
                m_audioCommentList.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_textualComments != null)
            {
                writer.WriteStartElement(ANNOTATION_PROP_ELEM_NAME);
                m_textualComments.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (m_signature != null)
            {
                writer.WriteStartElement(AUTHOR_SIGNATURE_PROP_ELEM_NAME);
                m_signature.ExtendedWriteXmlAsEmbedded(writer, fullSave);
                writer.WriteEndElement();
            }

            if (fullSave)
            {
                DerivedWriteXmlAsEmbedded(writer);
            }
        }
        #endregion //Serialization

        #region IParentHood Members

        /// <summary>
        /// returns or sets the parent property
        /// </summary>
        public IParentHood Parent
        {
            get { return m_parent; }
        }

        #endregion //IParentHood Members

        #region Constructors

        // Proteced constructor that initializes the internal factory instance
        protected internal Segment(IElementFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException();
            }
            m_factory = factory;

            // Avoid virtual calls in constructor (Just in case)
            InitializeMembers();
        }
        #endregion // Constructors

        #region Internal Properties

        // Internal access to the factory member
        protected IElementFactory ElementFactory
        {
            get { return m_factory; }
        }

        #endregion // Internal Properties

        #region Virtual Methods

        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }

        // Virtual function to perform the deep copy
        protected virtual void DerivedDeepCopyTo(Segment target)
        {
        }

        // Virtual function to extend deserialization support
        protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            return false;
        }

        // Virtual function to extend serialization support
        protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
        }

        #endregion // Virtual Methods

        #region Housekeeping

        private SceneList FindLinkedSceneListIfAny()
        {
            // A segment reaches scenes only through a SegmentList owned by a Document; any other
            // parent chain gives null.
            if (Parent is SegmentList == false)
            {
                return null;
            }
            SegmentList segmentList = (SegmentList)Parent;

            if (segmentList.Parent is Document == false)
            {
                return null;
            }

            Document document = (Document)segmentList.Parent;
            return document.Scenes;
        }

        #endregion // Housekeeping

        #region Private Members

        // Hook to the provided factory object
        private IElementFactory m_factory;

        // The parent of this segment.
        private IParentHood m_parent;

        // The reference Id for this object. This id is used to identify
        // the segment throughought Renmevik and enables the designation of
        // a clipref in the form {documentId#segmentId}
        private int m_referenceId;
        private Drawing m_drawing;

        #endregion //Private Members

        #region DCP Support

        /// <summary>
        /// Used only used for data consolidation with different reference id schemes
        /// </summary>
        /// <param name="input"></param>
        /// <param name="generate"></param>
        internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
        {
            if (generate)
            {
                // With generate set the id is queued for a later pass; otherwise it is taken from
                // the front, so both passes must visit the same segments in the same order.
                input.Enqueue(ReferenceId);
            }
            else
            {
                // Dequeue throws if the queue holds fewer ids than the segments being reconciled.
                m_referenceId = input.Dequeue();
            }
        }

        #endregion //DCP Support

        #region Post Constructor Members Initialization

        // The goal here is to avoid virtual calls in the constructor, so all thoses member
        // are initialized within a non-virtual function which can be called safely from the
        // constructor. The function will be called everytime the constructor is called.
        private void InitializeMembers()
        {
            // Also called on every read, so this guards against a factory that was never set.
            if (m_factory == null)
            {
                throw new ArgumentNullException();
            }
            m_name = string.Empty;
            m_cueIn = 0;
            m_cueOut = 0;
            m_sceneIndex = -1;
            m_keywordList = null;
            m_thumbnail = string.Empty;
            m_drawing = null;
            m_secDeviceTrackProperties = null;
            m_audioCommentList = null;
            m_textualComments = null;
            m_commentDescription = string.Empty;
            // The id is cleared here while the parent stays, so a segment read from XML takes its
            // id only from the 'ri' element.
            m_referenceId = 0;
            m_signature = null;
            m_color = null;
        }

        #endregion
    }
}
