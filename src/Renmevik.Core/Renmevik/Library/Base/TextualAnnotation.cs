/*
 * Represents a titled comment with a thread number and an author signature, and supports deep
 * copy, XML reading and writing, and data-contract serialization. Construction, data-contract
 * deserialization and XML reading each start from InitializeMembers, which creates a fresh
 * signature from the element factory and makes this annotation its parent. The XML form is a
 * sequence of title, comment, thread number and signature elements; reading accepts them in any
 * order and skips unknown ones. Protected virtual Derived* hooks let subclasses copy, write and
 * read extra data, the XML ones only in full-save and full-read mode.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.IO;

    [DataContract]
    public class TextualAnnotation : IOwnership, IParentHood
    {
        private const String NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        internal const String TOP_ELEMENT_NAME = "an";
        internal const String XSD_TYPE_NAME = TOP_ELEMENT_NAME;
        private const String TITLE_PROP_ELEMENT_NAME = "t";
        private const String COMMENT_ELEMENT_NAME = "c";
        private const String THREADNBR_ELEMENT_NAME = "n";
        private const String SIGNATURE_ELEMENT_NAME = "s";
        /// <summary>
        /// The complex type alone, without the schema wrapper and the extra type declarations that
        /// LOCAL_SCHEMA carries.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='an'><xs:sequence><xs:element name='t' type='xs:string' /><xs:element name='c' type='xs:string' /><xs:element name='n' type='xs:integer' /><xs:element name='s' nillable='true' type='tns:as' /></xs:sequence></xs:complexType>";
        private const String LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='Drawing'><xs:sequence><xs:element minOccurs='0' name='u' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='kl'><xs:sequence><xs:element name='k' minOccurs='0' maxOccurs='unbounded' type='tns:k' nillable='true'/></xs:sequence></xs:complexType><xs:complexType name='an'><xs:sequence><xs:element name='t' type='xs:string' /><xs:element name='c' type='xs:string' /><xs:element name='n' type='xs:integer' /><xs:element name='s' nillable='true' type='tns:as' /></xs:sequence></xs:complexType><xs:element name='an' nillable='true' type='tns:an' /></xs:schema>";

        /// <summary>
        /// Set only through SetParent; nothing here checks or clears it.
        /// </summary>
        private IParentHood m_parent;
        /// <summary>
        /// Signature whose parent is this annotation; InitializeMembers replaces it at the start of
        /// each XML read.
        /// </summary>
        private AuthorSignature m_signature;
        /// <summary>
        /// Source of new signatures; Deserializing sets it again because data-contract
        /// deserialization does not run constructors.
        /// </summary>
        private IElementFactory m_factory;
        private int m_threadNbr;
        private string m_title;
        private string m_comment;

        public TextualAnnotation()
            : this(DefaultFactory.Instance)
        {
        }

        /// <summary>
        /// Not part of the XML form; XML reading resets it to 0.
        /// </summary>
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public int ThreadNbr
        {
            get { return m_threadNbr; }
            set { m_threadNbr = value; }
        }

        [DataMember]
        public string Title
        {
            get { return this.m_title; }
            set { this.m_title = value; }
        }

        [DataMember]
        public string Comment
        {
            get { return this.m_comment; }
            set { this.m_comment = value; }
        }

        /// <summary>
        /// Setting a non-null signature also makes this annotation its parent; setting null stores
        /// null and leaves the previous signature's parent link as it was.
        /// </summary>
        [DataMember]
        public AuthorSignature Signature
        {
            get { return this.m_signature; }
            set
            {
                this.m_signature = value;
                if (value != null)
                {
                    value.SetParent(this);
                }
            }
        }

        /// <summary>
        /// Copies the scalar fields, then copies this signature into the signature the target
        /// already holds instead of replacing it, so the target keeps its own signature object and
        /// its parent link. Subclass data is copied last.
        /// </summary>
        public void DeepCopyTo(TextualAnnotation target)
        {
            if (target == null) throw new ArgumentNullException("DeepCopyTo(TextualAnnotation)");
            target.Id = this.Id;
            target.Title = this.Title;
            target.Comment = this.Comment;
            target.ThreadNbr = this.ThreadNbr;
            m_signature.DeepCopyTo(target.m_signature);
            DerivedDeepCopyTo(target);
        }

        /// <summary>
        /// DataContractSerializer creates the object without running a constructor, so m_factory
        /// would still be null here. Setting it first lets InitializeMembers build the default
        /// signature before the serialized members overwrite the defaults.
        /// </summary>
        [OnDeserializing]
        public void Deserializing(StreamingContext sc)
        {
            m_factory = DefaultFactory.Instance;
            InitializeMembers();
        }


        /// <summary>
        /// Orders by ThreadNbr ascending, then by signature creation date. Thread 2 sorts before
        /// thread 5 whatever the dates, while two thread-3 items fall back to DateTime.Compare so
        /// the earlier date comes first. The signature fits Comparison&lt;TextualAnnotation&gt;, so
        /// it can be passed to List&lt;T&gt;.Sort.
        /// </summary>
        public static int CompareByThreadNbrAndDate(TextualAnnotation item1, TextualAnnotation item2)
        {
            if (item1.ThreadNbr < item2.ThreadNbr)
            {
                return -1;
            }
            else if (item1.ThreadNbr > item2.ThreadNbr)
            {
                return 1;
            }
            else // same thread nbr
            {
                return DateTime.Compare(item1.m_signature.CreationDate, item2.m_signature.CreationDate);
            }
        }

        /// <summary>
        /// Parses LOCAL_SCHEMA into the caller's set with a URL resolver and returns the qualified
        /// name of the top 'an' element.
        /// </summary>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            XmlSchema schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        }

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

        /// <summary>
        /// Expects the reader on an 'an' start element and reads through its end tag.
        /// </summary>
        public void ReadXml(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            ExtendedWriteXmlAsEmbedded(writer, false);
        }

        /// <summary>
        /// Writes title, comment, thread number and signature in that order, matching the schema
        /// sequence. The thread number goes through WriteValue so it is written as an XML integer.
        /// Subclass elements follow only when fullSave is true.
        /// </summary>
        internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, Boolean fullSave)
        {
            writer.WriteElementString(TITLE_PROP_ELEMENT_NAME, Title);
            writer.WriteElementString(COMMENT_ELEMENT_NAME, Comment);
            writer.WriteStartElement(THREADNBR_ELEMENT_NAME);
            writer.WriteValue(ThreadNbr);
            writer.WriteEndElement();
            writer.WriteStartElement(SIGNATURE_ELEMENT_NAME);
            m_signature.ExtendedWriteXmlAsEmbedded(writer, fullSave);
            writer.WriteEndElement();
            if (fullSave)
            {
                DerivedWriteXmlAsEmbedded(writer);
            }
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            ExtendedReadXmlAsEmbedded(xmlReader, false);
        }

        /// <summary>
        /// Resets every member first, so elements missing from the input leave their defaults
        /// (empty strings, 0, a fresh signature) instead of old values.
        /// </summary>
        internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, Boolean fullRead)
        {
            InitializeMembers();
            // Children may arrive in any order, and a repeated element overwrites the earlier
            // value. The loop ends at the first node that is not a start element, normally the
            // enclosing end tag.
            while (true)
            {
                if (xmlReader.IsStartElement(TITLE_PROP_ELEMENT_NAME))
                {
                    Title = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(COMMENT_ELEMENT_NAME))
                {
                    Comment = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(THREADNBR_ELEMENT_NAME))
                {
                    ThreadNbr = xmlReader.ReadElementContentAsInt();
                }
                else if (xmlReader.IsStartElement(SIGNATURE_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement();
                    m_signature.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                    xmlReader.ReadEndElement();
                }
                else if (fullRead && DerivedReadXmlAsEmbedded(xmlReader))
                {
                }
                else if (xmlReader.IsStartElement())
                {
                    xmlReader.Skip();
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The factory is stored before InitializeMembers because that call uses it to build the
        /// signature.
        /// </summary>
        protected internal TextualAnnotation(IElementFactory factory)
        {
            if (factory == null) throw new ArgumentNullException();
            m_factory = factory;
            InitializeMembers();
        }

        protected virtual void DerivedDeepCopyTo(TextualAnnotation target)
        {
        }

        protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            return false;
        }

        protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
        }

        public void SetParent(IParentHood parent)
        {
           this.m_parent = parent;
        }

        public IParentHood Parent
        {
           get { return this.m_parent; }
        }

        /// <summary>
        /// Sets the defaults that construction, deserialization and XML reading start from, and
        /// gives the new signature this annotation as its parent.
        /// </summary>
        private void InitializeMembers()
        {
            Id = 0;
            Title = string.Empty;
            Comment = string.Empty;
            ThreadNbr = 0;
            m_signature = m_factory.CreateAuthorSignature();
            m_signature.SetParent(this);
        }


    }
}
