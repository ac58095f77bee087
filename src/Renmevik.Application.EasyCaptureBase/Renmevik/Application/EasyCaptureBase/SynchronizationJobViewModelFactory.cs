using Renmevik.Library;
using Renmevik.Library.Synchronization;
using Renmevik.ViewModel.Publisher;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Gives each synchronization job the synchronization scheduler creates a publishing job view
    /// model as its extension, which mirrors the job's state and progress and cancels it.
    /// </summary>
    public class SynchronizationJobViewModelFactory : ISynchronizationJobExtensionFactory
    {
        public IAggregatedObject CreateExtension(ISynchronizationJob synchronizationJob)
        {
            var viewModel = new PublishingJobViewModel();
            viewModel.InitAggregate(synchronizationJob);
            return viewModel;
        }
    }
}
