using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Renmevik.Library.Base;

using System.Runtime.Serialization;  // for DataContract, DataMember

namespace Renmevik.Library.Base
{
	/// <summary>
	/// The SortingContext class stores the criteria to order the search 
	/// results.
	/// 
	/// There are several orders: 
	/// 1. OrderByName
	/// 2. OrderByDate
	/// 3. OrderByRating
	/// 4. OrderByDocCount
	/// 5. OrderByCollectionCount
	/// 6. OrderByViewCount
	/// 7. OrderByCustomOrder
	/// 8. OrderByModifiedDate
	/// 9. OrderByMostDiscussed
	/// 10. OrderByDocName
	/// 11. OrderByDocDate
	/// 12. OrderByOverallVideoDuration
	/// 13. OrderByOverallMediaSizeInBytes
	/// After the order criteria, there is a bool value instructing to sort 
	/// the query in ascending or descending order.
	/// </summary>	
	[DataContract]
	public class SortingContext : IEquatable<SortingContext>, IDeepCloneable
	{

        #region Public Data Members

        /// <summary>
        /// The numeric values are stored as an int in XML and the data contract and as a single
        /// byte in binary form, so reordering or inserting members changes how stored data reads
        /// back.
        /// </summary>
        public enum SortOrderEnum
		{
			OrderByName,
			OrderByDate,
			OrderByRating,
            OrderByDocCount,
            OrderByCollectionCount,
            OrderByViewCount,
            OrderByCustomOrder,
            OrderByModifiedDate,
            OrderByMostDiscussed,
            OrderByDocName,
            OrderByDocDate,
            OrderByOverallVideoDuration,
            OrderByOverallMediaSizeInBytes
        };

        #endregion

        #region Private Fields

        /// <summary>
		///The sorting result possibilities
		/// </summary>	
		SortOrderEnum m_sortOrder;

		/// <summary>
		///The ascending/descending ordering 
		/// </summary>	
		bool m_isAscending;

        #endregion

        #region Serialization Parameters
        private const string ASCENDING_DESCRIPTOR = "Asc";
		private const string DESCENDING_DESCRIPTOR = "Des";
        #endregion

        #region Construction/Destruction

        /// <summary>
        /// The default is OrderByDate, descending. DeepClone relies on this constructor and then
        /// overwrites both fields.
        /// </summary>
        public SortingContext()
		{
			m_sortOrder = SortOrderEnum.OrderByDate;
			m_isAscending = false;
		}

		public SortingContext( SortOrderEnum sortOrder, bool isAscending )
		{
			SetValues(sortOrder, isAscending);
		}

		/// <summary>
		/// Sets both values of the SortingContext class.
		/// </summary>
		public void SetValues( SortOrderEnum sortOrder, bool isAscending )
		{
			m_sortOrder = sortOrder;
			m_isAscending = isAscending;
		}

        #endregion

        #region Public properties

		/// <summary>
		/// Gets/Sets the way the query result will be sorted.
		/// </summary>
		public SortOrderEnum SortOrder
		{
			get
			{
				return m_sortOrder;
			}
            internal set
            {
                m_sortOrder = value;
            }
		}

        /// <summary>
        /// Gets/Sets the way the query result will be sorted as an int
        /// Used for serialization of the sort order
        /// </summary>
        [DataMember]
        internal int SortOrderAsInt
        {
            get
            {
                return (int)m_sortOrder;
            }
            set
            {
                m_sortOrder = (SortOrderEnum)value;
            }
        }

        /// <summary>
        /// Gets/Sets the way the query result is sorted. True for ascending,
        /// False for descending.
        /// </summary>
        [DataMember]
        public bool IsAscending
		{
			get
			{
				return m_isAscending;
			}
            internal set
            {
                m_isAscending = value;
            }
		}

		/// <summary>
		/// Deep copy the contents of this object to the given object.
		/// </summary>
		public void DeepCopyTo(SortingContext target)
		{
			// A null target raises NullReferenceException rather than ArgumentNullException.
			if (target == null)
				throw new NullReferenceException("DeepCopyTo(SortingContext)");

			target.m_isAscending = m_isAscending;
			target.m_sortOrder = m_sortOrder;
		}

		/// <summary>
		/// Deep copy this object, and return the new copy.
		/// </summary>
		public object DeepClone()
		{
			var clone = new SortingContext();
			this.DeepCopyTo(clone);
			return clone;
		}

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Two contexts are equal only when both the order and the direction match. A null argument
        /// gives false.
        /// </summary>
        public bool Equals(SortingContext other)
        {
            if (other == null)
            {
                return false;
            }

            return this.SortOrder == other.SortOrder &&
                   this.IsAscending == other.IsAscending;
        }

        /// <summary>
        /// The as cast yields null for any other type, so those compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as SortingContext);
        }

