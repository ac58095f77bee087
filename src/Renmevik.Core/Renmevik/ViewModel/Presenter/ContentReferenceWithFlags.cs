/*
 * Pairs a content reference with a flag saying whether segments are included. Both fields are
 * public and writable after construction.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    public class ContentReferenceWithFlags
    {
        public DCPReference m_contentReference;
        public bool m_withSegments;

        /// <summary>
        /// Constructor
        /// </summary>
        public ContentReferenceWithFlags(DCPReference contentReference, bool withSegments)
        {
            // Holds a new DCPReference built from the argument rather than the caller's instance.
            this.m_contentReference = new DCPReference(contentReference);
            this.m_withSegments = withSegments;
        }

    }
}
