#region

using System.Windows.Input;

#endregion

namespace Renmevik.ViewModel
{
    ///<summary>
    ///Defines a IViewModelBase view model class
    ///</summary>
    public interface IViewModelBase
    {
        void RaisePropertyChangedEx(string propertyName);

        void RaiseCanExecuteChangedEx(ICommand command);
    }
}
