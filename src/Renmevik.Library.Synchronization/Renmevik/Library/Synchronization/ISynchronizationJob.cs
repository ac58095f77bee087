/*
 * Synchronization job contract: a publishing background worker that also reports its job type and
 * the local and remote ids and references it handles.
 */
using Renmevik.Common;
using Renmevik.Library.Publishing;
using Renmevik.Library.Base;

namespace Renmevik.Library.Synchronization
{
    public interface ISynchronizationJob : IPublishingJob, IBackgroundWorker
    {
        DCPReference LocalReference { get; }
        DCPReference RemoteReference { get; }

        long LocalId { get; }
        long RemoteId { get; }
        SynchronizationJobType JobType { get; }
    }
}
