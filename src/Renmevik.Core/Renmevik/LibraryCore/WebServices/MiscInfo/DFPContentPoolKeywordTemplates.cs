using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using Renmevik.LibraryCore.WebServices.Queries;

namespace Renmevik.LibraryCore.WebServices.MiscInfo
{
    /// <summary>
    /// The content pool keyword templates ...
    /// </summary>
    [XmlSchemaProviderAttribute("GetSchema")]
    public class DFPContentPoolKeywordTemplates : IXmlSerializable
    {
        /// <summary>
        /// Namespace shared with the item and the list schemas; all three LOCAL_SCHEMA strings
        /// declare the same target namespace.
        /// </summary>
        private const string NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreKTemplates";
        internal const string TOP_ELEMENT_NAME = "PoolKT";
        internal const string XSD_TYPE_NAME = "PoolKT";
        private const string DOCUMENT_PROP_ELEM_NAME = "dkt";
        private const string SCENE_PROP_ELEM_NAME = "skt";
        private const string SEGMENT_PROP_ELEM_NAME = "gkt";
        /// <summary>
        /// Only this type's part of the schema; LOCAL_SCHEMA repeats it together with the nested
        /// ktf and kti types.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='PoolKT'><xs:sequence><xs:element name='dkt' minOccurs='0' type='tns:ktf' /><xs:element name='skt' minOccurs='0' type='tns:ktf' /><xs:element name='gkt' minOccurs='0' type='tns:ktf' /></xs:sequence></xs:complexType><xs:element name='PoolKT' type='tns:PoolKT' />";
        /// <summary>
        /// A full, self-contained schema, since GetSchema must add ktf, kti and vlt to the set
        /// along with PoolKT.
        /// </summary>
        private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/DCPLibraryCoreKTemplates' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/DCPLibraryCoreKTemplates' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='vlt'><xs:sequence minOccurs='1' maxOccurs='unbounded'><xs:element name='vi' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='kti'><xs:sequence><xs:element name='ck' type='xs:string' /><xs:element name='dv' type='xs:string' minOccurs='0' /><xs:element name='io' type='xs:boolean' /><xs:element name='vv' type='xs:int' /><xs:element name='vl' minOccurs='0' type='tns:vlt' /></xs:sequence></xs:complexType><xs:element name='kti' type='tns:kti' /><xs:complexType name='ktf'><xs:sequence minOccurs='1' maxOccurs='unbounded'><xs:element name='ktfi' type='tns:kti' /></xs:sequence></xs:complexType><xs:element name='ktf' type='tns:ktf' /><xs:complexType name='PoolKT'><xs:sequence><xs:element name='dkt' minOccurs='0' type='tns:ktf' /><xs:element name='skt' minOccurs='0' type='tns:ktf' /><xs:element name='gkt' minOccurs='0' type='tns:ktf' /></xs:sequence></xs:complexType><xs:element name='PoolKT' type='tns:PoolKT' /></xs:schema>";

        #region members
        /// <summary>
        /// Holds the document templates and is written under "dkt".
        /// </summary>
        private DFPKeywordTemplates m_matchKeywordTemplates;
        private DFPKeywordTemplates m_sceneKeywordTemplates;
        private DFPKeywordTemplates m_segmentKeywordTemplates;
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public DFPContentPoolKeywordTemplates()
        {
            // The factory decides which DFPKeywordTemplates type ReadXmlAsEmbedded creates.
            m_factory = DefaultFactory.Instance;
        }

        /// <summary>
        /// The template for the document keywords
        /// </summary>
        public DFPKeywordTemplates TemplatesForDocument
        {
            get { return m_matchKeywordTemplates; }
            set { m_matchKeywordTemplates = value; }
        }

        /// <summary>
        /// The template for the scene keywords
        /// </summary>
        public DFPKeywordTemplates TemplatesForScenes
        {
            get { return m_sceneKeywordTemplates; }
            set { m_sceneKeywordTemplates = value; }
        }
        /// <summary>
        /// The template for the segment keywords
        /// </summary>
        public DFPKeywordTemplates TemplatesForSegment
        {
            get { return m_segmentKeywordTemplates; }
            set { m_segmentKeywordTemplates = value; }
        }
        #region interface IXmlSerializable implementation

        /// <summary>
        /// Method to get the xml schema for this class
        /// </summary>
        /// <param name="schemaSet"></param>
        /// <returns></returns>
        public static System.Xml.XmlQualifiedName GetSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
        {
            // Called through XmlSchemaProvider; returns the qualified name of the top element in
            // the shared namespace.
            var schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        }

