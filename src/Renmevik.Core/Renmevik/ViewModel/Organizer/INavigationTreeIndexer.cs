using Renmevik.Library.Base;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// A ViewModel that keeps an index of NavigationTreeViewModel. Mainly used by the navigation header.
    /// </summary>
    public interface INavigationTreeIndexer : INotifyPropertyChanged
    {
        // Properties
        ObservableCollection<NavigationTreeDefinitionViewModel> NavigationTreeIndexList { get; }

        // Pipeline
        bool IsRetrievingNavigationTreeIndexList { get; }
    }
}
