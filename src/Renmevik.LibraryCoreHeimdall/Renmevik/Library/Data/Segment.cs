/*
 * Adds a local database id and a remote thumbnail to the base segment, and fills the base class's
 * hooks for deep copy and for embedded XML reading and writing. The remote thumbnail moves as a
 * "tr" element: it is written only when set, read back when the reader is on that element, and
 * copied to targets of this same type.
 */
using System;
using System.IO;
using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Segment: the Renmevik.Library.Base Segment with its database id and remote thumbnail.
    /// </summary>
    public class Segment : Renmevik.Library.Base.Segment
    {
        public Segment() : this(DocumentFactory.Instance)
        {
        }

        protected internal Segment(IElementFactory factory) : base(factory)
        {
        }

        #region Element Name Constants
        private const string THUMBNAILREMOTE_ELEMENT_NAME = "tr";
        #endregion

        /// <summary>
        /// The local database id; 0 until the row is saved.
        /// </summary>
        public long Id { get; protected internal set; }

        #region Public Properties

        public string ThumbnailRemote { get; set; }
        #endregion Public Properties

        #region Overide protected members

        protected override void DerivedDeepCopyTo(Base.Segment target)
        {
            // A target that is only a base segment makes the cast yield null, so nothing is
            // copied; Id is never copied here.
            Segment casted = target as Segment;
            if (casted != null)
            {
                casted.ThumbnailRemote = ThumbnailRemote;
            }
        }

        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // Returning true tells the caller this element was consumed; false leaves the element
            // for the caller to handle.
            if (xmlReader.IsStartElement(THUMBNAILREMOTE_ELEMENT_NAME))
            {
                ThumbnailRemote = xmlReader.ReadElementContentAsString();
                return true;
            }
            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
            // Unset values write no element.
            if (!string.IsNullOrEmpty(ThumbnailRemote))
                writer.WriteElementString(THUMBNAILREMOTE_ELEMENT_NAME, ThumbnailRemote);
        }
        #endregion Overide protected members
    }
}
