using System;
using System.Collections.Generic;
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
	/// KeywordQueryFilter to be used in a query  request (webmethod for example)
	/// </summary>
	public class KeywordQueryFilter : QueryFilterBase
	{
		#region Public Enum

		/// <summary>
		/// Defines the available predicates for the KeywordQueryFilter
		/// </summary>
		public enum PredicateEnum : ushort
		{
			/// <summary>
			/// Specifies that the Keyword  must start with the specified string
			/// </summary>
			StartsWith,
			/// <summary>
			/// Specifies that the Keyword  must strictly be the specified string
			/// </summary>
			IsExactly,
			/// <summary>
			/// Specifies that the Keyword list should be empty 
			/// </summary>
			HasNone,
		}

		/// <summary>
		/// Defines the Source where the predicate should be made ( undefined in coressing with DB enum)
		/// </summary>
		public enum SourceEnum : ushort
		{
			/// <summary>
			/// The main query source , in this case checks if the folder/ file has the coresponding keyword
			/// </summary>
			MainQuerySource	,
			/// <summary>
			/// Document owner, i.e. the query is on the document object not the one of the main criteria
			/// </summary>
			Document	,
			/// <summary>
			/// document owner, i.e. the query is on the segment object not the one of the main criteria
			/// </summary>
			Segment		,
		}

		#endregion

		/// <summary>
		/// Gets the keyword list
		/// </summary>
		public List<string>	KeywordList
		{
			get
			{
				return m_keywordList;
			}
		}

		/// <summary>
		/// Gets/Sets the Position within the StringListQProperty which property to filter
		/// </summary>
		public int Position
		{
			get
			{
				return m_position;
			}
			set
			{
				// Positions below 1 are raised to 1, so the position is 1-based and never zero or
				// negative.
				if (value < 1)
					m_position = 1;
				else
					m_position = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Predicate used for the filter. such as IS EXACTLY XXX
		/// </summary>
		public PredicateEnum Predicate
		{
			get;
			set;
		}
		
		/// <summary>
		/// Gets/Sets the Source used for the filter. such as MainQuerySource
		/// </summary>
		public SourceEnum Source
		{
			get;
			set;
		}

        public KeywordQueryFilter():this(DefaultFactory.Instance)
        {
            // Repeats the defaults already set by InitializeMembers in the protected constructor.
            Predicate = PredicateEnum.StartsWith;
            Source = SourceEnum.MainQuerySource;
        }

        #region Private Members

        private List<string> m_keywordList;
		private int m_position;

        #endregion

		#region Construction / Destruction

		protected KeywordQueryFilter(IElementFactory factory)
            :base(factory)
		{
			// Runs in the constructor so the keyword list is never null for derived types built
			// through the factory.
			InitializeMembers();
		}

		#endregion


        /// <summary>
        /// Determine if a KeywordQueryFilter is equal to the current instartce of the KeywordQueryFilter
        /// </summary>
        /// <param name="other">a KeywordQueryFilter to test for equality</param>
        /// <returns>a boolean value indicating True if the KeywordQueryFilter is equal to the current instance , False otherwise</returns>
        public bool Equals(KeywordQueryFilter other)
        {
            // Base equality covers NotOp only, so labels are ignored here too.
            if (! base.Equals(other) ||
                Position != other.Position ||
                Predicate != other.Predicate ||
                Source != other.Source)
                return false;

            // Keyword lists are compared with the case- and accent-insensitive helper named here,
            // so differences only in case or accents do not break equality.
            return (Keyword.CompareStringList_CI_AI(m_keywordList, other.m_keywordList) == 0);
        }

        /// <summary>
        /// Determine if an object is equal to the current instartce of the KeywordQueryFilter
        /// </summary>
        /// <param name="other">an object to test for equality</param>
        /// <returns>a boolean value indicating True if the object is equal to the current instance , False otherwise</returns>
        public override bool Equals(Object other)
        {
            KeywordQueryFilter localOther = other as KeywordQueryFilter;
            if (localOther == null)
                return false;

            return (Equals(localOther));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

		public override void Accept(IVisitor localToAssemblyVisitor)
		{
			localToAssemblyVisitor.VisitKeywordQueryFilter(this);
		}

		#region XML serialization

		private const string	NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreQueries";
		internal const string	TOP_ELEMENT_NAME = "kq";
		internal const string	XSD_TYPE_NAME = "kq";

		private const string	POSITION_ELEMENT_NAME = "p";
		private const string	KEYWORD_ELEMENT_NAME = "k";
		private const string	PREDICATE_ELEMENT_NAME = "c";
		private const string	SOURCE_ELEMENT_NAME = "s";

		/// <summary>
		/// A string representation of the XSD corresponding to this class.
		/// </summary>
		internal const string	LOCAL_SCHEMA_CORE =
			"<xs:complexType name='" + XSD_TYPE_NAME + "'>"
			+ "<xs:complexContent mixed='false'>"
			+ "<xs:extension base='tns:" + QueryFilterBase.XSD_TYPE_NAME + "'>"
			+ "<xs:sequence>"
			+ "<xs:element name='" + POSITION_ELEMENT_NAME + "' type='xs:int'/>"
			+ "<xs:element minOccurs='0' name='" + PREDICATE_ELEMENT_NAME + "' type='xs:int'/>"
			+ "<xs:element minOccurs='0' name='" + SOURCE_ELEMENT_NAME + "' type='xs:int'/>"
			+ "<xs:element minOccurs='0' maxOccurs='unbounded' name='" + KEYWORD_ELEMENT_NAME + "' type='xs:string'/>"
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


		/// <summary>
		/// For IXmlSerializable: must be implemented but is unavailable.
		/// </summary>
		public XmlSchema GetSchema()
		{
			throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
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
			StringReader reader = new StringReader(LOCAL_SCHEMA);
			XmlSchema schema = XmlSchema.Read(reader, null);
			schemaSet.XmlResolver = new XmlUrlResolver();
			schemaSet.Add(schema);

			return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
		}

		/// <summary>
		/// Serialize to XML
		/// </summary>
		public override void	WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(TOP_ELEMENT_NAME);
			WriteXmlAsEmbedded(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Use this object to read the contents of this Keyword Query XML Element
		/// </summary>
		public override void	ReadXml(XmlReader xmlReader)
		{
			if (! xmlReader.IsStartElement(TOP_ELEMENT_NAME))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
			}

			xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
			ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
		}

		/// <summary>
		/// Serialize to XML Element
		/// </summary>
		internal void	WriteXmlAsEmbedded(XmlWriter writer)
		{
			base.WriteXmlAsEmbedded(writer);

			writer.WriteStartElement(POSITION_ELEMENT_NAME);
			writer.WriteValue(m_position);
			writer.WriteEndElement();

			// Default predicate and source are left out of the output; the reader falls back to
			// the same defaults when they are absent, so both sides must keep the same defaults.
			if (Predicate != PredicateEnum.StartsWith)
			{
				writer.WriteStartElement(PREDICATE_ELEMENT_NAME);
				writer.WriteValue((ushort)Predicate);
				writer.WriteEndElement();
			}

			if (Source != SourceEnum.MainQuerySource)
			{
				writer.WriteStartElement(SOURCE_ELEMENT_NAME);
				writer.WriteValue((ushort)Source);
				writer.WriteEndElement();
			}

			// Each keyword is a separate repeated element; an empty list writes none, matching
			// minOccurs zero in the schema.
			foreach (string keyword in m_keywordList)
				writer.WriteElementString(KEYWORD_ELEMENT_NAME, keyword);
		}

		/// <summary>
		/// Use this object to read the contents of XML Element
		/// </summary>
		/// <param name="xmlReader">An XmlReader set to the node of this Query Element</param>
		internal void	ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			// Creates a new keyword list, so keywords read earlier are dropped instead of added
			// to.
			InitializeMembers();
			base.ReadXmlAsEmbedded(xmlReader);

			// deserialize the Position
			if (xmlReader.IsStartElement(POSITION_ELEMENT_NAME))
			{
				xmlReader.ReadStartElement(POSITION_ELEMENT_NAME);
				// Read straight into the field, so a position below 1 in the XML is kept and not
				// raised to 1.
				m_position = xmlReader.ReadContentAsInt();
				xmlReader.ReadEndElement();
			}

			// deserialize the Predicate
			if (xmlReader.IsStartElement(PREDICATE_ELEMENT_NAME))
			{
				xmlReader.ReadStartElement();
				Predicate = (PredicateEnum)xmlReader.ReadContentAsInt();
				xmlReader.ReadEndElement();
			}

			// deserialize the Source
			if (xmlReader.IsStartElement(SOURCE_ELEMENT_NAME))
			{
				xmlReader.ReadStartElement();
				Source = (SourceEnum)xmlReader.ReadContentAsInt();
				xmlReader.ReadEndElement();
			}

			// read the keyword list
			while (xmlReader.IsStartElement(KEYWORD_ELEMENT_NAME))
			{
				string keyword = xmlReader.ReadElementString(KEYWORD_ELEMENT_NAME);
				m_keywordList.Add(keyword);
			}
		}
		#endregion

		#region public interface

		public override QueryFilterBase		DeepClone()
		{
			KeywordQueryFilter clone = Factory.CreateKeywordQueryFilter();
			InternalDeepCopyTo(clone);
			return clone;
		}

		#endregion

		#region Protected interface

		protected virtual void		DerivedDeepCopyTo(KeywordQueryFilter target)
		{
		}

		#endregion

		#region private interface

		private void	InternalDeepCopyTo(KeywordQueryFilter target)
		{
			DeepCopyTo(target);
			target.m_position = m_position;
			target.Predicate = Predicate;
			target.Source = Source;
			// The target list is cleared and refilled, so the clone owns its own list and never
			// shares the source's.
			target.m_keywordList.Clear();
			foreach (string keyword in m_keywordList)
				target.m_keywordList.Add(keyword);
			DerivedDeepCopyTo(target);
		}

		private void	InitializeMembers()
		{
			base.InitializeMembers();
			// A fresh list replaces the old one instead of clearing it, so a list taken earlier
			// from KeywordList is no longer the one used.
			m_keywordList = new List<string>();
			m_position = 1;
			Predicate = PredicateEnum.StartsWith;
			Source = SourceEnum.MainQuerySource;
		}

		#endregion
	}	// KeywordQueryFilter class
}
