using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's TaggingTemplate, saved to and read from its own XML file.
    /// </summary>
    public class TaggingTemplate : Renmevik.Library.Base.TaggingTemplate
    {
        public TaggingTemplate() : this(DocumentFactory.Instance, TaggingTemplateKindEnum.TaggingPanel)
        {
        }

        protected internal TaggingTemplate(IElementFactory factory, TaggingTemplateKindEnum kind) : base(factory, kind)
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
