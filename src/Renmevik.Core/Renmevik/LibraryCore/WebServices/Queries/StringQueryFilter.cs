/*
 * Holds a text filter's predicate, property bit mask, value and source, and carries them through
 * equality, deep cloning, visitor dispatch and XML. WriteXml wraps the base content and then the
 * p, s and v elements, plus an optional second s for the source, in an "sq" element. ReadXml
 * checks for that wrapper, restores defaults through InitializeMembers, then reads each child in
 * the same order when it is present. DeepClone gets a new instance from this filter's factory,
 * copies fields directly into it and then calls DerivedDeepCopyTo so subclasses can copy their own
 * fields. The static GetSchema supplies the matching XSD.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Renmevik.LibraryCore.WebServices.Queries
{
    /// <summary>
    /// Text filter matching Value against the chosen properties with one predicate.
    /// </summary>
    public class StringQueryFilter : QueryFilterBase
    {
        //------------------------
        //
        // Public classes, enumeration and interfaces
        //
        //------------------------
        #region Public classes, enumeration and interfaces

        public enum PredicateEnum : ushort { Contains = 0, IsExactly = 1, StartsWith = 2, EndsWith = 3 };

        /// <summary>
        /// Name, Description and Keyword combine by bits; All = 7 is all three together.
        /// </summary>
        [Flags]
        public enum PropertyFlags : ushort { Name = 1, Description = 2, Keyword = 4, All = 7 };

        /// <summary>
        /// Written to XML as its number; MainQuerySource (0) is the value that is left out of the
        /// output.
        /// </summary>
        public enum SourceEnum : ushort { MainQuerySource = 0, Document = 1, Segment = 2 };

        #endregion

        //-------------------------
        //
        // Public constructor
        //
        //-------------------------
        #region Public constructor

        public StringQueryFilter()
            : this(DefaultFactory.Instance)
        {
        }

        #endregion

        //------------------------
        //
        // Public accessors
        //
        //------------------------
        #region Public accessors

        public SourceEnum Source { get; set; }

        /// <summary>
        /// Holds any combination of PropertyFlags bits, for example Name | Keyword = 5.
        /// </summary>
        public PropertyFlags SearchedProperties
        {
            get
            {
                return this.m_searchedProperties;
            }
            set
            {
                this.m_searchedProperties = value;
            }
        }

        /// <summary>
        /// Any PredicateEnum value is accepted here; reading XML may also store numbers outside 0
        /// to 3.
        /// </summary>
        public PredicateEnum Predicate
        {
            get
            {
                return this.m_predicate;
            }
            set
            {
                this.m_predicate = value;
            }
        }

        public string Value
        {
            get
            {
                return this.m_value;
            }
            set
            {
                // Null and empty are both refused, but reading XML or deep copying sets m_value
                // directly and may leave it empty.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException();
                }
                this.m_value = value;
            }
        }

        #endregion

        //--------------------------
        //
        // Public methods
        //
        //--------------------------
        #region Public methods

        public bool Equals(StringQueryFilter other)
        {
            if (!base.Equals(other) ||
                this.Predicate != other.Predicate)
            {
                return false;
            }

            // Predicate is checked twice.
            return this.Predicate == other.Predicate &&
            this.SearchedProperties == other.SearchedProperties &&
            this.Source == other.Source &&
            this.Value == other.Value;
        }

        public override bool Equals(object other)
        {
            // A null argument or a filter of another type, such as a joiner, fails the cast and
            // gives false.
            var derivedObj = other as StringQueryFilter;
            if (derivedObj == null)
            {
                return false;
            }

            return this.Equals(derivedObj);
        }

        /// <summary>
        /// Only base fields feed the hash, so equal filters hash alike, while filters that differ
        /// only in predicate, properties, source or value may collide.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();   // to get rid of compiler's warning (we need to compare more code has to be added if/when every its member is added)
        }

        /// <summary>
        /// A string filter has no children, so it is a leaf in the joiner's depth-first walk.
        /// </summary>
        public override void Accept(IVisitor localToAssemblyVisitor)
        {
            localToAssemblyVisitor.VisitStringQueryFilter(this);
        }

        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // LOCAL_SCHEMA is parsed again on each call, and the caller's set gets a new
            // XmlUrlResolver before the schema is added.
            var schema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(schema);
            // The returned name points at the "sq" element in the queries namespace.
            return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The "sq" wrapper is what ReadXml checks for, so output from this method can be read
            // back by ReadXml.
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            this.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        public XmlSchema GetSchema()
        {
            // Callers must use the static GetSchema overload instead.
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        public override void ReadXml(XmlReader xmlReader)
        {
            // Fails fast when the reader is not on an "sq" element rather than reading foreign
            // content.
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
            this.ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement();

        }

        #endregion

        //--------------------------
        //
        // Internal methods
        //
        //--------------------------
        #region Internal methods

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // write base
            base.WriteXmlAsEmbedded(writer);

            // write own
            writer.WriteStartElement(PREDICATE_ELEMENT_NAME);
            // Enums are written as plain numbers.
            writer.WriteValue((int)this.m_predicate);
            writer.WriteEndElement();

            writer.WriteStartElement(SEARCHED_PROPERTIES_ELEMENT_NAME);
            // The flags go out as their combined number, for example Name | Description is written
            // as 3 and All as 7.
            writer.WriteValue((int)this.m_searchedProperties);
            writer.WriteEndElement();

            // An empty m_value, as set by InitializeMembers or the field initializer, is written
            // as an empty v element.
            writer.WriteElementString(VALUE_PROPERTIES_ELEMENT_NAME, this.m_value);

            // Source is written only when it is not MainQuerySource; readers fall back to
            // MainQuerySource when it is missing.
            if (this.Source != SourceEnum.MainQuerySource)
            {
                writer.WriteStartElement(SOURCE_ELEMENT_NAME);
                writer.WriteValue((int)this.Source);
                writer.WriteEndElement();
            }
        }

        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Defaults are restored first, so absent optional elements read back as defaults
            // rather than old values.
            this.InitializeMembers();

            // call base
            base.ReadXmlAsEmbedded(xmlReader);

            // read own
            if (xmlReader.IsStartElement(PREDICATE_ELEMENT_NAME))
            {
                // Each optional element is read only if the reader is positioned on it, so the
                // order here must match the write order p, s, v, s.
                xmlReader.ReadStartElement(PREDICATE_ELEMENT_NAME);
                // The number is cast without a range check; "2" becomes StartsWith, and a value
                // such as 9 is kept as an undefined predicate.
                this.m_predicate = (PredicateEnum)xmlReader.ReadContentAsInt();
                xmlReader.ReadEndElement();
            }

            if (xmlReader.IsStartElement(SEARCHED_PROPERTIES_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(SEARCHED_PROPERTIES_ELEMENT_NAME);
                // Any integer is kept, including bits outside All; "5" becomes Name | Keyword.
                this.m_searchedProperties = (PropertyFlags)xmlReader.ReadContentAsInt();
                xmlReader.ReadEndElement();
            }

            if (xmlReader.IsStartElement(VALUE_PROPERTIES_ELEMENT_NAME))
            {
                // Stored in the field directly, so the Value setter's check for empty text does
                // not apply here.
                this.m_value = xmlReader.ReadElementString(VALUE_PROPERTIES_ELEMENT_NAME);
            }

            // Source and SearchedProperties share the element name "s"; this second check only
            // matches when a later "s" follows the value.
            if (xmlReader.IsStartElement(SOURCE_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement();
                this.Source = (SourceEnum)xmlReader.ReadContentAsInt();
                xmlReader.ReadEndElement();
            }
        }

        /// <summary>
        /// The clone comes from this instance's factory, so a derived factory yields a derived
        /// filter type.
        /// </summary>
        public override QueryFilterBase DeepClone()
        {
            var clone = this.Factory.CreateStringQueryFilter();
            this.InternalDeepCopyTo(clone);

            return clone;
        }

        #endregion

        //--------------------------
        //
        // Private instance fields
        //
        //--------------------------
        #region

        private PropertyFlags m_searchedProperties = PropertyFlags.Name; // default is just Title;

        /// <summary>
        /// Defaults here must match those set in InitializeMembers.
        /// </summary>
        private PredicateEnum m_predicate = PredicateEnum.IsExactly; // default is "IsExactly"

        /// <summary>
        /// A new filter starts with empty text even though the Value setter refuses empty strings.
        /// </summary>
        private string m_value = string.Empty;

        #endregion

        //--------------------------
        //
        // Protected constructor
        //
        //--------------------------
        #region Protected constructor

        protected StringQueryFilter(IElementFactory factory)
            : base(factory)
        {
        }

        #endregion

        //--------------------------
        //
        // Protected methods
        //
        //--------------------------
        #region Protected methods

        protected virtual void DerivedDeepCopyTo(StringQueryFilter target)
        {
        }

        #endregion

        //--------------------------
        //
        // Private methods
        //
        //--------------------------
        #region Private methods

        private void InternalDeepCopyTo(StringQueryFilter target)
        {
            // Base fields are copied first, then this type's fields, and DerivedDeepCopyTo runs
            // last so an override sees a fully filled target.
            this.DeepCopyTo(target);
            target.m_predicate = this.m_predicate;
            target.m_searchedProperties = this.m_searchedProperties;
            // Copied to the field directly, so an empty value is carried into the clone without
            // the setter's exception.
            target.m_value = this.m_value;
            target.Source = this.Source;
            this.DerivedDeepCopyTo(target);
        }

        /// <summary>
        /// Restores the same defaults as the field initializers: Name, IsExactly, empty text and
        /// MainQuerySource.
        /// </summary>
        private void InitializeMembers()
        {
            base.InitializeMembers();
            this.m_searchedProperties = PropertyFlags.Name;
            this.m_predicate = PredicateEnum.IsExactly;
            this.m_value = string.Empty;
            this.Source = SourceEnum.MainQuerySource;
        }

        #endregion

        //-----------------------------------
        //
        // Internal and private
        // constants and top-level attributes
        //
        //-----------------------------------
        #region Internal and private constants and top-level attributes

        const string NAMESPACE = "http://schema.renmevik.com/DCPLibraryCoreQueries";

        /// <summary>
        /// Used both as the wrapper element name for reading and writing and as the element name
        /// returned by the static GetSchema.
        /// </summary>
        internal const string TOP_ELEMENT_NAME = "sq";

        internal const string XSD_TYPE_NAME = "sq";

        const string PREDICATE_ELEMENT_NAME = "p";

        const string SEARCHED_PROPERTIES_ELEMENT_NAME = "s";

        const string VALUE_PROPERTIES_ELEMENT_NAME = "v";
		
        /// <summary>
        /// Same name as SEARCHED_PROPERTIES_ELEMENT_NAME, so the two are told apart only by
        /// position.
        /// </summary>
        const string SOURCE_ELEMENT_NAME = "s";
        /// <summary>
        /// A fragment that refers to tns:qb without defining it, so it must be combined with a
        /// schema that declares qb and binds the tns prefix; the second s has minOccurs 0 to match
        /// the optional source.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='sq'>" +
                "<xs:complexContent mixed='false'>" +
                    "<xs:extension base='tns:qb'>" +
                        "<xs:sequence>" +
                            "<xs:element name='p' type='xs:int'/>" +
                            "<xs:element name='s' type='xs:int'/>" +
                            "<xs:element name='v' type='xs:string'/>" +
                            "<xs:element minOccurs='0' name='s' type='xs:int'/>" +
                        "</xs:sequence>" +
                    "</xs:extension>" +
                "</xs:complexContent>" +
            "</xs:complexType>" +

            "<xs:element name='sq' nillable='true' type='tns:sq' substitutionGroup='tns:qb'/>";

        /// <summary>
        /// The full schema read by the static GetSchema; it declares the abstract qb element with
        /// la and no members, which sq extends and may replace.
        /// </summary>
        const string LOCAL_SCHEMA =
            "<xs:schema xmlns:tns='http://schema.renmevik.com/DCPLibraryCoreQueries' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/DCPLibraryCoreQueries' elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
                "<xs:complexType name='qb'>" +
                    "<xs:sequence>" +
                        "<xs:element name='la' type='xs:string' />" +
                        "<xs:element name='no' type='xs:boolean' />" +
                    "</xs:sequence>" +
                "</xs:complexType>" +
                "<xs:element name='qb' abstract='true' type='tns:qb' />" +
                "<xs:complexType name='sq'>" +
                    "<xs:complexContent mixed='false'>" +
                        "<xs:extension base='tns:qb'>" +
                            "<xs:sequence>" +
                                "<xs:element name='p' type='xs:int'/>" +
                                "<xs:element name='s' type='xs:int'/>" +
                                "<xs:element name='v' type='xs:string'/>" +
                                "<xs:element minOccurs='0' name='s' type='xs:int'/>" +
                            "</xs:sequence>" +
                        "</xs:extension>" +
                    "</xs:complexContent>" +
                "</xs:complexType>" +
                "<xs:element name='sq' nillable='true' type='tns:sq' substitutionGroup='tns:qb'/>" +
            "</xs:schema>";
        #endregion
    }
}
