namespace Renmevik.Library.Base
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// A collection of <see cref="SmartPlayList"/>. This list is not shared.
    /// </summary>
    [XmlSchemaProvider("GetSchema")]
    public class PlaylistList : List<SmartPlayList>, IXmlSerializable
    {
        // Xml related members
        public const string TOP_ELEMENT_NAME = "Pll";
        /// <summary>
        /// Each playlist is wrapped in an 's' element; SmartPlayList.ReadXml consumes that wrapper
        /// when reading.
        /// </summary>
        private const string SMARTPLAYLIST_ELEM_NAME = "s";

        internal const string XSD_TYPE_NAME = "Pll";
        /// <summary>
        /// Same namespace as SmartPlayList; the local schema below declares no types.
        /// </summary>
        private const string NAMESPACE = "http://schema.vendor.example/2007/10/DCPLibraryCoreBase";
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);

        private const string LOCAL_SCHEMA =
             "<xs:schema xmlns:tns='http://schema.vendor.example/2007/10/DCPLibraryCoreBase' " +
             "xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.vendor.example/2007/10/DCPLibraryCoreBase' " +
             "elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
             "</xs:schema>";

        #region Xml Serailization
        /// <summary>
        /// Gets the XML schema.
        /// </summary>
        /// <param name="schemaSet">The schema set.</param>
        /// <returns>The xml qualified name.</returns>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            // The lookup uses 'Pll', but the local schema declares no such type, so this check
            // alone never finds the type after the local schema is added.
            foreach (XmlSchema schema in schemaSet.Schemas(NAMESPACE))
            {
                if (schema.SchemaTypes[QUALIFIED_NAME] != null)
                {
                    return QUALIFIED_NAME;
                }
            }

            XmlSchema localSchema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);
            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(localSchema);

            return QUALIFIED_NAME;
        }

        /// <summary>
        /// Do not use this method.
        /// </summary>
        /// <returns>Nothing since it throws an exception.</returns>
        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        public void ReadXml(XmlReader xmlReader)
        {
            // ReadStartElement throws if the reader is not positioned on a start element.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement();
            if (isEmptyElement)
            {
                this.Clear();
                return;
            }

            this.ReadXmlAsEmbedded(xmlReader);

            xmlReader.ReadEndElement();
        }

        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Writes playlists in list order; reading adds them in document order, so the order
            // survives a round trip.
            foreach (SmartPlayList smr in this)
            {
                writer.WriteStartElement(SMARTPLAYLIST_ELEM_NAME);
                smr.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads xml as embedded.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Expects an empty list. Clear still runs in builds where Debug.Assert is compiled
            // out, so existing items are dropped.
            Debug.Assert(this.Count == 0);
            this.Clear();

            while (true)
            {
                if (xmlReader.IsStartElement(SMARTPLAYLIST_ELEM_NAME))
                {
                    SmartPlayList smartplaylist = new SmartPlayList();
                    // Each new playlist starts from constructor defaults; ReadXml then resets it
                    // again through InitializeMembers before reading.
                    smartplaylist.ReadXml(xmlReader);
                    this.Add(smartplaylist);
                }
                else if (xmlReader.IsStartElement())
                {
                    xmlReader.Skip();
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Does a full write xml: that is calling WriteStartElemenet(), WriteXml() and WriteEndElement()
        /// </summary>
        /// <param name="writer"></param>
        internal void FullWriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            this.WriteXml(writer);
            // A full end tag writes an explicit end element even for an empty list.
            writer.WriteFullEndElement();
        }
        #endregion Xml Serailization
    }
}
