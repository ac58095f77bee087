/*
 * Presents one collection as a filter item named after it, and moves or copies presenter items
 * into that collection. MovePresenterItemsToCollection turns the items into matches, freezes the
 * presenter with the moving-or-copying context, attaches a completion handler to the updater and
 * starts the update. The handler detaches itself, unfreezes and refreshes the match list only
 * after a move.
 */
using System.Collections.Generic;

using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Common;

namespace Renmevik.ViewModel.Presenter
{
  public class CollectionManageViewModel : FilterViewModelBase, ICollectionManageViewModel
  {
    private IPresenterItemMatchListDataUpdater m_presenterItemMatchListDataUpdater;

    private IPresenterItemCollection m_presenterItemCollection;

    public IPresenterItemCollection PresenterItemCollection
    {
      get { return m_presenterItemCollection; }
    }

    public CollectionManageViewModel(IPresenterContext presenterContext, 
      IPresenterItemMatchListDataUpdater presenterItemMatchListDataUpdater,
      IPresenterItemCollection presenterItemCollection) 
      : base(presenterItemCollection.Name, FilterSourceEnum.DocumentKeyword)
    {
      Guard.ArgumentNull<IPresenterContext>("presenterContext", presenterContext);
      Guard.ArgumentNull<IPresenterItemMatchListDataUpdater>("presenterItemMatchListDataUpdater", presenterItemMatchListDataUpdater);
      Guard.ArgumentNull<IPresenterItemCollection>("presenterItemCollection", presenterItemCollection);

      PresenterContext = presenterContext;
      m_presenterItemMatchListDataUpdater = presenterItemMatchListDataUpdater;

      m_presenterItemCollection = presenterItemCollection;
    }

    #region ICollectionManageViewModel Members

    /// <summary>
    /// Does nothing for a null or empty list, or when GetMatchList yields no matches; moveDontCopy
    /// set to true requests a move. The list view model hands the same updater to every collection
    /// item, so the handler is attached only for this request and detached in
    /// OnPresenterItemMatchListMovedToCollection.
    /// </summary>
    public void MovePresenterItemsToCollection(List<IPresenterItem> presenterItemList, bool moveDontCopy)
    {
      if (presenterItemList != null && presenterItemList.Count > 0)
      {
        List<IPresenterItemMatch> matchList = GetMatchList(presenterItemList);
        if (matchList != null && matchList.Count > 0)
        {
          if (PresenterContext == null)
          {
            throw new MemberNullException("PresenterContext");
          }

          if (m_presenterItemMatchListDataUpdater == null)
          {
            throw new MemberNullException("m_presenterItemMatchListDataUpdater");
          }

          // FilterDefineSetViewModel treats this freeze context as frozen, so keyword editing
          // stays blocked until the completion handler unfreezes.
          PresenterContext.FreezeManager.Freeze(FreezeContext.MovingOrCopyingFreezeContext);

          m_presenterItemMatchListDataUpdater.PresenterItemMatchListMovedToCollection +=
            new PresenterItemMatchListMovedHandler(OnPresenterItemMatchListMovedToCollection);

          m_presenterItemMatchListDataUpdater.MoveMatchesToCollection(PresenterContext.EditionContextFactory.CreateSessionEditionContext(), 
            matchList, m_presenterItemCollection.Id, moveDontCopy, null);
        }
      }
    }

    private void OnPresenterItemMatchListMovedToCollection(
      IEnumerable<IPresenterItemMatch> movedMatchlist, bool movedNotCopied, QueryToken queryToken)
    {
      if (PresenterContext == null)
      {
        throw new MemberNullException("PresenterContext");
      }

      if (m_presenterItemMatchListDataUpdater == null)
      {
        throw new MemberNullException("m_presenterItemMatchListDataUpdater");
      }

      // Removing works with a new delegate instance because delegate equality compares the target
      // and the method.
      m_presenterItemMatchListDataUpdater.PresenterItemMatchListMovedToCollection -=
        new PresenterItemMatchListMovedHandler(OnPresenterItemMatchListMovedToCollection);

      PresenterContext.FreezeManager.Unfreeze(FreezeContext.MovingOrCopyingFreezeContext);
      
      // After a copy the match list is not refreshed.
      if (movedNotCopied)
      {
        RefreshPresenterItemMatchList();
      }
    }

    #endregion
  }
}
