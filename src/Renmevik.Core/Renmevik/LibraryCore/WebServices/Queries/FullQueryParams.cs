using System.IO;
using System;
using System.Xml;
using Renmevik.Library;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Renmevik.LibraryCore.WebServices.Queries
{
	/// <summary>
	/// Implements a specific rule of the Library Core Query Framework - corresponding to a full query request
	/// </summary>
	[XmlSchemaProvider("GetSchema")]
	public class FullQueryParams : IXmlSerializable
	{
		#region Public Enum

		/// <summary>
		/// Defines the available result orders for the FullQueryParams
		/// </summary>
		public enum QueryResultOrderEnum : short
		{
			/// <summary>
			/// Undefined
			/// </summary>
			None,
			/// <summary>
			/// Specifies an order by collection name
			/// </summary>
			OrderByName,
			/// <summary>
			/// Specifies an order by collection date
			/// </summary>
			OrderByDate,
			/// <summary>
			/// Specifies an order by rating
			/// </summary>
			OrderByRating,
			/// <summary>
			/// Specifies an order by document count
			/// </summary>
			OrderByDocCount,
			/// <summary>
			/// Specifies an order by collection count
			/// </summary>
			OrderByCollectionCount,
			/// <summary>
			/// Specifies an order by view count
			/// </summary>
			OrderByViewCount,
			/// <summary>
			/// Specifies an order by custom order if at least one collection has something
			/// else than custom orders at zero
			/// </summary>
			OrderByCustomOrder,
			/// <summary>
			/// Specifies an order by modified date
			/// </summary>
			OrderByModifiedDate,
			/// <summary>
			/// Specifies an order by the most discussed
			/// </summary>
			OrderByMostDiscussed,
			/// <summary>
			/// Specifies an order by document name
			/// </summary>
			OrderByDocName,
			/// <summary>
			/// Specifies an order by document date
			/// </summary>
			OrderByDocDate,
			/// <summary>
			/// Specifies an order by the total video duration of the items in a collection
			/// </summary>
			OrderByOverallVideoDuration,
			/// <summary>
			/// Specifies an order by the total disk size (in bytes) of the items in a collection
			/// </summary>
			OrderByOverallMediaSizeInBytes,
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Gets/Sets the result order field. see QueryResultOrderEnum for avaialable options
		/// Note: by default The collection result list will be sorted in alphabetical order
		/// </summary>
		public QueryResultOrderEnum	ResultOrderField
		{
			get
			{
				return m_resultOrderField;
			}
			set
			{
				m_resultOrderField = value;
			}
		}

		/// <summary>
		/// Gets or Sets the Flag in order to know if the result order is Ascending or Descending
		/// </summary>
		public bool ResultOrderAscending
		{
			get
			{
				return m_isAscending;
			}
			set
			{
				m_isAscending = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Windows low limit. In other words this is the start number
		/// </summary>
		public int WindowsLowLimit
		{
			get
			{
				return m_windowsLowLimit;
			}
			set
			{
				// Negative start positions are clamped to zero rather than rejected.
				if (value < 0)
					value = 0;

				m_windowsLowLimit = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Windows high limit. Correspond to the number of item to be retrieved (the max is 100 000 )
		/// </summary>
		public int WindowsHighLimit
		{
			get
			{
				return m_windowsHighLimit;
			}
			set
			{
				// Values at or above 100000 are capped at 100000; zero and negatives are kept as
				// given.
				if (value >= WINDOWS_HIGH_LIMIT_DEFAULT )
					m_windowsHighLimit = WINDOWS_HIGH_LIMIT_DEFAULT;
				else
					m_windowsHighLimit = value;
			}
		}

		/// <summary>
		/// Gets/Sets the query request
		/// </summary>
		public QueryFilterBase	Request
		{
			get
			{
				return m_queryCore;
			}
			set
			{
				 m_queryCore = value;
			}
		}

		#endregion

		#region Private Constants
		private const int WINDOWS_HIGH_LIMIT_DEFAULT = 100000;
		#endregion

		#region Private Members

		private QueryFilterBase m_queryCore = null;
		private FullQueryParams.QueryResultOrderEnum m_resultOrderField = FullQueryParams.QueryResultOrderEnum.None;
		private bool m_isAscending = true;
		private int m_windowsLowLimit = 0;
		private int m_windowsHighLimit = WINDOWS_HIGH_LIMIT_DEFAULT;
		private IElementFactory m_factory;
		#endregion

		#region Construction / Destruction

		public FullQueryParams() : this(DefaultFactory.Instance)
		{
			
		}

		protected FullQueryParams(IElementFactory factory)
		{
			m_factory = factory;
		}

		#endregion

		/// <summary>
		/// Deep-clone this rule.
		/// </summary>
		/// <returns>The rule object deeply copied from this rule</returns>
		public FullQueryParams		DeepClone()
		{
			// The clone comes from the factory passed at construction, so derived factories
			// control the clone's type.
			FullQueryParams clone = m_factory.CreateFullQueryParams();
			InternalDeepCopyTo(clone);
			return clone;
		}

		#region Protected interface

		protected virtual void		DerivedDeepCopyTo(FullQueryParams target)
		{
		}

		#endregion

		private void	InternalDeepCopyTo(FullQueryParams target)
		{
			target.m_resultOrderField = m_resultOrderField;
			target.m_isAscending  = m_isAscending;
			target.m_windowsHighLimit  = m_windowsHighLimit;
			target.m_windowsLowLimit  = m_windowsLowLimit;
			// The request is deep-cloned so the clone and the original never share a filter tree.
			if ( m_queryCore == null )
				target.m_queryCore = null ;
			else
				target.m_queryCore = m_queryCore.DeepClone();

			DerivedDeepCopyTo(target);
		}

		#region Diagnostic

		/// <summary>
		/// Resets every field to the same defaults as the field initialisers, so a re-read object
		/// does not keep old values.
		/// </summary>
		private void	InitializeMembers()
		{
			m_queryCore = null;
			m_resultOrderField = FullQueryParams.QueryResultOrderEnum.None;
			m_windowsLowLimit = 0 ;
			m_windowsHighLimit = WINDOWS_HIGH_LIMIT_DEFAULT;
			m_isAscending = true;
		}

		#endregion

		#region XML serialization

		private const string	NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreQueries";
		internal const string	TOP_ELEMENT_NAME = "fq";
		internal const string	XSD_TYPE_NAME = "fq";
		private const string	RESULT_ORDER_PROP_ELEM_NAME = "or";
		private const string	RESULT_ORDER_ASC_PROP_ELEM_NAME = "od";
		private const string	WINDOW_HIGH_PROP_ELEM_NAME = "wh";
		private const string	WINDOW_LOW_PROP_ELEM_NAME = "wl";
		private const string	REQUEST_LOW_PROP_ELEM_NAME = "rq";

		/// <summary>
		/// A string representation of the XSD corresponding to this class.
		/// </summary>
		internal const string	LOCAL_SCHEMA_CORE =
			"<xs:complexType name='" + XSD_TYPE_NAME + "'>"
			+ "<xs:sequence>"
			+ "<xs:element name='" + WINDOW_LOW_PROP_ELEM_NAME + "' type='xs:int' />"
			+ "<xs:element name='" + WINDOW_HIGH_PROP_ELEM_NAME + "' type='xs:int' />"
			+ "<xs:element name='" + RESULT_ORDER_PROP_ELEM_NAME + "' type='xs:int' />"
			+ "<xs:element name='" + RESULT_ORDER_ASC_PROP_ELEM_NAME + "' type='xs:boolean' />"
			+ "<xs:element ref='tns:" + QueryFilterBase.TOP_ELEMENT_NAME + "' />"
			+ "</xs:sequence>"
			+ "</xs:complexType>"
			+ "<xs:element name='" + TOP_ELEMENT_NAME + "' type='tns:" + XSD_TYPE_NAME + "' />";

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
			+ "<xs:complexType name='sq'>"
			+ "<xs:complexContent mixed='false'>"
			+ "<xs:extension base='tns:qb'>"
			+ "<xs:sequence>"
			+ "<xs:element name='p' type='xs:int'/>"
			+ "<xs:element name='s' type='xs:int'/>"
			+ "<xs:element name='v' type='xs:string'/>"
			+ "<xs:element minOccurs='0' name='s' type='xs:int'/>"
			+ "</xs:sequence>"
			+ "</xs:extension>"
			+ "</xs:complexContent>"
			+ "</xs:complexType>"
			+ "<xs:element name='sq' nillable='true' type='tns:sq' substitutionGroup='tns:qb'/>"
			+ "<xs:complexType name='qblt'>"
			+ "<xs:sequence minOccurs='1' maxOccurs='unbounded'>"
			+ "<xs:element ref='tns:qb'/>"
			+ "</xs:sequence>"
			+ "</xs:complexType>"
			+ "<xs:complexType name='sqo'>"
			+ "<xs:complexContent mixed='false'>"
			+ "<xs:extension base='tns:qb'>"
			+ "<xs:sequence>"
			+ "<xs:element name='op' type='xs:integer'/>"
			+ "<xs:element name='qbl' type='tns:qblt'/>"
			+ "</xs:sequence>"
			+ "</xs:extension>"
			+ "</xs:complexContent>"
			+ "</xs:complexType>"
			+ "<xs:element name='sqo' nillable='true' type='tns:sqo' substitutionGroup='tns:qb'/>"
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
		public void	WriteXml(XmlWriter writer)	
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
			writer.WriteStartElement(WINDOW_LOW_PROP_ELEM_NAME);
			writer.WriteValue(m_windowsLowLimit);
			writer.WriteEndElement();

			writer.WriteStartElement(WINDOW_HIGH_PROP_ELEM_NAME);
			writer.WriteValue(m_windowsHighLimit);
			writer.WriteEndElement();

			writer.WriteStartElement(RESULT_ORDER_PROP_ELEM_NAME);
			// Written as a short to match the enum's underlying type; the reader accepts any int
			// and casts it.
			writer.WriteValue((short)m_resultOrderField);
			writer.WriteEndElement();

			writer.WriteStartElement(RESULT_ORDER_ASC_PROP_ELEM_NAME);
			writer.WriteValue(m_isAscending);
			writer.WriteEndElement();

			// A null request writes no filter element; reading it back leaves Request null.
			if ( m_queryCore != null )
				m_queryCore.WriteXml(writer);
		}

		/// <summary>
		/// Same as ReadXml but doesn't look for fq top element tag
		/// to be embedded within another xml structure
		/// </summary>
		/// <param name="xmlReader">An XmlReader set to the node of the string element</param>
		internal void	ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			InitializeMembers();

			// Elements may come in any order here; the loop only ends when an element is not a
			// known property and not a known filter tag.
			while ( true )
			{
				if (xmlReader.IsStartElement(WINDOW_HIGH_PROP_ELEM_NAME))
				{
					xmlReader.ReadStartElement(WINDOW_HIGH_PROP_ELEM_NAME);
					// Values read from XML bypass the property setters, so the 100000 cap and the
					// zero floor are not applied here.
					m_windowsHighLimit = xmlReader.ReadContentAsInt();
					xmlReader.ReadEndElement();
				}
				else if (xmlReader.IsStartElement(WINDOW_LOW_PROP_ELEM_NAME))
				{
					xmlReader.ReadStartElement(WINDOW_LOW_PROP_ELEM_NAME);
					m_windowsLowLimit = xmlReader.ReadContentAsInt();
					xmlReader.ReadEndElement();
				}
				else if (xmlReader.IsStartElement(RESULT_ORDER_PROP_ELEM_NAME))
				{
					xmlReader.ReadStartElement(RESULT_ORDER_PROP_ELEM_NAME);
					m_resultOrderField = (FullQueryParams.QueryResultOrderEnum)xmlReader.ReadContentAsInt();
					xmlReader.ReadEndElement();
				}
				else if (xmlReader.IsStartElement(RESULT_ORDER_ASC_PROP_ELEM_NAME))
				{
					xmlReader.ReadStartElement(RESULT_ORDER_ASC_PROP_ELEM_NAME);
					m_isAscending = xmlReader.ReadContentAsBoolean();
					xmlReader.ReadEndElement();
				}
				else
				{
					// Returns null without moving the reader for an unrecognised element, which
					// ends the loop; that element is then left for the caller's ReadEndElement.
					QueryFilterBase query = ReversePolyFactory.CreateInstance(xmlReader, m_factory);
					if ( query == null )
						break;
					
					// If several filter elements are present, each is read and only the last one
					// is kept.
					m_queryCore = query;
					m_queryCore.ReadXml(xmlReader);

				}
			}
		}

		/// <summary>
		/// Use this object to read the contents this FullQueryParam XML Element
		/// </summary>
		/// <param name="xmlReader">An XmlReader set to the node of this Full Query Param Element</param>
		public void	ReadXml(XmlReader xmlReader)
		{
			// Allows a wrapper element around "fq": the wrapper is entered here and closed again
			// after the content.
			bool isEmbedded = ! xmlReader.IsStartElement(TOP_ELEMENT_NAME);
			if ( isEmbedded )
			{
				string name = xmlReader.LocalName;		// just to be done. for the debugger to stop on it!
				xmlReader.ReadStartElement();
			}
			if (! xmlReader.IsStartElement(TOP_ELEMENT_NAME))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
			}

			xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
			ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
			// Closes the wrapper opened above, keeping the reader balanced for the caller.
			if (isEmbedded)
				xmlReader.ReadEndElement();
		}
		#endregion
	}
}
