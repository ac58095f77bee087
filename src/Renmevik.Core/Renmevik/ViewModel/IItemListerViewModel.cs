/*
 * Service view model exposing its items as a read-only observable collection.
 */
using System.Collections.ObjectModel;

namespace Renmevik.ViewModel
{
    public interface IItemListerViewModel : IServiceViewModel
    {
        ReadOnlyObservableCollection<object> ItemList { get; }
    }
}
