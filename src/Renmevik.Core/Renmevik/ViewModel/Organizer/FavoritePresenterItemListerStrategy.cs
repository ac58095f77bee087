/*
 * Uses the match strategy as is, giving it a favorites retriever that the presenter context's
 * factory creates while the base constructor is called.
 */
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Strategy listing the user's favorite matches.
    /// </summary>
    public class FavoritePresenterItemListerStrategy : PresenterItemListerMatchStrategy
    {
        public FavoritePresenterItemListerStrategy(PresenterItemListerViewModelBase itemLister, IPresenterContext presenterContext)
            : base(itemLister, presenterContext, presenterContext.PresenterItemRetrieverFactory.CreateFavoritePresenterItemMatchDataRetriever())
        {
        }
    }
}
