/*
 * Exposes an observable list of SortingIndex entries, each carrying a sort command and position
 * flags.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Renmevik.ViewModel.Session
{
    public interface ISortingIndexerViewModel : INotifyPropertyChanged
    {
        ObservableCollection<SortingIndex> SortingIndexList { get; }
    }
}
