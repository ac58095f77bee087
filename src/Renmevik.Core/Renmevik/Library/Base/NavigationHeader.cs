#region Using Directives

using System;
using System.Xml;
using System.IO;
using System.Runtime.Serialization;


#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Defines navigation keyword headers in the core library.
    /// 
    /// Contains the keyword definition that identifies the current navigation level.
    /// It consists of a Keyword and a NavigationSource indicator which defines whether
    /// this keyword definition is only valid for observations (at the Dataset level)
    /// or only for segments (at the Document level).
    /// 
    /// N.B.: The NavigationHeader does obviously not support any UI databinding/notification features.
    /// </summary>
    [DataContract]
    public class NavigationHeader
        : IEquatable<NavigationHeader>, IDeepCloneable
    {
        #region Private Constants for XML support

        /// <summary>
        /// Name for "NavigationHeader" element.
        /// </summary>
        private const string TOP_ELEMENT_NAME = "NHead";

        /// <summary>
        /// Name for "NavigationSource" element.
        /// </summary>
        private const string SOURCE_ELEMENT_NAME = "Src";

        /// <summary>
        /// Name for "Keyword" element.
        /// </summary>
        private const string KEYWORD_ELEMENT_NAME = "Kw";

        /// <summary>
        /// Name of this type in XSD (we cannot formally create a named type for Head as embedded in a NavigationPathItem)
        /// </summary>
        internal const string XSD_TYPE_NAME = TOP_ELEMENT_NAME;

        /// <summary>
        /// XSD schema Namespace.
        /// </summary>
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        /// <summary>
        /// Type definition in XSD.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
@"    <xs:complexType name='NHead'>
        <xs:sequence>
            <xs:element name='Kw' nillable='true' type='tns:k' />
            <xs:element name='Src' type='xs:int' />
        </xs:sequence>
    </xs:complexType>";

        /// <summary>
        /// XSD schema for NavigationHeader.
        /// </summary>
        private const string FULL_SCHEMA =
@"<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>
    <xs:complexType name='NHead'>
        <xs:sequence>
            <xs:element name='Kw' nillable='true' type='tns:k' />
            <xs:element name='Src' type='xs:int' />
        </xs:sequence>
    </xs:complexType>
    <xs:element name='NHead' nillable='true' type='tns:NHead' />
</xs:schema>";
        #endregion

        /// <summary>
        /// Definition of "Keyword" and "NavigationSource" attributes.
        /// </summary>
        private Keyword m_keywordHeader;
        private NavigationSourceEnum m_navigationSource;

        /// <summary>
        /// make sure Keyword is always initialized to some default value on deserialization
        /// </summary>
        [OnDeserializing()]
        public void Deserializing(StreamingContext sc)
        {
            // DataContract deserialization skips constructors. The KeywordHeader setter copies
            // into m_keywordHeader, so that instance must exist before data members are set.
            m_keywordHeader = new Keyword();
            m_navigationSource = NavigationSourceEnum.DocumentNavigationSource;
        }


        /// <summary>
        /// Default constructor.
        /// Values set to "" and DocumentNavigationSource.
        /// </summary>
        public NavigationHeader()
            : this(null, NavigationSourceEnum.DocumentNavigationSource)
        {
        }

        /// <summary>
        /// Creates an instance of NavigationHeader with "" value; differentiate Document / Dataset in Enum.
        /// </summary>
        public NavigationHeader(NavigationSourceEnum navigationSource)
            : this(null, navigationSource)
        {
        }


        /// <summary>
        /// Parameterized constructor.
        /// Set keyword to value provided; differentiate Document / Dataset in Enum.
        /// </summary>
        public NavigationHeader(NavigationTreeDefinitionItem navigationTreeDefinitionItem)
            : this(navigationTreeDefinitionItem.Level, CreateNavigationSource(navigationTreeDefinitionItem.SearchSource))
        {
        }

        /// <summary>
        /// Creation method for a default NavigationHeader initial header value. Is used
        /// by the GTV store management to initialize the header on the first level.
        /// </summary>
        /// <param name="navigationTree"></param>
        /// <returns></returns>
        public static NavigationHeader CreateDefaultNavigationHeader(NavigationTreeDefinition navigationTree)
        {
            // Returns null when the tree has no usable first level, so callers must handle null.
            // Otherwise the header is built from Levels[0].
            if (navigationTree != null
                && navigationTree.Levels != null
                && navigationTree.Levels.Count > 0
                && navigationTree.Levels[0] != null)
            {
                return new NavigationHeader(navigationTree.Levels[0]);
            }

            return null;
        }

        /// <summary>
        /// Private constructor
        /// </summary>
        private NavigationHeader(Keyword keywordHeader, NavigationSourceEnum navigationSource)
        {
            // The header keeps its own copy of the keyword. A null keyword gives an empty one, so
            // m_keywordHeader is never null after construction.
            m_keywordHeader = new Keyword();
            if (keywordHeader != null) keywordHeader.DeepCopyTo(m_keywordHeader);
            m_navigationSource = navigationSource;
        }

        /// <summary>
        /// Used with constructor to differentiate Document / Dataset in Enum.
        /// </summary>
        public static NavigationSourceEnum CreateNavigationSource(NavigationTreeDefinitionItem.SearchSourceEnum searchSource)
        {
            if (searchSource == NavigationTreeDefinitionItem.SearchSourceEnum.SearchInDocument) return NavigationSourceEnum.DocumentNavigationSource;
            if (searchSource == NavigationTreeDefinitionItem.SearchSourceEnum.SearchInSegment) return NavigationSourceEnum.SegmentNavigationSource;
            // Only the two search sources above are mapped; any other value throws.
            throw new NotImplementedException("NavigationSource only support Document and/ot Segment for the moment");
        }

        /// <summary>
        /// NavigationHeader enum mutator.
        /// </summary>
        public NavigationSourceEnum NavigationSource
        {
            get { return m_navigationSource; }
            private set { m_navigationSource = value; }
        }

        /// <summary>
        /// NavigationHeader enum mutator.
        /// </summary>
        [DataMember]
        internal int NavigationSourceAsInt
        {
            get { return (int)m_navigationSource; }
            // DataContract serialization uses this int form. The cast has no range check.
            set { NavigationSource = (NavigationSourceEnum)value; }
        }

        /// <summary>
        /// NavigationHeader keyword mutator.
        /// </summary>
        [DataMember]
        public Keyword KeywordHeader
        {
            get { return m_keywordHeader; }
            internal set
            {
                // The value is copied into the existing instance rather than replacing it, so a
                // Keyword obtained earlier from the getter sees the change. Null clears the
                // keyword instead of storing null.
                if (value != null) value.DeepCopyTo(m_keywordHeader);
                else m_keywordHeader.Clear();
            }
        }

        #region Utility

        /// <summary>
        /// Defines a String to provide summary representation of NavigationHeader contents.  Used mainly for debugging.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (m_keywordHeader == null) return String.Empty;
            else return m_keywordHeader.ToString();
        }
        #endregion

        #region TO05.13 - Deep copy methods

        /// <summary>
        /// Deep copy of this instance into parameter-specified target.
        /// </summary>
        public void DeepCopyTo(NavigationHeader target)
        {
            if (target == null) throw new ArgumentNullException();
            // The copy goes into the target's existing keyword, which every constructor creates.
            m_keywordHeader.DeepCopyTo(target.m_keywordHeader);
            target.m_navigationSource = m_navigationSource;
        }

        #endregion

        #region IDeepCloneable Members

        /// <summary>
        /// Deep clone. Returns a new instance with attributes identical to an existing instance.
        /// </summary>
        public object DeepClone()
        {
            NavigationHeader cloned = new NavigationHeader();
            DeepCopyTo(cloned);
            return cloned;
        }

        #endregion

        #region IEquatable<NavigationHeader> Members

        /// <summary>
        /// Equality comparer. 
        /// </summary>
        public bool Equals(NavigationHeader other)
        {
            // Equal headers need the same source and a keyword equal by value through
            // Keyword.Comparer.
            return (other != null) && (m_navigationSource == other.NavigationSource) &&
                                        (Keyword.Comparer.Compare(m_keywordHeader, other.KeywordHeader) == 0);
        }

        #endregion

        #region Xml support

        /// <summary>
        /// Name of this type in XML.
        /// </summary>
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

        /// <summary>
        /// Constructs a NavigationHeader by reading its XML representation from an existing XmlReader.
        /// N.B.: This is an outside (external) representation of a NavigationHeader, that is the root element
        /// is a NavigationHeader element. The embedded representation can be used via the ReadXmlAsEmbedded method.
        /// </summary>
        /// <param name="xmlReader">XML source reader</param>
        public void ReadXml(XmlReader xmlReader)
        {
            try
            {
                if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                    throw new XmlException(String.Format("Expected element ({0}) missing for NavigationHeader deserialization", TOP_ELEMENT_NAME));
                xmlReader.ReadStartElement();
                ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }
            catch (Exception)
            {
                // If anything goes wrong, fallback to default values
                if (m_keywordHeader == null) m_keywordHeader = new Keyword();
                // Only the source is reset. A keyword that is already present keeps whatever was
                // read before the failure.
                m_navigationSource = NavigationSourceEnum.DocumentNavigationSource;
            }
        }

        /// <summary>
        /// Read embedded representation (the one defined in LOCAL_SCHEMA above)
        /// </summary>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            if (m_keywordHeader == null)
                m_keywordHeader = new Keyword();

            // Kw is read into the existing keyword without clearing it first. If Kw is missing,
            // the previous keyword is kept.
            if (xmlReader.IsStartElement(KEYWORD_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement();
                m_keywordHeader.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }

            if (xmlReader.IsStartElement(SOURCE_ELEMENT_NAME))
            {
                // Src is read through ReadStartElement, ReadContentAsInt and ReadEndElement.
                // WriteXmlAsEmbedded always writes a value, so the element is never self-closing.
                xmlReader.ReadStartElement();
                m_navigationSource = (NavigationSourceEnum)xmlReader.ReadContentAsInt();
                xmlReader.ReadEndElement();
            }
        }

        /// <summary>
        /// Writes (or serializes) this NavigationHeader to the XmlWriter, with its outside (external) representation,
        /// that is the root element is a NavigationHeader element
        /// The embedded representation can be used through the WriteXmlAsEmbedded method.
        /// </summary>
        /// <param name="writer">XML target writer</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Write (or serializes) this NavigationHeader to the XmlWriter, with its embedded representation.
        /// Use WriteXml to create an outside representation.
        /// </summary>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            writer.WriteStartElement(KEYWORD_ELEMENT_NAME);
            m_keywordHeader.WriteXmlAsEmbedded(writer);
            // The full end element keeps <Kw></Kw> for an empty keyword, so the read side's
            // ReadStartElement/ReadEndElement pair still matches.
            writer.WriteFullEndElement();

            writer.WriteStartElement(SOURCE_ELEMENT_NAME);
            writer.WriteValue((int)m_navigationSource);
            writer.WriteEndElement();
        }
        #endregion

        #region Binary Serialization

        /// <summary>
        /// Serializes this instance using a faster, more compact binary encoding, not readable with ordinary text 
        /// editors.
        /// </summary>
        public void SerializeBinaryTo(BinaryWriter writer)
        {
            // Binary layout: a bool flag, the keyword only when it is non-empty, then one source
            // byte. An empty keyword costs just the flag.
            bool hasKeywordHeader = !m_keywordHeader.IsEmpty;
            writer.Write(hasKeywordHeader);
            if (hasKeywordHeader)
            {
                m_keywordHeader.SerializeBinaryTo(writer);
            }
            // Both source values (0 and 1) fit in one byte.
            writer.Write((byte)m_navigationSource);
        }

        /// <summary>
        /// Initialize this instance from binary file whose format (version) is known
        /// </summary>
        public void DeserializeBinaryFrom(BinaryReader reader, byte navigationContextVersion)
        {
            // For future reminder:
            // 30/07/2008: NavigationContextVersion = 1 introduced, optional keyword header
            bool hasKeywordHeader = reader.ReadBoolean();
            if (hasKeywordHeader)
            {
                // This reads into the existing keyword instance.
                m_keywordHeader.DeserializeBinaryFrom(reader);
            }
            else
            {
                // Replaced rather than cleared, so a Keyword obtained earlier from KeywordHeader
                // keeps its old content.
                m_keywordHeader = new Keyword();
            }
            m_navigationSource = (NavigationSourceEnum)reader.ReadByte();
        }

        #endregion
        
        #region Enums

        /// <summary>
        /// NavigationSource can be set to Document or Segment.
        /// </summary>
        public enum NavigationSourceEnum : ushort
        {
            /// <summary>
            /// These numbers are stored in the XML, binary and DataContract forms, so they must not
            /// change.
            /// </summary>
            DocumentNavigationSource = 0,
            SegmentNavigationSource = 1,
            Document = DocumentNavigationSource, Segment = SegmentNavigationSource
        }
        #endregion
    }
}
