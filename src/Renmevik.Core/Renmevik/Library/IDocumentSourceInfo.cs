using System;

namespace Renmevik.Library
{
    /// <summary>
    /// Foreign reference interface for documents.
    /// </summary>
    public interface IDocumentSourceInfo
    {
        /// <summary>
        /// Gets foreign reference URI when document has been downloaded (assuming not cloned locally)
        /// </summary>
        Uri GetForeignReference();
    }
}
