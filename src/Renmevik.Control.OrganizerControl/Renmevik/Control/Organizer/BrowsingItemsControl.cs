namespace Renmevik.Control.Organizer {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Common;
    using Renmevik.ViewModel.Presenter;
    using Model.Presenter;
    using ViewModel;
    using Windows.Controls;
    using ViewModel.Organizer;
    using Renmevik.Common;

    // Subclass that adds item selection capability
    public class BrowsingItemsControl : DFItemsControl {

        #region Constructors

        /// <summary>
        /// BrowsingItemsControl constructor
        /// </summary>
        public BrowsingItemsControl() {
            // LayoutUpdated fires after every layout pass, so the mouse wheel handling is rebuilt
            // each time the scroll viewer may have changed.
            this.LayoutUpdated += this.BrowsingItemsControl_LayoutUpdated;
        }
        #endregion


        #region Properties

        // Scrolling factor as a property
        public static readonly DependencyProperty ScrollingFactorProperty =
                DependencyProperty.Register("ScrollingFactor",
                        typeof(double), typeof(BrowsingItemsControl),
                        new PropertyMetadata(0.2));

        /// <summary>
        /// Fraction handed to MouseWheelController as its scrolling factor; defaults to 0.2 and is
        /// read again on every layout pass.
        /// </summary>
        public double ScrollingFactor {
            get { return (double)GetValue(ScrollingFactorProperty); }
            set { SetValue(ScrollingFactorProperty, value); }
        }

        #endregion Properties

        #region Scrolling


        private void BrowsingItemsControl_LayoutUpdated(object sender, EventArgs e) {
            // Force an update to the scrolling behavior of this control
            new MouseWheelController(this.GetScroll(), this.ScrollingFactor);
        }


        #endregion // Scrolling

        #region Selection Management
        // Check selection
        public override bool HasItemSelected() {
            // Reports nothing selected when the DataContext is not a presenter item lister.
            var listerViewModel = this.DataContext as IPresenterItemListerViewModel;
            return listerViewModel != null && listerViewModel.HasItemSelected;
        }

        // Change select state of one item
        public override void SelectItem(object item) {
            // Selects only an item that is not already selected and that the view model allows;
            // anything else is ignored without error.
            var listerViewModel = this.DataContext as IPresenterItemListerViewModel;
            if (listerViewModel != null) {
                var presenterItem = item as IPresenterItem;
                if (presenterItem != null) {
                    if (!listerViewModel.IsItemSelected(presenterItem)) {
                        if (listerViewModel.IsSelectionAllowed) {
                            listerViewModel.SelectItem(presenterItem);
                        }
                    }
                }
            }
        }

        // Select a set of items, does not deselect previous set
        public override void SelectItems(IEnumerable<object> items) {
            // Replaces the whole selection with the given items, even though the method name
            // suggests adding to it.
            Guard.ArgumentNull("items", items);
            // Snapshot of the prior selection; entries still here after the loop below are
            // deselected.
            var itemsCurrentlySelected = new List<IPresenterItem>();

            var listerViewModel = this.DataContext as IPresenterItemListerViewModel;
            // With no lister view model or no item list, nothing is changed, not even a
            // deselection.
            if (listerViewModel != null && listerViewModel.PresenterItemList != null) {
                // Preserve initially selected items
                foreach (var presenterItem in listerViewModel.PresenterItemList) {
                    // The snapshot is taken before any new selection, so it holds only the items
                    // selected on entry.
                    if (listerViewModel.IsItemSelected(presenterItem)) {
                        itemsCurrentlySelected.Add(presenterItem);
                    }
                }

                foreach (var o in items) {
                    // Runs before the removal below, so an item already selected stays selected
                    // instead of being deselected afterwards.
                    SelectItem(o);

                    // Remove item from list of items now selected
                    var presenterItem = o as IPresenterItem;
                    // Entries that are not presenter items, or were not selected before, are
                    // skipped here.
                    if (presenterItem != null && itemsCurrentlySelected.Contains(presenterItem)) {
                        itemsCurrentlySelected.Remove(presenterItem);
                    }
                }
                // Deselect remaining items, meaning the ones initially selected
                foreach (var presenterItem in itemsCurrentlySelected) {
                    // Calls the view model directly and skips the IsSelectionAllowed check that
                    // DeselectItem applies.
                    listerViewModel.DeselectItem(presenterItem);
                }
            }
        }

        // Check whether this control allows selection of its items
        public override bool IsSelectionAllowed() {
            var listerViewModel = this.DataContext as IPresenterItemListerViewModel;
            // Selection counts as disallowed when the DataContext is not a presenter item lister.
            return listerViewModel != null && listerViewModel.IsSelectionAllowed;
        }

        // Check whether an item is selected
        public override bool IsItemSelected(object item) {
            var listerViewModel = this.DataContext as IPresenterItemListerViewModel;
            if (listerViewModel != null) {
                var presenterItem = item as IPresenterItem;
                if (presenterItem != null) {
                    return listerViewModel.IsItemSelected(presenterItem);
                }
            }
            // Null, non-presenter items and a missing view model all count as not selected.
            return false;
        }

        // Deselect all items
        public override void DeselectAllItems() {
            var listerViewModel = this.DataContext as IPresenterItemListerViewModel;
            if (listerViewModel != null) {
                // DeselectAll runs only when the view model allows it; otherwise the selection is
                // left as it is.
                if (listerViewModel.CanDeselectAll) {
                    listerViewModel.DeselectAll();
                }
            }
        }

        // Deselect one item
        public override void DeselectItem(object item) {
            var listerViewModel = this.DataContext as IPresenterItemListerViewModel;
            if (listerViewModel != null) {
                var presenterItem = item as IPresenterItem;
                if (presenterItem != null) {
                    // Deselection is attempted only for items that are selected and that the view
                    // model allows to be deselected.
                    if (listerViewModel.IsItemSelected(presenterItem)) {
                        if (listerViewModel.IsSelectionAllowed) {
                            listerViewModel.DeselectItem(presenterItem);
                        }
                    }
                }
            }
        }


        // Extend selection to one item (if possible)
        public override void ExtendSelectionToItem(object item) {
            var presenterItem = item as IPresenterItem;
            var listerViewModel = this.DataContext as IPresenterItemListerViewModel;
            // Only selects when the item belongs to the current list and nothing is selected yet,
            // so an existing selection is never extended or replaced.
            if (listerViewModel != null 
                && listerViewModel.PresenterItemList != null 
                && presenterItem != null
                && listerViewModel.PresenterItemList.Contains(presenterItem)   // Must be in the list
                && !listerViewModel.HasItemSelected) {    // No need to do this if something already is selected
                this.SelectItem(item);
            }
        }
        #endregion Selection Management

        #region Item management

        // GetUnderCursor, meant for drag and drop
        protected override object ItemUnderCursor(MouseEventArgs e) {
            // Stays null when the pointer is over no item's pseudo button, including when the list
            // is empty.
            object result = null;

            // Containers may not exist for every index, so the null check below lets items without
            // a generated container be skipped.
            for (int index = 0; index < this.Items.Count; index++) { 
                // get selected container
                var container = ItemContainerGenerator.ContainerFromIndex(index) as UIElement;
                if (container != null) {
                    // find pseudo button within container
                    var child = container.FindChild<DFPseudoButton>();
                    // does it hit the button
                    if (child != null) {
                        // Position relative to the button; the bounds test includes its edges, so
                        // a point exactly at ActualWidth or ActualHeight counts as a hit.
                        Point relative =  e.GetPosition(child);
                        if (relative.X >= 0 && relative.Y >= 0
                            && relative.X <= child.ActualWidth
                            && relative.Y <= child.ActualHeight) {
                            // found it!
                            result = this.Items[index];
                            // The first container in index order whose button contains the pointer
                            // wins.
                            break;
                        }
                    }
                }
            }
            return result;
        }
        #endregion // Item management
    }

}
