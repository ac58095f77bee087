/*
 * Describes a saved query with a name, a filter, a sort order and a result cap, and converts it to
 * and from XML. Both constructors leave FilterContext and SortOrder non-null and their setters are
 * private, so DeepCopyTo and ReadXmlAsEmbedded fill those existing objects instead of replacing
 * them. WriteXml wraps the fields in an SPL element, while PlaylistList calls the embedded methods
 * directly for each s element it holds. MaxResultItemCount is capped at MAX_RESULT_ITEM_COUNT on
 * every assignment, including values read from XML.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Class that defines a smart playlist object
    /// </summary>
    public class SmartPlayList
    {
        /// <summary>
        /// Upper bound for MaxResultItemCount and also its starting value in both constructors.
        /// </summary>
        public const int MAX_RESULT_ITEM_COUNT = 200;

        #region Fields/XML Schema
        public const string TOP_ELEMENT_NAME       = "SPL";
        internal const string XSD_TYPE_NAME		   = "SPL";
        private const string NAME_ELEM_NAME        = "n";
        private const string QUERY_ELEM_NAME       = "q";
        private const string SORT_ORDER_ELEM_NAME  = "o";
        private const string ITEM_NUMBER_ELEM_NAME = "mc";
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        private const string LOCAL_SCHEMA = "<xs:schema " +
                                            "xmlns:tns='" + NAMESPACE + "' " +
                                            "xmlns:xs='http://www.w3.org/2001/XMLSchema' " +
                                            "targetNamespace='" + NAMESPACE + "' " +
                                            "elementFormDefault='qualified' " +
                                            "attributeFormDefault='unqualified'" +
                                            ">" +
                                            "<xs:complexType name='" + XSD_TYPE_NAME + "'>" +
                                            "<xs:sequence>" +
                                                "<xs:element name='" + NAME_ELEM_NAME + "' nillable='true' type='xs:string' />" +
                                                "<xs:element name='" + ITEM_NUMBER_ELEM_NAME + "' nillable='true' type='xs:int' />" +
                                                "<xs:element name='" + QUERY_ELEM_NAME + "' type='tns:FCxt' />" +
                                                "<xs:element name='" + SORT_ORDER_ELEM_NAME + "' type='tns:SrtCxt' />" +
                                            "</xs:sequence>" +
                                            "</xs:extension>" +
                                            "</xs:schema>";
        #endregion Fields/XML Schema



        /// <summary>
        /// Backing field so the property setter can apply the cap; both constructors set it to the
        /// maximum directly.
        /// </summary>
        private int m_maxResultItemCount;

        #region Constructors

        public SmartPlayList()
        {
            Name = string.Empty;
            FilterContext = new FilterContext();
            SortOrder = new SortingContext();
            m_maxResultItemCount = MAX_RESULT_ITEM_COUNT;
        }

        public SmartPlayList(string name, FilterContext filter, SortingContext sortOrder)
        {
            Name = name;
            // Null filter or sort arguments are replaced with empty contexts, so later code calls
            // into them without checks; Name is stored as given, null included.
            FilterContext = filter == null ? new FilterContext() : filter;
            SortOrder = sortOrder == null ? new SortingContext() : sortOrder;
            m_maxResultItemCount = MAX_RESULT_ITEM_COUNT;
        }

        #endregion Constructors

        public void DeepCopyTo(SmartPlayList target)
        {
            if (target == null) throw new ArgumentNullException("target parameter is null in SmartPlayList.DeepCopyto");
            target.Name = Name;
            target.MaxResultItemCount = MaxResultItemCount;
            // Values are copied into the target's own context objects rather than by assigning
            // references, since the setters are private; the target's Name and count are
            // overwritten.
            FilterContext.DeepCopyTo(target.FilterContext);
            SortOrder.DeepCopyTo(target.SortOrder);
        }

        #region Properties

        public string Name
        {
            get;
            set;
        }

        public FilterContext FilterContext
        {
            get;
            private set;
        }

        public SortingContext SortOrder
        {
            get;
            private set;
        }

        public int MaxResultItemCount
        {
            get
            {
                return m_maxResultItemCount;
            }
            // Values above the cap are cut down and all others kept as given: setting 350 stores
            // 200, setting 50 stores 50, and zero or negative values are not adjusted.
            set
            {
                m_maxResultItemCount = value;
                if (m_maxResultItemCount > MAX_RESULT_ITEM_COUNT)
                {
                   m_maxResultItemCount = MAX_RESULT_ITEM_COUNT;
                }
            }
        }

        #endregion Properties

        #region XML serialization

        public void ReadXml(XmlReader xmlReader)
        {
            // Without a leading SPL start element this returns without reading or throwing,
            // leaving the instance unchanged, whereas PlaylistList.ReadXml throws in the same
            // case.
            if (xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(TOP_ELEMENT_NAME);

                ReadXmlAsEmbedded(xmlReader);

                xmlReader.ReadEndElement();
            }
        }
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Children may come in any order and unknown ones are skipped; the loop ends at the
            // first position that is not a start element, normally the enclosing end tag. Fields
            // whose element is absent keep their current values, as nothing is reset first.
            while (true)
            {
                if (xmlReader.IsStartElement(NAME_ELEM_NAME))
                {
                    // ReadElementContentAsString consumes the whole element, end tag included, so
                    // no ReadEndElement follows here.
                    Name = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(QUERY_ELEM_NAME))
                {
                    xmlReader.ReadStartElement();
                    FilterContext.ReadXmlAsEmbedded(xmlReader);
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement(SORT_ORDER_ELEM_NAME))
                {
                    xmlReader.ReadStartElement();
                    SortOrder.ReadXmlAsEmbedded(xmlReader);
                    xmlReader.ReadEndElement();
                }
                else if(xmlReader.IsStartElement(ITEM_NUMBER_ELEM_NAME))
                {
                    // Assigned through the property, so a stored value such as 500 is read back as
                    // 200.
                    MaxResultItemCount =  xmlReader.ReadElementContentAsInt();
                }
                else if (xmlReader.IsStartElement())    // skip unknown nodes inside ourselves
                {
                    xmlReader.Skip();
                }
                else
                {
                    break;
                }
            }
        }
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // Don't change the order - the old version requires a different order of storage
            //       - including the problems with stores where both versions can be used
            writer.WriteStartElement(NAME_ELEM_NAME);
            writer.WriteValue(Name);
            writer.WriteEndElement();

            writer.WriteStartElement(QUERY_ELEM_NAME);
            FilterContext.WriteXmlAsEmbedded(writer);
            // A full end tag keeps q as an open and close pair even when the filter writes
            // nothing, which the ReadStartElement and ReadEndElement pair in ReadXmlAsEmbedded
            // needs.
            writer.WriteFullEndElement();

            writer.WriteStartElement(SORT_ORDER_ELEM_NAME);
            SortOrder.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(ITEM_NUMBER_ELEM_NAME);
            writer.WriteValue(MaxResultItemCount);
            writer.WriteEndElement();
        }

        #endregion XML serialization

    }
}
