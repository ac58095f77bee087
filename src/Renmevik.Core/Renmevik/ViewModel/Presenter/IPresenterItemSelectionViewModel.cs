using System.Collections.Generic;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// Item selection of a presenter item lister, with the selected items typed as presenter items.
    /// </summary>
    public interface IPresenterItemSelectionViewModel : IItemSelectionViewModel
    {
        IPresenterItem SelectedPresenterItem { get; }

        IEnumerable<IPresenterItem> SelectedPresenterItems { get; }
    }
}
