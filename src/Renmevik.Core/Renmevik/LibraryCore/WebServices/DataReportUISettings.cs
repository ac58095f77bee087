/*
 * Writes and reads report UI settings, a height and a paging flag, as XML, either under its own
 * top element or, with asEmbedded, inside an element the caller opens and closes.
 */
using System.Xml;

namespace Renmevik.LibraryCore.WebServices
{   
	public class DataReportUISettings
	{
        private const string TOP_ELEMENT                = "druis";
        private const string HEIGHT_ELEMENT_NAME        = "h";
        private const string SHOW_PAGING_ELEMENT_NAME   = "p";
        #region Public Properties

		public int Height { get; set; }
		public bool ShowPaging { get; set; }

        #endregion

        #region Serialization Methods

        public void WriteXml(XmlWriter writer, bool asEmbedded = false)
        {
			if (!asEmbedded)
				writer.WriteStartElement(TOP_ELEMENT);

			writer.WriteStartElement(HEIGHT_ELEMENT_NAME);
			writer.WriteValue(Height);
			writer.WriteEndElement();

			writer.WriteStartElement(SHOW_PAGING_ELEMENT_NAME);
			// Written in XML boolean form, which ReadElementContentAsBoolean reads back.
			writer.WriteValue(ShowPaging);
			writer.WriteEndElement();

            if (!asEmbedded)
				writer.WriteEndElement();
        }
		
		public void ReadXml(XmlReader reader, bool asEmbedded = false)
        {
            // Outside embedded mode the reader must sit on the top element, or an XmlException is
            // thrown.
            if (!asEmbedded && !reader.IsStartElement(TOP_ELEMENT))
                throw new XmlException(string.Format("Invalid top element {0} missing", TOP_ELEMENT));

            if (!asEmbedded)
                reader.ReadStartElement(TOP_ELEMENT);

			// A missing element leaves the property unchanged rather than failing.
			if (reader.IsStartElement(HEIGHT_ELEMENT_NAME))
				Height = reader.ReadElementContentAsInt();

			if (reader.IsStartElement(SHOW_PAGING_ELEMENT_NAME))
				ShowPaging = reader.ReadElementContentAsBoolean();

            // Any further child elements, known or not, are skipped so the end tag can then be
            // read.
            while (reader.IsStartElement())
            {
                reader.Skip();
            }

            if (!asEmbedded)
                reader.ReadEndElement();
        }
        #endregion
	}
}
