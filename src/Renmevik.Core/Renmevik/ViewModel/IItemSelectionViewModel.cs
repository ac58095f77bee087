using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Renmevik.ViewModel
{
    public interface IItemSelectionViewModel : IServiceViewModel
    {
        ICommand SelectAllCommand { get; }
        ICommand DeselectAllCommand { get; }
        ICommand ToggleSelectionCommand { get; }

        bool HasItemSelected { get; }
        /// <summary>
        /// Gets the number of items that are currently selected.
        /// </summary>
        int SelectedItemCount { get; }

        /// <summary>
        /// Gets a value indicating whether the user is able to select some items. 
        /// </summary>
        bool IsSelectionAllowed { get; }

        /// <summary>
        /// Gets a value indicating multiple selection is allowed or if only one item can be selected. 
        /// </summary>
        bool IsMultipleSelectionAllowed { get; }
        /// <summary>
        /// gets a list of all selected items. If <see cref="IsMultipleSelectionAllowed"/> is <c>false</c> this
        /// list contains at most one item.
        /// </summary>
        ReadOnlyObservableCollection<object> SelectedItems { get; }
        /// <summary>
        /// Returns the first selected item, or <c>null</c> if no item is 
        /// currently selected.
        /// </summary>
        object SelectedItem { get; }
        /// <summary>
        /// Lets the UI enable or disable the select-all action without calling it.
        /// </summary>
        bool CanSelectAll { get; }
        bool CanDeselectAll { get; }

        /// <summary>
        /// Checks if the specified item is currently selected.
        /// </summary>
        /// <param name="item">Item to check.</param>
        /// <returns><c>True</c> if the specified item is currently selected.</returns>
        bool IsItemSelected(object item);
        /// <summary>
        /// No effect expected when IsSelectionAllowed is false.
        /// </summary>
        void SelectAll();
        void DeselectAll();

        /// <summary>
        /// Deselects the specified item if it is currently selected.
        /// </summary>
        /// <param name="item">The item that should be deselected.</param>
        /// <returns>
        /// <c>True</c> if the item was deselected as a result of calling this method.
        /// <c>False</c> if the item was not selected.
        /// </returns>
        bool DeselectItem(object item);

        /// <summary>
        /// Deselects the specified items if they are currently selected.
        /// </summary>
        /// <param name="items">The items that should be deselected.</param>
        /// <returns><c>True</c> if at least one item has been deselected.</returns>
        bool DeselectItems(IEnumerable items);

        /// <summary>
        /// Selects the specified item if it was not already selected.
        /// </summary>
        /// <param name="item">The item to be selected.</param>
        /// <returns>
        /// <c>True</c> if the item was selected as a result of calling this method.
        /// <c>False</c> if the item was already selected.
        /// </returns>
        bool SelectItem(object item);

        /// <summary>
        /// Selects the specified item if it was not already selected.
        /// </summary>
        /// <param name="items">The items to be selected.</param>
        /// <returns><c>True</c> if at least one item has been selected.</returns>
        bool SelectItems(IEnumerable items);
    }
}
