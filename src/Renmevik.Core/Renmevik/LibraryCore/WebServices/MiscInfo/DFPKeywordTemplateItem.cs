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
    /// Class behind a Renmevik Keyword Template (kti) ...
    /// </summary>
    public class DFPKeywordTemplateItem
    {
        private const string NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreKTemplates";
        internal const string TOP_ELEMENT_NAME = "kti";
        internal const string XSD_TYPE_NAME = "kti";
        private const string CATEGORY_KEYWORD_PROP_ELEM_NAME = "ck";
        private const string DEFAULT_VALUE_PROP_ELEM_NAME = "dv";
        private const string IS_OPTIONAL_PROP_ELEM_NAME = "io";
        private const string VALUE_LIST_PROP_ELEM_NAME = "vl";
        private const string VALUE_VALIDITY_PROP_ELEM_NAME = "vv";
        private const string VALUE_LIST_PROP_ELEM_TYPE_NAME = "vlt";
        private const string VALUE_LIST_ITEM_PROP_ELEM_NAME = "vi";
        /// <summary>
        /// The item's own type plus vlt, without the schema wrapper.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='vlt'><xs:sequence minOccurs='1' maxOccurs='unbounded'><xs:element name='vi' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='kti'><xs:sequence><xs:element name='ck' type='xs:string' /><xs:element name='dv' type='xs:string' minOccurs='0' /><xs:element name='io' type='xs:boolean' /><xs:element name='vv' type='xs:int' /><xs:element name='vl' minOccurs='0' type='tns:vlt' /></xs:sequence></xs:complexType><xs:element name='kti' type='tns:kti' />";
        private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/DCPLibraryCoreKTemplates' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/DCPLibraryCoreKTemplates' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='vlt'><xs:sequence minOccurs='1' maxOccurs='unbounded'><xs:element name='vi' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='kti'><xs:sequence><xs:element name='ck' type='xs:string' /><xs:element name='dv' type='xs:string' minOccurs='0' /><xs:element name='io' type='xs:boolean' /><xs:element name='vv' type='xs:int' /><xs:element name='vl' minOccurs='0' type='tns:vlt' /></xs:sequence></xs:complexType><xs:element name='kti' type='tns:kti' /></xs:schema>";

        #region enums definitions

        /// <summary>
        /// The enumeration for the value list validity option
        /// </summary>
        public enum ValueListValidityEnum { Forced, Proposed };
        #endregion

        #region member variables
        private string m_categoryKeyword;
        private string m_defaultValue;
        private string[] m_valueList;
        /// <summary>
        /// Serialized as an int, so reordering the members of ValueListValidityEnum would change
        /// the meaning of stored XML.
        /// </summary>
        private ValueListValidityEnum m_predefinedValuesValidity;
        private bool m_isOptional;
        #endregion

        /// <summary>
        /// The default constructor
        /// </summary>
        public DFPKeywordTemplateItem()
        {
            m_factory = DefaultFactory.Instance;
        }

        /// <summary>
        /// The name of the keyword
        /// </summary>
        public String CategoryKeyword
        {
            get { return m_categoryKeyword; }
            set { m_categoryKeyword = value; }
        }

        /// <summary>
        /// The default value of the keyword is empty if no default value is defined
        /// </summary>
        public String DefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; }
        }

        /// <summary>
        /// The array of predefined values, can be <code>null</code>
        /// </summary>
        public String[] ValueList
        {
            get { return m_valueList; }
            set { m_valueList = value; }
        }

        /// <summary>
        /// The flag to define if the AppKeyword editor defines this keyword in forced mode (list selection of only predefined values)
        /// or in proposed mode (free text input or value list) 
        /// </summary>
        public ValueListValidityEnum ValueListValidity
        {
            get { return m_predefinedValuesValidity; }
            set { m_predefinedValuesValidity = value; }
        }

        /// <summary>
        /// The flag to define if the keyword value must be given (false) or can be omitted (true)
        /// </summary>
        public bool IsOptional
        {
            get { return m_isOptional; }
            set { m_isOptional = value; }
        }

        /// <summary>
        /// Copy method
        /// </summary>
        /// <param name="target"></param>
        public void DeepCopyTo(DFPKeywordTemplateItem target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target is null for KeywordTemplateItem.DeepCopyTo method");
            }

            // Strings are immutable, so sharing the reference is enough.
            target.m_categoryKeyword = m_categoryKeyword; //string - no copy needed
            target.m_isOptional = m_isOptional; //bool - no copy needed
            target.m_predefinedValuesValidity = m_predefinedValuesValidity; // enum - no copy needed
            
            target.m_defaultValue = m_defaultValue; //string - no copy needed

            //value list
            if (m_valueList == null)
            {
                target.m_valueList = null;
            }
            else
            {
                // The array is duplicated so the copy and the source do not share the element
                // slots.
                target.m_valueList = new string[m_valueList.Length];
                Array.Copy(m_valueList, target.m_valueList, m_valueList.Length);
            }

            // The hook runs last, so derived classes see the base fields already copied.
            DerivedDeepCopyTo(target);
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

            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);			// read the wrapper element
            ReadXmlAsEmbedded(xmlReader);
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
            // Resets the fields to defaults first: an empty keyword, optional true, Proposed, and
            // a null default value and list.
            InitializeMembers();

            while (true)
            {
                // Elements may come in any order; a repeated element overwrites the earlier value,
                // and an unknown one ends the item.
                if (xmlReader.IsStartElement(CATEGORY_KEYWORD_PROP_ELEM_NAME))
                {
                    m_categoryKeyword = xmlReader.ReadElementString(CATEGORY_KEYWORD_PROP_ELEM_NAME);
                }

                else if (xmlReader.IsStartElement(DEFAULT_VALUE_PROP_ELEM_NAME))
                {
                    m_defaultValue = xmlReader.ReadElementString(DEFAULT_VALUE_PROP_ELEM_NAME);
                }

                else if (xmlReader.IsStartElement(IS_OPTIONAL_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement(IS_OPTIONAL_PROP_ELEM_NAME);
                    m_isOptional = xmlReader.ReadContentAsBoolean();
                    xmlReader.ReadEndElement();
                }

                else if (xmlReader.IsStartElement(VALUE_VALIDITY_PROP_ELEM_NAME))
                {
                    xmlReader.ReadStartElement(VALUE_VALIDITY_PROP_ELEM_NAME);
                    // The int is cast without a range check, so values other than 0 and 1 give an
                    // undefined enum value.
                    m_predefinedValuesValidity = (ValueListValidityEnum) xmlReader.ReadContentAsInt();
                    xmlReader.ReadEndElement();
                }

                else if (xmlReader.IsStartElement(VALUE_LIST_PROP_ELEM_NAME))
                {
                    //read the start element
                    xmlReader.ReadStartElement();
                    List<String> valueList = new List<String>();
                    // The items are read by local name; an empty vl element leaves an empty array,
                    // not null.
                    while (xmlReader.IsStartElement(VALUE_LIST_ITEM_PROP_ELEM_NAME))
                    {
                        // ReadElementString also moves the reader past the element.
                        valueList.Add(xmlReader.ReadElementString());
                    }
                    //read the end element
                    xmlReader.ReadEndElement();
                    m_valueList = valueList.ToArray();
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
            writer.WriteElementString(CATEGORY_KEYWORD_PROP_ELEM_NAME, m_categoryKeyword);

            // An empty default value is not written, so a null or empty value reads back as null.
            if (!String.IsNullOrEmpty(m_defaultValue))
            {
                writer.WriteElementString(DEFAULT_VALUE_PROP_ELEM_NAME, m_defaultValue);
            }

            writer.WriteStartElement(IS_OPTIONAL_PROP_ELEM_NAME);
            // WriteValue writes the bool in xs:boolean form, which ReadContentAsBoolean reads
            // back.
            writer.WriteValue(m_isOptional);
            writer.WriteEndElement();

            writer.WriteStartElement(VALUE_VALIDITY_PROP_ELEM_NAME);
            // Written as the enum's underlying int, matching vv of type xs:int.
            writer.WriteValue((int)m_predefinedValuesValidity);
            writer.WriteEndElement();

            // A null or empty list writes no vl element, and both read back as null.
            if (m_valueList != null && m_valueList.Length > 0)
            {
                writer.WriteStartElement(VALUE_LIST_PROP_ELEM_NAME);
                for (int i = 0; i < m_valueList.Length; i++)
                {
                    writer.WriteElementString(VALUE_LIST_ITEM_PROP_ELEM_NAME, m_valueList[i]);
                }
                writer.WriteEndElement();
            }
        }

        #endregion

        #region type safe deep copy

        /// <summary>
        /// The factory object, given within the constructor
        /// </summary>
        private IElementFactory m_factory;

        /// <summary>
        /// Protected constructor with factory parameter, only used by derived classes
        /// </summary>
        /// <param name="factory"></param>
        protected DFPKeywordTemplateItem(IElementFactory factory)
        {
            m_factory = factory;
        }

        /// <summary>
        /// Method that is called to do the deep copy in the derived classes
        /// </summary>
        protected virtual void DerivedDeepCopyTo(DFPKeywordTemplateItem target)
        {

        }
        #endregion

        /// <summary>
        /// These defaults apply to a freshly read item; a new instance keeps the CLR defaults
        /// instead (false and Forced).
        /// </summary>
        private void InitializeMembers()
        {
            //initialize the member variables

            //value list
            m_valueList = null;
            
            m_categoryKeyword = String.Empty;
            m_defaultValue = null;
            // Missing io is treated as optional.
            m_isOptional = true;
            m_predefinedValuesValidity = ValueListValidityEnum.Proposed;
        }

    }
}