        /// <summary>
        /// Method to write the xml
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Method to get the schema, throws not implemented exception all times
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            // The serializer uses the static GetSchema named in the XmlSchemaProvider attribute,
            // so this instance method is never needed.
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        /// <summary>
        /// Method to read the XML 
        /// </summary>
        /// <param name="xmlReader"></param>
        public void ReadXml(XmlReader xmlReader)
        {
            // ReadXml accepts either the PoolKT element itself or one wrapper element around it;
            // the wrapper is consumed and closed symmetrically.
            bool bHasParentNode = !xmlReader.IsStartElement(TOP_ELEMENT_NAME);

            if (bHasParentNode)
            {
                string sParentNode = xmlReader.LocalName;
                xmlReader.ReadStartElement();
            }

            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(
                    string.Format("Expected element missing: {0} element expected",
                    TOP_ELEMENT_NAME));
            }

            // The element names here are local names only; IsStartElement and ReadStartElement are
            // not given a namespace.
            bool bIsEmpty = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);			// read the wrapper element
            ReadXmlAsEmbedded(xmlReader);
            if (!bIsEmpty)
                xmlReader.ReadEndElement();									// read the end tag for the wrapper element

            if (bHasParentNode)
                xmlReader.ReadEndElement();						// read the end tag for the parent element
        }

        /// <summary>
        /// Method to read xml as embedded (without root element), e.g. in Query Filter Objects
        /// </summary>
        /// <param name="xmlReader"></param>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Reading resets all three templates first, so sections missing from the XML end up
            // null rather than keeping earlier values.
            InitializeMembers();

            while (true)
            {
                // The loop accepts the sections in any order and stops at the first unknown
                // element, leaving it for the caller.
                if (xmlReader.IsStartElement(DOCUMENT_PROP_ELEM_NAME))
                {
                    m_matchKeywordTemplates = ReadKeywordTemplates(xmlReader);
                }

                else if (xmlReader.IsStartElement(SCENE_PROP_ELEM_NAME))
                {
                    m_sceneKeywordTemplates = ReadKeywordTemplates(xmlReader);
                }

                else if (xmlReader.IsStartElement(SEGMENT_PROP_ELEM_NAME))
                {
                    m_segmentKeywordTemplates = ReadKeywordTemplates(xmlReader);
                }

                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Method to write xml in embedded style (without the root element)
        /// </summary>
        /// <param name="writer"></param>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // Null templates are omitted, which matches minOccurs='0' and reads back as null.
            if (m_matchKeywordTemplates != null)
            {
                writer.WriteStartElement(DOCUMENT_PROP_ELEM_NAME);
                m_matchKeywordTemplates.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }

            if (m_sceneKeywordTemplates != null)
            {
                writer.WriteStartElement(SCENE_PROP_ELEM_NAME);
                m_sceneKeywordTemplates.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }

            if (m_segmentKeywordTemplates != null)
            {
                writer.WriteStartElement(SEGMENT_PROP_ELEM_NAME);
                m_segmentKeywordTemplates.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }
        }

        #endregion

        #region type safe deep copy

        /// <summary>
        /// The factory object, given within the constructor
        /// </summary>
        protected IElementFactory m_factory;
        #endregion

        #region private methods

        /// <summary>
        /// Protected constructor with factory parameter, only used by derived classes
        /// </summary>
        /// <param name="factory"></param>
        protected DFPContentPoolKeywordTemplates(IElementFactory factory)
        {
            // For derived classes that need a different factory to build the nested templates.
            m_factory = factory;
        }

        /// <summary>
        /// Reads one section element and the templates inside it; an empty element has no end tag
        /// to read.
        /// </summary>
        private DFPKeywordTemplates ReadKeywordTemplates(XmlReader xmlReader)
        {
            bool bIsEmpty = xmlReader.IsEmptyElement;
            //read the start element
            xmlReader.ReadStartElement();
            DFPKeywordTemplates keywordTemplates = m_factory.CreateDFPKeywordTemplates();
            keywordTemplates.ReadXmlAsEmbedded(xmlReader);
            //read the end element
            if (!bIsEmpty)
                xmlReader.ReadEndElement();
            return keywordTemplates;
        }

        /// <summary>
        /// Method to initialize all member variables
        /// </summary>
        private void InitializeMembers()
        {
            //initialize the member variables
            m_matchKeywordTemplates = null;
            m_sceneKeywordTemplates = null;
            m_segmentKeywordTemplates = null;
        }
        #endregion
    }
}
