/*
 * Gives a presenter item lister its list, count, current item and selection, taking the items and
 * the whole count from an exchangeable strategy. The strategy raises PresenterItemList or
 * TotalItemCount. Strategy_PropertyChanged routes the first to PresenterItemListHasChanged, which
 * prunes the selection and answers a pending next-item request, and the second to
 * TotalItemCountHasChanged, which keeps the paging's count in step. Strategies call
 * SetRetrievingData around each retrieve, freezing the organizer while data is on its way. The
 * current item and the selection are mirrored onto each item's IPresenterItemViewModel extension,
 * through IsCurrent2 and IsSelected, when the item has one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Lister of presenter items: the items come from a strategy (local, remote matches, segments,
    /// favorites), shown a page at a time, with a current item and a selection.
    /// </summary>
    public abstract class PresenterItemListerViewModelBase : ContentListerWithPagingAndSortingViewModel, IPresenterItemListerViewModel
    {
        #region Fields

        /// <summary>
        /// Null until ApplyStrategy; while null the lister shows an empty list and a count of zero.
        /// </summary>
        protected IPresenterItemListerStrategy m_strategy;
        protected IPresenterContext m_presenterContext;

        /// <summary>
        /// The CurrentItem setter moves IsCurrent2 along with this field; UpdateCurrentItem and
        /// ClearContent write the field directly and leave the flags as they are.
        /// </summary>
        private IPresenterItem m_currentItem;
        private bool m_hasAlwaysCurrentItem;
        private bool m_searchInContext;
        /// <summary>
        /// Set when GetNextPresenterItemAsync turns to the next page; PresenterItemListHasChanged
        /// clears it once a list arrives outside a retrieve.
        /// </summary>
        private bool m_isWaitingForNextPresenterItem;
        /// <summary>
        /// Holds any object, in selection order; the first one is SelectedItem.
        /// </summary>
        private readonly ObservableCollection<object> m_selectedItems;
        private readonly ReadOnlyObservableCollection<object> m_readOnlySelectedItems;

        #endregion

        #region Constructors

        protected PresenterItemListerViewModelBase()
        {
            m_selectedItems = new ObservableCollection<object>();
            // The read-only wrapper views the same collection, so outside code sees every change
            // but cannot make one.
            m_readOnlySelectedItems = new ReadOnlyObservableCollection<object>(m_selectedItems);

            AddLocalCommandBinding(SelectAllCommand, SelectAll_Execute, SelectAll_CanExecute);
            AddLocalCommandBinding(DeselectAllCommand, DeselectAll_Execute, DeselectAll_CanExecute);
            AddLocalCommandBinding(ToggleSelectionCommand, ToggleSelection_Execute, ToggleSelection_CanExecute);
        }

        #endregion

        #region Strategy

        /// <summary>
        /// Replaces the strategy the items come from; the list shown follows the new strategy.
        /// </summary>
        public void ApplyStrategy(IPresenterItemListerStrategy strategy)
        {
            // Unhooking the old strategy stops its late replies from changing this lister's list
            // or count.
            if (m_strategy != null)
                m_strategy.PropertyChanged -= Strategy_PropertyChanged;

            m_strategy = strategy;

            // A null strategy is allowed and leaves the lister empty.
            if (m_strategy != null)
                m_strategy.PropertyChanged += Strategy_PropertyChanged;

            // Both are raised at once, so the lister and the paging reflect whatever list and
            // count the new strategy already holds.
            PresenterItemListHasChanged();
            TotalItemCountHasChanged();
        }

        private void Strategy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "PresenterItemList"))
                PresenterItemListHasChanged();
            else if (BindableObject.IsProperty(sender, e, "TotalItemCount"))
                TotalItemCountHasChanged();
        }

        /// <summary>
        /// The strategy delivered a new list: the selection keeps only the items still listed and
        /// a pending next-item request is answered with the first item of the new page.
        /// </summary>
        protected virtual void PresenterItemListHasChanged()
        {
            IList<IPresenterItem> presenterItemList = PresenterItemList;
            // Iterates a copy, because removing from the collection being enumerated would throw.
            foreach (object item in m_selectedItems.ToList())
            {
                if (!presenterItemList.Contains(item as IPresenterItem))
                    m_selectedItems.Remove(item);
            }

            // Every property derived from the list is raised, since any of them may have changed.
            RaisePropertyChanged("PresenterItemList");
            RaisePropertyChanged("HasNoItem");
            RaisePropertyChanged("HasContentData");
            RaisePropertyChanged("ContentCount");
            RaisePropertyChanged("CurrentItemIndex");
            RaiseSelectionChanged();

            // Answered only once the retrieve has ended; both strategies' list handlers call
            // SetRetrievingData(false) before raising the list. The waiter then gets the first
            // item of the new page, or null if that page came back empty.
            if (m_isWaitingForNextPresenterItem && !IsRetrievingData)
            {
                m_isWaitingForNextPresenterItem = false;
                RaiseGetNextPresenterItemCompleted(presenterItemList.Count > 0 ? presenterItemList[0] : null);
            }
        }

        /// <summary>
        /// The paging follows the whole count of the strategy.
        /// </summary>
        protected virtual void TotalItemCountHasChanged()
        {
            // Raised even when the paging is left alone, so bindings read the current strategy's
            // count.
            RaisePropertyChanged("TotalItemCount");

            PagingViewModel pagingViewModel = PagingViewModel as PagingViewModel;
            // Only a concrete PagingViewModel is told, and only when its count differs, so an
            // equal count causes no paging update.
            if (m_strategy != null && pagingViewModel != null && pagingViewModel.TotalItemCount != m_strategy.TotalItemCount)
                pagingViewModel.ChangeTotalItemCount(m_strategy.TotalItemCount, false);
        }

        /// <summary>
        /// Starts or ends a retrieve of the list; the organizer is frozen meanwhile.
        /// </summary>
        public void SetRetrievingData(bool isRetrievingData)
        {
            // Uses the match-list freeze context for every strategy, the segment one included.
            SetRetrievingData(isRetrievingData, FreezeContext.MatchListRetrievingFreezeContext);
            // IsRefreshing and HasNoItem both read the retrieving state, so they are raised with
            // it.
            RaisePropertyChanged("IsRefreshing");
            RaisePropertyChanged("HasNoItem");
        }

        #endregion

        #region IPresenterItemListerViewModel

        public virtual void InitPresenterContext(IPresenterContext presenterContext)
        {
            m_presenterContext = Guard.ArgumentNull("presenterContext", presenterContext);
            // Freezes during retrieves go to the context's freeze manager from here on.
            m_freezeManager = m_presenterContext.FreezeManager;
        }

        public IList<IPresenterItem> PresenterItemList
        {
            // A fresh empty list is returned on each call with no strategy, so anything added to
            // it is lost.
            get { return m_strategy != null ? m_strategy.PresenterItemList : new List<IPresenterItem>(); }
        }

        public long TotalItemCount
        {
            get { return m_strategy != null ? m_strategy.TotalItemCount : 0; }
        }

        public bool HasNoItem
        {
            // False while retrieving, so an empty list in the middle of a load does not read as no
            // result.
            get { return !IsRetrievingData && PresenterItemList.Count == 0; }
        }

        public bool IsRefreshing
        {
            get { return IsRetrievingData; }
        }

        public IPresenterItem GetNextPresenterItem(DCPReference reference)
        {
            // Example: with three items and the reference at index 2, index + 1 is 3, not below
            // the count, so the result is null; a reference not in the list gives -1 and also
            // null.
            int index = GetPresenterItemIndexInList(reference);
            IList<IPresenterItem> presenterItemList = PresenterItemList;
            if (index >= 0 && index + 1 < presenterItemList.Count)
                return presenterItemList[index + 1];
            return null;
        }

        /// <summary>
        /// The next item of the page is given at once; after the last item of a page the next page
        /// is retrieved and its first item is given.
        /// </summary>
        public void GetNextPresenterItemAsync(DCPReference reference)
        {
            IPresenterItem nextPresenterItem = GetNextPresenterItem(reference);
            // Waits only when the reference is the last item of its page and a later page exists,
            // for example index 9 of a ten-item page that is not the last page. A reference not in
            // the list, or the very last item, completes at once with null.
            if (nextPresenterItem == null && IsLastPresenterItemOnPage(reference) && !IsLastPresenterItem(reference))
            {
                // Set before the page turns, so a list change that follows finds the request
                // pending.
                m_isWaitingForNextPresenterItem = true;
                // IsLastPresenterItem treats the last item as final when there is no paging, so
                // this line is only reached with a paging view model.
                PagingViewModel.IncrementPageIndex();
                return;
            }

            // Raised synchronously with the next item of the same page when there is one.
            RaiseGetNextPresenterItemCompleted(nextPresenterItem);
        }

        public event EventHandler<EventArgs<IPresenterItem>> GetNextPresenterItemCompleted;

        public bool IsLastPresenterItem(DCPReference reference)
        {
            // Without paging, the last item of the page is the last item overall.
            return IsLastPresenterItemOnPage(reference) && (PagingViewModel == null || PagingViewModel.IsLastPage);
        }

        public bool IsLastPresenterItemOnPage(DCPReference reference)
        {
            int index = GetPresenterItemIndexInList(reference);
            // An empty list or an unknown reference gives -1 and so false.
            return index >= 0 && index == PresenterItemList.Count - 1;
        }

        public bool IsPresenterItemInList(DCPReference reference)
        {
            return GetPresenterItemIndexInList(reference) >= 0;
        }

        public int GetPresenterItemIndexInList(DCPReference reference)
        {
            IList<IPresenterItem> presenterItemList = PresenterItemList;
            for (int i = 0; i < presenterItemList.Count; i++)
            {
                // Items without a content reference are skipped; the first item whose reference
                // equals the given one wins, so a later duplicate is never found.
                if (presenterItemList[i].ContentReference != null && presenterItemList[i].ContentReference.Equals(reference))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The current item is the one whose view model is current (IsCurrent2).
        /// </summary>
        public IPresenterItem CurrentItem
        {
            get { return m_currentItem; }
            set
            {
                // Setting the same item again changes no flag and raises nothing.
                if (m_currentItem == value)
                    return;

                // The old view model is taken before the field changes, so its IsCurrent2 can be
                // cleared; items whose Extension is not an IPresenterItemViewModel only change the
                // field.
                IPresenterItemViewModel oldViewModel = m_currentItem != null ? m_currentItem.Extension as IPresenterItemViewModel : null;
                m_currentItem = value;
                if (oldViewModel != null)
                    oldViewModel.IsCurrent2 = false;

                IPresenterItemViewModel newViewModel = m_currentItem != null ? m_currentItem.Extension as IPresenterItemViewModel : null;
                if (newViewModel != null)
                    newViewModel.IsCurrent2 = true;

                RaisePropertyChanged("CurrentItem");
                RaisePropertyChanged("CurrentItemIndex");
            }
        }

        public int CurrentItemIndex
        {
            // Also -1 when the current item is no longer in the present list.
            get { return m_currentItem != null ? PresenterItemList.IndexOf(m_currentItem) : -1; }
            set
            {
                IList<IPresenterItem> presenterItemList = PresenterItemList;
                // Out-of-range values, such as -1 or the list's count, clear the current item.
                CurrentItem = (value >= 0 && value < presenterItemList.Count) ? presenterItemList[value] : null;
            }
        }

        public bool HasAlwaysCurrentItem
        {
            get { return m_hasAlwaysCurrentItem; }
            set
            {
                m_hasAlwaysCurrentItem = value;
                RaisePropertyChanged("HasAlwaysCurrentItem");
                // Re-evaluated at once, so turning it on with a non-empty list and no flagged item
                // makes the first item current.
                UpdateCurrentItem();
            }
        }

        public bool SearchInContext
        {
            get { return m_searchInContext; }
            set
            {
                // Only stored and announced; nothing in this class reads it.
                m_searchInContext = value;
                RaisePropertyChanged("SearchInContext");
            }
        }

        #endregion

        #region ContentListerViewModel

        public override bool HasContentData
        {
            get { return PresenterItemList.Count > 0; }
        }

        public override int ContentCount
        {
            get { return PresenterItemList.Count; }
        }

        public override void ClearContent()
        {
            m_selectedItems.Clear();
            m_currentItem = null;
            // The Reset of the match and segment strategies empties their list and raises
            // PresenterItemList, which runs PresenterItemListHasChanged on the selection already
            // cleared.
            if (m_strategy != null)
                m_strategy.Reset();
            // The field was cleared without the setter, so CurrentItem is raised here by hand.
            RaisePropertyChanged("CurrentItem");
            RaiseSelectionChanged();
        }

        public override void Reset()
        {
            ClearContent();
            // On top of ClearContent, the paging returns to its first page and drops its count.
            if (PagingViewModel != null)
                PagingViewModel.ResetPageIndexAndTotalItemCount();
        }

        protected override void ClearDataRetrieverCache()
        {
            // The strategy's cache is cleared before the base's.
            if (m_strategy != null)
                m_strategy.ClearDataRetrieverCache();
            base.ClearDataRetrieverCache();
        }

        #endregion

        #region Current item and edition

        /// <summary>
        /// Takes as current item the listed item whose view model is current; with
        /// HasAlwaysCurrentItem, the first item when none is.
        /// </summary>
        protected void UpdateCurrentItem()
        {
            IList<IPresenterItem> presenterItemList = PresenterItemList;
            // The first listed item flagged IsCurrent2 wins; items without a view model never
            // count.
            IPresenterItem currentItem = presenterItemList.FirstOrDefault(item =>
                item.Extension is IPresenterItemViewModel && ((IPresenterItemViewModel)item.Extension).IsCurrent2);

            // Goes through the setter, so the first item's IsCurrent2 is set too. Example: no
            // flagged item, HasAlwaysCurrentItem on, three items; the first becomes current.
            if (currentItem == null && m_hasAlwaysCurrentItem && presenterItemList.Count > 0)
            {
                CurrentItem = presenterItemList[0];
                return;
            }

            // Otherwise the field follows the flags directly, becoming null when no item is
            // flagged, and events are raised only on a change.
            if (m_currentItem != currentItem)
            {
                m_currentItem = currentItem;
                RaisePropertyChanged("CurrentItem");
                RaisePropertyChanged("CurrentItemIndex");
            }
        }

        /// <summary>
        /// Makes every listed item editable or not.
        /// </summary>
        protected void SetEditableAllItem(bool isEditable)
        {
            foreach (IPresenterItem presenterItem in PresenterItemList)
            {
                // Items without a view model are passed over.
                IPresenterItemViewModel presenterItemViewModel = presenterItem.Extension as IPresenterItemViewModel;
                if (presenterItemViewModel != null)
                    presenterItemViewModel.IsEditable = isEditable;
            }
        }

        private void RaiseGetNextPresenterItemCompleted(IPresenterItem presenterItem)
        {
            // Raised on the calling thread, with null when there is no next item.
            if (GetNextPresenterItemCompleted != null)
                GetNextPresenterItemCompleted(this, new EventArgs<IPresenterItem>(presenterItem));
        }

        #endregion

        #region IItemSelectionViewModel

        public ICommand SelectAllCommand { get { return PresenterCommands.SelectAllCommand; } }
        public ICommand DeselectAllCommand { get { return PresenterCommands.DeselectAllCommand; } }
        public ICommand ToggleSelectionCommand { get { return DesktopPresenterCommands.ToggleSelectionCommand; } }

        public bool HasItemSelected { get { return m_selectedItems.Count > 0; } }
        public int SelectedItemCount { get { return m_selectedItems.Count; } }
        /// <summary>
        /// Selection is always allowed, single or multiple.
        /// </summary>
        public bool IsSelectionAllowed { get { return true; } }
        public bool IsMultipleSelectionAllowed { get { return true; } }
        public ReadOnlyObservableCollection<object> SelectedItems { get { return m_readOnlySelectedItems; } }
        /// <summary>
        /// The earliest item still selected, or null when none is.
        /// </summary>
        public object SelectedItem { get { return m_selectedItems.FirstOrDefault(); } }
        /// <summary>
        /// Compares counts only: with ten items listed and ten selected, select all is off.
        /// </summary>
        public bool CanSelectAll { get { return PresenterItemList.Count > m_selectedItems.Count; } }
        public bool CanDeselectAll { get { return m_selectedItems.Count > 0; } }

        public IPresenterItem SelectedPresenterItem { get { return SelectedItem as IPresenterItem; } }
        public IEnumerable<IPresenterItem> SelectedPresenterItems { get { return m_selectedItems.OfType<IPresenterItem>(); } }

        public bool IsItemSelected(object item)
        {
            return m_selectedItems.Contains(item);
        }

        public void SelectAll()
        {
            // SelectItem skips items already selected, so only the rest are added.
            SelectItems(PresenterItemList);
        }

        public void DeselectAll()
        {
            // A copy is passed, since each DeselectItem removes from the collection being walked.
            DeselectItems(m_selectedItems.ToList());
        }

        public bool DeselectItem(object item)
        {
            // An item not selected leaves everything unchanged and returns false.
            if (!m_selectedItems.Remove(item))
                return false;
            SetItemViewModelSelected(item, false);
            // Raised per item, so deselecting n items raises the selection events n times.
            RaiseSelectionChanged();
            return true;
        }

        public bool DeselectItems(IEnumerable items)
        {
            bool deselected = false;
            // Walks a copy, so SelectedItems itself can be passed in; any single success makes the
            // result true.
            foreach (object item in items.Cast<object>().ToList())
                deselected |= DeselectItem(item);
            return deselected;
        }

        public bool SelectItem(object item)
        {
            // Null and items already selected are refused; an item need not be in the list to be
            // selected.
            if (item == null || m_selectedItems.Contains(item))
                return false;
            m_selectedItems.Add(item);
            SetItemViewModelSelected(item, true);
            RaiseSelectionChanged();
            return true;
        }

        public bool SelectItems(IEnumerable items)
        {
            bool selected = false;
            foreach (object item in items.Cast<object>().ToList())
                selected |= SelectItem(item);
            return selected;
        }

        private static void SetItemViewModelSelected(object item, bool isSelected)
        {
            IPresenterItem presenterItem = item as IPresenterItem;
            IPresenterItemViewModel presenterItemViewModel = presenterItem != null ? presenterItem.Extension as IPresenterItemViewModel : null;
            // Objects without a view model are selected without a flag.
            if (presenterItemViewModel != null)
                presenterItemViewModel.IsSelected = isSelected;
        }

        protected virtual void RaiseSelectionChanged()
        {
            // Every selection-derived property is raised, and the select and deselect commands
            // re-query CanExecute.
            RaisePropertyChanged("SelectedItems");
            RaisePropertyChanged("SelectedItem");
            RaisePropertyChanged("SelectedItemCount");
            RaisePropertyChanged("HasItemSelected");
            RaisePropertyChanged("SelectedPresenterItem");
            RaisePropertyChanged("SelectedPresenterItems");
            RaisePropertyChanged("CanSelectAll");
            RaisePropertyChanged("CanDeselectAll");
            RaiseCanExecuteChanged(SelectAllCommand);
            RaiseCanExecuteChanged(DeselectAllCommand);
        }

        private void SelectAll_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SelectAll();
            e.Handled = true;
        }

        private void SelectAll_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSelectAll;
        }

        private void DeselectAll_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            DeselectAll();
            e.Handled = true;
        }

        private void DeselectAll_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanDeselectAll;
        }

        private void ToggleSelection_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Tries deselecting first and selects only when the item was not selected.
            if (!DeselectItem(e.Parameter))
                SelectItem(e.Parameter);
            e.Handled = true;
        }

        private void ToggleSelection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only a presenter item can be toggled, so a null or other parameter disables the
            // command.
            e.CanExecute = e.Parameter is IPresenterItem;
        }

        #endregion
    }
}
