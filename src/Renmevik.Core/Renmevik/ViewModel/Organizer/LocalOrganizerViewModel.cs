/*
 * Organizer for local browsing. Init takes the presenter context from the init parameters and
 * installs a default extension factory on the shared presenter-item factory only if none is set.
 * It then builds a query manager and passes it to both the search view model and the local
 * browsing view model.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Organizer
{
	public class LocalOrganizerViewModel : OrganizerViewModelBase
	{
		#region Constructor

		public LocalOrganizerViewModel()
		{
		}

		#endregion

		#region Overloading


		//!\ For interal use only
		public override void Init(OrganizerInitParams organizerInitParams)
		{
			m_presenterContext = organizerInitParams.PresenterContext;
			if (m_presenterContext.GlobalCacheManager.PresenterItemFactory.PresenterItemExtensionFactory == null)
			{
                // Set only when empty, so a factory installed earlier is kept.
                m_presenterContext.GlobalCacheManager.PresenterItemFactory.PresenterItemExtensionFactory = new PresenterItemViewModelFactory();
			}
			// Must exist before the search and browsing view models, which both receive it.
			m_queryManager = new QueryManagerBase(this);

			m_searchViewModel = new SearchViewModel(m_queryManager);
			m_browsingViewModel = new LocalBrowsingViewModel(m_presenterContext, m_queryManager);
		}

		#endregion

	}
}
