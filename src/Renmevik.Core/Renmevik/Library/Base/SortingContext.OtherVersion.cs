#region
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// This class describes the context of the search.
    /// </summary>
    [DataContract]
    public class SortingContext : IEquatable<SortingContext>, Renmevik.Library.Base.IDeepCloneable
    {
        #region structures
        /// <summary>
        /// Describes different ways the content or search results can be ordered.
        /// </summary>
        public enum SortOrderEnum
        {
            /// <summary>
            /// Content or results are ordered alphabetically by content title.
            /// </summary>
            OrderByName,
            /// <summary>
            /// Content or results are ordered by date of creation.
            /// </summary>
            OrderByDate,
            /// <summary>
            /// Content or results are ordered by user rating (from the highest rated to the lowest)
            /// By rating.
            /// Not supported on Video Portal Articles.
            /// </summary>
            OrderByRating,
            /// <summary>
            /// Not implemented
            /// </summary>
            OrderByDocCount,
            /// <summary>
            /// Not implemented
            /// </summary>
            OrderByCollectionCount,
            /// <summary>
            /// Content or results are ordered by their view count.
            /// </summary>
            OrderByViewCount,
            /// <summary>
            /// Content or results are ordered by their custom order (if any).
            /// </summary>
            OrderByCustomOrder,
            /// <summary>
            /// Content or results are ordered by modified date.
            /// </summary>
            OrderByModifiedDate,
            /// <summary>
            /// Content or results are ordered by custom order if available
            /// or live comments number if it does not.
            /// </summary>
            OrderByMostDiscussed,
            /// <summary>
            /// Not implemented
            /// </summary>
            OrderByDocName
        }
        #endregion

        #region members
        /// <summary>
        /// Stored as an enum, but every serialized form writes it as a number or a name, so
        /// renaming or renumbering members changes what stored data means.
        /// </summary>
        private SortOrderEnum m_sortOrder;
        private bool m_isAscending;
        #endregion

        #region constructors
        /// <summary>
        /// Order by date, descending
        /// </summary>
        public SortingContext()
        {
            // The default is date, descending. It matches SortingContextFactory.DefaultSorting.
            m_sortOrder = SortOrderEnum.OrderByDate;
            m_isAscending = false;
        }

        /// <summary>
        /// Constructor that allow to specify the sort type and the direction.
        /// </summary>
        /// <param name="sortOrder">
        /// The SortOrderEnum that specify how the objects are to be sorted.
        /// </param>
        /// <param name="isAscending">
        /// The Order used to sort the results
        /// </param>
        public SortingContext(SortOrderEnum sortOrder, bool isAscending)
        {
            // SetValues takes any value and does no range check.
            SetValues(sortOrder, isAscending);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Set the SortngContext Values.
        /// </summary>
        public void SetValues(SortOrderEnum sortOrder, bool isAscending)
        {
            this.m_sortOrder = sortOrder;
            this.m_isAscending = isAscending;
        }
        #endregion
        #region properties
        /// <summary>
        /// Specify how to order the results
        /// </summary>
        public SortOrderEnum SortOrder
        {
            get { return m_sortOrder; }
            internal set { m_sortOrder = value; }
        }

        /// <summary>
        /// The data contract carries the order as its integer value, so reordering SortOrderEnum
        /// changes how persisted contracts are read back.
        /// </summary>
        [DataMember]
        internal int SortOrderAsInt
        {
            get { return (int)m_sortOrder; }
            // There is no range check, so an out-of-range integer is stored as an undefined enum
            // value.
            set { m_sortOrder = (SortOrderEnum)value; }
        }

        /// <summary>
        /// Is it Ascending sort (or descending)?
        /// </summary>
        [DataMember]
        public bool IsAscending
        {
            get { return m_isAscending; }
            internal set { m_isAscending = value; }
        }
        #endregion
        #region interface IDeepCloneable impl
        /// <summary>
        /// Copies the members of 'this' to a new 'target' SortingContext
        /// </summary>
        public void DeepCopyTo(SortingContext target)
        {
            if (target == null)
            {
                throw new NullReferenceException("DeepCopyTo(SortingContext)");
            }
            target.m_isAscending = m_isAscending;
            target.m_sortOrder = m_sortOrder;
        }

        /// <summary>
        /// Creates a copy of 'this' object
        /// </summary>
        public object DeepClone()
        {
            SortingContext ret = new SortingContext();
            this.DeepCopyTo(ret);
            return ret;
        }
        #endregion

        #region interface IEquatable<SortingContext> impl
        public bool Equals(SortingContext other)
        {
            // Two contexts are equal when both the order and the direction match. A null argument
            // is never equal.
            return (other != null) && (this.SortOrder == other.SortOrder)
                    && (this.IsAscending == other.IsAscending);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SortingContext);
        }

        public override int GetHashCode()
        {
            // This uses the same two fields as Equals, so equal contexts always hash alike.
            return m_sortOrder.GetHashCode() ^ m_isAscending.GetHashCode();
        }
        #endregion interface IEquatable<SortingContext> impl

        #region interface IXmlSerializable impl
        /// <summary>
        /// Target namespace
        /// </summary>
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        /// <summary>
        /// This is built from compile-time constants, so field order does not affect its value.
        /// </summary>
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        /// <summary>
        /// These suffixes are appended to the enum name by SerializeTo. For example, OrderByDate
        /// descending becomes "OrderByDateDes".
        /// </summary>
        private const string ASCENDING_DESCRIPTOR = "Asc";
        private const string DESCENDING_DESCRIPTOR = "Des";

        private const string TOP_ELEMENT_NAME = "SrtCxt";
        private const string ASCENDING_ATTRIBUTE_NAME = "as";
        private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' "
            + "xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' "
            + "elementFormDefault='qualified' attributeFormDefault='unqualified'>"
            + "<xs:complexType name='SrtCxt'>"
            + "<xs:simpleContent>"
            + "<xs:extension base='xs:int'>"
            + "<xs:attribute name='as' type='xs:boolean' use='optional' />"
            + "</xs:extension>"
            + "</xs:simpleContent>"
            + "</xs:complexType>"
            + "<xs:element name='SrtCxt' nillable='true' type='tns:SrtCxt' />"
            + "</xs:schema>";

        internal const string XSD_TYPE_NAME = TOP_ELEMENT_NAME;

        /// <summary>
        /// Deserialize (read) an 'XML SortingContext' instance (attempt).
        /// </summary>
        public void ReadXml(XmlReader xmlReader)
        {
            try
            {
                if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                {
                    throw new XmlException(string.Format("Expected element ({0}) missing for NavigationContext deserialization", TOP_ELEMENT_NAME));
                }
                xmlReader.ReadStartElement();
                this.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();
            }
            catch (Exception)
            {
                // pass the failure on to the caller
                throw;
            }
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // The direction defaults to ascending when no "as" element is present.
            // WriteXmlAsEmbedded only emits it when descending, so the two stay in step.
            m_isAscending = true;
            if (xmlReader.IsStartElement(ASCENDING_ATTRIBUTE_NAME))
            {
                m_isAscending = xmlReader.ReadElementContentAsBoolean();
            }
            // The order follows the optional direction element as plain integer content.
            m_sortOrder = (SortOrderEnum)xmlReader.ReadContentAsInt();
        }

        /// <summary>
        /// Serialize (write) an 'XML SortingContext' instance.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            this.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // Ascending is the implied default on read, so only a descending direction is written
            // out.
            if (m_isAscending == false)
            {
                writer.WriteStartElement(ASCENDING_ATTRIBUTE_NAME);
                writer.WriteValue(m_isAscending);
                writer.WriteEndElement();
            }
            writer.WriteValue((int)m_sortOrder);
        }
        #endregion interface IXmlSerializable impl

        #region serialization/deserialization helpers, used by class SortingParams
        /// <summary>
        /// Encode this object in 'string' format
        /// </summary>
        public string SerializeTo()
        {
            // The text form is the enum name plus "Asc" or "Des". For example, OrderByName
            // ascending becomes "OrderByNameAsc".
            return (Enum.GetName(typeof(SortOrderEnum), this.SortOrder) + (this.IsAscending ? ASCENDING_DESCRIPTOR : DESCENDING_DESCRIPTOR));
        }

        /// <summary>
        /// Fill in the 'this' object with information encoded in a specific format
        /// </summary>
        /// <param name="serializedSortingParams">Input string</param>
        private void DeserializeFrom(string serializedSortingParams)
        {
            if (string.IsNullOrEmpty(serializedSortingParams))
            {
                throw new ArgumentNullException("Unable to DeserializeFrom SortingParams from a null or empty string.");
            }
            string serialized = serializedSortingParams;

            // "Asc" and "Des" never overlap, so the order of these checks does not matter. The
            // 3-character suffix is cut off before the name is parsed.
            if (serialized.EndsWith(ASCENDING_DESCRIPTOR))
            {
                this.IsAscending = true;
                serialized = serialized.Substring(0, serialized.Length - ASCENDING_DESCRIPTOR.Length);
            }
            else if (serialized.EndsWith(DESCENDING_DESCRIPTOR))
            {
                this.IsAscending = false;
                serialized = serialized.Substring(0, serialized.Length - DESCENDING_DESCRIPTOR.Length);
            }
            else
            {
                throw new ArgumentException("Unable to determine SortingParams.IsAscending from the given string.");
            }
            try
            {
                // The parse ignores case. Enum.Parse also accepts a numeric string, so "1Des"
                // yields the member with value 1.
                this.m_sortOrder = (SortOrderEnum)Enum.Parse(typeof(SortOrderEnum), serialized, true);
            }
            catch (ArgumentNullException e)
            {
                throw e;
            }
            catch (ArgumentException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Factory method that create a 'SortingContext' instance from a specific format string.
        /// </summary>
        public static SortingContext CreateFromSerializedForm(string serializedSortingContext)
        {
            // A new instance starts as date, descending. If parsing throws, the instance is never
            // returned.
            SortingContext newInstance = new SortingContext();
            newInstance.DeserializeFrom(serializedSortingContext);
            return newInstance;
        }

        /// <summary>
        /// Serialize the SortingContext object to the given writer.
        /// </summary>
        /// <param name="writer">Has the writer to a binary stream</param>
        public void SerializeBinaryTo(System.IO.BinaryWriter writer)
        {
            // The order is written as one byte and then one bool. This holds because all enum
            // values are small. A value above 255 would be truncated.
            writer.Write((byte)this.m_sortOrder);
            writer.Write(this.m_isAscending);
        }

        /// <summary>
        /// Deserialize the SortingContext object from the given reader.
        /// </summary>
        public void DeserializeBinaryFrom(System.IO.BinaryReader reader, int searchContextVersion)
        {
            // This must read the same layout as SerializeBinaryTo: one byte for the order, then
            // one bool. The version argument is not used.
            m_sortOrder = (SortOrderEnum)reader.ReadByte();
            m_isAscending = reader.ReadBoolean();
        }
        #endregion
    }
}
