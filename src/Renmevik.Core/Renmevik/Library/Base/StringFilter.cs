#region Using Directives

using System;
using System.IO;
using System.Xml;

using System.Runtime.Serialization;

#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Definition of a String filter in the Library Core Data Model. 
    /// 
    /// Contains a single search string for filtering datapages.
    /// 
    /// Contrary to the DataLayerCore implementation of KeywordFilter, this 
    /// non-UI oriented. Thus, it does not support any UI 
    /// databinding/notification features.
    /// </summary>
    [DataContract]
    public class StringFilter : IFilter
    {
        /// <summary>
        /// See comment about default filtering source/target for KeywordFilter
        /// </summary>
        public const IFilter.FilterSourceFlags DEFAULT_STRING_FILTER_SOURCE_FOR_DOCUMENT = (IFilter.FilterSourceFlags.Document | IFilter.FilterSourceFlags.Segment);

        /// <summary>
        /// Default constructor (the m_stringRequest is empty)
        /// </summary>
        public StringFilter()
        {
            // A null request means HasFilter is false and FormattedFilterValue is an empty string.
            m_stringRequest = null;
        }
        /// <summary>
        /// Constructor that sets the stringRequest
        /// </summary>
        /// <param name="stringRequest">The search request to initialize this StringRequest.
        /// Can be null or empty (default construction with empty search request)</param>
        public StringFilter(string stringRequest)
            : this(stringRequest, IFilter.FilterSourceFlags.SameAsTarget)
        {
        }
        /// <summary>
        /// Constructor that sets the stringRequest
        /// </summary>
        /// <param name="stringRequest">The search request to initialize this StringRequest.
        /// Can be null or empty (default construction with empty search request)</param>
        /// <param name="filterSource">The FilterSourceFlag using this object</param>
        public StringFilter(string stringRequest, IFilter.FilterSourceFlags filterSource)
        {
            // Null and empty are both accepted unchanged. Storing the reference is enough because
            // strings are immutable.
            m_stringRequest = stringRequest;
            FilterSource = filterSource;
        }

        /// <summary>
        /// Defines the string search request for this StringFilter
        /// </summary>
        [DataMember]
        public string StringRequest
        {
            get { return m_stringRequest; }
            set { m_stringRequest = value; }
        }

        /// <summary>
        /// Returns true if this StringFilter contains a non empty string request,
        /// false otherwise
        /// </summary>
        public override bool HasFilter
        {
            // Null and "" both count as having no filter.
            get { return !String.IsNullOrEmpty(StringRequest); }
        }

        /// <summary>
        /// String formatting of this instance
        /// </summary>
        public override string FormattedFilterValue
        {
            get
            {
                // Never returns null. A null request is reported as String.Empty.
                return (HasFilter) ? StringRequest : String.Empty;
            }
        }

        /// <summary>
        /// Deep clone
        /// </summary>
        public override object DeepClone()
        {
            StringFilter target = new StringFilter();
            DeepCopyTo(target);
            return target;
        }

        /// <summary>
        /// Value equality. Useful for comparing two filters
        /// </summary>
        public override bool Equals(IFilter other)
        {
            // Equality rests on StringRequest alone, compared ordinally and case-sensitively. Any
            // object that is not a StringFilter is unequal.
            if (other != null && other is StringFilter)
            {
                if (StringRequest == null)
                {
                    // Null equals only null, so a null request and an empty request compare
                    // unequal.
                    return ((other as StringFilter).StringRequest == null);
                }
                else
                    return StringRequest.Equals((other as StringFilter).StringRequest);
            }
            else
                return false;
        }

        /// <summary>
        /// Deep copy of this instance into target
        /// </summary>
        public void DeepCopyTo(StringFilter target)
        {
            // The base copy comes first for the inherited filter state, then the request. Sharing
            // the string reference counts as a full copy.
            if (target == null) throw new ArgumentNullException("StringFilter.DeepCopyTo()");
            base.DeepCopyTo(target);
            target.StringRequest = StringRequest;
        }

        #region Member variables
        /// <summary>
        /// The string request string
        /// </summary>
        private string m_stringRequest;
        #endregion

        #region Xml Support
        /// <summary>
        /// Name of this type in XML
        /// </summary>
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

        /// <summary>
        /// Top Element Name in Xml
        /// </summary>
        public const string TOP_ELEMENT_NAME = "StrFtr";

        /// <summary>
        /// Name of this type in XSD (we cannot formally create a named type for StringFilter as embedded in a Store node)
        /// </summary>
        internal const string XSD_TYPE_NAME = TOP_ELEMENT_NAME;

        /// <summary>
        /// Element Name
        /// </summary>
        private const string REQUEST_ELEMENT_NAME = "Req";

        /// <summary>
        /// Namespace
        /// </summary>
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        /// <summary>
        /// Local XSD
        /// </summary>
        private const string LOCAL_SCHEMA =
@"<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>
    <xs:complexType name='StrFtr'>
        <xs:extension base='SNFilt'>
            <xs:sequence>
                <xs:element name='Req' nillable='true' type='xs:string' />
            </xs:sequence>
        </xs:extension>
    </xs:complexType>
</xs:schema>";

        /// <summary>
        /// Constructs a StringFilter by reading its XML representation from an existing XmlReader
        /// Note that this is an outside (external) representation of a StringFilter, that is the root element
        /// is a StrFtr element. Embedded representation (local schema above) can be used through 
        /// ReadXmlAsEmbedded method.
        /// </summary>
        /// <param name="xmlReader">XML source reader</param>
        public override void ReadXml(XmlReader xmlReader)
        {
            try
            {
                // The reader must be on a StrFtr start element. Otherwise the exception is caught
                // below.
                if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                    throw new XmlException(String.Format("Expected element ({0}) missing for StringFilter deserialization", TOP_ELEMENT_NAME));
                xmlReader.ReadStartElement();
                ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }
            catch (Exception)
            {
                // Ignore any exception, and recover by initializing m_stringRequest to empty string by default
                m_stringRequest = string.Empty;
            }
        }

        /// <summary>
        /// Read embedded representation (the one defined in LOCAL_SCHEMA above)
        /// </summary>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // The base part is read first because WriteXmlAsEmbedded writes the base elements
            // before Req. Both sides must keep this order.
            base.ReadXmlAsEmbedded(xmlReader);
            // Reset before reading, so a missing Req element gives an empty request instead of a
            // stale one.
            m_stringRequest = string.Empty;
            if (xmlReader.IsStartElement(REQUEST_ELEMENT_NAME))
            {
                // ReadElementContentAsString consumes the whole Req element. An empty <Req/> reads
                // as an empty string.
                m_stringRequest = xmlReader.ReadElementContentAsString();
            }
        }

        /// <summary>
        /// Writes (or serializes) this StringFilter to the XmlWriter, with its outside (external) representation,
        /// that is the root element is a StringFilter element
        /// Embedded representation (local schema above) can be used through WriteXmlAsEmbedded method.
        /// </summary>
        /// <param name="writer">XML target writer</param>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }


        /// <summary>
        /// Write (or serializes) this StringFilter to the XmlWriter, with its embedded representation (defined by
        /// the LOCAL_SCHEMA above).
        /// Use WriteXml to create an outside representation.
        /// </summary>
        private void WriteXmlAsEmbedded(XmlWriter writer)
        {
            base.WriteXmlAsEmbedded(writer);
            // A null request is written as an empty Req element, so it reads back as an empty
            // string, not null.
            writer.WriteElementString(REQUEST_ELEMENT_NAME, m_stringRequest);
        }
        #endregion

        #region Binary Serialization

        /// <summary>
        /// How this object is identified in binary serialization stream
        /// </summary>
        public const byte BINARY_TYPE_IDENTIFIER = 1;

        /// <summary>
        /// Value of the BinaryTypeIdentifier. same as BINARY_TYPE_IDENTIFIER
        /// </summary>
        public override byte BinaryTypeIdentifier
        {
            get
            {
                // This byte identifies the type in binary streams. Changing it changes how data
                // already written is recognised.
                return StringFilter.BINARY_TYPE_IDENTIFIER;
            }
        }
        /// <summary>
        /// Serializes this instance using a faster, more compact binary encoding, not readable with ordinary text 
        /// editors.
        /// </summary>
        public override void SerializeBinaryTo(BinaryWriter writer)
        {
            base.SerializeBinaryTo(writer);
            // Written after the base part as a length-prefixed string. BinaryWriter.Write(string)
            // throws on null, so a null request is written as an empty string.
            writer.Write(m_stringRequest ?? String.Empty);
        }

        /// <summary>
        /// Initialize this instance from binary file whose format (version) is known
        /// </summary>
        public override void DeserializeBinaryFrom(BinaryReader reader, byte filterContextVersion)
        {
            base.DeserializeBinaryFrom(reader, filterContextVersion);
            // Read after the base part, mirroring the order in SerializeBinaryTo.
            m_stringRequest = reader.ReadString();
        }
        #endregion

    }
}
