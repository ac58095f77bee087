using System.Collections.Generic;

namespace Renmevik.Library
{
    /// <summary>
    /// Returns the result of computing the difference between two document instances using 
    /// DocumentBaseImpl::MergeRemoteWithLocal
    /// </summary>
    public interface IDocumentDifference
    {
        /// <summary>
        /// Gets an enum collection of file urls which will need to be deleted on remote server when the
        /// document difference will be applied back to remote url.
        /// </summary>
        IEnumerable<string> FileToDelete { get; }                        
    }
}
