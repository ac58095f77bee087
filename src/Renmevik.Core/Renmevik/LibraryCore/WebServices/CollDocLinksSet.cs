using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Renmevik.LibraryCore.WebServices
{   
    /// <summary>
    /// Maps document ids to the collection ids linked to them, with hand-written XML: each d
    /// element is followed by its c elements, e.g. d=10,c=1,c=2,d=11,c=3.
    /// </summary>
    [XmlSchemaProvider("GetSchemaXXX")]
    public class CollDocLinksSet : IXmlSerializable
    {
        private const string NAMESPACE = "Renmevik.LibraryCore.WebServicesCommon";
        internal const string TOP_ELEMENT_NAME = "cdls";

        internal const string XSD_TYPE_NAME = "cdls";
        private const string DOCID_PROP_ELEM_NAME = "d";
        private const string COLLID_PROP_ELEM_NAME = "c";

        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);

        // although there is no "all" item created here, "sequence" type is
        // created after "<xs:sequence>" element, that is why it does not verify
        internal const string LOCAL_SCHEMA_CORE =
            "<xs:complexType name='" + XSD_TYPE_NAME + "'>"
                + "<xs:sequence>"
                    + "<xs:element name='" + DOCID_PROP_ELEM_NAME + "' nillable='false' type='xs:long' />"
                    + "<xs:sequence  minOccurs='0'>"
                        + "<xs:element name='" + COLLID_PROP_ELEM_NAME + "' type='xs:long' />"
                    + "</xs:sequence>"
                + "</xs:sequence>"
            + "</xs:complexType>";

        private const string LOCAL_SCHEMA =
            "<xs:schema xmlns:tns='" + NAMESPACE + "' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='" + NAMESPACE + "' elementFormDefault='qualified' attributeFormDefault='unqualified'>"
                + LOCAL_SCHEMA_CORE
                + "<xs:element name='"+TOP_ELEMENT_NAME+"' nillable='true' type='tns:"+ XSD_TYPE_NAME + "' />"
            + "</xs:schema>";
        
        public CollDocLinksSet()
        {
            InitializeMembers();
        }

        #region Public Properties

        public Dictionary<long, long[]> LinksByDoc { get; private set; }

        #endregion

        /// <summary>
        /// Union of all linked collection ids; null arrays are skipped and duplicates across
        /// documents collapse.
        /// </summary>
        public HashSet<long> GetCollectionSet()
        {
            var collSet = new HashSet<long>();
            foreach (var pair in LinksByDoc)
            {
                if (pair.Value != null)
                {
                    foreach (var collId in pair.Value)
                        collSet.Add(collId);
                }
            }

            return collSet;
        }

        /// <summary>
        /// Replaces all links; the sets are copied into arrays, so later changes to the caller's
        /// sets are not seen. A null links argument throws after the existing links are cleared.
        /// </summary>
        public void SetLinks(Dictionary<long, HashSet<long>> links)
        {
            LinksByDoc.Clear();
            foreach (var pair in links)
            {
                var arr = new long[pair.Value.Count];
                pair.Value.CopyTo(arr);
                LinksByDoc.Add(pair.Key, arr);
            }
        }

        #region Serialization methods

        /// <summary>
        /// Named by XmlSchemaProvider; it registers the local schema and returns the type name used
        /// for this class in generated contracts.
        /// </summary>
        public static XmlQualifiedName GetSchemaXXX(XmlSchemaSet schemaSet)
        {
            var txtReader = new StringReader(LOCAL_SCHEMA);
            var xs = XmlSchema.Read(txtReader, null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(xs);
            return QUALIFIED_NAME;
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var pair in LinksByDoc)
            {
                writer.WriteStartElement(DOCID_PROP_ELEM_NAME);
                writer.WriteValue(pair.Key);
                writer.WriteEndElement();

                // A null array here throws, unlike GetCollectionSet, so every entry must hold an
                // array when writing.
                foreach (var collId in pair.Value)
                {
                    writer.WriteStartElement(COLLID_PROP_ELEM_NAME);
                    writer.WriteValue(collId);
                    writer.WriteEndElement();
                }
            }
        }

		public XmlSchema GetSchema()
		{
			// Docs say: "This method is reserved. If you want to apply a custom
			// schema, use the static GetSchema() method with the
			// XmlSchemaProvider attribute on the implementing type."

			throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
		}

        public void ReadXml(XmlReader xmlReader)
        {
            // Captured before ReadStartElement moves past the element, as afterwards the flag no
            // longer describes it.
            bool isEmptyElement = xmlReader.IsEmptyElement;

            // Next, move to the element that has to be read (if there
            // is the one)
            xmlReader.ReadStartElement();

            // if is an xsi:nil, there is nothing else to do
            if (isEmptyElement)
                return;

            // Existing entries are kept, not cleared, so reading into a filled instance merges; a
            // repeated document id throws on Add.
            InitializeMembers();

            // now lets fill it...
            var collIds = new List<long>();
            while (xmlReader.IsStartElement(DOCID_PROP_ELEM_NAME))
            {
                var docId = xmlReader.ReadElementContentAsLong();

                collIds.Clear();
                while (xmlReader.IsStartElement(COLLID_PROP_ELEM_NAME)) {
                    collIds.Add(xmlReader.ReadElementContentAsLong());
                }

                // Documents with no collections are dropped, so such an entry written out does not
                // survive a round trip.
                if (collIds.Count > 0)
                    LinksByDoc.Add(docId, collIds.ToArray());
            }

            // Read the rest of this XML element, including its end element.
            // ReadXml() is required to fully read the element which was started for
            // this particular entity type, including the end element.
            xmlReader.ReadEndElement();
        }

        #endregion
        #region Private/Helper methods

        private void InitializeMembers()
        {
            if (LinksByDoc == null)
                LinksByDoc = new Dictionary<long, long[]>();
        }

        #endregion

    }
}
