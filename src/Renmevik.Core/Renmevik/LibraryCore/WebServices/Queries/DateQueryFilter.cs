using System;
using System.Xml.Schema;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices.Queries;

namespace Renmevik.LibraryCore.WebServices.Queries
{

	/// <summary>
	/// Implements a specific rule of the Library Core Query Framework - for the type
	/// DateQueryFilter to be used in a query  request (webmethod for example)
	/// </summary>
	public class DateQueryFilter : QueryFilterBase
	{
		#region Public Enum

		/// <summary>
		/// Defines the available predicates for the DateQueryFilter
		/// </summary>
		public enum PredicateEnum : ushort
		{
			/// <summary>
			/// Specifies that the document's date must be on or before the specified date
			/// </summary>
			IsBeforeOr,
			/// <summary>
			/// Specifies that the document's date must be on or after the specified date
			/// </summary>
			IsAfterOr,
			/// <summary>
			/// Specifies that the document's date must be the specified date
			/// </summary>
			IsExactly,
			/// <summary>
			/// Specifies that the document's date must be within the specified date range
			/// </summary>
			IsBetweenInclusive
		}

		#endregion

	    #region public Members

        /// <summary>
        /// Gets/Sets the date low for the date query filter
        /// </summary>
        public DateTime DateLow
        {
            get
            {
                return m_date1;
            }
            set
            {
                m_date1 = value;
            }
        }

        /// <summary>
        /// Gets/Sets the time range. This is the date high for the date range
        /// </summary>
        public TimeSpan TimeRange
        {
            get
            {
                return m_interval;
            }
            set
            {
                m_interval = value;
            }
        }

        /// <summary>
        /// Gets/Sets the rule for the date query filter
        /// </summary>
        public PredicateEnum Predicate
        {
            get
            {
                return m_predicate;
            }
            set
            {
                m_predicate = value;
            }
        }
		#endregion

        #region Private Members
        /// <summary>
        /// The default start is the current local time, so two new filters made at different
        /// moments do not compare equal.
        /// </summary>
        private DateTime m_date1 = DateTime.Now;
        private TimeSpan m_interval = TimeSpan.Zero;
        private PredicateEnum m_predicate = PredicateEnum.IsExactly;
		#endregion

		public override void Accept(IVisitor localToAssemblyVisitor)
		{
			localToAssemblyVisitor.VisitDateQueryFilter(this);
		}

        /// <summary>
        /// Determine if an object is equal to the current instartce of the DateQueryFilter
        /// </summary>
        /// <param name="other">an object to test for equality</param>
        /// <returns>a boolean value indicating True if the object is equal to the current instance , False otherwise</returns>
        public override bool Equals(Object other)
        {
            DateQueryFilter localOther = other as DateQueryFilter;
            if(localOther == null)
                return false;

            return (Equals(localOther));
        }

        /// <summary>
        /// Returns the base hash even though Equals is overridden, so two equal filters can hash
        /// differently in dictionaries.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Determine if a DateQueryFilter is equal to the current instartce of the DateQueryFilter
        /// </summary>
        /// <param name="other">a DateQueryFilter to test for equality</param>
        /// <returns>a boolean value indicating True if the DateQueryFilter is equal to the current instance , False otherwise</returns>
        public bool Equals(DateQueryFilter other)
        {
            // Label is not part of equality, only NotOp, the predicate and the dates.
            if (! base.Equals(other) || Predicate != other.Predicate)
                return false;

            // Only the fields that matter for the predicate are compared: TimeRange is ignored
            // unless the predicate is IsBetweenInclusive.
            switch (Predicate)
            {
                case PredicateEnum.IsBeforeOr:
                case PredicateEnum.IsAfterOr:
                case PredicateEnum.IsExactly:
                    return DateLow == other.DateLow;

                case PredicateEnum.IsBetweenInclusive:
                    return DateLow == other.DateLow && TimeRange == other.TimeRange;
            }
            // Reached only for predicate values outside the enum, which can never compare equal.
            return false;
        }

        /// <summary>
        /// Serialize to XML
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// For IXmlSerializable: must be implemented but is unavailable.
        /// </summary>
        public XmlSchema GetSchema()
        {
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        public override void ReadXml(XmlReader xmlReader)
        {
            // Fails fast with a named element rather than letting ReadStartElement raise a less
            // specific error.
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }

            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();
        }

        /// <summary>
        /// Obtain the XML schema which applies to any object of this class.
        /// </summary>
        /// <param name="schemaSet">
        /// A collection where the schema is to be stored.
        /// </param>
        /// <returns>
        /// The qualified name of the XML schema as such.
        /// </returns>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // The schema also embeds the base type, because the extension refers to tns:qb and the
            // set must resolve it.
            StringReader reader = new StringReader(LOCAL_SCHEMA);
            XmlSchema schema = XmlSchema.Read(reader, null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);

            return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        }

