/*
 * Holds the state of one node in a tree of filters and raises change notifications for the view.
 * Each node links to its parent and child list, and derived values such as Level, RootFilter,
 * IsExpandedVisible and HasCheckedChildren are worked out on each read by walking those links.
 * Marking a node found propagates up through its ancestors, while SetChildrenAsFound propagates
 * down. Derived classes get helpers that pick matches or segments out of presenter item lists and
 * ask the presenter context to refresh.
 */
using System.Collections.Generic;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Presenter
{
  /// <summary>
  /// Setters raise notifications unconditionally unless noted, so assigning the same value still
  /// notifies.
  /// </summary>
  public class FilterViewModelBase : ViewModelBase, IFilterViewModel
  {
    #region Constants
    
    public const int MAX_LEVEL_COUNT = 5;

    #endregion
    
    #region Constructors

    /// <summary>
    /// Starts as a Normal, unchecked, collapsed node with no context, parent or children, so
    /// HasChildren is false until Children is set; the guard rejects a null name.
    /// </summary>
    public FilterViewModelBase(string name, FilterSourceEnum filterSource)
    {
      Common.Guard.ArgumentNull("name", name);

      m_presenterContext = null;

      m_filterType = FilterTypeEnum.Normal;
      m_filterSource = filterSource;
      m_name = name;
      m_isChecked = false;

      m_isSelected = false;
      m_isDropTarget = false;
      m_isFound = false;
      m_isExpanded = false;
      m_isVisibleAnyway = false;

      m_showHasCheckedChildren = false;

      m_parent = null;
      m_children = null;
    }

    #endregion

    #region IFilterViewModel Members

    public virtual IFilterViewModel ThisFilter { get { return this; } }
    public IPresenterContext PresenterContext { get { return m_presenterContext; }
      set { m_presenterContext = value;  RaisePropertyChanged("PresenterContext"); } }

    public FilterTypeEnum FilterType { get { return m_filterType; }
      // IsRootDropping is raised too because it is computed from the filter type.
      protected set { m_filterType = value;  RaisePropertyChanged("FilterType"); RaisePropertyChanged("IsRootDropping"); } }

    public virtual bool IsRootDropping { get { return m_filterType == FilterTypeEnum.RootDropping; } }
      
    public virtual FilterSourceEnum FilterSource { get { return m_filterSource; }
      protected set { m_filterSource = value;  RaisePropertyChanged("FilterSource"); } }

    public virtual string Name { get { return m_name; }
      set { m_name = value;  RaisePropertyChanged("Name"); } }

    /// <summary>
    /// Both walk parent links on each read: for a chain root &gt; A &gt; B, B.Level is 2 and
    /// B.RootFilter is root.
    /// </summary>
    public virtual IFilterViewModel RootFilter { get { return (HasParent ? Parent.RootFilter : this); } }
    public virtual int Level { get { return (HasParent ? (Parent.Level + 1) : 0); } }
    /// <summary>
    /// Only leaves are indented; a null or empty child list counts as a leaf.
    /// </summary>
    public virtual bool IsIndented { get { return !HasChildren; } }
    public virtual bool IsNameEditable { get { return false; } }
    public virtual bool IsActive { get { return true; } }

    public virtual bool IsSelected { get { return m_isSelected; }
      // Notifies only on an actual change, as does IsExpanded.
      set { if (m_isSelected != value) { m_isSelected = value; RaisePropertyChanged("IsSelected"); } } }

    public virtual bool IsChecked { get { return m_isChecked; }
      set { m_isChecked = value;  RaisePropertyChanged("IsChecked"); } }

    public virtual bool IsCheckable { get { return true; } }
    public virtual bool IsDraggable { get { return true; } }
    /// <summary>
    /// IsDropTarget and IsVisibleAnyway raise no change notification.
    /// </summary>
    public virtual bool IsDropTarget { get { return m_isDropTarget; } set { m_isDropTarget = value; } }

    public virtual bool IsFound { get { return m_isFound; }
      // Setting true marks each ancestor found and expands it, recursing up to the root; setting
      // false changes only this node. Expansion goes through ExpandCollapse, so no IsExpanded
      // notification is raised.
      set { m_isFound = value; if (HasParent && m_isFound) { m_parent.IsFound = true; m_parent.ExpandCollapse(true); } } }

    public virtual IFilterViewModel Parent { get { return m_parent; }
      set { m_parent = value;  RaisePropertyChanged("Parent"); } }

    public virtual IFilterListViewModel Children { get { return m_children; }
      set { m_children = value;  RaisePropertyChanged("Children"); } }

    public virtual bool HasParent { get { return Parent != null; } }
    public virtual bool HasChildren { get { return Children != null && Children.Count > 0; } }
    public virtual bool HasBrothers { get { return HasParent && Parent.HasChildren && Parent.Children.Count > 1; } }

    public virtual bool IsExpanded { get { return m_isExpanded; }
      set { if (m_isExpanded != value) { m_isExpanded = value;  RaisePropertyChanged("IsExpanded"); } } }

    public virtual bool IsExpandable { get { return HasChildren; } }
    /// <summary>
    /// True only when every ancestor is expanded; a root is always expanded-visible.
    /// </summary>
    public virtual bool IsExpandedVisible { get { return !HasParent || Parent.IsExpandedVisible && Parent.IsExpanded; } }
    public virtual bool IsVisibleAnyway { get { return m_isVisibleAnyway; } set { m_isVisibleAnyway = value; } }

    /// <summary>
    /// Depth-first search that returns at the first checked descendant at any depth; a
    /// non-checkable node reports false even if its children are checked.
    /// </summary>
    public virtual bool HasCheckedChildren
    {
      get
      {
        if (IsCheckable && HasChildren)
        {
          foreach (IFilterViewModel filter in Children)
          {
            if (filter.IsChecked || filter.HasCheckedChildren)
            {
              return true;
            }
          }
        }
        return false;
      }
    }

    public virtual bool ShowHasCheckedChildren { get { return m_showHasCheckedChildren; }
      // ThisFilter is raised as well so anything bound through it is notified.
      set { m_showHasCheckedChildren = value;  RaisePropertyChanged("ShowHasCheckedChildren"); RaisePropertyChanged("ThisFilter"); } }

    /// <summary>
    /// Writes the field directly, so unlike the IsExpanded setter no notification is raised.
    /// </summary>
    public void ExpandCollapse(bool expand)
    {
      m_isExpanded = expand;
    }

    /// <summary>
    /// Marks all descendants found but leaves this node unchanged.
    /// </summary>
    public void SetChildrenAsFound()
    {
      SetChildrenAsFound(m_children);
    }

    /// <summary>
    /// Starts from the given filter's parent, so a filter is never its own ancestor; the argument
    /// must not be null.
    /// </summary>
    public bool IsAncestorOf(IFilterViewModel filter)
    {
      for (IFilterViewModel activeFilter = filter.Parent; activeFilter != null; activeFilter = activeFilter.Parent)
      {
        if (activeFilter == this)
        {
          return true;
        }
      }
      return false;
    }

    #endregion

    #region Protected Members

    /// <summary>
    /// Keeps only items that implement IPresenterItemMatch, in their original order; null input
    /// gives null, input without matches gives an empty list.
    /// </summary>
    protected List<IPresenterItemMatch> GetMatchList(List<IPresenterItem> presenterItemList)
    {
      if (presenterItemList != null)
      {
        List<IPresenterItemMatch> matchList = new List<IPresenterItemMatch>();
        foreach (IPresenterItem item in presenterItemList)
        {
          IPresenterItemMatch match = item as IPresenterItemMatch;
          if (match != null)
          {
            matchList.Add(match);
          }
        }
        return matchList;
      }
      return null;
    }

    /// <summary>
    /// Same selection as GetMatchList, for IPresenterItemSegment items.
    /// </summary>
    protected List<IPresenterItemSegment> GetSegmentList(List<IPresenterItem> presenterItemList)
    {
      if (presenterItemList != null)
      {
        List<IPresenterItemSegment> segmentList = new List<IPresenterItemSegment>();
        foreach (IPresenterItem item in presenterItemList)
        {
          IPresenterItemSegment segment = item as IPresenterItemSegment;
          if (segment != null)
          {
            segmentList.Add(segment);
          }
        }
        return segmentList;
      }
      return null;
    }

    protected void RefreshPresenterItemMatchList()
    {
      // PresenterContext must be assigned before this is called.
      if (m_presenterContext == null)
      {
        throw new MemberNullException("m_presenterContext");
      }

      // just calling this to refresh the items filtered
      m_presenterContext.SearchContext.FilterContext.RequestClientRefresh(this);
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Each child must be a FilterViewModelBase because the loop casts to it; writing m_isFound
    /// directly skips the upward propagation and expansion done by the IsFound setter, and raises
    /// nothing.
    /// </summary>
    private void SetChildrenAsFound(IFilterListViewModel filters)
    {
      if (filters != null)
      {
        foreach (FilterViewModelBase filter in filters)
        {
          filter.m_isFound = true;
          SetChildrenAsFound(filter.Children);
        }
      }
    }

    #endregion

    #region Member Data

    private IPresenterContext m_presenterContext;

    private FilterTypeEnum m_filterType;
    private FilterSourceEnum m_filterSource;
    private string m_name;
    private bool m_isSelected;
    private bool m_isChecked;
    private bool m_isDropTarget;
    private bool m_isFound;
    private bool m_isExpanded;
    private bool m_isVisibleAnyway;

    private bool m_showHasCheckedChildren;

    private IFilterViewModel m_parent;
    private IFilterListViewModel m_children;

    #endregion

  }
}
