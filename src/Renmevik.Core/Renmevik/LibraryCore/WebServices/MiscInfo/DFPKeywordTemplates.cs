using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using Renmevik.LibraryCore.WebServices.Queries;

namespace Renmevik.LibraryCore.WebServices.MiscInfo
{
    /// <summary>
    /// Class behind the Renmevik Keyword Template Factory (ktf) ...
    /// </summary>
    [XmlSchemaProviderAttribute("GetSchema")]
    public class DFPKeywordTemplates : List<DFPKeywordTemplateItem>, IXmlSerializable
    {
        private const string NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreKTemplates";
        /// <summary>
        /// The list element; each child ktfi holds one kti item without its own wrapper element.
        /// </summary>
        internal const string TOP_ELEMENT_NAME = "ktf";
        internal const string XSD_TYPE_NAME = "ktf";
        private const string KEYWORD_TEMPLATE_ITEM_PROP_ELEM_NAME = "ktfi";
        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='ktf'><xs:sequence minOccurs='1' maxOccurs='unbounded'><xs:element name='ktfi' type='tns:kti' /></xs:sequence></xs:complexType><xs:element name='ktf' type='tns:ktf' />";
        private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/DCPLibraryCoreKTemplates' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/DCPLibraryCoreKTemplates' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='vlt'><xs:sequence minOccurs='1' maxOccurs='unbounded'><xs:element name='vi' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='kti'><xs:sequence><xs:element name='ck' type='xs:string' /><xs:element name='dv' type='xs:string' minOccurs='0' /><xs:element name='io' type='xs:boolean' /><xs:element name='vv' type='xs:int' /><xs:element name='vl' minOccurs='0' type='tns:vlt' /></xs:sequence></xs:complexType><xs:element name='kti' type='tns:kti' /><xs:complexType name='ktf'><xs:sequence minOccurs='1' maxOccurs='unbounded'><xs:element name='ktfi' type='tns:kti' /></xs:sequence></xs:complexType><xs:element name='ktf' type='tns:ktf' /></xs:schema>";


        /// <summary>
        /// Default constructor
        /// </summary>
        public DFPKeywordTemplates()
        {
            m_factory = DefaultFactory.Instance;
        }
        #region interface IXmlSerializable implementation

        /// <summary>
        /// Method to get the xml schema for this class
        /// </summary>
        /// <param name="schemaSet"></param>
        /// <returns></returns>
        public static System.Xml.XmlQualifiedName GetSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
        {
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
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        /// <summary>
        /// Method to read the XML 
        /// </summary>
        /// <param name="xmlReader"></param>
        public void ReadXml(XmlReader xmlReader)
        {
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

            bool bIsEmpty = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);			// read the wrapper element
            if (bIsEmpty)
                InitializeMembers();
            else
            {
                ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();									// read the end tag for the wrapper element
            }

            if (bHasParentNode)
                xmlReader.ReadEndElement();						// read the end tag for the parent element
        }

        /// <summary>
        /// Method to read xml as embedded (without root element), e.g. in Query Filter Objects
        /// </summary>
        /// <param name="xmlReader"></param>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Clears the items already in the list, so reading replaces the contents instead of
            // appending.
            InitializeMembers();

            // Reads consecutive ktfi elements and stops at the first other element or the end tag.
            while (xmlReader.IsStartElement(KEYWORD_TEMPLATE_ITEM_PROP_ELEM_NAME))
            {
                //read the start element
                xmlReader.ReadStartElement();
                // Items come from the factory, so a derived factory can supply derived item types.
                var keywordTemplateItem = m_factory.CreateDFPKeywordTemplateItem();
                keywordTemplateItem.ReadXmlAsEmbedded(xmlReader);
                Add(keywordTemplateItem);
                //read the end element
                xmlReader.ReadEndElement();
            }
        }

        /// <summary>
        /// Method to write xml in embedded style (without the root element)
        /// </summary>
        /// <param name="writer"></param>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // An empty list writes nothing, although the schema requires at least one ktfi.
            foreach (DFPKeywordTemplateItem keywordTemplateItem in this)
            {
                writer.WriteStartElement(KEYWORD_TEMPLATE_ITEM_PROP_ELEM_NAME);
                keywordTemplateItem.WriteXmlAsEmbedded(writer);
                writer.WriteEndElement();
            }
        }

        #endregion

        #region type safe deep copy

        /// <summary>
        /// The factory object, given within the constructor
        /// </summary>
        protected IElementFactory m_factory;

        /// <summary>
        /// Protected constructor with factory parameter, only used by derived classes
        /// </summary>
        /// <param name="factory"></param>
        protected DFPKeywordTemplates(IElementFactory factory)
        {
            m_factory = factory;
        }

        /// <summary>
        /// Method to initialize all member variables
        /// </summary>
        private void InitializeMembers()
        {
            Clear();
        }
        #endregion
    }
}
