/*
 * Exposes one read-only JobProgress value for callers that track detailed progress.
 */
using Renmevik.Common;

namespace Renmevik.Library.Publishing
{
    public interface IPublishingJobProgressAdvanced
    {
        JobProgress JobProgress { get; }
    }
}
