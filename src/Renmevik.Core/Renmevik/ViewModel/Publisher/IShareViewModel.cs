using System.Collections.Generic;
using System.ComponentModel;

using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// Shares the links of several presenter items at once; CanShare holds only when every item has
    /// its link.
    /// </summary>
    public interface IShareViewModel : IShareViewModelBase, INotifyPropertyChanged
    {
        IPresenterItem[] ShareItems { set; }

        bool IsWorking { get; }

        List<ILocalShareItem> NotShareableItems { get; }

        List<ILocalShareItem> ShareableItems { get; }
    }
}
