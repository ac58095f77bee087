using Renmevik.Library;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// The local presenter's fast update hint: it carries the local library's own hint, which
    /// PIMatch.UpdateDB hands to TxManager.FastCommit.
    /// </summary>
    public class LocalDocumentFastUpdateHint : IDocumentFastUpdateHint
    {
        public LocalDocumentFastUpdateHint(DocumentFastUpdateHint libraryDocumentFastUpdateHint)
        {
            LibraryDocumentFastUpdateHint = libraryDocumentFastUpdateHint;
        }

        public DocumentFastUpdateHint LibraryDocumentFastUpdateHint { get; private set; }
    }
}
