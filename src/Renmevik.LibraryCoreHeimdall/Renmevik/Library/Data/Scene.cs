using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Scene: the Renmevik.Library.Base Scene with its database id. Files of the old
    /// format keep the remote thumbnail on the scene itself; it is read into OldThumbnailRemote
    /// (the library keeps it in the legacy device track property since).
    /// </summary>
    public class Scene : Renmevik.Library.Base.Scene
    {
        // was the scene's own remote thumbnail element
        private const string OLDTHUMBNAILREMOTE_ELEMENT_NAME = "tr";

        public Scene() : this(DocumentFactory.Instance)
        {
        }

        protected internal Scene(IElementFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// The local database id; 0 until the row is saved.
        /// </summary>
        public long Id { get; protected internal set; }

        /// <summary>
        /// The remote thumbnail read from a file of the old format, else null.
        /// </summary>
        protected string OldThumbnailRemote { get; private set; }

        /// <summary>
        /// Returns true when the element read was the old format's remote thumbnail.
        /// </summary>
        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            if (xmlReader.IsStartElement(OLDTHUMBNAILREMOTE_ELEMENT_NAME))
            {
                OldThumbnailRemote = xmlReader.ReadElementContentAsString();
                return true;
            }
            return false;
        }
    }
}
