using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Document: the Renmevik.Library.Base Document with the values the local library
    /// keeps, saved to and read from its own XML file.
    /// </summary>
    public class Document : Renmevik.Library.Base.Document
    {
        public Document() : this(DocumentFactory.Instance)
        {
        }

        protected internal Document(IElementFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// The local database id; 0 until the row is saved.
        /// </summary>
        public long Id
        {
            get { return m_id; }
        }

        protected internal void SetId(long id)
        {
            m_id = id;
        }

        private long m_id;
    }
}
