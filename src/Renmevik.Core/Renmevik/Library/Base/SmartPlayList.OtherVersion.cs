namespace Renmevik.Library.Base
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Save a query in a playlist
    /// </summary>
    [XmlSchemaProvider("GetSchema")]
    public class SmartPlayList : IXmlSerializable
    {
        /// <summary>
        /// This is the max number of items that can be returned by the query
        /// </summary>
        public const int MAX_RESULT_ITEM_COUNT_LIMIT = 200;

        /// <summary>
        /// Stored as given; null is allowed and is never written to XML.
        /// </summary>
        private string m_rootMediaDir;
        /// <summary>
        /// Kept at or below MAX_RESULT_ITEM_COUNT_LIMIT by the property setter; the constructors
        /// assign the field directly with the limit itself.
        /// </summary>
        private int m_maxResultItemCount;
        private string m_name = string.Empty;
        private DateTimeOffset m_modifiedDate;
        /// <summary>
        /// Not read, written or copied anywhere in this class.
        /// </summary>
        private DCPReference m_dcpRef = new DCPReference();
        private DateTimeOffset m_creationDate;
        private string m_description;

        // Xml related members
        public const string TOP_ELEMENT_NAME = "spl";
        /// <summary>
        /// Element names are one or two letters to keep the stored XML compact; they must match the
        /// element names in LOCAL_SCHEMA.
        /// </summary>
        private const string NAME_ELEM_NAME = "n";
        private const string QUERY_ELEM_NAME = "q";
        private const string DESCRIPTION_ELEM_NAME = "d";
        private const string OWNERACCOUNT_ELEM_NAME = "o";
        private const string MAXRESULTITEMCOUNT_ELEM_NAME = "ic";
        private const string MEDIAROOTDIR_ELEM_NAME = "mrd";
        private const string THUMBNAIL_ELEM_NAME = "t";
        private const string CREATIONDATE_ELEM_NAME = "c";
        private const string MODIFIEDDATE_ELEM_NAME = "m";

        /// <summary>
        /// Shared with PlaylistList; GetSchema looks up types under this namespace, so both must
        /// change together.
        /// </summary>
        private const string NAMESPACE = "http://schema.vendor.example/2007/10/DCPLibraryCoreBase";
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

        internal const string XSD_TYPE_NAME = "spl";
        /// <summary>
        /// Declares the 'smqu' type used by the 'q' element as well as 'spl'. Element order here
        /// matches the order WriteXml emits.
        /// </summary>
        private const string LOCAL_SCHEMA =
            "<xs:schema xmlns:tns='http://schema.vendor.example/2007/10/DCPLibraryCoreBase' " +
            "xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.vendor.example/2007/10/DCPLibraryCoreBase' " +
            "elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
              "<xs:complexType name='smqu'>" + // Renmevik.Library.Base.SmartQuery
                "<xs:sequence>" +
                  "<xs:element name='n' minOccurs='0' nillable='true' type='xs:string' />" +
                  "<xs:element name='ct' minOccurs='0' nillable='true' type='xs:string' />" +
                  "<xs:element name='ik' type='xs:int' />" +
                "</xs:sequence>" +
              "</xs:complexType>" +
              "<xs:complexType name='spl'>" + // Renmevik.Library.Base.SmartPlayList
                "<xs:sequence>" +
                  "<xs:element name='n' minOccurs='0' nillable='true' type='xs:string' />" +
                  "<xs:element name='q' nillable='true' type='tns:smqu' />" +
                  "<xs:element name='ic' type='xs:int' />" +
                  "<xs:element name='mrd' minOccurs='0' nillable='true' type='xs:string' />" +
                  "<xs:element name='d' minOccurs='0' nillable='true' type='xs:string' />" +
                  "<xs:element name='o' minOccurs='0' nillable='true' type='xs:int' />" +
                  "<xs:element name='t' minOccurs='0' nillable='true' type='xs:string' />" +
                  "<xs:element name='c' type='xs:long' />" +
                  "<xs:element name='m' type='xs:long' />" +
                "</xs:sequence>" +
              "</xs:complexType>" +
            "</xs:schema>";

        /// <summary>
        /// Constructor
        /// </summary>
        public SmartPlayList()
        {
            InitializeMembers();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the playlist</param>
        /// <param name="query">Saved query</param>
        public SmartPlayList(string name, SmartQuery query = null)
            : this()
        {
            // Name is never null; a null name becomes an empty string.
            this.Name = name ?? string.Empty;
            this.Query = query ?? new SmartQuery();
            // UtcNow has a zero offset, so the UTC-only setters accept it.
            this.CreationDate = DateTimeOffset.UtcNow;
            this.ModifiedDate = DateTimeOffset.UtcNow;
            m_maxResultItemCount = SmartPlayList.MAX_RESULT_ITEM_COUNT_LIMIT;
        }

        /// <summary>
        /// Creates a deep clone of this for the specified target.
        /// </summary>
        /// <param name="target">Target where properties should be cloned.</param>
        /// <exception cref="ArgumentNullException"><paramref name="target"/> is <see langword="null"/>.</exception>
        public void DeepCopyTo(SmartPlayList target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // deep copy
            target.Name = this.Name;
            // Copies into the target's existing Query instead of replacing it, since Query has a
            // private setter.
            this.Query.DeepCopyTo(target.Query);

            // shallow copy
            target.MaxResultItemCount = this.MaxResultItemCount;

            // The target gets a fresh modified time rather than the source's; creation date is not
            // copied.
            target.ModifiedDate = DateTimeOffset.UtcNow;
            target.Thumbnail = this.Thumbnail;
            target.OwnerAccountId = this.OwnerAccountId;
            target.Description = this.Description;
        }

        /// <summary>
        /// Gets or sets the friendly name of the playlist.
        /// </summary>
        public string Name
        {
            get { return m_name; }

            set { m_name = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the description of the playlist.
        /// </summary>
        public string Description
        {
            get { return m_description; }

            set { m_description = value; }
        }

        /// <summary>
        /// Gets or sets the search query execution criteria.
        /// </summary>
        public SmartQuery Query { get; private set; }

        /// <summary>
        /// Gets the Pool ID if any.
        /// </summary>
        public long? PoolId
        {
            // Null when the query has no Context or the context has no pool.
            get { return this.Query.Context?.PoolId; }
        }

        /// <summary>
        /// Gets or sets the maximum number of items. (Limited to 200 items)
        /// </summary>
        public int MaxResultItemCount
        {
            get { return m_maxResultItemCount; }

            // Only the upper bound is enforced: 500 is stored as 200, while 0 or a negative value
            // is kept as given.
            set
            {
                m_maxResultItemCount = value;
                if (m_maxResultItemCount > SmartPlayList.MAX_RESULT_ITEM_COUNT_LIMIT)
                {
                    m_maxResultItemCount = SmartPlayList.MAX_RESULT_ITEM_COUNT_LIMIT;
                }
            }
        }

        /// <summary>
        /// Gets or sets the media root dir.
        /// </summary>
        public string MediaRootDir
        {
            get { return m_rootMediaDir; }

            set { m_rootMediaDir = value; }
        }

        /// <summary>
        /// Gets or sets the relative or absolute file path to the preview image.
        /// </summary>
        public string Thumbnail { get; set; }

        /// <summary>
        /// Gets or sets the timestamp of when this was created.
        /// </summary>
        /// <exception cref="LibraryCoreBaseException">Timestamp is not in UTC.</exception>
        public DateTimeOffset CreationDate
        {
            get { return m_creationDate; }

            set
            {
                // Any non-zero offset is rejected, even when the instant is the same; for example
                // 10:00+02:00 throws and 08:00+00:00 is accepted.
                if (value.Offset != TimeSpan.Zero)
                {
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_TIME_MUST_BE_UTC);
                }

                m_creationDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the timestamp of when this was modified.
        /// </summary>
        /// <exception cref="LibraryCoreBaseException">Timestamp is not in UTC.</exception>
        public DateTimeOffset ModifiedDate
        {
            get { return m_modifiedDate; }

            set
            {
                // Same UTC-only rule as CreationDate.
                if (value.Offset != TimeSpan.Zero)
                {
                    throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_TIME_MUST_BE_UTC);
                }

                m_modifiedDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the optional owner account ID.
        /// </summary>
        public int? OwnerAccountId { get; set; }

        /// <summary>
        /// Initializes all members.
        /// </summary>
        private void InitializeMembers()
        {
            this.Name = string.Empty;
            this.Query = new SmartQuery();
            this.CreationDate = DateTimeOffset.UtcNow;
            this.ModifiedDate = DateTimeOffset.UtcNow;
            m_maxResultItemCount = SmartPlayList.MAX_RESULT_ITEM_COUNT_LIMIT;
            this.Thumbnail = null;
            this.MediaRootDir = null;
            m_description = null;
        }

        #region Xml Serailization
        /// <summary>
        /// Gets the XML schema.
        /// </summary>
        /// <param name="schemaSet">The schema set.</param>
        /// <returns>The xml qualified name.</returns>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // Returns early if a schema in the set already defines this type, so the local schema
            // is added at most once per set.
            foreach (XmlSchema schema in schemaSet.Schemas(NAMESPACE))
            {
                if (schema.SchemaTypes[QUALIFIED_NAME] != null)
                {
                    return QUALIFIED_NAME;
                }
            }

            XmlSchema localSchema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            // Replaces the resolver on the caller's schema set, not just for this call.
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(localSchema);

            return QUALIFIED_NAME;
        }

        /// <summary>
        /// Do not use this method.
        /// </summary>
        /// <returns>Nothing since it throws exception.</returns>
        public XmlSchema GetSchema()
        {
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        public void ReadXml(XmlReader xmlReader)
        {
            // Consumes the wrapper element whose name is chosen by the caller, for example 's' in
            // PlaylistList or 'spl' from FullWriteXml.
            xmlReader.ReadStartElement();

            this.ReadXmlAsEmbedded(xmlReader);

            xmlReader.ReadEndElement();
        }

        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Null and empty optional strings are left out, so on read they come back as
            // InitializeMembers defaults.
            if (!string.IsNullOrEmpty(m_name))
            {
                writer.WriteElementString(NAME_ELEM_NAME, m_name);
            }

            writer.WriteStartElement(QUERY_ELEM_NAME);
            this.Query.WriteXml(writer);
            // A full end tag keeps 'q' from being written as a self-closing element when the query
            // writes nothing.
            writer.WriteFullEndElement();

            writer.WriteStartElement(MAXRESULTITEMCOUNT_ELEM_NAME);
            writer.WriteValue(m_maxResultItemCount);
            writer.WriteEndElement();

            if (!string.IsNullOrEmpty(m_rootMediaDir))
            {
                writer.WriteElementString(MEDIAROOTDIR_ELEM_NAME, m_rootMediaDir);
            }

            if (!string.IsNullOrEmpty(m_description))
            {
                writer.WriteElementString(DESCRIPTION_ELEM_NAME, m_description);
            }

            if (this.OwnerAccountId.HasValue)
            {
                writer.WriteStartElement(OWNERACCOUNT_ELEM_NAME);
                writer.WriteValue(this.OwnerAccountId.Value);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(this.Thumbnail))
            {
                writer.WriteElementString(THUMBNAIL_ELEM_NAME, this.Thumbnail);
            }

            writer.WriteStartElement(CREATIONDATE_ELEM_NAME);
            // Dates are written as a tick count rather than xs:dateTime text; ReadXmlAsEmbedded
            // turns the ticks back into a zero-offset value. The offset itself is not written,
            // which is fine because the setters only accept UTC.
            writer.WriteValue(this.CreationDate.Ticks);
            writer.WriteEndElement();

            writer.WriteStartElement(MODIFIEDDATE_ELEM_NAME);
            writer.WriteValue(m_modifiedDate.Ticks);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Does a full write xml: that is calling WriteStartElemenet(), WriteXml() and WriteEndElement()
        /// </summary>
        /// <param name="writer"></param>
        public void FullWriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            this.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads xml as embedded.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Elements may come in any order and unknown ones are skipped. The loop stops at the
            // first node that is not a start element, normally the parent's end tag.
            this.InitializeMembers();

            while (true)
            {
                if (xmlReader.IsStartElement(NAME_ELEM_NAME))
                {
                    // A self-closing or empty 'n' element becomes an empty string.
                    this.Name = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(QUERY_ELEM_NAME))
                {
                    // Reads into the Query that InitializeMembers just created.
                    this.Query.ReadXml(xmlReader);
                }
                else if (xmlReader.IsStartElement(MAXRESULTITEMCOUNT_ELEM_NAME))
                {
                    // Goes through the setter, so a stored count above the limit is capped when
                    // read.
                    this.MaxResultItemCount = xmlReader.ReadElementContentAsInt();
                }
                else if (xmlReader.IsStartElement(MEDIAROOTDIR_ELEM_NAME))
                {
                    this.MediaRootDir = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(THUMBNAIL_ELEM_NAME))
                {
                    this.Thumbnail = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(CREATIONDATE_ELEM_NAME))
                {
                    this.CreationDate = new DateTimeOffset(xmlReader.ReadElementContentAsLong(), TimeSpan.Zero);
                }
                else if (xmlReader.IsStartElement(DESCRIPTION_ELEM_NAME))
                {
                    // An empty 'd' element is read as an empty string, while a missing one stays
                    // null.
                    m_description = xmlReader.ReadElementContentAsString();
                }
                else if (xmlReader.IsStartElement(OWNERACCOUNT_ELEM_NAME))
                {
                    OwnerAccountId = xmlReader.ReadElementContentAsInt();
                }
                else if (xmlReader.IsStartElement(MODIFIEDDATE_ELEM_NAME))
                {
                    // Assigns the field directly; because the offset is zero, the result is the
                    // same as going through the setter.
                    m_modifiedDate = new DateTimeOffset(xmlReader.ReadElementContentAsLong(), TimeSpan.Zero);
                }
                else if (xmlReader.IsStartElement())
                {
                    // Skip jumps over the whole unknown element, including its children, so the
                    // loop can continue.
                    xmlReader.Skip();
                }
                else
                {
                    break;
                }
            }
        }
        #endregion Xml Serailization
    }
}
