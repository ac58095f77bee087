/*
 * Change-notifying contract with one settable string, FocusProperty, implemented by ViewModelBase.
 */
using System.ComponentModel;

namespace Renmevik.ViewModel
{
    public interface IFocusableViewModel : INotifyPropertyChanged
    {
        string FocusProperty { get; set; }
    }
}
