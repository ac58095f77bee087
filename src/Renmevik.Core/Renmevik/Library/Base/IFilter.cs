/*
 * Abstract base for the filters a FilterContext holds. It keeps the source flags that every filter
 * carries and serializes them. Subclasses supply the filter test, the text, cloning, equality, and
 * their own XML and binary bodies. Subclasses call the protected ReadXmlAsEmbedded and
 * WriteXmlAsEmbedded first inside their own element. They chain SerializeBinaryTo and
 * DeserializeBinaryFrom through base, so the source byte comes before their own data.
 */
namespace Renmevik.Library.Base
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Data contract serialization of IFilter-typed members, such as FilterContext.FilterList, can
    /// only produce the subclasses listed here.
    /// </summary>
    [KnownType(typeof(StringFilter))]
    [KnownType(typeof(KeywordFilter))]
    [DataContract]
    public abstract class IFilter : 
        IEquatable<IFilter>,
        IDeepCloneable
    {
        #region Member variables

        /// <summary>
        /// XmlSerialization element names.
        /// </summary>
        public const string SOURCE_ELEMENT_NAME = "s";

        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        internal const string XSD_TYPE_NAME = "SNFilt";

        private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='SNFilt'></xs:complexType></xs:schema>";

        #endregion Member variables

        /// <summary>
        /// Flags combine, and FilterContext matches a filter when all requested bits are set. For
        /// example, a source of Document | Segment (6) matches a query for Document (2), since 6
        /// &amp; 2 == 2.
        /// </summary>
        [Flags]
        public enum FilterSourceFlags
        {
            SameAsTarget = 1,
            Document = 2,
            Segment = 4,
            TaggingTemplate = 8,
            /// <summary>
            /// These are aliases with the same values as Document and Segment, so they do not add
            /// separate sources.
            /// </summary>
            DocumentKeyword = Document, SegmentKeyword = Segment
        };

        /// <summary>
        /// This default applies to new filters and to XML read without the s element.
        /// </summary>
        private FilterSourceFlags m_filterSource = FilterSourceFlags.SameAsTarget;

        public FilterSourceFlags FilterSource
        {
            get
            {
                return m_filterSource;
            }
            protected set
            {
                m_filterSource = value;
            }
        }

        /// <summary>
        /// Exposes the flags as an int for data contract serialization; the setter casts the int
        /// straight back to the enum.
        /// </summary>
        [DataMember]
        internal int FilterSourceAsInt
        {
            get
            {
                return (int)m_filterSource;
            }
            set
            {
                m_filterSource = (IFilter.FilterSourceFlags)value;
            }
        }

        public abstract object DeepClone();

        public abstract bool HasFilter
        {
            get;
        }

        public abstract string FormattedFilterValue
        {
            get;
        }

        public override string ToString()
        {
            return FormattedFilterValue;
        }

        public abstract bool Equals(IFilter other);

        /// <summary>
        /// Copies only the source flags; subclasses copy their own fields after calling this.
        /// </summary>
        protected void DeepCopyTo(IFilter target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("IFilter.DeepCopyTo()");
            }

            target.FilterSource = FilterSource;
        }

        /// <summary>
        /// The s element is optional on read. When it is absent, the source resets to SameAsTarget
        /// rather than keeping its previous value.
        /// </summary>
        protected void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // optional
            if (xmlReader.IsStartElement(SOURCE_ELEMENT_NAME))
            {
                m_filterSource = (FilterSourceFlags)
                    xmlReader.ReadElementContentAsInt();
            }
            else
            {
                m_filterSource = FilterSourceFlags.SameAsTarget;
            }
        }

        /// <param name="writer"></param>
        protected void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // optional
            writer.WriteStartElement(SOURCE_ELEMENT_NAME);
            // Written as the integer value of the flags, which ReadXmlAsEmbedded reads back with
            // ReadElementContentAsInt.
            writer.WriteValue((int)m_filterSource);
            writer.WriteEndElement();
        }

        public abstract void ReadXml(XmlReader xmlReader);

        public abstract void WriteXml(XmlWriter writer);

        #region Binary Serialization Implementation

        /// <summary>
        /// FilterContext writes this value before each filter's binary data and uses it to pick the
        /// subclass when reading, so each subclass needs a distinct value.
        /// </summary>
        public abstract byte BinaryTypeIdentifier 
        { 
            get; 
        }

        public virtual void SerializeBinaryTo(BinaryWriter writer)
        {
            // One byte is enough for the defined flags, whose combined value is at most 15.
            writer.Write((byte)m_filterSource);
        }

        public virtual void DeserializeBinaryFrom(BinaryReader reader, 
            byte filterContextVersion)
        {
            m_filterSource = 
                (FilterSourceFlags)reader.ReadByte();
        }

        #endregion

        #region XmlDocument / Node implementation

        private static readonly XmlQualifiedName QUALIFIED_NAME =
            new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
        #endregion
    }
}
