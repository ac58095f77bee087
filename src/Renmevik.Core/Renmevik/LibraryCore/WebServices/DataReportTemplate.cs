/*
 * Describes a data report template by id, name, kind, access location and UI settings, and
 * serializes it to and from XML with short element names. WriteXml can leave out the id, name and
 * kind through baseAlso, and ReadXml reads each element only when it appears in that same order,
 * otherwise keeping constructor defaults.
 */
using System.Xml;

namespace Renmevik.LibraryCore.WebServices
{
    public class DataReportTemplate
    {
        public DataReportTemplate()
        {
            Initialize();
        }

        /// <summary>
        /// Written as its integer value, so Collection is 0 and SingleMatch 1; reordering members
        /// changes how stored XML is read.
        /// </summary>
        public enum KindEnum
        {
            Collection,
            SingleMatch
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public KindEnum Kind { get; set; }
        /// <summary>
        /// Both nested objects are created in Initialize and their setters are private, so within
        /// this class they are assigned only there.
        /// </summary>
        public DataReportTemplateAccessLocation AccessLocation { get; private set; }
        public DataReportUISettings UISettings { get; private set; }

        /// <summary>
        /// baseAlso false writes only the access location and UI settings; with baseAlso true the
        /// id and the kind as an integer are always written, while the name is skipped if null or
        /// empty.
        /// </summary>
        public void WriteXml(XmlWriter writer, bool asEmbedded = false, bool baseAlso = true)
        {
            if (!asEmbedded)
                writer.WriteStartElement(TOP_ELEMENT);

            if (baseAlso)
            {
                writer.WriteStartElement(ID_ELEMENT_NAME);
                writer.WriteValue(this.Id);
                writer.WriteEndElement();

                if (!string.IsNullOrEmpty(this.Name))
                    writer.WriteElementString(NAME_ELEMENT_NAME, this.Name);

                writer.WriteStartElement(KIND_ELEMENT_NAME);
                writer.WriteValue((int)this.Kind);
                writer.WriteEndElement();
            }

            // Full end elements keep explicit closing tags for the nested objects, which the
            // ReadStartElement and ReadEndElement pair in ReadXml relies on.
            writer.WriteStartElement(ACCESS_LOCATION_ELEMENT_NAME);
            this.AccessLocation.WriteXml(writer, true);
            writer.WriteFullEndElement();

            writer.WriteStartElement(UISETTINGS_ELEMENT_NAME);
            this.UISettings.WriteXml(writer, true);
            writer.WriteFullEndElement();

            if (!asEmbedded)
                writer.WriteEndElement();
        }

        /// <summary>
        /// An element out of order is not read by its check and falls to the skip loop, so a k
        /// after al leaves Kind at its current value, SingleMatch on a new instance.
        /// </summary>
        public void ReadXml(XmlReader reader, bool asEmbedded = false)
        {
            if (!asEmbedded)
            {
                if (!reader.IsStartElement(TOP_ELEMENT))
                    throw new XmlException(string.Format("Invalid top element {0} missing", TOP_ELEMENT));
                reader.ReadStartElement(); // top element
            }

            if (reader.IsStartElement(ID_ELEMENT_NAME))
                this.Id = reader.ReadElementContentAsInt();

            if (reader.IsStartElement(NAME_ELEMENT_NAME))
                this.Name = reader.ReadElementContentAsString();

            if (reader.IsStartElement(KIND_ELEMENT_NAME))
                this.Kind = (KindEnum)reader.ReadElementContentAsInt();

            if (reader.IsStartElement(ACCESS_LOCATION_ELEMENT_NAME))
            {
                reader.ReadStartElement(); // accessLocation element;
                this.AccessLocation.ReadXml(reader, true);
                reader.ReadEndElement();
            }

            if (reader.IsStartElement(UISETTINGS_ELEMENT_NAME))
            {
                reader.ReadStartElement(); // uiSettings element;
                this.UISettings.ReadXml(reader, true);
                reader.ReadEndElement();
            }

            while (reader.IsStartElement()) // skip unknown
                reader.Skip();

            if (!asEmbedded)
                reader.ReadEndElement(); // top element
        }

        private void Initialize()
        {
            // SingleMatch is the kind kept when the XML has no k element.
            this.Kind = KindEnum.SingleMatch;
            this.AccessLocation = new DataReportTemplateAccessLocation();
            this.UISettings = new DataReportUISettings();
        }

        private const string TOP_ELEMENT = "drt";
        private const string ID_ELEMENT_NAME = "i";
        private const string NAME_ELEMENT_NAME = "n";
        private const string KIND_ELEMENT_NAME = "k";
        private const string UISETTINGS_ELEMENT_NAME = "uis";

        private const string ACCESS_LOCATION_ELEMENT_NAME = "al";
    }
}
