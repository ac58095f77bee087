/*
 * A favorites lister: it reuses the base presenter-item lister and applies a favorites strategy
 * once the presenter context is set. It accepts the match-list retriever and updater that callers
 * pass to any match lister, but ignores both. On each switch from inactive to active, Activate
 * copies the strategy's item count into the paging view model.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
	public class FavoritePresenterItemMatchListViewModel : PresenterItemListerViewModel, IPresenterItemMatchListerViewModel
    {
		#region Constructors

		public FavoritePresenterItemMatchListViewModel(IPresenterItemCounterViewModel presenterItemCounterViewModel)
			: base ( presenterItemCounterViewModel )
		{
		}

		#endregion

		#region IPresenterItemListerViewModel

		//!\ For internal use only
		public override void InitPresenterContext(IPresenterContext presenterContext)
		{
			base.InitPresenterContext(presenterContext);
			// Runs after base.InitPresenterContext, so the base already holds the context when the
			// strategy is built from that same context.
			ApplyStrategy(new FavoritePresenterItemListerStrategy(this, presenterContext));
        }
		#endregion

		#region IPresenterItemMatchListerViewModel

		//!\ For internal use only
		public void InitPresenterItemMatchListDataRetriever(IPresenterItemMatchListDataRetriever presenterItemMatchListDataRetriever)
		{
            //no op
		}

		//!\ For internal use only
		public void InitPresenterItemMatchListDataUpdater(IPresenterItemMatchListDataUpdater presenterItemMatchListDataUpdater)
		{
            //no op
		}

		#endregion

        #region Activate

        public override void Activate(bool isActive)
		{
            // Read before base.Activate can change IsActivated, so the paging sync below runs only
            // when the lister goes from inactive to active, not on repeated Activate(true) calls.
            bool wasActivated = IsActivated;
            base.Activate(isActive);

            if (!wasActivated && isActive)
            {
                // Only a concrete PagingViewModel exposes ChangeTotalItemCount; any other paging
                // implementation skips the sync.
                PagingViewModel pagingViewModel = PagingViewModel as PagingViewModel;
                if ( pagingViewModel != null)
                {
                    // A zero strategy count is always pushed, even when paging already holds zero;
                    // otherwise the count is pushed only when it differs, e.g. paging 40 and
                    // strategy 35 becomes 35.
                    if ( m_strategy.TotalItemCount == 0 || pagingViewModel.TotalItemCount != m_strategy.TotalItemCount)
                    {
                        pagingViewModel.ChangeTotalItemCount(m_strategy.TotalItemCount, false);
                    }
                }
            }
		}

        #endregion

        #region IContentListerLayoutViewModel

		bool IContentListerLayoutViewModel.CanDisplayContentListLayout(ContentListLayoutEnum contentListLayout)
		{
			return base.CanDisplayContentListLayout(contentListLayout);
		}

		#endregion
    }
}
