using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Renmevik.Library;

namespace Renmevik.LibraryCore.WebServices.Queries
{
	/// <summary>
	/// Defines a private reverse polish polymorphism creator. Because
	/// we are using XSD to define our schema, which doesn't seem to permit
	/// type discrimination of the sort we want, we construct a reverse polish
	/// polymorphism generator based on element tags.
	/// </summary>
	static class ReversePolyFactory
	{
		/// <summary>
		/// Create a suitable instance of SearchRule, its concrete class determined by
		/// the start element name of the XML stream stored in the reader object. Note that
		/// the method returns a "null" without doing anything to the reader if the rule
		/// element name isn't recognized to be a derived type of QueryFilterBase.
		/// </summary>
		public static QueryFilterBase	CreateInstance(XmlReader reader, IElementFactory factory)
		{
			// Tags are checked in a fixed order; an unknown tag returns null and leaves the reader
			// where it was.
			if (reader.IsStartElement("sq"))
				return factory.CreateStringQueryFilter();

			if (reader.IsStartElement("sqo"))
				return factory.CreateQueryFilterJoiner();

			if (reader.IsStartElement(DateQueryFilter.TOP_ELEMENT_NAME))
				return factory.CreateDateQueryFilter();

			if (reader.IsStartElement(KeywordQueryFilter.TOP_ELEMENT_NAME))
				return factory.CreateKeywordQueryFilter();

			return null;
		}
    }

    /// <summary>
    /// Implements a specific rule of the Library Core Query Framework - for the top QueryFilterBase,
    /// the abstract base class to all query elements.
    /// </summary>
	public abstract class QueryFilterBase : IParentHood, IVisitable
	{
		#region Private Mmebrs

		/// <summary>
		/// Class members
		/// </summary>
		private IParentHood m_parent;
		private IElementFactory m_factory;
		private bool m_isNot;
		private string m_label = string.Empty;	// initialized to what it will be anyway!
		#endregion

		#region Public members

		/// <summary>
		/// Gets/Sets the label use by the query node
		/// </summary>
		public string Label
		{
			get
			{
				return m_label;
			}
			set
			{
				// Null labels are rejected so that writing the label element always has a string
				// to write.
				if (value == null)
					throw new ArgumentNullException();
				m_label = value;
			}
		}

		/// <summary>
		/// gets/sets wether or not the query should be defined as an opposite, i.e Exclude
		/// </summary>
		public bool	NotOp
		{
			get
			{
				return m_isNot;
			}
			set
			{
				m_isNot = value;
			}
		}

        /// <summary>
        /// Public accessor to the Parent
        /// </summary>
        public IParentHood Parent
        {
            get
            {
                return m_parent;
            }
            internal set
            {
                m_parent = value;
            }
        }

		#endregion

        public override bool Equals(Object other)
        {
            // Same reference is equal at once; otherwise only NotOp is compared, and derived
            // classes add their own fields.
            if (this == other)
                return true;

            QueryFilterBase localOther = other as QueryFilterBase;
            if (localOther == null)
                return false;

            return (NotOp == localOther.NotOp);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
		/// <summary>
		/// Deep-clone this rule.
		/// </summary>
		public abstract QueryFilterBase DeepClone();

		#region Construction / Destruction

		protected QueryFilterBase(IElementFactory factory)
		{
			m_factory = factory;
		}

		#endregion

		#region Protected interface

		protected IElementFactory Factory
		{
			get	{ return m_factory; }
		}

		/// <summary>
		/// Copies only the label and NotOp; the parent and factory are left as the target already
		/// has them.
		/// </summary>
		protected void DeepCopyTo(QueryFilterBase target)
		{
			target.m_label = m_label;
			target.m_isNot = m_isNot;
		}

		protected void	InitializeMembers()
		{
			m_isNot		= false;
			m_label		= string.Empty;
		}

		#endregion

		#region XML serialization

		private const string	NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreQueries";
		internal const string	TOP_ELEMENT_NAME = "qb";
		internal const string	XSD_TYPE_NAME = "qb";

		private const string	LABEL_PROP_ELEMENT_NAME = "la";
		private const string	NOTOP_ELEMENT_NAME = "no";

		/// <summary>
		/// A string representation of the XSD corresponding to this class.
		/// </summary>
		internal const string	LOCAL_SCHEMA_CORE =
			"<xs:complexType name='" + XSD_TYPE_NAME + "'>"
			+ "<xs:sequence>"
			+ "<xs:element name='" + LABEL_PROP_ELEMENT_NAME + "' type='xs:string' />"
			+ "<xs:element name='" + NOTOP_ELEMENT_NAME + "' type='xs:boolean' />"
			+ "</xs:sequence>"
			+ "</xs:complexType>"
			+ "<xs:element name='" + TOP_ELEMENT_NAME + "' abstract='true' type='tns:" + XSD_TYPE_NAME + "' />";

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
			System.IO.StringReader reader = new System.IO.StringReader(LOCAL_SCHEMA);
			XmlSchema schema = XmlSchema.Read(reader, null);
			schemaSet.XmlResolver = new XmlUrlResolver();
			schemaSet.Add(schema);

			return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
		}

		/// <summary>
		/// Serialize to XML
		/// </summary>
		public virtual void	WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(TOP_ELEMENT_NAME);
			WriteXmlAsEmbedded(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize to XML Element
		/// </summary>
		internal void	WriteXmlAsEmbedded(XmlWriter writer)
		{
			// An empty label is still written, as an empty element, since the schema requires it.
			writer.WriteElementString(LABEL_PROP_ELEMENT_NAME, m_label);

			writer.WriteStartElement(NOTOP_ELEMENT_NAME);
			writer.WriteValue(m_isNot);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Use this object to read the contents of XML Element
		/// </summary>
		/// <param name="xmlReader">An XmlReader set to the node of this Query Element</param>
		internal void	ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			// Label and NotOp are reset first so that either one missing from the XML falls back
			// to empty and false.
			InitializeMembers();

			// deserialize the label
			if (xmlReader.IsStartElement(LABEL_PROP_ELEMENT_NAME))
				m_label = xmlReader.ReadElementString(LABEL_PROP_ELEMENT_NAME);

			// deserialize the NotOp boolean
			if (xmlReader.IsStartElement(NOTOP_ELEMENT_NAME))
			{
				xmlReader.ReadStartElement(NOTOP_ELEMENT_NAME);
				m_isNot = xmlReader.ReadContentAsBoolean();
				xmlReader.ReadEndElement();
			}
		}

		/// <summary>
		/// Use this object to read the contents of XML Element
		/// </summary>
		/// <param name="xmlReader">An XmlReader set to the node of this Query Element</param>
		public virtual void	ReadXml(XmlReader xmlReader)
		{
			if (! xmlReader.IsStartElement(TOP_ELEMENT_NAME))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
			}

			xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
			ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
		}

		#endregion

		#region public interface

		public abstract void Accept(IVisitor localToAssemblyVisitor);

		#endregion Public interface
	}
}