        /// <summary>
        /// Serialize to XML Element
        /// </summary>
        internal void	WriteXmlAsEmbedded(XmlWriter writer)
        {
            // Base elements must come first because the schema extends the base type and the
            // reader consumes them in this order.
            base.WriteXmlAsEmbedded(writer);

            writer.WriteStartElement(PREDICATE_ELEMENT_NAME);
            writer.WriteValue((ushort)Predicate);
            writer.WriteEndElement();

            writer.WriteStartElement(DATE_PROPERTIES_ELEMENT_NAME);
            writer.WriteValue(DateLow);
            writer.WriteEndElement();

            writer.WriteStartElement(DATE_HIGH_PROPERTIES_ELEMENT_NAME);
            // The high date is written as DateLow plus TimeRange, so a range from 1 March with a
            // 2-day TimeRange is written as 1 March and 3 March; readers get the end date, not the
            // span.
            writer.WriteValue(DateLow + TimeRange);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Use this object to read the contents of XML Element
        /// </summary>
        /// <param name="xmlReader">An XmlReader set to the node of this Query Element</param>
        internal void	ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Members are reset before reading so that elements missing from the stream leave the
            // defaults, not values from an earlier read.
            InitializeMembers();
            base.ReadXmlAsEmbedded(xmlReader);

            // deserialize the Predicate
            if (xmlReader.IsStartElement(PREDICATE_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(PREDICATE_ELEMENT_NAME);
                // The integer is cast without a range check, so a value outside PredicateEnum is
                // kept as is and makes Equals return false.
                m_predicate = (PredicateEnum)xmlReader.ReadContentAsInt();
                xmlReader.ReadEndElement();
            }

            // deserialize the date
            if (xmlReader.IsStartElement(DATE_PROPERTIES_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(DATE_PROPERTIES_ELEMENT_NAME);
                m_date1 = xmlReader.ReadContentAsDateTime();
                xmlReader.ReadEndElement();
            }

            // deserialize the interval
            if (xmlReader.IsStartElement(DATE_HIGH_PROPERTIES_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(DATE_HIGH_PROPERTIES_ELEMENT_NAME);
                DateTime end = xmlReader.ReadContentAsDateTime();
                // The stored interval is rebuilt as end minus start, which relies on the date
                // element being read before this one; if "d" is absent, the span is measured from
                // the default start instead.
                m_interval = end - m_date1;
                xmlReader.ReadEndElement();
            }
        }

        #region public interface

		public override QueryFilterBase		DeepClone()
		{
			// The clone is built by the factory held by this instance, so a derived factory yields
			// a derived clone.
			DateQueryFilter clone = Factory.CreateDateQueryFilter();
			InternalDeepCopyTo(clone);
			return clone;
		}

		#endregion

		#region Protected interface

		/// <summary>
		/// Override point for subclasses to copy their own fields; it runs after all fields here
		/// are copied.
		/// </summary>
		protected virtual void		DerivedDeepCopyTo(DateQueryFilter target)
		{
		}

		#endregion

		#region Construction / Destruction

        public DateQueryFilter() : this(DefaultFactory.Instance)
        {
        }

        protected DateQueryFilter(IElementFactory factory)
            :base(factory)
        {
        }

		private void	InternalDeepCopyTo(DateQueryFilter target)
		{
			DeepCopyTo(target);
			target.m_date1 = m_date1;
			target.m_interval = m_interval;
			target.m_predicate = m_predicate;
			DerivedDeepCopyTo(target);
		}

		#endregion

		#region XML serialization

		private const string	NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreQueries";
		internal const string	TOP_ELEMENT_NAME = "dq";
		internal const string	XSD_TYPE_NAME = "dq";

		private const string	PREDICATE_ELEMENT_NAME = "p";
		private const string	DATE_PROPERTIES_ELEMENT_NAME = "d";
		private const string	DATE_HIGH_PROPERTIES_ELEMENT_NAME = "i";

		/// <summary>
		/// A string representation of the XSD corresponding to this class.
		/// </summary>
		internal const string	LOCAL_SCHEMA_CORE =
			"<xs:complexType name='" + XSD_TYPE_NAME + "'>"
			+ "<xs:complexContent mixed='false'>"
			+ "<xs:extension base='tns:" + QueryFilterBase.XSD_TYPE_NAME + "'>"
			+ "<xs:sequence>"
			+ "<xs:element name='" + PREDICATE_ELEMENT_NAME + "' type='xs:int'/>"
			+ "<xs:element name='" + DATE_PROPERTIES_ELEMENT_NAME + "' type='xs:dateTime'/>"
			+ "<xs:element name='" + DATE_HIGH_PROPERTIES_ELEMENT_NAME + "' type='xs:dateTime'/>"
			+ "</xs:sequence>"
			+ "</xs:extension>"
			+ "</xs:complexContent>"
			+ "</xs:complexType>"
			+ "<xs:element name='" + TOP_ELEMENT_NAME + "' nillable='true' type='tns:" + XSD_TYPE_NAME
			+ "' substitutionGroup='tns:" + QueryFilterBase.TOP_ELEMENT_NAME + "'/>";

		/// <summary>
		/// A well-formed schema in which to embed the above core.
		/// </summary>
		private const string	LOCAL_SCHEMA =
			"<xs:schema "
			+ "xmlns:tns='" + NAMESPACE + "' "
			+ "xmlns:xs='http://www.w3.org/2001/XMLSchema' "
			+ "targetNamespace='" + NAMESPACE + "' "
			+ "elementFormDefault='qualified' "
			+ "attributeFormDefault='unqualified'>"
			+ QueryFilterBase.LOCAL_SCHEMA_CORE
			+ LOCAL_SCHEMA_CORE
			+ "</xs:schema>";


		#endregion

	}	// DateQueryFilter class
}
