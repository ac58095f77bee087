/*
 * Extends the base audio comment with a remote audio URI, held in m_audioUrlRemote. The overrides
 * copy that URI into other AudioComment instances and read or write it as the "ur" element.
 * Reading parses the text leniently, accepting either a relative or an absolute URI, and writing
 * skips a null URI.
 */
using System;
using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// Defines a section of a video clip.
    /// </summary>
    public class AudioComment : Renmevik.Library.Base.AudioComment
    {
        public AudioComment() : this(DocumentFactory.Instance)
        {
        }

        protected internal AudioComment(IElementFactory factory) : base(factory)
        {
        }

        #region Member Variables
        Uri m_audioUrlRemote;
        #endregion

        #region Element Name Constants
        // was "au"
        private const string AUDIOURLREMOTE_ELEMENT_NAME = "ur";
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the remote download URL.
        /// </summary>
        public Uri AudioURLRemote
        {
            get { return m_audioUrlRemote; }
            set { m_audioUrlRemote = value; }
        }
        #endregion Public Properties

        #region Overide protected members

        protected override void DerivedDeepCopyTo(Base.AudioComment target)
        {
            // A target that is not a data-layer AudioComment is left untouched. Uri is immutable,
            // so sharing the reference is enough for the copy.
            AudioComment audioCommentCasted = target as AudioComment;
            if (audioCommentCasted != null)
            {
                audioCommentCasted.AudioURLRemote = AudioURLRemote;
            }
        }

        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            if (xmlReader.IsStartElement(AudioComment.AUDIOURLREMOTE_ELEMENT_NAME))
            {
                string url = xmlReader.ReadElementContentAsString();
                // If parsing fails, TryCreate sets the field to null, but the element still counts
                // as consumed. Unparseable text is therefore dropped rather than rejected.
                Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out m_audioUrlRemote);
                return true;
            }
            return false;
        }

        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
            // A null URI writes no element, so the value reads back as null.
            if (m_audioUrlRemote != null)
                writer.WriteElementString(AudioComment.AUDIOURLREMOTE_ELEMENT_NAME, m_audioUrlRemote.ToString());
        }
        #endregion Overide protected members
    }
}
