#region

using System;
using System.ComponentModel;
using Renmevik.Windows.Input;

#endregion

namespace Renmevik.ViewModel
{
    ///<summary>
    ///Defines the view model for the main window/view
    ///</summary>
    public interface IMainViewModel : IViewModelBase, ICommandBinding, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Single entry point for activation and deactivation. IsActive reflects the last call.
        /// </summary>
        void Activate(bool isActive);
        bool IsActive { get; }
    }
}
