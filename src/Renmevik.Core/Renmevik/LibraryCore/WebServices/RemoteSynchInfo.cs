using Renmevik.Library.Base;
using System;

using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Renmevik.LibraryCore.WebServices
{
    // Info to be used to revert/synch back a local/remote document or collection
    [XmlSchemaProvider("GetSchemaXXX")]
    public class RemoteSynchInfo : IXmlSerializable
    {
        // Remote info class associated with a collection

        public class CollDocSynchInfo
        {
            // Remote DB Collection id
            public long CollectionId
            {
                get;
                set;
            }

            // Creation date on remote server
            public DateTime CreationDateUTC
            {
                get;
                set;
            }

            /// <summary>
            /// Both values are required. The creation date is expected in UTC.
            /// </summary>
            public CollDocSynchInfo(long collId, DateTime creationDate)
            {
                CollectionId = collId;
                CreationDateUTC = creationDate;
            }
        }

        /// <summary>
        /// Built from consts, so the initialisation order between the static field and the
        /// constants is not a concern.
        /// </summary>
        static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

        /// <summary>
        /// Must match targetNamespace and tns in LOCAL_SCHEMA, otherwise the qualified name
        /// returned by the schema provider would not resolve in the schema.
        /// </summary>
        const string NAMESPACE = "Renmevik.LibraryCore.WebServicesCommon";
        /// <summary>
        /// Matches the global element name and the complex type name declared in the schema.
        /// </summary>
        internal const string TOP_ELEMENT_NAME = "rsi";
        internal const string XSD_TYPE_NAME = "rsi";
        /// <summary>
        /// Single-letter element names are the persisted format. WriteXml, ReadXml and the schema
        /// strings must all be changed together.
        /// </summary>
        const string REMOTEDBID_PROP_ELEM_NAME = "i";
        const string LASTMODIFIEDDATE_PROP_ELEM_NAME = "m";
        /// <summary>
        /// The name "c" is used both for a top-level date in the schema and for the per-link
        /// creation date. ReadXml tells them apart only by position after "l".
        /// </summary>
        const string CREATIONDATE_PROP_ELEM_NAME = "c";
        const string COLLID_PROP_ELEM_NAME = "l";

        // We define a local schema for this class that could, in principle, be embedded
        // in other schemas
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='rsi'><xs:sequence>" +
            "<xs:element name='i' nillable='false' type='xs:long' />" +
            "<xs:element name='c' nillable='false' type='xs:string' minOccurs='0' />" +
            "<xs:element name='m' nillable='false' type='xs:string' />" +
            "<xs:sequence  minOccurs='0' maxOccurs='unbounded'>" +
            "<xs:element name='l' type='xs:long' />" +
            "<xs:element name='c' nillable='false' type='xs:string' />" +
            "</xs:sequence>" +
            "</xs:sequence></xs:complexType>";
        // Construct the fully qualified schema
        const string LOCAL_SCHEMA =
            "<xs:schema xmlns:tns='Renmevik.LibraryCore.WebServicesCommon' xmlns:xs='http://www.w3.org/2001/XMLSchema' " +
            "targetNamespace='Renmevik.LibraryCore.WebServicesCommon' elementFormDefault='qualified' " +
            "attributeFormDefault='unqualified'>" +
            "<xs:complexType name='rsi'><xs:sequence>" +
            "<xs:element name='i' nillable='false' type='xs:long' />" +
            "<xs:element name='c' nillable='false' type='xs:string' minOccurs='0' />" +
            "<xs:element name='m' nillable='false' type='xs:string' />" +
            "<xs:sequence  minOccurs='0' maxOccurs='unbounded'>" +
            "<xs:element name='l' type='xs:long' />" +
            "<xs:element name='c' nillable='false' type='xs:string' />" +
            "</xs:sequence>" +
            "</xs:sequence></xs:complexType>" +
            "<xs:complexType name='cdls'><xs:sequence>" +
            "<xs:element name='d' nillable='false' type='xs:long' />" +
            "<xs:sequence  minOccurs='0'>" +
            "<xs:element name='c' type='xs:long' />" +
            "</xs:sequence>" +
            "</xs:sequence></xs:complexType>" +
            "<xs:element name='rsi' nillable='true' type='tns:rsi' />" +
            "</xs:schema>";

        // Remote DB Document/Collection id
        public long RemoteDBId
        {
            get;
            set;
        }

        // Last modified date on remote server
        public DateTime LastModifiedDateRemoteUTC
        {
            get;
            set;
        }

        // List of collection info. associated with the document/collection
        // For document types it could have multiple (for document shared in multiple collections)
        // For collection types it will have a unique entry
        public List<CollDocSynchInfo> CollectionLinks
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the list lazily, so a snapshot with no links keeps CollectionLinks null.
        /// </summary>
        public void AddCollDocSynchInfo(long collId, DateTime creationDate)
        {
            if (CollectionLinks == null)
            {
                CollectionLinks = new List<CollDocSynchInfo> ();
            }

            CollectionLinks.Add(new CollDocSynchInfo(collId, creationDate));
        }

        // This method needs to be used in order to override the default
        // Schema generation code to support a partial schema: the local schema defined above
        // is messy and does not consume well in web services (doesn't work in .NET and Java)
        // In order to have a clean schema to consume, the schema provider approach must be used.
        public static XmlQualifiedName GetSchemaXXX(XmlSchemaSet schemaSet)
        {
            // Parses the fixed schema on every call and registers it with the set. The returned
            // name must exist in that schema.
            XmlSchema cs = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            // The resolver is set before Add so that schema references can be resolved when the
            // schema is added to the set.
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(cs);
            return QUALIFIED_NAME;
        }

        // Key method to respect the IXmlSerializable abstract contract: we need to write the std XSD
        public XmlSchema GetSchema()
        {
            // The static schema provider named in XmlSchemaProvider is used instead, so this
            // instance method is not expected to be called by the serializer.
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes the id first. ReadXml accepts elements in any order, but the schema declares
            // a sequence.
            writer.WriteStartElement(REMOTEDBID_PROP_ELEM_NAME);
            writer.WriteValue(RemoteDBId);
            writer.WriteEndElement();

            // Creation/modified dates are in UTC
            writer.WriteElementString(LASTMODIFIEDDATE_PROP_ELEM_NAME, TimeToString(LastModifiedDateRemoteUTC));

            // When there are no links, no "l" or "c" elements are written, matching the optional
            // sequence in the schema.
            if (CollectionLinks != null && CollectionLinks.Count > 0)
            {
                foreach (var cdls in CollectionLinks)
                {
                    // Each link is written as an "l" element immediately followed by its "c" date.
                    // ReadXml reads them as a consecutive pair.
                    writer.WriteStartElement(COLLID_PROP_ELEM_NAME);
                    writer.WriteValue(cdls.CollectionId);
                    writer.WriteEndElement();
                    writer.WriteElementString(CREATIONDATE_PROP_ELEM_NAME, TimeToString(cdls.CreationDateUTC));
                }
            }
        }

        public void ReadXml(XmlReader xmlReader)
        {
            // Consumes the wrapper element if present, so the loop then sees the child elements.
            if (xmlReader.IsStartElement())
            {
                xmlReader.ReadStartElement();
            }

            // Links are reset before reading, so deserialising into a reused instance does not
            // append to old links.
            InitializeMembers();
            // Dispatches on each child name until a non-element such as the closing tag is
            // reached. Element order is not enforced here.
            while (true)
            {
                if (xmlReader.IsStartElement(REMOTEDBID_PROP_ELEM_NAME))
                {
                    RemoteDBId = xmlReader.ReadElementContentAsLong();
                }

                // ignore old schema versions
                else if (xmlReader.IsStartElement(CREATIONDATE_PROP_ELEM_NAME))
                {
                    // A standalone "c" not preceded by "l" is discarded, so such a date is lost on
                    // read.
                    xmlReader.Skip();
                }

                // Creation/modified dates are in UTC
                else if (xmlReader.IsStartElement(LASTMODIFIEDDATE_PROP_ELEM_NAME))
                {
                    LastModifiedDateRemoteUTC = StringToTime(xmlReader.ReadElementContentAsString());
                }
                else if (xmlReader.IsStartElement(COLLID_PROP_ELEM_NAME))
                {
                    if (CollectionLinks == null)
                    {
                        CollectionLinks = new List<CollDocSynchInfo>();
                    }

                    // Arguments are evaluated left to right: the id is read first, which advances
                    // the reader onto the following "c" date element.
                    CollectionLinks.Add(new CollDocSynchInfo(xmlReader.ReadElementContentAsLong(), 
                        StringToTime(xmlReader.ReadElementContentAsString())));
                }
                // version skewing can cause other elements to be generated
                else if (xmlReader.IsStartElement())
                {
                    // Unknown elements are skipped, so payloads carrying extra elements from other
                    // versions still load.
                    xmlReader.Skip();
                }
                else
                {
                    // Reached at the end tag or at text. That end tag is consumed after the loop.
                    break;
                }
            }

            // Read end element
            xmlReader.ReadEndElement();
        }

        void InitializeMembers()
        {
            CollectionLinks = null;
        }

        private static string TimeToString(DateTime time)
        {
            // Use ISO 8601 format to convert to string
            return time.ToString("o");
        }

        private static DateTime StringToTime(string time)
        {
            // RoundtripKind keeps the Kind written by "o", so a UTC value such as one ending in
            // "Z" comes back as DateTimeKind.Utc.
            return DateTime.Parse(time, null, DateTimeStyles.RoundtripKind);
         }
    }
}
