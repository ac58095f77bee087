#region Using Directives

using System.IO;
using System.Xml;
using System;

using System.Runtime.Serialization;

#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Definition of a Keyword Fitering item in the Base Data Layer.
    /// 
    /// A Keyword Filtering item is the combination of a Keyword and a filtering Predicate.
    /// 
    /// Contrary to the DataLayerCore implementation of a Keyword Filter Item
    /// this Base definition is non-UI oriented. Thus, it does not support UI 
    /// databinding/notification features.
    /// </summary>
    [DataContract]
    public class KeywordFilterItem : IEquatable<KeywordFilterItem>, IDeepCloneable
    {
        #region Overridable Members

        #region Private static Constants for Xml support

        /// <summary>
        /// Name for "KeywordFilterItem" element
        /// </summary>
        private const string TOP_ELEMENT_NAME = "KwFItem";

        /// <summary>
        /// Name for "Keyword" element
        /// <para>Keyword definition taken from KeywordCollection definition</para>
        /// </summary>
        private const string KEYWORD_ELEMENT_NAME = "k";

        /// <summary>
        /// Name for Predicate element
        /// <para>Keyword Filtering complement information</para>
        /// </summary>
        private const string PREDICATE_ELEMENT_NAME = "p";

        /// <summary>
        /// Namespace
        /// </summary>
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        /// <summary>
        /// Name of type in XSD (we cannot formally create a named type for a keyword as embedded in a KeywordFilterItem)
        /// </summary>
        internal const string XSD_TYPE_NAME = "KwFItem";

        /// <summary>
        /// Local XSD
        /// </summary>
        private const string LOCAL_SCHEMA =
@"<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'>
    <xs:complexType name='KwFItem'>
        <xs:sequence>
            <xs:element name='k' nillable='true' type='tns:k' />
            <xs:element name='p' type='xs:int' />
        </xs:sequence>
    </xs:complexType>
</xs:schema>";

        #endregion

        /// <summary>
        /// Default Constructor:
        /// -- Keyword and Predicate StartsWith
        /// </summary>
        public KeywordFilterItem()
        {
            // The default keyword is an empty Keyword, never null. DeepCopyTo, Equals and both
            // serializers use m_keyword without a null check. StartsWith is PredicateEnum value 0.
            m_keyword = new Keyword();
            m_predicate = PredicateEnum.StartsWith;
        }

        /// <summary>
        /// StartsWith Constructor
        /// </summary>
        public KeywordFilterItem(Keyword keyword)
        {
            // SetKeyword copies the argument into a new Keyword, so later changes to the caller's
            // instance do not reach this filter. A null argument gives an empty keyword.
            SetKeyword(keyword);
            m_predicate = PredicateEnum.StartsWith;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public KeywordFilterItem(Keyword keyword, PredicateEnum predicate)
        {
            SetKeyword(keyword);
            m_predicate = predicate;
        }

        /// <summary>
        /// Keyword Filtering Predicate accessor
        /// </summary>
        public PredicateEnum Predicate
        {
            get { return m_predicate; }
        }

        /// <summary>
        /// Keyword Filtering Predicate accessor
        /// 
        /// Not visible outside this assembly.
        /// Use Predicate property to access the predicate value.
        /// </summary>
        [DataMember]
        internal int PredicateAsInt
        {
            // DataContract serialization carries the predicate through this int member, because
            // Predicate has no setter. The setter casts without a range check, so an int outside
            // the four members is stored as is.
            get { return (int)m_predicate; }
            set { m_predicate = (PredicateEnum)value; }
        }

        /// <summary>
        /// Keyword accessor
        /// </summary>
        [DataMember]
        public Keyword Keyword
        {
            get { return m_keyword; }
            // The internal setter goes through SetKeyword. The assigned keyword is copied, not
            // shared, and null becomes an empty keyword.
            internal set { SetKeyword(value); }
        }

        /// <summary>
        /// To set a non-null Keyword (creates a default empty Keyword if passed Keyword null)
        /// </summary>
        private void SetKeyword(Keyword keyword)
        {
            // A fresh Keyword is allocated every time, so m_keyword never aliases the argument and
            // is never null.
            m_keyword = new Keyword();
            if (keyword != null) keyword.DeepCopyTo(m_keyword);
        }
        #endregion

        /// <summary>
        /// Deep copy of this instance into target
        /// </summary>
        public void DeepCopyTo(KeywordFilterItem target)
        {
            if (target == null) throw new ArgumentNullException();
            // The copy goes into the target's existing Keyword. Every constructor gives it one, so
            // it is never null here.
            m_keyword.DeepCopyTo(target.m_keyword);
            target.m_predicate = m_predicate;
        }

        /// <summary>
        /// Deep clone
        /// </summary>
        public object DeepClone()
        {
            // The default constructor supplies the empty Keyword that DeepCopyTo then overwrites.
            KeywordFilterItem cloned = new KeywordFilterItem();
            DeepCopyTo(cloned);
            return cloned;
        }

        /// <summary>
        /// Equality test
        /// </summary>
        public bool Equals(KeywordFilterItem other)
        {
            // Keywords are compared by value through Keyword.Comparer, not by reference. Both
            // sides are non-null because SetKeyword and the constructors never leave a null
            // keyword.
            return (other != null &&
                            Predicate == other.Predicate &&
                            Keyword.Comparer.Compare(m_keyword, other.Keyword) == 0);
        }

        #region Private Members

        /// <summary>
        /// Keyword Filter Item attributes
        /// </summary>
        private Keyword m_keyword;
        private PredicateEnum m_predicate;

        #region Xml support

        /// <summary>
        /// Name of this type in XML
        /// </summary>
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

        /// <summary>
        /// Constructs a KeywordFilterItem by reading its XML representation from an existing XmlReader
        /// Note that this is an outside (external) representation of a KeywordFilterItem, that is the root element
        /// is a KwFItem element. Embedded representation (local schema above) can be used through 
        /// ReadXmlAsEmbedded method.
        /// </summary>
        /// <param name="xmlReader">XML source reader</param>
        public void ReadXml(XmlReader xmlReader)
        {
            try
            {
                // The reader must be positioned on a KwFItem start element. Otherwise the
                // XmlException below is caught and the item falls back to its defaults.
                if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                    throw new XmlException(String.Format("Expected element ({0}) missing for KeywordFilterItem deserialization", TOP_ELEMENT_NAME));
                xmlReader.ReadStartElement();
                ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }
            catch (Exception)
            {
                // Ignore any exception, and recover by initializing to default construction
                m_keyword = new Keyword();
                // Any failure, including one partway through, leaves the default state: an empty
                // keyword and StartsWith. The reader stays wherever the failure happened.
                m_predicate = KeywordFilterItem.PredicateEnum.StartsWith;
            }

        }

        /// <summary>
        /// Read embedded representation (the one defined in LOCAL_SCHEMA above)
        /// </summary>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // The existing keyword is cleared rather than replaced. If no k element follows, the
            // keyword stays empty.
            if (m_keyword == null)
                m_keyword = new Keyword();
            else
                m_keyword.Clear();

            if (xmlReader.IsStartElement(KEYWORD_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement();
                m_keyword.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }

            // p is optional when reading. If it is missing, the current predicate is kept, not
            // reset.
            if (xmlReader.IsStartElement(PREDICATE_ELEMENT_NAME))
            {
                // ReadElementContentAsInt consumes the whole p element, end tag included, so no
                // ReadEndElement follows.
                m_predicate = (PredicateEnum)(ushort)xmlReader.ReadElementContentAsInt();
            }
        }

        /// <summary>
        /// Writes (or serializes) this KeywordFilterItem to the XmlWriter, with its outside (external) representation,
        /// that is the root element is a KeywordFilterItem element
        /// Embedded representation (local schema above) can be used through WriteXmlAsEmbedded method.
        /// </summary>
        /// <param name="writer">XML target writer</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }


        /// <summary>
        /// Write (or serializes) this KeywordFilterItem to the XmlWriter, with its embedded representation (defined by
        /// the LOCAL_SCHEMA above).
        /// Use WriteXml to create an outside representation.
        /// </summary>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            writer.WriteStartElement(KEYWORD_ELEMENT_NAME);
            m_keyword.WriteXmlAsEmbedded(writer);
            // WriteFullEndElement always yields <k></k>, even for an empty keyword. A self-closing
            // <k/> would leave ReadXmlAsEmbedded's ReadEndElement facing the p element and make it
            // fail.
            writer.WriteFullEndElement();

            writer.WriteStartElement(PREDICATE_ELEMENT_NAME);
            // The predicate is written as its int value, matching xs:int for p in the schema.
            writer.WriteValue((int)m_predicate);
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
            m_keyword.SerializeBinaryTo(writer);
            // Binary layout: the keyword bytes, then one predicate byte. All four predicate values
            // (0 to 3) fit in a byte.
            writer.Write((byte)m_predicate);
        }

        /// <summary>
        /// Initialize this instance from binary file whose format (version) is known
        /// </summary>
        public void DeserializeBinaryFrom(BinaryReader reader, byte filterContextVersion)
        {
            // Fields are read in the same order SerializeBinaryTo writes them, into the existing
            // keyword instance.
            m_keyword.DeserializeBinaryFrom(reader);
            m_predicate = (PredicateEnum)reader.ReadByte();
        }

        #endregion

        #endregion

        #region Supporting Definitions

        #region PredicateEnum
        /// <summary>
        /// Keyword Filtering Predicates
        /// 
        /// Assume a (data page) keyword k and a filtering keyword kf.
        /// 
        /// StartsWith predicate should be read as follows:
        /// True should be returned if k.StartsWith(kf), that is if 
        /// for each element ei within kf, ki and ei are identical,
        /// and if the length of k is longer than the one of kf.
        /// 
        /// N.B.: Verify the upmost relevant tuple ONLY.
        /// 
        /// kf <- a,b,x
        /// data <- a,b
        /// data <- a,b,c
        /// data <- a,b,xy (true)
        /// data <- a,b,x,y (NOT true)
        /// data <- a,b,yx
        /// 
        /// DoesNotStartsWith predicate should be the complement of
        /// StartsWith predicate.
        /// 
        /// IsExactly predicate should be read as follows: 
        /// True shoud be returned if k.Length == kf.Length (should be the same number of 
        /// element), and if 
        /// for each element ei within kf all match.
        /// 
        /// kf <- a,b
        /// data <- a,b (true)
        /// data <- a,b,c
        /// data <- a,b,x,y (NOT true)
        /// data <- a,x
        /// 
        /// HasNone predicate only applies to basic keyword collections that contain only one element
        /// (Staff keyword collection). If the keyword has more than one element, 
        /// PredicateEnum.IsExactly should be used instead.
        /// </summary>
        public enum PredicateEnum : ushort
        {
            /// <summary>
            /// These numeric values (0 to 3) are what the XML, binary and DataContract forms store.
            /// Reordering or inserting members changes the meaning of stored data.
            /// </summary>
            StartsWith,
            DoesNotStartsWith,
            IsExactly,
            HasNone,
            NotEqual, PartUnassigned,
            Contains = StartsWith, DoesNotContains = DoesNotStartsWith, NotContains = DoesNotStartsWith, Equal = IsExactly, Unassigned = HasNone
        }
        #endregion
        #endregion
    }
}
