/*
 * Lets a tree of keyword filter items assign or remove their keyword on a list of presenter items
 * and keep a per-item count of tagged items. AssignKeyword and UnassignKeyword pick the match path
 * or the segment path from the filter source given at construction. The match path freezes the
 * presenter, subscribes a one-shot handler on the shared data updater, starts the update and edits
 * each loaded match's keyword list at once. When the updater reports completion, the handler
 * unsubscribes, adjusts TotalItemCount, unfreezes, may refresh the match list and tells the filter
 * manager that filters changed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;

using Renmevik.Common;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;

#endregion

namespace Renmevik.ViewModel.Presenter
{
  public class KeywordManageViewModel : FilterViewModelBase, IKeywordManageViewModel
  {
    #region Private data members

    /// <summary>
    /// Shared with every child made by AddChild, so the whole tree talks to one updater.
    /// </summary>
    private IPresenterItemMatchListDataUpdater m_presenterItemMatchListDataUpdater;
    /// <summary>
    /// Held here as well as passed to the base constructor; AssignKeyword and UnassignKeyword
    /// switch on this copy.
    /// </summary>
    private FilterSourceEnum m_filterSource;
    /// <summary>
    /// Built on first read of Keyword and kept afterwards.
    /// </summary>
    private Library.Base.Keyword m_keyword;
    private int m_totalItemCount;
    /// <summary>
    /// When true, the item can't be checked, unassigned or "not"-checked, and hides its count;
    /// AddChild passes it on to children.
    /// </summary>
    private bool m_isAssignOnly;

    private bool m_isChecked;
    /// <summary>
    /// Backs IsCheckedNot; IsKeywordOrAnyAncestorCheckedNot reads it up the parent chain to decide
    /// whether an assignment needs a refresh.
    /// </summary>
    private bool m_IsCheckedNot;

    #endregion
    #region Constructor

    public KeywordManageViewModel(IPresenterContext presenterContext, IPresenterItemMatchListDataUpdater presenterItemMatchListDataUpdater, string keywordName, FilterTypeEnum filterType, bool isAssignOnly, FilterSourceEnum filterSource) : base(keywordName, filterSource)
    {
      Guard.ArgumentNull("presenterContext", presenterContext);
      Guard.ArgumentNull("presenterItemMatchListDataUpdater", presenterItemMatchListDataUpdater);

      PresenterContext = presenterContext;

      m_presenterItemMatchListDataUpdater = presenterItemMatchListDataUpdater;
      m_filterSource = filterSource;

      m_keyword = null;
      m_totalItemCount = 0;
      FilterType = filterType;
      m_isAssignOnly = isAssignOnly;

      m_isChecked = false;
      m_IsCheckedNot = false;
    }

    #endregion
    #region IKeywordManageViewModel Implementation

    public Library.Base.Keyword Keyword
    {
      get
      {
        // Walks up the parents and inserts each name at the front, so the list runs from root to
        // this item: "Blue" under "Color" under "Attributes" gives Attributes, Color, Blue.
        // Because the result is cached, Parent must already be set when this is first read.
        if (m_keyword == null)
        {
          IFilterViewModel filterItem = this;
          List<string> keyWordNames = new List<string>();
          keyWordNames.Add(filterItem.Name);
          while (filterItem.HasParent)
          {
            filterItem = filterItem.Parent;
            keyWordNames.Insert(0, filterItem.Name);
          }

          m_keyword = new Library.Base.Keyword();
          m_keyword.CreateFromStringList(keyWordNames);
        }

        return m_keyword;
      }
    }

    public int TotalItemCount
    {
      get
      {
        return m_totalItemCount;
      }
      set
      {
        m_totalItemCount = value;

        RaisePropertyChanged("TotalItemCount");
      }
    }

    public bool ShowTotalItemCount
    {
      get
      {
        // Shown only on leaves that aren't assign-only, and at root level only for Normal items.
        return !m_isAssignOnly && !HasChildren && (HasParent || FilterType.Equals(FilterTypeEnum.Normal));
      }
    }

    public bool IsCheckedNot
    {
      get
      {
        return m_IsCheckedNot;
      }
      set
      {
        m_IsCheckedNot = value;
        RaisePropertyChanged("IsCheckedNot");
      }
    }

    public bool IsCheckableNot
    {
      get
      {
        // Allowed on items that aren't assign-only and are Normal, and either are roots or have
        // children; a child leaf can't be "not"-checked.
        return !m_isAssignOnly && FilterType.Equals(FilterTypeEnum.Normal) && (!HasParent || HasChildren);
      }
    }

    public bool ShowUnassignKeyword
    {
      get
      {
        // Also needs the item checked, and hides the action on a root NoKeyword item; IsChecked
        // raises this property's change for that reason.
        return IsUnassignable && IsChecked && (!FilterType.Equals(FilterTypeEnum.NoKeyword) || HasParent);
      }
    }

    public bool IsUnassignable
    {
      get
      {
        return !m_isAssignOnly && !HasChildren;
      }
    }

    public IKeywordManageViewModel AddChild(string keywordName, FilterTypeEnum filterType)
    {
      // Children is created lazily, so leaves keep a null list until their first child.
      if (Children == null)
      {
        Children = new FilterListViewModel();
      }

      // The child shares the context, updater, assign-only flag and filter source of this item,
      // and its Parent is set before it is added, as Keyword relies on it.
      IKeywordManageViewModel keywordManageSubItem = new KeywordManageViewModel(PresenterContext, m_presenterItemMatchListDataUpdater, keywordName, filterType, m_isAssignOnly, FilterSource);
      keywordManageSubItem.Parent = this;
      Children.AddUnique(keywordManageSubItem);

      // Returns the newly constructed item, not any entry Children already held.
      return keywordManageSubItem;
    }

    public void AssignKeyword(List<IPresenterItem> presenterItemList)
    {
      // A null or empty list does nothing.
      if (presenterItemList != null && presenterItemList.Count > 0)
      {
        switch (m_filterSource)
        {
          case FilterSourceEnum.DocumentKeyword:
              AssignKeywordToMatches(GetMatchList(presenterItemList));
          break;

          case FilterSourceEnum.SegmentKeyword:
              AssignKeywordToSegments(GetSegmentList(presenterItemList));
          break;

          default:
            {
              // Any other source fails the assertion in debug builds and then takes the match
              // path.
              Debug.Assert(false);
              AssignKeywordToMatches(GetMatchList(presenterItemList));
            }
            break;
        }
      }
    }

    public void UnassignKeyword(List<IPresenterItem> presenterItemList)
    {
      if (presenterItemList != null && presenterItemList.Count > 0)
      {
        switch (m_filterSource)
        {
          case FilterSourceEnum.DocumentKeyword:
              UnassignKeywordFromMatches(GetMatchList(presenterItemList));
          break;

          case FilterSourceEnum.SegmentKeyword:
              UnassignKeywordFromSegments(GetSegmentList(presenterItemList));
          break;

          default:
            {
              // Same fallback as in AssignKeyword.
              Debug.Assert(false);
              UnassignKeywordFromMatches(GetMatchList(presenterItemList));
            }
            break;
        }
      }
    }

    #endregion
    #region IFilterViewModel Implementation

    public override bool IsChecked
    {
      get
      {
        return m_isChecked;
      }
      set
      {
        m_isChecked = value;
        RaisePropertyChanged("IsChecked");
        // ShowUnassignKeyword depends on IsChecked, so its binding is told as well.
        RaisePropertyChanged("ShowUnassignKeyword");
      }
    }

    public override bool IsCheckable
    {
      get
      {
        return !m_isAssignOnly;
      }
    }

    public override bool IsDraggable
    {
      get
      {
        return !FilterType.Equals(FilterTypeEnum.NoKeyword);
      }
    }

    #endregion
    #region Private Methods

    private Library.Base.Keyword CleanKeyword
    {
      get
      {
        // A NoKeyword item adds a last level that is not a real keyword, so the call asks for the
        // sub-keyword of Count - 1 levels from the start: for Color, NoKeyword it requests one
        // level, Color.
        if (FilterType.Equals(FilterTypeEnum.NoKeyword))
        {
          return Keyword.GetSubKeywordFromStart(Keyword.Count - 1);
        }

        return Keyword;
      }
    }

    private bool IsKeywordOrAnyAncestorCheckedNot
    {
      get
      {
        // Follows Parent links upward until a parent is not an IKeywordManageViewModel or is null.
        for (IKeywordManageViewModel keywordViewModel = this; keywordViewModel != null; keywordViewModel = keywordViewModel.Parent as IKeywordManageViewModel)
        {
          if (keywordViewModel.IsCheckedNot)
          {
            return true;
          }
        }

        return false;
      }
    }

    private void AssignKeywordToMatches(List<IPresenterItemMatch> matchList)
    {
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

        // Stays frozen until OnPresenterItemMatchListKeywordAdded unfreezes the same context.
        PresenterContext.FreezeManager.Freeze(FreezeContext.AssignKeyword);

        // Subscribed before the update starts, so a completion raised during the call is still
        // handled; the handler removes itself.
        m_presenterItemMatchListDataUpdater.PresenterItemMatchListKeywordAdded += new PresenterItemMatchListKeywordUpdatedHandler(OnPresenterItemMatchListKeywordAdded);
        m_presenterItemMatchListDataUpdater.AddKeywordForMatches(PresenterContext.EditionContextFactory.CreateSessionEditionContext(), matchList, CleanKeyword, QueryTokenGenerator.GenerateNewQueryToken());

        foreach (IPresenterItemMatch presenterItemMatch in matchList)
        {
          // Matches whose keyword list isn't loaded are skipped here and rely on the updater
          // alone.
          if (!presenterItemMatch.IsKeywordListNull)
          {
            // No refresh... we want to preserve the order of KeywordList items
            presenterItemMatch.KeywordList.EditingAddKeyword(CleanKeyword, false);
          }
        }
      }
    }

    private void UnassignKeywordFromMatches(List<IPresenterItemMatch> matchList)
    {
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

        // Unfrozen by OnPresenterItemMatchListKeywordUnassigned.
        PresenterContext.FreezeManager.Freeze(FreezeContext.UnassignKeyword);

        m_presenterItemMatchListDataUpdater.PresenterItemMatchListKeywordUnassigned += new PresenterItemMatchListKeywordUpdatedHandler(OnPresenterItemMatchListKeywordUnassigned);
        m_presenterItemMatchListDataUpdater.UnassignKeywordForMatches(PresenterContext.EditionContextFactory.CreateSessionEditionContext(), matchList, CleanKeyword, QueryTokenGenerator.GenerateNewQueryToken());

        foreach (IPresenterItemMatch presenterItemMatch in matchList)
        {
          if (!presenterItemMatch.IsKeywordListNull)
          {
            // Removes the full keyword from each loaded keyword list right away, as the assign
            // path adds it.
            presenterItemMatch.KeywordList.EditingDeleteFullKeyword(CleanKeyword);
          }
        }
      }
    }

    private void AssignKeywordToSegments(List<IPresenterItemSegment> segmentList)
    {
      if (segmentList != null && segmentList.Count > 0)
      {
        throw new NotImplementedException("Assign keyword to a segments list is not implemented");
      }
    }

    private void UnassignKeywordFromSegments(List<IPresenterItemSegment> segmentList)
    {
      if (segmentList != null && segmentList.Count > 0)
      {
        throw new NotImplementedException("Unassign keyword from a segments list is not implemented");
      }
    }

    private void UpdateTotalItemCount(int numberOfItemModified, bool assigned)
    {
      // On assign, a parent gives the count to its first NoKeyword child, and nothing changes if
      // it has none: assigning 3 matches to Color, whose NoKeyword child holds 5, makes it 8. A
      // leaf adds to its own count.
      if (assigned)
      {
        if (HasChildren)
        {
          KeywordManageViewModel noKeyword = null;
          foreach (IFilterViewModel subItem in Children)
          {
            KeywordManageViewModel keywordManageSubItem = subItem as KeywordManageViewModel;
            if (keywordManageSubItem != null)
            {
              if (keywordManageSubItem.FilterType.Equals(FilterTypeEnum.NoKeyword))
              {
                noKeyword = keywordManageSubItem;
                break;
              }
            }
          }

          if (noKeyword != null)
          {
            noKeyword.TotalItemCount += numberOfItemModified;
          }
        }
        else
        {
          TotalItemCount += numberOfItemModified;
        }
      }
      else
      {
        // On unassign the count always comes off this item, with no clamp at zero.
        TotalItemCount -= numberOfItemModified;
      }
    }

    #endregion
    #region Events

    private void OnPresenterItemMatchListKeywordAdded(int numberOfMatchModified, QueryToken queryToken)
    {
      if (PresenterContext == null)
      {
        throw new MemberNullException("PresenterContext");
      }
      if (m_presenterItemMatchListDataUpdater == null)
      {
        throw new MemberNullException("m_presenterItemMatchListDataUpdater");
      }

      // Unsubscribes first, so each AssignKeywordToMatches call is answered by one run of this
      // handler.
      m_presenterItemMatchListDataUpdater.PresenterItemMatchListKeywordAdded -= new PresenterItemMatchListKeywordUpdatedHandler(OnPresenterItemMatchListKeywordAdded);

      UpdateTotalItemCount(numberOfMatchModified, true);
      PresenterContext.FreezeManager.Unfreeze(FreezeContext.AssignKeyword);

      // The match list is refreshed only when this keyword or an ancestor is "not"-checked.
      if (IsKeywordOrAnyAncestorCheckedNot)
      {
        RefreshPresenterItemMatchList();
      }

      PresenterContext.FilterManager.NotifyFiltersModified();
    }

    private void OnPresenterItemMatchListKeywordUnassigned(int numberOfMatchModified, QueryToken queryToken)
    {
      if (PresenterContext == null)
      {
        throw new MemberNullException("PresenterContext");
      }
      if (m_presenterItemMatchListDataUpdater == null)
      {
        throw new MemberNullException("m_presenterItemMatchListDataUpdater");
      }

      m_presenterItemMatchListDataUpdater.PresenterItemMatchListKeywordUnassigned -= new PresenterItemMatchListKeywordUpdatedHandler(OnPresenterItemMatchListKeywordUnassigned);

      UpdateTotalItemCount(numberOfMatchModified, false);
      PresenterContext.FreezeManager.Unfreeze(FreezeContext.UnassignKeyword);

      // Unlike the assign handler, this always refreshes the match list.
      RefreshPresenterItemMatchList();

      PresenterContext.FilterManager.NotifyFiltersModified();
    }

    #endregion
  }
}
