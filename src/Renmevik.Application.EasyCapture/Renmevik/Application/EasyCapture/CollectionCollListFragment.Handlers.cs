/*
 * Subscribes or unsubscribes, as one set, the fragment's handlers on the collection lister view
 * model, the synchronization scheduler singleton and its job scheduler, and the presenter cache's
 * match move, add and remove events.
 */
using Renmevik.Library.Synchronization;

namespace Renmevik.Application.EasyCapture
{
	public partial class CollectionCollListFragment
	{
		/// <summary>
		/// Follows the lister's collection list, the synchronization state and its progress, and
		/// the matches moved, added or removed in the presenter cache (they change the counts).
		/// </summary>
		private void RegisterViewModelHandlers (bool register)
		{
			// The cache is reached through Activity on every call, so the fragment must still be
			// attached to its activity both when registering and when unregistering.
			var presenterDataGlobalCache = (Activity.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache;
			if (register) {
				// Calling with true twice without false in between subscribes each handler twice,
				// and each event then runs its handler twice.
				m_collectionListerViewModel.PropertyChanged += OnViewModelPropertyChanged;
				SynchronizationScheduler.Instance.PropertyChanged += OnHandleSynchronizationScheduler;
				SynchronizationScheduler.Instance.SynchronizationJobScheduler.PropertyChanged += OnHandleSynchronizationJobScheduler;
				presenterDataGlobalCache.PresenterItemMatchMovedTo += PresenterDataGlobalCache_PresenterItemMatchMovedTo;
				presenterDataGlobalCache.PresenterItemMatchRemoved += PresenterDataGlobalCache_PresenterItemMatchRemoved;
				presenterDataGlobalCache.PresenterItemMatchAdded += PresenterDataGlobalCache_PresenterItemMatchAdded;
			} else {
				// This branch must mirror the adding one: a handler left on the singleton
				// scheduler or the global cache keeps the fragment reachable after it is gone.
				m_collectionListerViewModel.PropertyChanged -= OnViewModelPropertyChanged;
				SynchronizationScheduler.Instance.PropertyChanged -= OnHandleSynchronizationScheduler;
				SynchronizationScheduler.Instance.SynchronizationJobScheduler.PropertyChanged -= OnHandleSynchronizationJobScheduler;
				presenterDataGlobalCache.PresenterItemMatchMovedTo -= PresenterDataGlobalCache_PresenterItemMatchMovedTo;
				presenterDataGlobalCache.PresenterItemMatchRemoved -= PresenterDataGlobalCache_PresenterItemMatchRemoved;
				presenterDataGlobalCache.PresenterItemMatchAdded -= PresenterDataGlobalCache_PresenterItemMatchAdded;
			}
		}
	}
}
