/*
 * Wraps a paging view model and exposes an observable list of page indices for binding.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Renmevik.ViewModel.Session
{
    public interface IPageIndexerViewModel : INotifyPropertyChanged
	{
		IPagingViewModel WrappedPagingViewModel { get; set; }

        ObservableCollection<PageIndex> PageIndexList { get; }
	}
}
