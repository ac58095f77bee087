/*
 * Writes and reads a report template's access location as small XML elements, either wrapped in
 * its own top element or, with asEmbedded, inside an element the caller opens and closes. ReadXml
 * expects the element order that WriteXml produces.
 */
using System.Xml;

namespace Renmevik.LibraryCore.WebServices
{   
	public class DataReportTemplateAccessLocation
	{
        /// <summary>
        /// Stored as the enum's integer value, so reordering or inserting members changes what
        /// existing XML means; AmazonS3, for example, is written as 2.
        /// </summary>
        public enum AccessTypeEnum
        {
            FileSystem,
            PowerBI,
            AmazonS3,
        }

        private const string TOP_ELEMENT_NAME           = "drtal";
        private const string ACCESS_KIND_ELEMENT_NAME   = "a";
        private const string KEY_ELEMENT_NAME           = "k";
        private const string PATH_ELEMENT_NAME          = "p";

        #region Public Properties

        public AccessTypeEnum AccessType { get; set; }
        public string Key { get; set; }
        public string Path { get; set; }
        #endregion

        #region Serialization Methods

        public void WriteXml(XmlWriter writer, bool asEmbedded = false)
        {
			if (!asEmbedded)
				writer.WriteStartElement(TOP_ELEMENT_NAME);

            writer.WriteStartElement(ACCESS_KIND_ELEMENT_NAME);
            writer.WriteValue((int)AccessType);
            writer.WriteEndElement();

			// Null or empty Key and Path are omitted, so reading such XML leaves those properties
			// at their prior values.
			if (!string.IsNullOrEmpty(Key))
                writer.WriteElementString(KEY_ELEMENT_NAME, Key);

			if (!string.IsNullOrEmpty(Path))
                writer.WriteElementString(PATH_ELEMENT_NAME, Path);

            if (!asEmbedded)
				writer.WriteEndElement();
        }
		
		public void ReadXml(XmlReader reader, bool asEmbedded = false)
        {
            if (!asEmbedded && !reader.IsStartElement(TOP_ELEMENT_NAME))
                throw new XmlException(string.Format("Invalid top element {0} missing", TOP_ELEMENT_NAME));

            if (!asEmbedded)
                reader.ReadStartElement(TOP_ELEMENT_NAME);

			// Each element is consumed only if it is the current one, so they must come in the
			// order a, k, p; outside embedded mode, anything left before the end tag makes
			// ReadEndElement throw.
			if (reader.IsStartElement(ACCESS_KIND_ELEMENT_NAME))
                AccessType = (AccessTypeEnum)reader.ReadElementContentAsInt();

			if (reader.IsStartElement(KEY_ELEMENT_NAME))
				Key = reader.ReadElementContentAsString();

			if (reader.IsStartElement(PATH_ELEMENT_NAME))
				Path = reader.ReadElementContentAsString();

            if (!asEmbedded)
                reader.ReadEndElement();
        }
        #endregion
	}
}
