/*
 * Creates an aggregated extension object for a given synchronization job.
 */
using Renmevik.Common;

namespace Renmevik.Library.Synchronization
{
    public interface ISynchronizationJobExtensionFactory
    {
        IAggregatedObject CreateExtension(ISynchronizationJob synchronizationJob);
    }
}
