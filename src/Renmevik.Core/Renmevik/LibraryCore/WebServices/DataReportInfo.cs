/*
 * Holds a report's Power BI report id, validity state, UI settings and last refresh time, and
 * writes and reads them as XML under short element names. ReadXml expects elements in the order
 * WriteXml writes them, and asEmbedded lets a caller own the wrapping element in both directions.
 */
using System;
using System.Xml;

namespace Renmevik.LibraryCore.WebServices
{
    public class DataReportInfo
    {
        /// <summary>
        /// Sets defaults so UISettings is not null on a new instance and elements absent from the
        /// XML keep known values.
        /// </summary>
        public DataReportInfo()
        {
            Initialize();
        }
        public long MatchId { get; set; }
        public string PowerBIReportId { get; set; }
        public int ValidityState { get; set; }
        public DataReportUISettings UISettings { get; set; }
        public DateTime LastRefreshTimeUTC { get; set; }

        /// <summary>
        /// With asEmbedded true the caller has already written the enclosing element; the report id
        /// is left out when null or empty, and MatchId is neither written here nor read back.
        /// </summary>
        public void WriteXml(XmlWriter writer, bool asEmbedded = false)
        {
            if(!asEmbedded)
                writer.WriteStartElement(TOP_ELEMENT);

            if(!string.IsNullOrEmpty(this.PowerBIReportId))
                writer.WriteElementString(POWERBI_REPORT_ID_ELEMENT_NAME, this.PowerBIReportId);

            // WriteFullEndElement keeps an explicit end tag even when the settings write nothing,
            // which ReadXml needs because it pairs ReadStartElement with ReadEndElement.
            writer.WriteStartElement(UISETTINGS_ELEMENT_NAME);
            this.UISettings.WriteXml(writer, true);
            writer.WriteFullEndElement();

            writer.WriteStartElement(VALIDITY_STATE_ELEMENT_NAME);
            writer.WriteValue(this.ValidityState);
            writer.WriteFullEndElement();

            writer.WriteStartElement(LAST_REFRESH_TIME_UTC_ELEMENT_NAME);
            writer.WriteValue(this.LastRefreshTimeUTC);
            writer.WriteFullEndElement();

            if(!asEmbedded)
                writer.WriteEndElement();
        }
        /// <summary>
        /// Each element is optional but checked only in write order, so one found out of place
        /// falls to the skip loop: a vs before uis leaves uis unread and UISettings at its default.
        /// </summary>
        public void ReadXml(XmlReader reader, bool asEmbedded = false)
        {
            if(!asEmbedded)
            {
                if(!reader.IsStartElement(TOP_ELEMENT))
                    throw new XmlException(string.Format("Invalid top element {0} missing", TOP_ELEMENT));
                reader.ReadStartElement(); // top element
            }

            if(reader.IsStartElement(POWERBI_REPORT_ID_ELEMENT_NAME))
                this.PowerBIReportId = reader.ReadElementContentAsString();

            if(reader.IsStartElement(UISETTINGS_ELEMENT_NAME))
            {
                reader.ReadStartElement(); // uiSettings element;
                this.UISettings.ReadXml(reader, true);
                reader.ReadEndElement();
            }

            if(reader.IsStartElement(VALIDITY_STATE_ELEMENT_NAME))
                this.ValidityState = reader.ReadElementContentAsInt();

            if(reader.IsStartElement(LAST_REFRESH_TIME_UTC_ELEMENT_NAME))
                this.LastRefreshTimeUTC = reader.ReadElementContentAsDateTime();

            // Remaining child elements are skipped so the reader stands at the closing tag
            // ReadEndElement expects.
            while(reader.IsStartElement()) // skip unknown
                reader.Skip();

            if(!asEmbedded)
                reader.ReadEndElement(); // top element
        }

        private void Initialize()
        {
            this.UISettings = new DataReportUISettings();
            this.ValidityState = 0;
            this.LastRefreshTimeUTC = DateTime.MinValue;
        }
        
        private const string TOP_ELEMENT = "dri"; // for data report info

        private const string POWERBI_REPORT_ID_ELEMENT_NAME = "n";
        private const string UISETTINGS_ELEMENT_NAME = "uis";
        private const string LAST_REFRESH_TIME_UTC_ELEMENT_NAME = "lrt";
        private const string VALIDITY_STATE_ELEMENT_NAME = "vs";
    }
}