        /// <summary>
        /// This uses the same two fields as Equals, so equal contexts hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return m_sortOrder.GetHashCode() ^
                   m_isAscending.GetHashCode();
        }

        #endregion

        #region XML Serialization Support
        internal const string XSD_TYPE_NAME = "SrtCxt";
        private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='SrtCxt'><xs:simpleContent><xs:extension base='xs:int'><xs:attribute name='as' type='xs:boolean' use='optional' /></xs:extension></xs:simpleContent></xs:complexType><xs:element name='SrtCxt' nillable='true' type='tns:SrtCxt' /></xs:schema>";
        private const string TOP_ELEMENT_NAME = "SrtCxt";
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        private const string ASCENDING_ATTRIBUTE_NAME = "as";
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
        /// <summary>
        /// This returns the existing type if the set already holds it for this namespace, so the
        /// local schema is added at most once per set.
        /// </summary>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            foreach (XmlSchema schema in schemaSet.Schemas(NAMESPACE))
            {
                if (schema.SchemaTypes[QUALIFIED_NAME] != null)
                {
                    return QUALIFIED_NAME;
                }
            }

            XmlSchema new_schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(new_schema);
            return QUALIFIED_NAME;
        }

        public void ReadXml(XmlReader xmlReader)
        {
            try
            {
                // The element name is checked before anything is consumed. The start tag is read
                // before the embedded content and the end tag after it.
                if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
                {
                    throw new XmlException(string.Format("Expected element ({0}) missing for NavigationContext deserialization", TOP_ELEMENT_NAME));
                }
                // Read top element.
                xmlReader.ReadStartElement();

                ReadXmlAsEmbedded(xmlReader);

                // Read the top element's end tag.
                xmlReader.ReadEndElement();
            }
            catch (Exception )
            {
                throw;
            }
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // A missing as element means ascending. This mirrors WriteXmlAsEmbedded, which writes
            // that element only for descending.
            m_isAscending = true;
            if (xmlReader.IsStartElement(ASCENDING_ATTRIBUTE_NAME))
            {
                m_isAscending = xmlReader.ReadElementContentAsBoolean();
            }
            // The sort order is read as its integer text after the optional as element.
            m_sortOrder = (SortOrderEnum)xmlReader.ReadContentAsInt();            
        }

        public void WriteXml(XmlWriter writer)
        {
            // Allow for nested elements -- don't use attributes.
            writer.WriteStartElement(TOP_ELEMENT_NAME);

            WriteXmlAsEmbedded(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// For example, OrderByRating descending is written as
        /// &lt;SrtCxt&gt;&lt;as&gt;false&lt;/as&gt;2&lt;/SrtCxt&gt;, and OrderByRating ascending is
        /// written as &lt;SrtCxt&gt;2&lt;/SrtCxt&gt;.
        /// </summary>
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            if (!m_isAscending)
            {
                writer.WriteStartElement(ASCENDING_ATTRIBUTE_NAME);
                writer.WriteValue(m_isAscending);
                writer.WriteEndElement();
            }
            writer.WriteValue((int)m_sortOrder);
        }
        #endregion
 
        #region Serialization/Deserialization Support

        /// <summary>
        /// Serializes this SortingContext
        /// </summary>
        public string SerializeTo()
        {
            string sortOrderStr = Enum.GetName(typeof(SortOrderEnum), this.SortOrder);
            return sortOrderStr + (this.IsAscending ? ASCENDING_DESCRIPTOR : DESCENDING_DESCRIPTOR);
        }

        /// <summary>
        /// Deserializes a SortingContext from a string.
        /// </summary>
        /// <param name="serializedSortingParams">
        /// The string containing the SortingContext form. Must be good form.
        /// </param>
        private void DeserializeFrom(string serializedSortingParams)
        {
            if (string.IsNullOrEmpty(serializedSortingParams))
            {
                throw new ArgumentNullException("Unable to DeserializeFrom SortingParams from a null or empty string.");
            }

            string lParam = serializedSortingParams;

            // The suffix match is case-sensitive, while the remaining name is parsed
            // case-insensitively. Because Enum.Parse also accepts digits, "3Asc" reads as
            // OrderByDocCount ascending.
            if (lParam.EndsWith(ASCENDING_DESCRIPTOR))
            {
                this.IsAscending = true;
                lParam = lParam.Substring(0, lParam.Length - ASCENDING_DESCRIPTOR.Length);
            }
            else if (lParam.EndsWith(DESCENDING_DESCRIPTOR))
            {
                this.IsAscending = false;
                lParam = lParam.Substring(0, lParam.Length - DESCENDING_DESCRIPTOR.Length);
            }
            else
            {
                // A string with neither suffix fails here, before the name is parsed.
                throw new ArgumentException("Unable to determine SortingParams.IsAscending from the given string.");
            }

            try
            {
                this.m_sortOrder = (SortOrderEnum)Enum.Parse(typeof(SortOrderEnum), lParam, true);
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
        /// Creates a SortingContext from a serialized form string.
        /// </summary>
        /// <param name="serializedSortingContext">
        /// The string containing the serialized SortingContext.
        /// </param>
        /// <returns>The created SortingContext.</returns>
        public static SortingContext CreateFromSerializedForm(string serializedSortingContext)
        {
            SortingContext result = new SortingContext();
            result.DeserializeFrom(serializedSortingContext);
            return result;
        }


        #endregion

        #region Binary Serialization/Deserialization Support

        /// <summary>
        /// The binary form is two bytes: the sort order as one byte, then the direction.
        /// DeserializeBinaryFrom must read them in the same order.
        /// </summary>
        public void SerializeBinaryTo(BinaryWriter writer)
        {
            writer.Write((Byte)this.m_sortOrder);
            writer.Write(this.m_isAscending);
        }

        public void DeserializeBinaryFrom(BinaryReader reader, int searchContextVersion)
        {
            m_sortOrder = (SortOrderEnum)reader.ReadByte();
            this.m_isAscending = reader.ReadBoolean();
        }

        #endregion
    }
}
