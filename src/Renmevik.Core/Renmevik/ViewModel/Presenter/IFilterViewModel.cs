/*
 * Declares the view-model contracts for filtering presenter content: filters link into a tree
 * through Parent and Children, and a tree view model exposes both that tree and a flat list of the
 * same node type. Three enums classify a filter by type, by source (a collection, document
 * keywords or segment keywords) and by the edit set being worked on. The collection-list, define,
 * manage, edit and normal set view models build on these. They are configured through Init methods
 * that receive the presenter context plus whichever keyword holder and factories each needs.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Common;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// Kind of an individual filter node, exposed read-only through IFilterViewModel.FilterType.
    /// </summary>
    public enum FilterTypeEnum
    {
        Normal,
        NoKeyword,
        RootDropping,
        RootCreating
    };
    /// <summary>
    /// Used per filter as a read-only property, and per set view model as a settable FilterSource
    /// next to a collection list and document and segment keyword trees, each with its own
    /// visibility flag.
    /// </summary>
    public enum FilterSourceEnum
    {
        Collection,
        DocumentKeyword,
        SegmentKeyword
    };
    /// <summary>
    /// Passed to the Init method of the define, manage and edit set view models; the define and
    /// manage sets expose it again as FilterEditSet.
    /// </summary>
    public enum FilterEditSetEnum
    {
        OrganizerSet,
        PlayerSet
    };

    /// <summary>
    /// Both delegates take no arguments, so a subscriber learns only that a change happened and has
    /// to read the new current item from elsewhere.
    /// </summary>
    public delegate void CurrentMatchChangedHandler();
    public delegate void CurrentSegmentChangedHandler();

    /// <summary>
    /// Parent, Children and RootFilter link filter nodes into a tree; the other members are state
    /// flags for the view plus three operations on the tree.
    /// </summary>
    public interface IFilterViewModel
    {
        IFilterViewModel ThisFilter { get; }
        IPresenterContext PresenterContext { get; set; }
        FilterTypeEnum FilterType { get; }
        bool IsRootDropping { get; }
        FilterSourceEnum FilterSource { get; }
        string Name { get; set; }
        IFilterViewModel RootFilter { get; }
        int Level { get; }
        bool IsIndented { get; }
        bool IsNameEditable { get; }
        bool IsActive { get; }
        bool IsSelected { get; set; }
        bool IsChecked { get; set; }
        bool IsCheckable { get; }
        bool IsDraggable { get; }
        bool IsDropTarget { get; set; }
        bool IsFound { get; set; }
        /// <summary>
        /// Parent and Children are both settable, independently of each other.
        /// </summary>
        IFilterViewModel Parent { get; set; }
        IFilterListViewModel Children { get; set; }
        bool HasParent { get; }
        bool HasChildren { get; }
        bool HasBrothers { get; }
        bool IsExpanded { get; set; }
        bool IsExpandable { get; }
        bool IsExpandedVisible { get; }
        bool IsVisibleAnyway { get; set; }
        bool HasCheckedChildren { get; }
        bool ShowHasCheckedChildren { get; set; }

        void ExpandCollapse(bool expand);
        void SetChildrenAsFound();
        bool IsAncestorOf(IFilterViewModel filter);
    }

    /// <summary>
    /// Children collection of a filter; beyond ICollection it adds lookup by name and two insertion
    /// methods whose duplicate and ordering handling lies with the implementation.
    /// </summary>
    public interface IFilterListViewModel : ICollection<IFilterViewModel>
    {
        IFilterViewModel GetFilter(string filterName);
        void AddUnique(IFilterViewModel filterToAdd);
        void AddInFirstPosition(IFilterViewModel filterToAdd);
    }

    /// <summary>
    /// Flat counterpart exposed by IFilterTreeViewModel.FlatFilters, with bulk operations on
    /// checked state across the list.
    /// </summary>
    public interface IFlatFilterListViewModel : ICollection<IFilterViewModel>
    {
        void AddCheckedModifiedFilter(IFilterViewModel filter);
        void UncheckAll();
        void SetShowHasCheckedChildrenOnFullList();
    }

    /// <summary>
    /// Holds the root Filters list, the FlatFilters list and a DependencyObject over the flat list,
    /// with SearchText and IsInSearchMode for searching.
    /// </summary>
    public interface IFilterTreeViewModel
    {
        ICommand ExpandCollapseAllFilterCommand { get; }
        IPresenterContext PresenterContext { get; set; }
        string SearchText { get; set; }
        bool IsInSearchMode { get; set; }
        IFilterListViewModel Filters { get; set; }
        IFlatFilterListViewModel FlatFilters { get; }
        DependencyObject FlatFiltersCVS { get; }
        bool HasFilters { get; }
        IFilterViewModel SelectedFilter { get; }
        bool IsRetrievingData { get; }
        bool IsUpdatingData { get; }
        bool CanExpandCollapseAllFilter { get; }
        /// <summary>
        /// An int rather than a bool, so an implementation can hold more than two states.
        /// </summary>
        int ExpandCollapseAllFilterState { get; set; }

        void ExpandCollapseAllFilter();
        void SetFlatFilters();
        void RefreshTreeView();
        void MoveToNextFilter();
        void MoveToPreviousFilter();
    }

    /// <summary>
    /// Combines the filter tree with the refresh, service and activation roles; Init supplies the
    /// presenter context and the retriever and updater factories, and Filter takes no arguments, so
    /// it works on state already held.
    /// </summary>
    public interface ICollectionManageListViewModel : IFilterTreeViewModel, IRefreshableViewModel, IServiceViewModel, IActivatableViewModel
    {
        bool IsVisible { get; set; }
        bool IsLocationContextCollection { get; }
        bool MustShowCollectionSelectionWarning { get; }

        void Init(IPresenterContext presenterContext, IPresenterItemRetrieverFactory dataRetrieverFactory, IDataUpdaterFactory dataUpdaterFactory);
        void Filter();
    }

    /// <summary>
    /// A filter node that also stands for a presenter item collection;
    /// MovePresenterItemsToCollection takes the items and a moveDontCopy flag.
    /// </summary>
    public interface ICollectionManageViewModel : IFilterViewModel
    {
        IPresenterItemCollection PresenterItemCollection { get; }

        void MovePresenterItemsToCollection(List<IPresenterItem> presenterItemList, bool moveDontCopy);
    }

    /// <summary>
    /// Unlike the manage set, Init receives no data factories, only the edit set, the context and
    /// the keyword manager holder.
    /// </summary>
    public interface IFilterDefineSetViewModel : IRefreshableViewModel, IServiceViewModel, IActivatableViewModel
    {
        FilterEditSetEnum FilterEditSet { get; }
        bool IsOrganizerSetDisplayed { get; }
        FilterSourceEnum FilterSource { get; set; }
        IKeywordDefineTreeViewModel DocumentKeywordDefineTreeViewModel { get; }
        bool IsDocumentKeywordTreeVisible { get; }
        IKeywordDefineTreeViewModel SegmentKeywordDefineTreeViewModel { get; }
        bool IsSegmentKeywordTreeVisible { get; }
        bool IsRetrievingData { get; }
        bool IsUpdatingData { get; }

        void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder);
    }

    /// <summary>
    /// Exposes a collection list plus document and segment keyword manage trees, each with its own
    /// visibility flag next to the settable FilterSource.
    /// </summary>
    public interface IFilterManageSetViewModel : IRefreshableViewModel, IServiceViewModel, IActivatableViewModel
    {
        FilterEditSetEnum FilterEditSet { get; }
        bool IsOrganizerSetDisplayed { get; }
        FilterSourceEnum FilterSource { get; set; }
        ICollectionManageListViewModel CollectionManageListViewModel { get; }
        bool IsCollectionListVisible { get; }
        IKeywordManageTreeViewModel DocumentKeywordManageTreeViewModel { get; }
        bool IsDocumentKeywordTreeVisible { get; }
        IKeywordManageTreeViewModel SegmentKeywordManageTreeViewModel { get; }
        bool IsSegmentKeywordTreeVisible { get; }
        bool IsRetrievingData { get; }
        bool IsUpdatingData { get; }

        void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder, IPresenterItemRetrieverFactory dataRetrieverFactory, IDataUpdaterFactory dataUpdaterFactory);
    }

    /// <summary>
    /// Groups one manage set and one define set, and its Init takes exactly the same arguments as
    /// IFilterManageSetViewModel.Init.
    /// </summary>
    public interface IFilterEditSetViewModel : IManageDefineViewModel, IRefreshableViewModel, IServiceViewModel, IActivatableViewModel
    {
        IFilterManageSetViewModel FilterManageSetViewModel { get; }
        IFilterDefineSetViewModel FilterDefineSetViewModel { get; }

        void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder, IPresenterItemRetrieverFactory dataRetrieverFactory, IDataUpdaterFactory dataUpdaterFactory);
    }

    /// <summary>
    /// Needs only the presenter context and a library data retriever factory, and exposes a single
    /// keyword tree.
    /// </summary>
    public interface IFilterNormalSetViewModel : IRefreshableViewModel, IServiceViewModel, IActivatableViewModel
    {
        IKeywordNormalTreeViewModel KeywordNormalTreeViewModel { get; }
        bool IsRetrievingData { get; }

        void Init(IPresenterContext presenterContext, ILibraryDataRetrieverFactory dataRetrieverFactory);
    }
}
