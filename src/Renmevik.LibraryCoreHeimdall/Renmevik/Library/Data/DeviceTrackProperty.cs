/*
 * Extends the base track property with the URL of a remote thumbnail, stored in
 * m_thumbgnailRemote. The overrides copy it into other DeviceTrackProperty targets and read or
 * write it as the "tr" element. The read writes the backing field directly. The write skips only a
 * null value, so an empty string survives a write and read.
 */
using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// Defines a track property, which can be linked to a capture device for example..
    /// </summary>
    public class DeviceTrackProperty : Renmevik.Library.Base.DeviceTrackProperty
    {
        #region Member Variables
        /// <summary>
        /// Backing field shared by ThumbnailRemote and both XML overrides.
        /// </summary>
        string m_thumbgnailRemote;
        #endregion

        #region Element Name Constants
        // was "tr"
        private const string THUMBNAILREMOTE_ELEMENT_NAME = "tr";
        #endregion

        public DeviceTrackProperty() : this(DocumentFactory.Instance)
        {
        }

        protected internal DeviceTrackProperty(IElementFactory factory) : base(factory)
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the remote thumbnail file URL. The file is stored on a server.
        /// </summary>
        public string ThumbnailRemote
        {
            get { return m_thumbgnailRemote; }
            set { m_thumbgnailRemote = value; }
        }
        #endregion Public Properties

        #region Override

        protected override void DerivedDeepCopyTo(Base.DeviceTrackProperty target)
        {
            //thumbnail
            DeviceTrackProperty deviceTrackProperty = target as DeviceTrackProperty;
            // Copies only when the target is a data-layer DeviceTrackProperty; any other target is
            // left unchanged.
            if (deviceTrackProperty != null)
            {
                deviceTrackProperty.ThumbnailRemote = ThumbnailRemote;
            }
        }

        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {

            // Consumes the "tr" element and returns true; for any other element it returns false
            // without reading.
            if (xmlReader.IsStartElement(DeviceTrackProperty.THUMBNAILREMOTE_ELEMENT_NAME))
            {
                m_thumbgnailRemote = xmlReader.ReadElementContentAsString();
                return true;
            }

            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {

            // Only null is skipped. An empty string is written as an empty element and reads back
            // as an empty string, not as null.
            if (m_thumbgnailRemote != null)
            {
                writer.WriteElementString(DeviceTrackProperty.THUMBNAILREMOTE_ELEMENT_NAME, m_thumbgnailRemote);
            }

        }

        #endregion Override
    }
}
