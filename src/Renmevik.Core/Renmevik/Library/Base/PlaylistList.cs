/*
 * Holds a list of smart playlists and converts it to and from XML. WriteXml wraps
 * WriteXmlAsEmbedded in a Pll element, which writes one s element per playlist and lets each
 * playlist write its own fields. ReadXml checks for the Pll element, then ReadXmlAsEmbedded clears
 * the list and rebuilds it from the s children. The embedded methods are internal, so other
 * classes in this assembly can nest the list inside their own element.
 */
namespace Renmevik.Library.Base
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    public class PlaylistList : List<SmartPlayList>
    {
        public const int MAX_NUMBER_OF_PLAYLIST_ITEM = 5;
        public const string TOP_ELEMENT_NAME = "Pll"; // "smart play list information";
        internal const string XSD_TYPE_NAME = "Pll";
        private const string SMARTPLAYLIST_ELEM_NAME = "s";
        private static readonly XmlQualifiedName QUALIFIED_NAME = new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        private const string LOCAL_SCHEMA = "<xs:schema " +
                                         "xmlns:tns='" + NAMESPACE + "' " +
                                         "xmlns:xs='http://www.w3.org/2001/XMLSchema' " +
                                         "targetNamespace='" + NAMESPACE + "' " +
                                         "elementFormDefault='qualified' " +
                                         "attributeFormDefault='unqualified'" +
                                         ">" +
                                         "<xs:complexType name='" + XSD_TYPE_NAME + "'>" +
                                         "<xs:sequence>" +
                                              "<xs:element name='" + SMARTPLAYLIST_ELEM_NAME + "' minOccurs='0' maxOccurs='unbounded' type='tns:" + SmartPlayList.XSD_TYPE_NAME + "' />" +
                                          "</xs:sequence>" +
                                       "</xs:extension>" +
                                       "</xs:schema>";

        public PlaylistList()
            : base()
        {

        }

        #region Xml serialization

        public void ReadXml(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
            {
                throw new XmlException(string.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            }
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME);

            ReadXmlAsEmbedded(xmlReader);

            xmlReader.ReadEndElement();
        }
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Clearing first makes the read a full replacement: playlists held before the call are
            // dropped even when the XML holds no s element.
            base.Clear();

            // Loops until the reader is not on a start element, normally the parent's end tag;
            // unknown children are skipped, so a Pll holding an s, an unknown element and another
            // s yields two playlists.
            while (true)
            {
                if (xmlReader.IsStartElement(SMARTPLAYLIST_ELEM_NAME))
                {
                    xmlReader.ReadStartElement();

                    // Each item starts from the default constructor, so its filter and sort
                    // contexts already exist before ReadXmlAsEmbedded fills them.
                    SmartPlayList smartPlayList = new SmartPlayList();
                    smartPlayList.ReadXmlAsEmbedded(xmlReader);
                    xmlReader.ReadEndElement();

                    base.Add(smartPlayList);
                }
                else if (xmlReader.IsStartElement())	// skip unknown nodes inside ourselves
                {
                    xmlReader.Skip();
                }
                else
                {
                    break;
                }
            }
        }
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            // A full end tag keeps an empty list as an open and close pair, which the
            // ReadStartElement and ReadEndElement pair in ReadXml expects.
            writer.WriteFullEndElement();
        }
        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            foreach (SmartPlayList smartPlayList in this)
            {
                writer.WriteStartElement(SMARTPLAYLIST_ELEM_NAME);

                smartPlayList.WriteXmlAsEmbedded(writer);

                writer.WriteEndElement();
            }
        }

        #endregion Xml serialization
    }
}
