/*
 * Holds an audio comment's name, audio URI and reference id, and serializes them as child elements
 * n, u and r in both the schema string and the XML read and write paths. Ownership runs through
 * SetParent: attaching to a parent looks up an id generator through the parent chain and assigns a
 * reference id, and detaching resets the id to zero. The data-copy path passes reference ids
 * through a shared queue, while the protected virtual Derived* methods let subclasses add copy,
 * visit, read and write steps.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Collections.Generic;

using System.Xml.Serialization;
using System.Runtime.Serialization;



namespace Renmevik.Library.Base
{
    /// <summary>
    /// AudioComment reminiscense of TextualComment
    /// </summary>
    [DataContract]
    public class AudioComment : ILocalVisitable, IOwnership, IParentHood
    {
        internal const string XSD_TYPE_NAME = "AudioComment";
        internal const string TOP_ELEMENT_NAME = "ac";
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        /// <summary>
        /// These element names are repeated literally in LOCAL_SCHEMA_CORE, so renaming one here
        /// also means editing the schema string.
        /// </summary>
        private const string NAME_PROP_ELEM_NAME = "n";
        private const string AUDIO_URL_ELEM_NAME = "u";
        private const string REFID_ELEMTN_NAME = "r";

/// <summary>
/// The sequence order n, u, r matches the order ExtendedWriteXmlAsEmbedded writes them; the reader
/// accepts any order.
/// </summary>
internal const string LOCAL_SCHEMA_CORE =
    @"<xs:complexType name='AudioComment'>" +
    @"<xs:sequence>" +
    @"<xs:element name='n' nillable='true' type='xs:string' />" +
    @"<xs:element name='u' nillable='true' type='xs:string' />" +
    @"<xs:element name='r' type='xs:int' />" +
    @"</xs:sequence>" +
    @"</xs:complexType>";

/// <summary>
/// Wraps the core type in a full schema with this target namespace and declares the top-level "ac"
/// element of that type.
/// </summary>
private const string LOCAL_SCHEMA =
        @"<xs:schema elementFormDefault='qualified' targetNamespace='" + AudioComment.NAMESPACE + "' xmlns:tns='" + AudioComment.NAMESPACE + "' xmlns:xs='http://www.w3.org/2001/XMLSchema' >" +
        AudioComment.LOCAL_SCHEMA_CORE +
        @"<xs:element name='" + AudioComment.TOP_ELEMENT_NAME + "' nillable='true' type='tns:AudioComment' />" +
        @"</xs:schema>";

        private string m_name;
        private Uri m_audioUrl;
        /// <summary>
        /// Auto generated for each AudioComment instance insert into a MediaObject. Zero means not used.
        /// </summary>
        private int m_referenceId;
        /// <summary>
        /// At most one owner at a time; SetParent refuses to replace a non-null parent with another
        /// non-null one.
        /// </summary>
        private IParentHood m_parent;

        #region Constructor
        /// <summary>
        /// Creates a new instance of audio comment
        /// </summary>
        public AudioComment()
            : this(DefaultFactory.Instance)
        {

        }
        #endregion
        #region deep copy
        /// <summary>
        /// Copies only name and URI, then the subclass hook; the target keeps its own reference id
        /// and parent.
        /// </summary>
        public void DeepCopyTo(AudioComment target)
        {
            if (target == null)
            {
                throw new ArgumentNullException();
            }

            // Uri is immutable, so sharing the same instance between source and target is enough.
            target.m_audioUrl = this.m_audioUrl;
            target.m_name = this.m_name;

            this.DerivedDeepCopyTo(target);
        }

        #endregion

        [DataMember]
        public string NameOrDescription
        {

            get
            {
                return m_name;
            }
            set
            {
                // Null is rejected but an empty string is allowed, matching the empty default that
                // InitializeMembers sets.
                if (value == null)
                {
                    throw new ArgumentNullException("Name cannot be null");
                }

                m_name = value;
            }
        }


        [DataMember]
        public Uri AudioURL
        {
            get
            {
                return m_audioUrl;
            }
            set
            {
                // Null is allowed; the writer emits an empty u element for it.
                m_audioUrl = value;
            }
        }

        /// <summary>
        /// <see cref="IReferenceIdSource"/>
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

        #region IOwnership Members
        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public void SetParent(IParentHood parent)
        {
            // Moving to a new owner needs SetParent(null) first, and calling SetParent(null) on an
            // unowned comment is harmless.
            if (parent != null && m_parent != null)
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_CANNOT_CHANGE_PARENT);
            }

            m_parent = parent;
            // Detaching drops the id to zero, meaning not used.
            if (m_parent == null)
            {
                m_referenceId = 0;
            }
            else if (m_referenceId == 0)
            {
                // An id is generated only while the id is still zero, so an id read from XML or
                // set by reconciliation survives attaching. For example, an id of 7 read from r
                // stays 7 after SetParent(owner).
                IReferenceIdGenerator idGenerator = ParentHoodHelpers.FindReferenceIdGenerator(parent);
                if (idGenerator == null)
                {
                    m_referenceId = 0;
                }
                else
                {
                    m_referenceId = idGenerator.GenerateNewId();
                }
            }
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public IParentHood Parent
        {
            get
            {
                return m_parent;
            }
        }
        #endregion

        #region ILocalVisitable Members

        /// <summary>
        /// <inheritdoc />
        /// Calls <see cref="ILocalVisitor.VisitAudioComment"/> then the IAudioCommentVisitable
        /// extension <see cref="DerivedAccept(ILocalVisitor)"/> method.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        public void Accept(ILocalVisitor localToAssemblyVisitor)
        {
            // The visitor sees this comment before any subclass extension runs.
            localToAssemblyVisitor.VisitAudioComment(this);
            this.DerivedAccept(localToAssemblyVisitor);
        }

        /// <summary>
        /// Extension point for <see cref="ILocalVisitable"/>.  When redefining this class, redefine this protected method.
        /// </summary>
        /// <param name="localToAssemblyVisitor"></param>
        protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
        {
        }
        #endregion

        // Need to include the top-level namespace for external consumers of this schema
        // (which is anything besides this class)
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // The schema string is parsed again on every call and added to the caller's set. The
            // return value names the "ac" element, not the complex type.
            XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            return new XmlQualifiedName(TOP_ELEMENT_NAME, AudioComment.NAMESPACE);
        }

        #region IXmlSerializable Members
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(AudioComment.TOP_ELEMENT_NAME);
            this.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        public void ReadXml(XmlReader xmlReader)
        {
            string readerType = xmlReader.LocalName;

            // Expects a wrapper element of any name that holds an "ac" element, as in
            // <x><ac><n>a</n></ac></x>. Both end tags are consumed.
            xmlReader.ReadStartElement();

            if (!xmlReader.IsStartElement(AudioComment.TOP_ELEMENT_NAME))
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", AudioComment.TOP_ELEMENT_NAME));
            }
            xmlReader.ReadStartElement(AudioComment.TOP_ELEMENT_NAME);

            this.ReadXmlAsEmbedded(xmlReader);

            xmlReader.ReadEndElement();
            xmlReader.ReadEndElement();
        }
        #endregion

        #region Internal read/write as opposed to IXmlSerializable read/to
 
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            this.ExtendedWriteXmlAsEmbedded(writer, false);
        }

        internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
        {
            writer.WriteElementString(AudioComment.NAME_PROP_ELEM_NAME, m_name);
            // A null URI is written as an empty element rather than being omitted.
            writer.WriteElementString(AudioComment.AUDIO_URL_ELEM_NAME, m_audioUrl == null ? null : m_audioUrl.ToString());
            writer.WriteStartElement(AudioComment.REFID_ELEMTN_NAME);
            writer.WriteValue(m_referenceId);
            writer.WriteEndElement();
            // Subclass data is written only on a full save, mirroring the fullRead flag on the
            // read side.
            if (fullSave)
                DerivedWriteXmlAsEmbedded(writer);
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            this.ExtendedReadXmlAsEmbedded(xmlReader, false);
        }

        internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
        {
            // Name and URI are reset, but the reference id is not, so input without an r element
            // keeps the current id.
            InitializeMembers();

            // Children may come in any order. The loop ends at the first node that is not a start
            // element, normally the enclosing end tag, which it leaves for the caller to consume.
            while (true)
            {
                if (xmlReader.IsStartElement(AudioComment.NAME_PROP_ELEM_NAME))
                {
                    m_name = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(AudioComment.AUDIO_URL_ELEM_NAME))
                {
                    // If parsing fails, TryCreate sets the out field to null, so an unparsable URI
                    // reads back as no URI.
                    System.Uri.TryCreate(xmlReader.ReadElementContentAsString(), UriKind.RelativeOrAbsolute, out m_audioUrl);
                }
                else if (xmlReader.IsStartElement(AudioComment.REFID_ELEMTN_NAME))
                {
                    // Throws if the content is not an integer.
                    m_referenceId = xmlReader.ReadElementContentAsInt();
                }
                else
                {
                    if (fullRead)
                    {
                        // The hook returns true when it consumed an element, and the loop then
                        // tests the next node. When it returns false, the element falls through to
                        // be skipped.
                        if (DerivedReadXmlAsEmbedded(xmlReader))
                            continue;
                    }

                    if (xmlReader.IsStartElement())
                    {
                        xmlReader.Skip(); // Skips the element and all the sub-elements
                    }
                    else
                        break;
                }
            }


        }

        /// <summary>
        /// Likely candidate for externalization.
        /// </summary>
        /// <param name="idGenerator">The id generator for the new id, or null to reset the id to zero.</param>
        internal void PropagateChangeReferenceIds(IReferenceIdGenerator idGenerator)
        {
            // Unlike SetParent, this replaces an existing non-zero id with a new one whenever a
            // generator is given.
            if (idGenerator == null)
            {
                m_referenceId = 0;
            }
            else
            {
                m_referenceId = idGenerator.GenerateNewId();
            }
        }
        #endregion

        #region ReferenceIds for Data Copy. Modifies the queue and consumes all the element in it.
        /// <summary>
        /// With generate true, the current id is appended to the queue. With generate false, the
        /// next id is taken from the front. Running the source with true and then a copy in the
        /// same order with false hands ids across: ids 3 and 5 become the queue [3,5], and the copy
        /// receives 3 then 5. Dequeue throws if the queue runs out.
        /// </summary>
        internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
        {
            if (generate)
            {
                input.Enqueue(this.ReferenceId);
            }
            else
            {
                m_referenceId = input.Dequeue();
            }
        }
        #endregion

        #region Protected
        /// <summary>
        /// For derived classes to pass their element factory to the base
        /// </summary>
        /// <param name="factory"></param>
        protected internal AudioComment(IElementFactory factory)
        {
   
        }
               
        /// <summary>
        /// A derived class which adds properties should override this to copy them to the target.
        /// </summary>
        /// <param name="target"></param>
        protected virtual void DerivedDeepCopyTo(AudioComment target)
        {
        }


        /// <summary>
        /// A derived class which adds properties should override this to define their string representation
        /// </summary>
        /// <returns>IsProcessed</returns>
        protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // The base consumes nothing, so unknown elements are skipped.
            return false;
        }
        /// <summary>
        /// A derived class can decide to add an optional overriden method
        /// to write xml data that is not specified in the base
        /// </summary>
        /// <param name="writer">the XML stream writer</param>
        protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
        }
        #endregion

        #region Private

        /// <summary>
        /// Init members of AudioComment
        /// </summary>

        private void InitializeMembers()
        {
            // The name starts as an empty string rather than null, matching the setter's rule.
            this.m_name = System.String.Empty;
            this.m_audioUrl = null;
        }

        #endregion
    }
}
